// Stand-in server: what the game server's socket pushes to a user (it goes out with the user's next
// reply). At the game login (1151) of a user who has a nickname, or once a new user has one (2000), the
// user gets the Login notice (2502) with the server's time and the Chat notice that connects the chat. A chat line (2505) goes back to its sender in the reply and
// to its receivers as a push: a whisper to the user of that nickname, a clan line to the sender's
// clan, any other line to every user signed in.
using System;
using System.Collections.Generic;

namespace GameServer
{
	internal partial class World
	{
		private const int NoticeLogin = 1;
		private const int NoticeChat = 2;
		private const int ChatWhisper = 2;
		private const int ChatGuild = 10;

		private readonly Dictionary<int, List<(int, Dictionary<string, object>)>> pushes = new Dictionary<int, List<(int, Dictionary<string, object>)>>();

		public List<(int ActionId, Dictionary<string, object> Values)> TakePushes(int userId)
		{
			if (!pushes.Remove(userId, out var waiting))
				waiting = new List<(int, Dictionary<string, object>)>();
			return waiting;
		}

		private void Push(int userId, int actionId, Dictionary<string, object> values)
		{
			if (!pushes.TryGetValue(userId, out var waiting))
				pushes[userId] = waiting = new List<(int, Dictionary<string, object>)>();
			waiting.Add((actionId, values));
			Console.WriteLine("[server] push " + actionId + " to user " + userId);
		}

		private void SignedIn(Account user)
		{
			Push(user.UserId, 2502, new Dictionary<string, object> { ["ServerNotifyType"] = NoticeLogin, ["ServerDateTime"] = user.GameLogin, ["ServerDateTick"] = Millis(user.GameLogin) });
			Push(user.UserId, 2502, new Dictionary<string, object> { ["ServerNotifyType"] = NoticeChat });
		}

		private void Chat(Account user, Request request, Reply reply)
		{
			int type = request.Int("ChatType");
			Clan clan = ClanOf(user);
			var receivers = accounts.FindAll(a => a != user && a.GameLogin != default);
			if (type == ChatWhisper)
				receivers = receivers.FindAll(a => a.NickName == request.Str("Target"));
			else if (type == ChatGuild)
				receivers = receivers.FindAll(a => clan != null && ClanOf(a) == clan);
			if (receivers.Count == 0 && (type == ChatWhisper || (type == ChatGuild && clan == null)))
			{
				reply.Fail(NotFound, "no such receiver");
				return;
			}
			reply.Values["NickName"] = user.NickName;
			foreach (var receiver in receivers)
				Push(receiver.UserId, 2505, new Dictionary<string, object> { ["ChatType"] = type, ["NickName"] = user.NickName, ["Target"] = request.Str("Target"), ["Text"] = request.Str("Text") });
		}
	}
}
