/*
 * Checks PacketModel.DataSerializer by writing packets to a memory stream and reading them back:
 * nested packets and lists survive, fields at their default write nothing, a subclass of a packet
 * type is refused, and every type the model defines round-trips with all fields set. Fill builds
 * such a packet by reflection, and AssertSame compares two packets field by field.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using PacketModel;
using Xunit;

public class DataSerializerTests
{
	/// <summary>
	/// One serializer instance serves every test, and the theory's member data as well.
	/// </summary>
	static readonly DataSerializer model = new DataSerializer();

	static byte[] Write(object packet)
	{
		var stream = new MemoryStream();
		model.Serialize(stream, packet);
		return stream.ToArray();
	}

	static T Read<T>(byte[] bytes)
	{
		return (T)model.Deserialize(new MemoryStream(bytes), null, typeof(T));
	}

	[Fact]
	public void PacketWithSubPacketsAndListsSurvivesWriteAndRead()
	{
		var packet = new CEnemyPacket();
		packet.friendData = new CFriendData { userID = 7, nickName = "rival", loginDate = 1L << 40, useFriend = true };
		packet.knightList.Add(new CEnemyData { knightID = 11, Code = 101, Name = "a", equipCode7 = 5 });
		packet.knightList.Add(new CEnemyData { knightID = 12, Code = 102, equipUpgrade4 = -3 });

		var back = Read<CEnemyPacket>(Write(packet));

		Assert.Equal(7, back.friendData.userID);
		Assert.Equal("rival", back.friendData.nickName);
		Assert.Equal(1L << 40, back.friendData.loginDate);
		Assert.True(back.friendData.useFriend);
		Assert.Equal(new long[] { 11, 12 }, back.knightList.Select(k => k.knightID));
		Assert.Equal("a", back.knightList[0].Name);
		Assert.Equal(5, back.knightList[0].equipCode7);
		Assert.Equal(-3, back.knightList[1].equipUpgrade4);
	}

	[Fact]
	public void FieldAtItsDefaultIsNotWritten()
	{
		// An all-default CHeartData must write no bytes, and a CGameItemData with only Count set
		// must write three bytes, so only that one field goes out.
		Assert.Empty(Write(new CHeartData()));
		Assert.Equal(3, Write(new CGameItemData { Count = 300 }).Length);
	}

	/// <summary>
	/// A type the model does not know; placing it in a list of CHeartData must make Serialize throw
	/// with "sub-type" in the message.
	/// </summary>
	class LooseHeart : CHeartData { public int extra; }

	[Fact]
	public void SubclassOfPacketIsRefused()
	{
		var guild = new CGuildPacket();
		guild.heartDataList.Add(new LooseHeart { Count = 1, extra = 2 });

		var error = Assert.Throws<InvalidOperationException>(() => Write(guild));
		Assert.Contains("sub-type", error.Message);
	}

	/// <summary>
	/// Gives the theory one case for each type in the serializer's assembly that the model reports
	/// as defined.
	/// </summary>
	public static IEnumerable<object[]> PacketTypes =>
		typeof(DataSerializer).Assembly.GetTypes()
			.Where(t => model.IsDefined(t))
			.Select(t => new object[] { t });

	[Theory]
	[MemberData(nameof(PacketTypes))]
	public void EveryPacketTypeRoundTrips(Type type)
	{
		// The seed is shared through the whole fill so every field gets a different value, and
		// starting at 1 keeps ints off the default 0, which would not be written.
		int seed = 1;
		object packet = Fill(type, ref seed);

		object back = model.Deserialize(new MemoryStream(Write(packet)), null, type);

		AssertSame(packet, back);
	}

	// Gives every field of a packet its own non-default value, two items in each list.
	static object Fill(Type type, ref int seed)
	{
		if (type == typeof(int)) return seed++;
		// The shift by 33 moves the value past 32 bits (seed 1 gives 8589934592), so a long cut
		// down to an int could not compare equal.
		if (type == typeof(long)) return (long)seed++ << 33;
		if (type == typeof(short)) return (short)seed++;
		if (type == typeof(bool)) return true;
		if (type == typeof(string)) return "s" + seed++;
		if (type == typeof(DateTime)) return new DateTime(2020, 1, 1).AddDays(seed++);
		// Any other type needs a public parameterless constructor; a list is cleared first so that
		// it holds exactly the two filled items.
		object value = Activator.CreateInstance(type);
		if (value is IList list) {
			list.Clear();
			// The element type is the list's first generic argument, so only generic lists such as
			// List<T> can be filled.
			for (int i = 0; i < 2; i++) list.Add(Fill(type.GetGenericArguments()[0], ref seed));
			return list;
		}
		// Every public field is filled recursively; properties keep whatever the constructor gave
		// them.
		foreach (FieldInfo field in type.GetFields())
			field.SetValue(value, Fill(field.FieldType, ref seed));
		return value;
	}

	static void AssertSame(object expected, object actual)
	{
		Type type = expected.GetType();
		// Primitives, strings and dates compare by value, lists by count and then item by item,
		// and any other object must have the same runtime type before each public field is
		// compared in turn.
		if (type.IsPrimitive || type == typeof(string) || type == typeof(DateTime)) {
			Assert.Equal(expected, actual);
		} else if (expected is IList list) {
			var other = (IList)actual;
			Assert.Equal(list.Count, other.Count);
			for (int i = 0; i < list.Count; i++) AssertSame(list[i], other[i]);
		} else {
			Assert.IsType(type, actual);
			foreach (FieldInfo field in type.GetFields())
				AssertSame(field.GetValue(expected), field.GetValue(actual));
		}
	}
}
