// Stand-in for the network library (TaldatecCore): our own wire layout of requests and replies.
// Binary request: int ActionId, int MsgId, int UserId, string SessionId, string Sign, int field count,
// then per field: string name, byte tag (1 int, 2 long, 3 string, 4 bool, 5 bytes), value.
// Binary reply: int StatusCode, string Description, int ActionId, int MsgId, int UserId,
// string SessionId, int push count and per push (what the game server's socket pushes: int ActionId,
// int byte count, the body its action's DecodePackage reads), then the body that the action's DecodePackage reads.
// JSON request: {ActionId, MsgId, UserId, SessionId, Sign, Params:{name:value}}; JSON reply: the head's
// members and Body:{...}. Integers are little-endian, strings an int byte count (-1 null) + UTF-8.
// Sign: lower-case hex MD5 of the fields (binary bytes or Params JSON text) followed by the MD5 key.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Json;

namespace TaldatecCore
{
	internal static class Codec
	{
		public static byte[] EncodeRequest(GameAction action, NetWriter writer, bool json)
		{
			if (json)
			{
				var fields = new Dictionary<string, object>();
				foreach (var field in writer.Fields)
					fields[field.Key] = field.Value;
				string paramsText = JsonSerializer.Serialize(fields);
				string request = "{\"ActionId\":" + action.ActionId + ",\"MsgId\":" + action.MsgId + ",\"UserId\":" + NetWriter.UserID
					+ ",\"SessionId\":" + JsonSerializer.Serialize(NetWriter.SessionID ?? string.Empty)
					+ ",\"Sign\":" + JsonSerializer.Serialize(Sign(Encoding.UTF8.GetBytes(paramsText)))
					+ ",\"Params\":" + paramsText + "}";
				return Encoding.UTF8.GetBytes(request);
			}

			var body = new MemoryStream();
			var bodyWriter = new BinaryWriter(body);
			bodyWriter.Write(writer.Fields.Count);
			foreach (var field in writer.Fields)
			{
				WriteString(bodyWriter, field.Key);
				switch (field.Value)
				{
					case int value: bodyWriter.Write((byte)1); bodyWriter.Write(value); break;
					case long value: bodyWriter.Write((byte)2); bodyWriter.Write(value); break;
					case string value: bodyWriter.Write((byte)3); WriteString(bodyWriter, value); break;
					case bool value: bodyWriter.Write((byte)4); bodyWriter.Write(value); break;
					case byte[] value: bodyWriter.Write((byte)5); bodyWriter.Write(value.Length); bodyWriter.Write(value); break;
				}
			}
			byte[] fieldBytes = body.ToArray();

			var stream = new MemoryStream();
			var headWriter = new BinaryWriter(stream);
			headWriter.Write(action.ActionId);
			headWriter.Write(action.MsgId);
			headWriter.Write(NetWriter.UserID);
			WriteString(headWriter, NetWriter.SessionID ?? string.Empty);
			WriteString(headWriter, Sign(fieldBytes));
			headWriter.Write(fieldBytes);
			return stream.ToArray();
		}

		private static string Sign(byte[] fields)
		{
			if (string.IsNullOrEmpty(NetWriter.Md5Key))
				return string.Empty;
			var key = Encoding.UTF8.GetBytes(NetWriter.Md5Key);
			var data = new byte[fields.Length + key.Length];
			fields.CopyTo(data, 0);
			key.CopyTo(data, fields.Length);
			return Convert.ToHexString(NetWriter.getMd5(data)).ToLowerInvariant();
		}

		private static void WriteString(BinaryWriter writer, string value)
		{
			byte[] bytes = Encoding.UTF8.GetBytes(value);
			writer.Write(bytes.Length);
			writer.Write(bytes);
		}

		/// <summary>Splits a reply into its head, the pushes that came with it and a reader over its body (null when it has none).</summary>
		public static PackageHead DecodeReply(byte[] data, NetWriter.ResponseContentType contentType, out NetReader body, out List<SocketPackage> pushes)
		{
			var head = new PackageHead();
			body = null;
			pushes = new List<SocketPackage>();
			if (contentType == NetWriter.ResponseContentType.Json)
			{
				using var document = JsonDocument.Parse(data);
				var root = document.RootElement;
				head.StatusCode = root.GetProperty("StatusCode").GetInt32();
				head.Description = root.GetProperty("Description").GetString();
				head.ActionId = root.GetProperty("ActionId").GetInt32();
				head.MsgId = root.GetProperty("MsgId").GetInt32();
				head.UserId = root.GetProperty("UserId").GetInt32();
				head.SessionId = root.GetProperty("SessionId").GetString();
				if (root.TryGetProperty("Body", out var bodyElement))
					body = new NetReader(bodyElement.Clone());
				return head;
			}

			var reader = new BinaryReader(new MemoryStream(data), Encoding.UTF8);
			head.StatusCode = reader.ReadInt32();
			head.Description = ReadString(reader);
			head.ActionId = reader.ReadInt32();
			head.MsgId = reader.ReadInt32();
			head.UserId = reader.ReadInt32();
			head.SessionId = ReadString(reader);
			int pushCount = reader.ReadInt32();
			for (int i = 0; i < pushCount; i++)
			{
				var push = new SocketPackage { ActionId = reader.ReadInt32() };
				push.Reader = new NetReader(reader.ReadBytes(reader.ReadInt32()), 0);
				pushes.Add(push);
			}
			int offset = (int)reader.BaseStream.Position;
			if (offset < data.Length)
				body = new NetReader(data, offset);
			return head;
		}

		private static string ReadString(BinaryReader reader)
		{
			int count = reader.ReadInt32();
			return count < 0 ? null : Encoding.UTF8.GetString(reader.ReadBytes(count));
		}
	}
}
