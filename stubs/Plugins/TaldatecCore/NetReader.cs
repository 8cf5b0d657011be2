// Stand-in for the network library's NetReader (TaldatecCore): reads a reply body field after field
// in the order the server wrote it. Binary layout (little-endian): int 4 bytes, long 8, short 2,
// byte 1, string = int byte count (-1 for null) + UTF-8, record = int byte count + fields.
// A JSON reply (account server) is read the same way, one property of its Body after another.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Json;

public class NetReader
{
	private readonly BinaryReader reader;
	private readonly Stack<long> recordEnds = new Stack<long>();
	private readonly List<JsonElement> jsonValues;
	private int jsonIndex;

	public NetReader(byte[] data, int offset)
	{
		reader = new BinaryReader(new MemoryStream(data, offset, data.Length - offset), Encoding.UTF8);
	}

	public NetReader(JsonElement body)
	{
		jsonValues = new List<JsonElement>();
		foreach (var property in body.EnumerateObject())
			jsonValues.Add(property.Value);
	}

	private JsonElement NextJson()
	{
		return jsonValues[jsonIndex++];
	}

	public int getInt()
	{
		return jsonValues != null ? NextJson().GetInt32() : reader.ReadInt32();
	}

	public long getLong()
	{
		return jsonValues != null ? NextJson().GetInt64() : reader.ReadInt64();
	}

	public short getShort()
	{
		return jsonValues != null ? NextJson().GetInt16() : reader.ReadInt16();
	}

	public float getFloat()
	{
		return jsonValues != null ? NextJson().GetSingle() : reader.ReadSingle();
	}

	public byte getByte()
	{
		return jsonValues != null ? NextJson().GetByte() : reader.ReadByte();
	}

	public string readString()
	{
		if (jsonValues != null)
			return NextJson().GetString();
		int count = reader.ReadInt32();
		return count < 0 ? null : Encoding.UTF8.GetString(reader.ReadBytes(count));
	}

	/// <summary>Starts a record: reads its byte count, so recordEnd can step past anything unread.</summary>
	public void recordBegin()
	{
		int count = reader.ReadInt32();
		recordEnds.Push(reader.BaseStream.Position + count);
	}

	public void recordEnd()
	{
		reader.BaseStream.Position = recordEnds.Pop();
	}
}
