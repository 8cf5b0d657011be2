// Stand-in server: each user's relay rewards (the relay screen, UI_Present3). The screen asks the relay's state
// with a guild update (4102, ReqType 3), answered with the reward to come (IntParam) and the last claim's time in
// ms (LongParam). A reward request 65 claims that reward once its minutes (the game's relay table,
// AssetManager.RelayItem) have passed since the last claim: the reward at the relay rate, the next reward
// (paramStr) and the claim's time (resultStr1). The relay starts at the user's first ask.
using System;
using System.Collections.Generic;

namespace GameServer
{
	internal partial class World
	{
		private readonly Dictionary<int, (int Index, DateTime Last)> relays = new Dictionary<int, (int, DateTime)>();

		private (int Index, DateTime Last) Relay(Account user)
		{
			if (!relays.TryGetValue(user.UserId, out var relay))
				relay = relays[user.UserId] = (0, DateTime.Now);
			return relay;
		}

		private void UpdateGuild(Account user, Request request, Reply reply)
		{
			if (request.Int("ReqType") != 3)
				return;
			var relay = Relay(user);
			reply.Values["IntParam"] = relay.Index;
			reply.Values["LongParam"] = Millis(relay.Last);
		}

		private void RelayReward(Account user, Reply reply, List<Dictionary<string, object>> rewards)
		{
			var relay = Relay(user);
			var table = GameAsset.AssetManager.Instance.RelayItem;
			rewards.Clear();
			if (relay.Index >= table.GetCount() || DateTime.Now < relay.Last.AddMinutes(table[relay.Index]._time))
			{
				reply.Fail(NotAllowed, "no relay reward due");
				return;
			}
			var step = table[relay.Index];
			int rate = int.Parse(Settings.GetValueOrDefault("RelayRewardRate", "100"));
			rewards.Add(new Dictionary<string, object> { ["Type"] = (int)step._rewardType, ["AssetCode"] = (long)step._rewardCode, ["Count"] = step._rewardValue * rate / 100 });
			relay = relays[user.UserId] = (relay.Index + 1, DateTime.Now);
			reply.Values["paramStr"] = relay.Index.ToString();
			reply.Values["resultStr1"] = Millis(relay.Last).ToString();
		}
	}
}
