// Stand-in for the network library's NetWriter (TaldatecCore): where requests go (SetUrl), how
// they are signed (SetMd5Key), the session the replies set (UserID), and the request fields that an
// action's SendParameter writes. Our own layout; TaldatecCore.Codec turns it into bytes or JSON.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using ProtoBuf.Meta;

/// <summary>How a reply reached its handler.</summary>
public enum eNetReceiveType
{
	Success,
	Fail,
}

public class NetWriter
{
	public enum ResponseContentType
	{
		Stream,
		Json,
	}

	/// <summary>
	/// The same values as the global eNetReceiveType; some handlers name it this way, and GameAction
	/// takes handlers of either kind.
	/// </summary>
	public enum eNetReceiveType
	{
		Success,
		Fail,
	}

	public static string Url { get; private set; }
	/// <summary>How the replies to the following requests come back.</summary>
	public static ResponseContentType ContentType { get; private set; }
	/// <summary>Whether the following requests are sent as JSON rather than in the binary layout.</summary>
	public static bool JsonRequest { get; private set; }
	public static string Md5Key { get; private set; }
	/// <summary>The user of the session, set from the head of every reply; 0 before a login.</summary>
	public static int UserID { get; set; }
	public static string SessionID { get; set; }

	private static readonly Dictionary<System.Reflection.Assembly, TypeModel> models = new Dictionary<System.Reflection.Assembly, TypeModel>();

	/// <summary>The fields in the order the action wrote them: name and value (int, long, string, bool or byte[]).</summary>
	public readonly List<KeyValuePair<string, object>> Fields = new List<KeyValuePair<string, object>>();

	/// <summary>
	/// Sets where the following requests go and in which form; the account server takes and gives
	/// JSON, the plain form goes back to the binary layout of the game server.
	/// </summary>
	public static void SetUrl(string url, ResponseContentType contentType = ResponseContentType.Stream, bool jsonRequest = false)
	{
		Url = url;
		ContentType = contentType;
		JsonRequest = jsonRequest;
	}

	public static void SetMd5Key(string key)
	{
		Md5Key = key;
	}

	public static byte[] getMd5(byte[] data)
	{
		return MD5.HashData(data);
	}

	/// <summary>Lower-case hex MD5 of the UTF-8 text.</summary>
	public static string getMd5String(string text)
	{
		return Convert.ToHexString(getMd5(Encoding.UTF8.GetBytes(text))).ToLowerInvariant();
	}

	public void writeInt32(string name, int value)
	{
		Fields.Add(new KeyValuePair<string, object>(name, value));
	}

	public void writeInt64(string name, long value)
	{
		Fields.Add(new KeyValuePair<string, object>(name, value));
	}

	public void writeString(string name, string value)
	{
		Fields.Add(new KeyValuePair<string, object>(name, value ?? string.Empty));
	}

	public void writeBool(string name, bool value)
	{
		Fields.Add(new KeyValuePair<string, object>(name, value));
	}

	/// <summary>
	/// Writes a packet as the serializer model of the packet's own assembly (the game's protobuf
	/// TypeModel) writes it.
	/// </summary>
	public void writePacket(string name, object packet)
	{
		var stream = new MemoryStream();
		ModelOf(packet.GetType()).Serialize(stream, packet);
		Fields.Add(new KeyValuePair<string, object>(name, stream.ToArray()));
	}

	private static TypeModel ModelOf(Type packetType)
	{
		var assembly = packetType.Assembly;
		lock (models)
		{
			if (!models.TryGetValue(assembly, out var model))
			{
				foreach (var type in assembly.GetTypes())
				{
					if (typeof(TypeModel).IsAssignableFrom(type) && !type.IsAbstract && type.GetConstructor(Type.EmptyTypes) != null)
					{
						model = (TypeModel)Activator.CreateInstance(type);
						break;
					}
				}
				models[assembly] = model;
			}
			return model;
		}
	}
}
