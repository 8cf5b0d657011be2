// Stand-in server: HTTP on 127.0.0.1 and the wire layout of the client's network library.
// /account takes the account server's JSON calls, /game the game server's binary requests, and
// /account/Version.html and /account/Speech.html the pages the login and house screens fetch.
// Binary request: int ActionId, int MsgId, int UserId, string SessionId, string Sign, int field
// count, then per field: string name, byte tag (1 int, 2 long, 3 string, 4 bool, 5 bytes), value.
// Reply: int StatusCode, string Description, int ActionId, int MsgId, int UserId, string SessionId,
// int push count and per push (what the game server's socket pushes to the user: its notices, the chat)
// int ActionId, int byte count and the push's body, then the body in the layout of Layouts.Reply.
// Little-endian; a string is an int byte count + UTF-8.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading;

namespace GameServer
{
	internal class Request
	{
		public int ActionId;
		public int MsgId;
		public int UserId;
		public string SessionId;
		/// <summary>The named request fields; names match regardless of case.</summary>
		public readonly Dictionary<string, object> Params = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

		public int Int(string name) { return Params.TryGetValue(name, out var v) ? Convert.ToInt32(v) : 0; }
		public long Long(string name) { return Params.TryGetValue(name, out var v) ? Convert.ToInt64(v) : 0L; }
		public string Str(string name) { return Params.TryGetValue(name, out var v) ? Convert.ToString(v) : string.Empty; }
		public byte[] Bytes(string name) { return Params.TryGetValue(name, out var v) ? v as byte[] : null; }
	}

	internal class Reply
	{
		public int StatusCode;
		public string Description = string.Empty;
		public int UserId;
		public string SessionId = string.Empty;
		/// <summary>Reply values by field name; a list field holds a list of records.</summary>
		public readonly Dictionary<string, object> Values = new Dictionary<string, object>();
		/// <summary>What waits for the user on the game server's socket: action id and values in its layout.</summary>
		public List<(int ActionId, Dictionary<string, object> Values)> Pushes = new List<(int, Dictionary<string, object>)>();

		/// <summary>Marks the action failed: the head and the result code field carry the code.</summary>
		public void Fail(int code, string description)
		{
			StatusCode = code;
			Description = description;
			Values["resultCode"] = code;
			Values["ResultCode"] = code;
			Values["Result"] = code;
		}
	}

	public sealed class StandInServer : IDisposable
	{
		/// <summary>The stand-in asks for no minimum client version.</summary>
		private const string MinVersion = "0";

		private readonly HttpListener listener = new HttpListener();
		private readonly World world;

		/// <summary>gmAccounts: the account ids that sign in with the GM level (Master).</summary>
		public StandInServer(int port, params string[] gmAccounts)
		{
			world = new World(gmAccounts);
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		}

		public void Start()
		{
			listener.Start();
			new Thread(Loop) { IsBackground = true }.Start();
		}

		public void Dispose()
		{
			listener.Close();
		}

		private void Loop()
		{
			while (listener.IsListening)
			{
				HttpListenerContext context;
				try
				{
					context = listener.GetContext();
				}
				catch (Exception)
				{
					return;
				}
				try
				{
					byte[] answer = Answer(context.Request);
					context.Response.ContentLength64 = answer.Length;
					context.Response.OutputStream.Write(answer, 0, answer.Length);
					context.Response.Close();
				}
				catch (Exception) when (!listener.IsListening)
				{
					// The server was stopped while it answered.
					return;
				}
			}
		}

		private byte[] Answer(HttpListenerRequest http)
		{
			string path = http.Url.AbsolutePath;
			var body = new MemoryStream();
			http.InputStream.CopyTo(body);
			byte[] data = body.ToArray();

			if (path.EndsWith("/Version.html"))
				return Encoding.UTF8.GetBytes("{\"MinVersion\":\"" + MinVersion + "\",\"Service\":\"1\",\"Notice\":\"\",\"Banner_on\":\"false\"}");
			if (path.EndsWith("/Speech.html"))
				return Encoding.UTF8.GetBytes("{}");

			bool json = http.ContentType != null && http.ContentType.StartsWith("application/json");
			var request = json ? ReadJson(data) : ReadBinary(data);
			var reply = new Reply();
			Console.WriteLine("[server] action " + request.ActionId + " user " + request.UserId);
			world.Handle(request, reply);
			if (!json)
				reply.Pushes = world.TakePushes(reply.UserId);
			return json ? WriteJson(request, reply) : WriteBinary(request, reply);
		}

		private static Request ReadJson(byte[] data)
		{
			using var document = JsonDocument.Parse(data);
			var root = document.RootElement;
			var request = new Request
			{
				ActionId = root.GetProperty("ActionId").GetInt32(),
				MsgId = root.GetProperty("MsgId").GetInt32(),
				UserId = root.GetProperty("UserId").GetInt32(),
				SessionId = root.GetProperty("SessionId").GetString(),
			};
			foreach (var field in root.GetProperty("Params").EnumerateObject())
			{
				switch (field.Value.ValueKind)
				{
					case JsonValueKind.Number: request.Params[field.Name] = field.Value.GetInt64(); break;
					case JsonValueKind.True: request.Params[field.Name] = true; break;
					case JsonValueKind.False: request.Params[field.Name] = false; break;
					default: request.Params[field.Name] = field.Value.GetString(); break;
				}
			}
			return request;
		}

		private static Request ReadBinary(byte[] data)
		{
			var reader = new BinaryReader(new MemoryStream(data), Encoding.UTF8);
			var request = new Request
			{
				ActionId = reader.ReadInt32(),
				MsgId = reader.ReadInt32(),
				UserId = reader.ReadInt32(),
				SessionId = ReadString(reader),
			};
			ReadString(reader); // the sign
			int count = reader.ReadInt32();
			for (int i = 0; i < count; i++)
			{
				string name = ReadString(reader);
				switch (reader.ReadByte())
				{
					case 1: request.Params[name] = reader.ReadInt32(); break;
					case 2: request.Params[name] = reader.ReadInt64(); break;
					case 3: request.Params[name] = ReadString(reader); break;
					case 4: request.Params[name] = reader.ReadBoolean(); break;
					case 5: request.Params[name] = reader.ReadBytes(reader.ReadInt32()); break;
				}
			}
			return request;
		}

		private static string ReadString(BinaryReader reader)
		{
			int count = reader.ReadInt32();
			return count < 0 ? null : Encoding.UTF8.GetString(reader.ReadBytes(count));
		}

		private static void WriteString(BinaryWriter writer, string value)
		{
			byte[] bytes = Encoding.UTF8.GetBytes(value ?? string.Empty);
			writer.Write(bytes.Length);
			writer.Write(bytes);
		}

		/// <summary>A field's value: the reply's own, else the request field of that name, else none.</summary>
		private static object Value(F field, Dictionary<string, object> values, Request echo)
		{
			if (values.TryGetValue(field.Name, out var value))
				return value;
			if (echo != null && echo.Params.TryGetValue(field.Name, out value))
				return value;
			return null;
		}

		private static byte[] WriteBinary(Request request, Reply reply)
		{
			var stream = new MemoryStream();
			var writer = new BinaryWriter(stream);
			writer.Write(reply.StatusCode);
			WriteString(writer, reply.Description);
			writer.Write(request.ActionId);
			writer.Write(request.MsgId);
			writer.Write(reply.UserId);
			WriteString(writer, reply.SessionId);
			writer.Write(reply.Pushes.Count);
			foreach (var push in reply.Pushes)
			{
				var pushStream = new MemoryStream();
				WriteFields(new BinaryWriter(pushStream), Layouts.Reply[push.ActionId], push.Values, null);
				writer.Write(push.ActionId);
				writer.Write((int)pushStream.Length);
				writer.Write(pushStream.ToArray());
			}
			if (Layouts.Reply.TryGetValue(request.ActionId, out var layout))
				WriteFields(writer, layout, reply.Values, request);
			return stream.ToArray();
		}

		private static void WriteFields(BinaryWriter writer, F[] layout, Dictionary<string, object> values, Request echo)
		{
			foreach (var field in layout)
			{
				object value = Value(field, values, echo);
				switch (field.Type)
				{
					case 'i': writer.Write(Convert.ToInt32(value ?? 0)); break;
					case 'l': writer.Write(Convert.ToInt64(value ?? 0L)); break;
					case 'h': writer.Write(Convert.ToInt16(value ?? 0)); break;
					case 'f': writer.Write(Convert.ToSingle(value ?? 0f)); break;
					case 'b': writer.Write((byte)(Convert.ToBoolean(value ?? false) ? 1 : 0)); break;
					case 'd': writer.Write(value is DateTime time ? time.Ticks : Convert.ToInt64(value ?? 0L)); break;
					case 's': WriteString(writer, Convert.ToString(value)); break;
					case 'r':
						var records = value as IEnumerable<Dictionary<string, object>> ?? new List<Dictionary<string, object>>();
						var list = new List<Dictionary<string, object>>(records);
						writer.Write(list.Count);
						foreach (var record in list)
						{
							var recordStream = new MemoryStream();
							WriteFields(new BinaryWriter(recordStream), field.Record, record, null);
							writer.Write((int)recordStream.Length);
							writer.Write(recordStream.ToArray());
						}
						break;
				}
			}
		}

		private static byte[] WriteJson(Request request, Reply reply)
		{
			var stream = new MemoryStream();
			using (var writer = new Utf8JsonWriter(stream))
			{
				writer.WriteStartObject();
				writer.WriteNumber("StatusCode", reply.StatusCode);
				writer.WriteString("Description", reply.Description);
				writer.WriteNumber("ActionId", request.ActionId);
				writer.WriteNumber("MsgId", request.MsgId);
				writer.WriteNumber("UserId", reply.UserId);
				writer.WriteString("SessionId", reply.SessionId);
				if (Layouts.Reply.TryGetValue(request.ActionId, out var layout))
				{
					writer.WriteStartObject("Body");
					foreach (var field in layout)
					{
						object value = Value(field, reply.Values, request);
						if (field.Type == 's')
							writer.WriteString(field.Name, Convert.ToString(value) ?? string.Empty);
						else
							writer.WriteNumber(field.Name, Convert.ToInt64(value ?? 0L));
					}
					writer.WriteEndObject();
				}
				writer.WriteEndObject();
			}
			return stream.ToArray();
		}
	}
}
