// Stand-in server: a stage's start (5000) and result (5001), from the client's own stage table and from what it
// keeps of the user: the guild it saved (game data 1, read and kept with the client's own guild classes) and its
// items. A start spends the stage's hearts (_needHeart, charged up to now as the client charges them), an undead
// stage a ticket (item 10012004), a weekly stage a try and a pvp match a pvp heart; without them it is refused with
// the client's message for it. A result gives the coins the play counted and, for a won stage, its clear gold and its
// reward (the reward table's rows of its reward code); a won arena step moves the user to the next step and pays its
// red cubes (BALANCE.RewardArenaCount). The changes go to the user as the asset updates the client applies (4102
// ChangeAssetValue, 4104).
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using TalvoLio;

namespace GameServer
{
	internal partial class World
	{
		private const int UndeadTicket = 10012004;

		/// <summary>Each user's start that the server agreed to: its seed, mode and stage.</summary>
		private readonly Dictionary<int, (int Seed, int Mode, GameAsset.AssetStageData Stage)> starts = new Dictionary<int, (int, int, GameAsset.AssetStageData)>();
		private int lastSeed;

		private static HiGuildData SavedGuild(Account user)
		{
			return user.GameData.TryGetValue((GuildManager.GAMEDATA_CODE, GuildManager.PREFS_GUILD), out string json) ? new HiGuildData(JsonConvert.DeserializeObject<SaveGuildData>(json)) : null;
		}

		private static void KeepGuild(Account user, HiGuildData guild)
		{
			user.GameData[(GuildManager.GAMEDATA_CODE, GuildManager.PREFS_GUILD)] = JsonConvert.SerializeObject(new SaveGuildData(guild));
		}

		private void PushAsset(Account user, int asset, long value, string str = "")
		{
			Push(user.UserId, 4102, new Dictionary<string, object> { ["ReqType"] = (int)eUpdateGuildType.ChangeAssetValue, ["IntParam"] = asset, ["LongParam"] = value, ["StrParam"] = str });
		}

		private void PushItem(Account user, int code)
		{
			var item = new Dictionary<string, object> { ["ItemCode"] = code, ["ItemCount"] = user.GameItems[code] };
			Push(user.UserId, 4104, new Dictionary<string, object> { ["ItemCode"] = code, ["Children_1"] = new List<Dictionary<string, object>> { item } });
		}

		/// <summary>A won stage's reward: one row of the reward table's rows of its reward code, drawn by weight with
		/// the start's seed, pays its gold or one of its items.</summary>
		private void StageReward(Account user, HiGuildData guild, GameAsset.AssetStageData stage, int seed)
		{
			GameAsset.AssetManager.Instance.GameReward.FindRewardList(stage._rewardCode, out var rows);
			var random = new Random(seed);
			int pick = random.Next(Math.Max(1, rows.Sum(r => r._probability)));
			var row = rows.FirstOrDefault(r => (pick -= r._probability) < 0);
			if (row == null)
				return;
			if (row._rewardType == eAssetType.GOLD)
				guild.AddGold(row._rewardValue);
			var codes = new[] { row._code1, row._code2, row._code3, row._code4, row._code5, row._code6, row._code7, row._code8, row._code9, row._code10 }.Where(c => c > 0).ToArray();
			if (row._rewardType != eAssetType.ETC_ITEM || codes.Length == 0)
				return;
			int code = codes[random.Next(codes.Length)];
			user.GameItems[code] = user.GameItems.GetValueOrDefault(code) + row._rewardValue;
			PushItem(user, code);
			Console.WriteLine("[server] stage reward: item " + code);
		}

		private void StageStart(Account user, Request request, Reply reply)
		{
			// CStageStartPacket: 1 _modeType, 2 _stageId, 3 _knightCodeList, 4 _paramList, 5 _weeklyLevel, 6 _vipLevel,
			// 7 _directClear. A user who saved no guild has nothing of it checked or spent.
			var packet = ProtoFields.Read(request.Bytes("Packet"));
			int mode = packet.Int(1);
			var stage = GameAsset.AssetManager.Instance.StageList.FindID(packet.Int(2));
			var guild = SavedGuild(user);
			var hearts = guild?.GetHeartData((int)eHeartType.StageHeart);
			var pvpHearts = guild?.GetHeartData((int)eHeartType.PvpHeart);
			foreach (var heart in guild?.heartList ?? new List<HiHeartData>())
				heart.Charge(Millis(DateTime.Now), guild.GetMaxHeart(heart.type));
			int need = guild == null || stage == null ? 0 : stage._needHeart;
			int ticket = mode == StageManager.MODE_UNDEAD ? int.Parse(Settings.GetValueOrDefault("NeedUndeadTicket", "1")) : 0;
			user.GameItems.TryGetValue(UndeadTicket, out int tickets);
			string refusal = need > 0 && hearts.count < need ? "errorMsg_018"
				: tickets < ticket ? "errorCode_11015"
				: guild != null && mode == StageManager.MODE_WEEKLY && guild.weeklyCount <= 0 ? "errorMsg_018"
				: guild != null && mode == StageManager.MODE_PVP && pvpHearts.count <= 0 ? "errorMsg_102"
				: null;
			if (refusal != null)
			{
				reply.Fail(NotAllowed, "the start is refused");
				reply.Values["langKey"] = refusal;
				return;
			}
			if (guild != null)
			{
				hearts.SetHeart(hearts.count - need);
				if (mode == StageManager.MODE_WEEKLY)
					guild.SetWeeklyCount(guild.weeklyCount - 1);
				if (mode == StageManager.MODE_PVP)
					pvpHearts.SetHeart(pvpHearts.count - 1);
				KeepGuild(user, guild);
			}
			if (need > 0)
				PushAsset(user, eAssetType.StageHeart1, hearts.count, hearts.chargeTime.ToString());
			if (ticket > 0)
			{
				user.GameItems[UndeadTicket] = tickets - ticket;
				PushItem(user, UndeadTicket);
			}
			Console.WriteLine("[server] stage start, mode " + mode + " stage " + packet.Int(2) + ": " + need + " hearts and " + ticket + " tickets spent");
			starts[user.UserId] = (++lastSeed, mode, stage);
			reply.Values["StageSeed"] = lastSeed;
		}

		private void StageClear(Account user, Request request, Reply reply)
		{
			// CStageClearPacket: 1 _stageSeed, 2 _isClear, 3 _goldCount, 4 _starGrade, 5 _clearScore, 6 _paramList,
			// 7 _vipLevel. Only the result of the user's last agreed start counts, once.
			var packet = ProtoFields.Read(request.Bytes("Packet"));
			var guild = SavedGuild(user);
			if (!starts.Remove(user.UserId, out var start) || start.Seed != packet.Int(1) || guild == null)
			{
				reply.Fail(NotAllowed, "no such start");
				return;
			}
			bool clear = packet.Int(2) != 0;
			int clearGold = clear && start.Stage != null ? start.Stage._clearGold : 0;
			guild.AddGold(packet.Int(3) + clearGold);
			if (clear && start.Stage != null)
				StageReward(user, guild, start.Stage, start.Seed);
			PushAsset(user, eAssetType.Coin1, guild.gold);
			if (clear && start.Mode == StageManager.MODE_ARENA)
			{
				guild.AddRedCube(BALANCE.RewardArenaCount(guild.arenaIndex));
				guild.SetArenaIndex(guild.arenaIndex + 1);
				PushAsset(user, eAssetType.Coin4, guild.redCube);
				PushAsset(user, eAssetType.ArenaPoint, guild.arenaIndex);
			}
			Console.WriteLine("[server] stage result, mode " + start.Mode + (clear ? " won" : " lost") + ": " + clearGold + " clear gold and " + packet.Int(3) + " coins, gold " + guild.gold + ", arena step " + guild.arenaIndex + ", red cubes " + guild.redCube);
			KeepGuild(user, guild);
		}
	}
}
