// Stand-in server: what it keeps in memory during a run and how it answers each action. Accounts,
// nicknames, saved game data, stage scores, knights, items and push ids are the users' own, stored
// when they send them and given back when they load them (the guild, the mailbox and the friends
// from the saved game data); anything the server holds nothing of is an empty list. The pvp
// rankings rank the users by the guilds they saved, the friends' lists recommend the other users,
// the weekly challenge takes the knights the users hold, and a knight's work at a building spends
// from the stored knight and build list by the game's own building table. Store payments cannot be verified
// here, so every verification answers "not paid".
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using ProtoBuf;

namespace GameServer
{
	internal class Account
	{
		public int UserId;
		public string AccountId;
		public string Password;
		public string DeviceId;
		public int AccountType;
		public bool Guest;
		public string LoginToken;
		public string NickName = string.Empty;
		public DateTime LastLogin;
		public DateTime GameLogin;
		public string PushId = string.Empty;
		/// <summary>Saved game data by code and prefs key.</summary>
		public readonly SortedDictionary<(int Code, string Key), string> GameData = new SortedDictionary<(int, string), string>();
		public readonly SortedDictionary<int, Dictionary<string, object>> StageScores = new SortedDictionary<int, Dictionary<string, object>>();
		/// <summary>Knights by id, each a record of the knight fields.</summary>
		public readonly SortedDictionary<long, Dictionary<string, object>> Knights = new SortedDictionary<long, Dictionary<string, object>>();
		public readonly SortedDictionary<int, int> GameItems = new SortedDictionary<int, int>();
		public readonly SortedDictionary<long, int> EquipLocks = new SortedDictionary<long, int>();
	}

	internal partial class World
	{
		private const int NotFound = 1;
		private const int WrongPassword = 2;
		private const int NotLoggedIn = 3;
		private const int NameTaken = 4;
		private const int NotPaid = 5;
		private const int NotAllowed = 6;

		private readonly List<Account> accounts = new List<Account>();
		private readonly Dictionary<string, int> sessions = new Dictionary<string, int>();
		private int nextSession;

		public void Handle(Request request, Reply reply)
		{
			if (!Layouts.Reply.ContainsKey(request.ActionId))
			{
				reply.Fail(NotFound, "unknown action");
				return;
			}
			switch (request.ActionId)
			{
				case 1100: AccountCount(request, reply); return;
				case 1101: RegistAuth(request, reply); return;
				case 1102: QuickAuth(request, reply); return;
			}

			if (request.SessionId == null || !sessions.TryGetValue(request.SessionId, out int userId))
			{
				reply.Fail(NotLoggedIn, "not logged in");
				return;
			}
			var user = accounts.Find(a => a.UserId == userId);
			reply.UserId = user.UserId;
			reply.SessionId = request.SessionId;

			switch (request.ActionId)
			{
				case 1151:
					user.LastLogin = user.GameLogin;
					user.GameLogin = DateTime.Now;
					reply.Values["GmLevel"] = gmAccounts.Contains(user.AccountId) ? 2 : 0;
					if (user.NickName.Length > 0)
						SignedIn(user);
					break;
				case 2000: CreateUser(user, request, reply); break;
				case 2002: LoadGuild(user, reply); break;
				case 2003: reply.Values["Children_1"] = new List<Dictionary<string, object>>(user.Knights.Values); break;
				case 2008: LoadStageScore(user, reply); break;
				case 2009: LoadMail(user, reply); break;
				case 2010: LoadFriends(user, reply); break;
				case 2011: reply.Values["Children_1"] = EventList(); break;
				case 2017: reply.Values["Children_1"] = SettingList(); break;
				case 2007: LoadGameData(user, request, reply); break;
				case 2099:
					reply.Values["reqCode"] = request.Int("reqType");
					reply.Values["lastLoginTime"] = user.LastLogin;
					reply.Values["gameLoginTime"] = user.GameLogin;
					reply.Values["todayFirstLogin"] = user.LastLogin.Date != user.GameLogin.Date;
					break;
				case 2012: PvpRanking(user, reply, false); break;
				case 2022: PvpRanking(user, reply, true); break;
				case 2013: PvpRanking(user, reply, false, "defenseScore"); break;
				case 2023: ClanRanking(user, reply); break;
				case 2025: EquipHistory(user, request, reply); break;
				case 2014:
				case 2015:
				case 2016:
				case 2018:
				case 2020:
				case 2021:
				case 2026:
				case 2028:
				case 2104:
				case 2105:
					ClanAction(user, request, reply);
					break;
				case 2101: FindUser(request, reply); break;
				case 2106: ArenaLadder(user, reply); break;
				case 2108: ClanKnights(request, reply); break;
				case 3000:
				case 3005:
				case 3006:
				case 3008:
				case 3009:
					reply.Fail(NotPaid, "the stand-in server cannot verify a store payment");
					break;
				case 3010:
					reply.Fail(NotPaid, "the stand-in server holds no diamonds of the user");
					break;
				case 3002:
					reply.Fail(NotFound, "no such coupon");
					break;
				case 3007:
					user.PushId = request.Int("Remove") != 0 ? string.Empty : request.Str("RegistrationId");
					break;
				case 4007: SaveGameData(user, request); break;
				case 4008: SaveStageScore(user, request); break;
				case 4100: UserReward(request, reply); Rewarded(user, reply); break;
				case 4102: UpdateGuild(user, request, reply); break;
				case 4103: UpdateKnight(user, request, reply); break;
				case 4104: UpdateGameItem(user, request, reply); break;
				case 4105: UpdateEquip(user, request, reply); break;
				case 5000: StageStart(user, request, reply); break;
				case 5001: StageClear(user, request, reply); break;
				case 10000: GmCommand(user, request, reply); break;
				case 2505: Chat(user, request, reply); break;
			}
		}

		private void AccountCount(Request request, Reply reply)
		{
			// LoginType 3 counts the device's member accounts, 4 its guest accounts.
			bool guest = request.Int("LoginType") == 4;
			string device = request.Str("deviceID");
			reply.Values["MemberCount"] = accounts.FindAll(a => a.DeviceId == device && a.Guest == guest).Count;
		}

		private void RegistAuth(Request request, Reply reply)
		{
			string accountId = request.Str("accountID");
			var account = accountId.Length > 0 ? accounts.Find(a => a.AccountId == accountId) : null;
			if (account == null)
			{
				// A new account; without an account id it is a guest under a new id.
				account = new Account
				{
					UserId = accounts.Count + 1,
					AccountId = accountId,
					Password = request.Str("AccountPwd"),
					DeviceId = request.Str("deviceID"),
					AccountType = request.Int("AccountType"),
					Guest = accountId.Length == 0,
				};
				if (account.Guest)
					account.AccountId = "guest" + account.UserId;
				accounts.Add(account);
			}
			else if (account.Password != request.Str("AccountPwd"))
			{
				reply.Fail(WrongPassword, "wrong password");
				reply.Values["AccountId"] = accountId;
				return;
			}
			SignIn(account, reply);
		}

		private void QuickAuth(Request request, Reply reply)
		{
			string token = request.Str("LoginToken");
			var account = accounts.Find(a => a.LoginToken == token);
			if (account == null)
			{
				reply.Fail(NotFound, "unknown login token");
				return;
			}
			SignIn(account, reply);
		}

		private void SignIn(Account account, Reply reply)
		{
			account.LoginToken = Guid.NewGuid().ToString("N");
			string session = "s" + (++nextSession) + "-" + Guid.NewGuid().ToString("N");
			sessions[session] = account.UserId;
			reply.UserId = account.UserId;
			reply.SessionId = session;
			reply.Values["AccountId"] = account.AccountId;
			reply.Values["DeviceId"] = account.DeviceId;
			reply.Values["EvvafenId"] = account.UserId;
			reply.Values["NickName"] = account.NickName;
			reply.Values["LoginToken"] = account.LoginToken;
			reply.Values["GameToken"] = session;
			reply.Values["GameServerUrl"] = string.Empty;
		}

		private void CreateUser(Account user, Request request, Reply reply)
		{
			string nickName = request.Str("NickName");
			if (accounts.Exists(a => a != user && a.NickName == nickName))
			{
				reply.Fail(NameTaken, "nickname taken");
				return;
			}
			user.NickName = nickName;
			reply.Values["resNickName"] = nickName;
			reply.Values["resRewardCode"] = request.Int("RewardCode");
			SignedIn(user);
		}

		private void FindUser(Request request, Reply reply)
		{
			// RequestType 1 looks the user up by id, any other by nickname.
			int id = request.Int("friendUserId");
			string nickName = request.Str("friendNickName");
			var found = request.Int("RequestType") == 1
				? accounts.Find(a => a.UserId == id)
				: accounts.Find(a => a.NickName.Length > 0 && a.NickName == nickName);
			if (found == null)
			{
				reply.Fail(NotFound, "no such user");
				return;
			}
			reply.Values["UserId"] = found.UserId;
			reply.Values["NickName"] = found.NickName;
			// The icon, guild level, pvp and VIP points as the user saved them, the user's clan, and the job
			// and level of the user's best knight.
			reply.Values["IconIndex"] = GuildInt(found, "iconIndex");
			reply.Values["GuildLevel"] = GuildInt(found, "level");
			reply.Values["PvpPoint"] = GuildInt(found, "pvpPoint");
			reply.Values["VipPoint"] = GuildInt(found, "vipPoint");
			reply.Values["ClanName"] = ClanOf(found)?.Name ?? string.Empty;
			reply.Values["KnightJobType"] = BestKnightJob(found);
			reply.Values["KnightLevel"] = BestKnightLevel(found);
			// Milliseconds since 1970; 0 for a user who never logged in to the game server.
			reply.Values["LoginDate"] = found.GameLogin == default ? 0L : new DateTimeOffset(found.GameLogin).ToUnixTimeMilliseconds();
		}

		/// <summary>The users who saved a guild (game data 1, "Data_Guild"), by their pvp points (or the score named), best first.</summary>
		private List<(Account Account, int Point, JsonElement Guild)> Ranked(string score = "pvpPoint")
		{
			var ranked = new List<(Account Account, int Point, JsonElement Guild)>();
			foreach (var account in accounts)
			{
				if (!account.GameData.TryGetValue((1, "Data_Guild"), out string json))
					continue;
				var guild = JsonDocument.Parse(json).RootElement;
				ranked.Add((account, guild.GetProperty(score).GetInt32(), guild));
			}
			ranked.Sort((a, b) => a.Point != b.Point ? b.Point.CompareTo(a.Point) : a.Account.UserId.CompareTo(b.Account.UserId));
			return ranked;
		}

		private void PvpRanking(Account user, Reply reply, bool ownLeague, string score = "pvpPoint")
		{
			// The ranked users; the league list holds those of the user's own league. The best knight is
			// the one of the highest level; its job and attack are left at 0 here.
			var ranked = Ranked(score);
			int myPoint = ranked.Find(r => r.Account == user).Point;
			ranked.RemoveAll(r => ownLeague && League(r.Point) != League(myPoint));
			var list = new List<Dictionary<string, object>>();
			foreach (var (account, point, guild) in ranked)
			{
				var clanName = guild.GetProperty("clanName");
				list.Add(new Dictionary<string, object>
				{
					["RankIdx"] = list.Count + 1,
					["UserId"] = account.UserId,
					["PvpPoint"] = point,
					["GuildLevel"] = guild.GetProperty("level").GetInt32(),
					["Nickname"] = account.NickName,
					["BestKnightLevel"] = BestKnightLevel(account),
					["VipPoint"] = guild.GetProperty("vipPoint").GetInt32(),
					["KnightCount"] = account.Knights.Count,
					["ClanName"] = clanName.ValueKind == JsonValueKind.String ? clanName.GetString() : string.Empty,
				});
				if (account == user)
					reply.Values["myRank"] = list.Count;
			}
			reply.Values["myPvpPoint"] = myPoint;
			reply.Values["Children_1"] = list;
		}

		// One league per 200 pvp points, 1 to 10, as the client counts them (BALANCE.GetPvpLeague).
		private static int League(int pvpPoint)
		{
			return Math.Clamp(pvpPoint / 200 + 1, 1, 10);
		}

		private void ArenaLadder(Account user, Reply reply)
		{
			// The ladder's ten steps: the other users who saved knights, in the order they joined,
			// each with its saved guild's level and pvp points, its place in the pvp ranking and its
			// knights as "code:level".
			var ranked = Ranked();
			var list = new List<Dictionary<string, object>>();
			foreach (var other in accounts)
			{
				if (other == user || other.Knights.Count == 0 || list.Count == 10)
					continue;
				var knights = new List<string>();
				foreach (var knight in other.Knights.Values)
					knights.Add(knight["Code"] + ":" + (knight.TryGetValue("Level", out var level) ? level : 1));
				list.Add(new Dictionary<string, object>
				{
					["ArenaIndex"] = list.Count + 1,
					["UserId"] = other.UserId,
					["NickName"] = other.NickName,
					["GuildLevel"] = GuildInt(other, "level"),
					["PvpPoint"] = GuildInt(other, "pvpPoint"),
					["PvpRank"] = ranked.FindIndex(r => r.Account == other) + 1,
					["KnightList"] = string.Join(",", knights),
				});
			}
			reply.Values["Children_1"] = list;
		}

		private void ClanKnights(Request request, Reply reply)
		{
			var list = new List<Dictionary<string, object>>();
			foreach (var userId in JsonSerializer.Deserialize<List<int>>(request.Str("StrUserIdList")))
			{
				var member = accounts.Find(a => a.UserId == userId);
				if (member == null)
					continue;
				foreach (var knight in member.Knights.Values)
				{
					list.Add(new Dictionary<string, object>
					{
						["UserID"] = userId,
						["Code"] = knight["Code"],
						["knightLevel"] = knight.TryGetValue("Level", out var level) ? level : 0,
						["weaponLevel"] = knight.TryGetValue("WeaponLevel", out var weapon) ? weapon : 0,
						["equipCode1"] = knight.TryGetValue("equipCode1", out var e1) ? e1 : 0,
						["equipCode2"] = knight.TryGetValue("equipCode2", out var e2) ? e2 : 0,
						["equipCode3"] = knight.TryGetValue("equipCode3", out var e3) ? e3 : 0,
						["equipCode4"] = knight.TryGetValue("equipCode4", out var e4) ? e4 : 0,
					});
				}
			}
			reply.Values["Children_1"] = list;
		}

		// The server's settings as ServerAsset's callers read them: the defaults they fall back on,
		// and the equipment sale's dates (no sale: it starts and ends on the day the server started).
		private static readonly DateTime Started = DateTime.Today;
		private static readonly Dictionary<string, string> Settings = new Dictionary<string, string>
		{
			["EventEquipSell_StDate"] = Started.ToString("yyyy-MM-dd"),
			["EventEquipSell_EdDate"] = Started.ToString("yyyy-MM-dd"),
			["BillingItemEventOn"] = "0",
			["BillingItemEventUrl"] = "0",
			["HotTime_GoldUrl"] = "0",
			["HotTime_ExpUrl"] = "0",
			["PvpWeeklyReawrdRate"] = "1",
		};

		private static List<Dictionary<string, object>> SettingList()
		{
			var list = new List<Dictionary<string, object>>();
			foreach (var setting in Settings)
				list.Add(new Dictionary<string, object> { ["Key"] = setting.Key, ["Value"] = setting.Value });
			return list;
		}

		private static JsonElement? SavedJson(Account user, int code, string key)
		{
			return user.GameData.TryGetValue((code, key), out string json) ? JsonDocument.Parse(json).RootElement : null;
		}

		private static void LoadGuild(Account user, Reply reply)
		{
			// The guild the user saved (game data 1); none saved is not found.
			var guild = SavedJson(user, 1, "Data_Guild");
			if (guild == null)
			{
				reply.Fail(NotFound, "no guild saved");
				return;
			}
			foreach (var (field, name) in new[] { ("Level", "level"), ("Exp", "exp"), ("Gold", "gold"), ("Cash", "cash"), ("Coin", "coin"), ("RedCube", "redCube"), ("Diamond", "diamond") })
				if (guild.Value.TryGetProperty(name, out var value))
					reply.Values[field] = value.GetInt32();
		}

		private void LoadStageScore(Account user, Reply reply)
		{
			// The user's saved scores; the weekly challenge's knights each day of the week are the job
			// types (the client's knight table) of the knights the users hold (four at most, the screen's tabs).
			reply.Values["Children_1"] = new List<Dictionary<string, object>>(user.StageScores.Values);
			var jobs = new SortedSet<int>();
			foreach (var account in accounts)
				foreach (var knight in account.Knights.Values)
					jobs.Add(KnightJob(knight));
			var knights = new List<int>(jobs).GetRange(0, Math.Min(4, jobs.Count));
			var weekly = new List<object>();
			for (int week = 0; week < 7; week++)
				weekly.Add(new { week, knightCodeList = knights });
			reply.Values["WeeklyDataJson"] = knights.Count > 0 ? JsonSerializer.Serialize(weekly) : string.Empty;
			// No extra equipment drops, and the week's knights fight at their own strength.
			reply.Values["WeeklyLevelupRate"] = 1f;
		}

		private static void LoadMail(Account user, Reply reply)
		{
			// The mailbox the user saved (game data 6).
			var list = new List<Dictionary<string, object>>();
			var mails = SavedJson(user, 6, "Data_Mail");
			if (mails != null)
			{
				foreach (var mail in mails.Value.EnumerateArray())
				{
					list.Add(new Dictionary<string, object>
					{
						["UniqueId"] = mail.GetProperty("uID").GetInt64(),
						["SendType"] = mail.GetProperty("sendType").GetInt32(),
						["MailType"] = mail.GetProperty("mailType").GetInt32(),
						["strBody"] = mail.GetProperty("strBody").GetString(),
						["ReceiveTime"] = mail.GetProperty("receiveTime").GetInt64(),
						["RewardType"] = mail.GetProperty("rewardType").GetInt32(),
						["ItemCode"] = mail.GetProperty("itemCode").GetInt32(),
						["ItemCount"] = mail.GetProperty("itemCount").GetInt32(),
						["KeepTime"] = mail.GetProperty("keepTime").GetInt64(),
					});
				}
			}
			reply.Values["TotalMailCount"] = list.Count;
			reply.Values["Children_1"] = list;
		}

		/// <summary>The user ids in one list of a user's saved friends (game data 7).</summary>
		private static HashSet<int> FriendIds(Account user, string list)
		{
			var ids = new HashSet<int>();
			var friends = SavedJson(user, 7, "Data_Friend");
			if (friends != null && friends.Value.TryGetProperty(list, out var entries))
				foreach (var entry in entries.EnumerateArray())
					ids.Add(entry.GetProperty("userID").GetInt32());
			return ids;
		}

		private void LoadFriends(Account user, Reply reply)
		{
			// Friends: the user's own and those who took the user in; received: the users who asked
			// the user; sent: the user's requests; recommended: the other users with a nickname.
			var friends = FriendIds(user, "friendList");
			var received = FriendIds(user, "receiveList");
			var sent = FriendIds(user, "requestList");
			foreach (var other in accounts)
			{
				if (FriendIds(other, "friendList").Contains(user.UserId))
					friends.Add(other.UserId);
				else if (FriendIds(other, "requestList").Contains(user.UserId))
					received.Add(other.UserId);
			}
			received.ExceptWith(friends);
			sent.ExceptWith(friends);
			var lists = new[] { new List<Dictionary<string, object>>(), new List<Dictionary<string, object>>(), new List<Dictionary<string, object>>(), new List<Dictionary<string, object>>() };
			foreach (var other in accounts)
			{
				if (other == user || other.NickName.Length == 0)
					continue;
				int type = friends.Contains(other.UserId) ? 1 : received.Contains(other.UserId) ? 2 : sent.Contains(other.UserId) ? 3 : 4;
				// The friend's best knight: its code (the client's knightJobType) and level.
				var guild = SavedJson(other, 1, "Data_Guild");
				long bestLevel = 0, bestCode = 0;
				foreach (var knight in other.Knights.Values)
				{
					long level = knight.TryGetValue("Level", out var value) ? Convert.ToInt64(value) : 1;
					if (level > bestLevel)
						(bestLevel, bestCode) = (level, Convert.ToInt64(knight["Code"]));
				}
				lists[type - 1].Add(new Dictionary<string, object>
				{
					["UserId"] = other.UserId,
					["FriendType"] = type,
					["NickName"] = other.NickName,
					["IconIndex"] = guild?.GetProperty("iconIndex").GetInt32() ?? 0,
					["GuildLevel"] = guild?.GetProperty("level").GetInt32() ?? 0,
					["PvpPoint"] = guild?.GetProperty("pvpPoint").GetInt32() ?? 0,
					["LoginDate"] = other.GameLogin == default ? 0L : new DateTimeOffset(other.GameLogin).ToUnixTimeMilliseconds(),
					["KnightJobType"] = bestCode,
					["KnightLevel"] = bestLevel,
				});
			}
			for (int i = 0; i < lists.Length; i++)
				reply.Values["Children_" + (i + 1)] = lists[i];
		}

		private static void LoadGameData(Account user, Request request, Reply reply)
		{
			// Code 0 asks for every entry.
			int code = request.Int("GameDataCode");
			var list = new List<Dictionary<string, object>>();
			foreach (var entry in user.GameData)
			{
				if (code == 0 || entry.Key.Code == code)
					list.Add(new Dictionary<string, object> { ["Code"] = entry.Key.Code, ["Key"] = entry.Key.Key, ["Value"] = entry.Value });
			}
			reply.Values["gameDataCode"] = code;
			reply.Values["Children_1"] = list;
		}

		private static void SaveGameData(Account user, Request request)
		{
			// CUserDataPacket: 1 _saveType, 2 dataList of CUserGameData (1 Code, 2 Key, 3 Value).
			var packet = ProtoFields.Read(request.Bytes("Packet"));
			foreach (var data in packet.Messages(2))
				user.GameData[(data.Int(1), data.Str(2))] = data.Str(3);
		}

		private static void SaveStageScore(Account user, Request request)
		{
			// CStageScorePacket: 1 _saveType, 2 stageList of CScoreData (1 StageId, 2 BestScore,
			// 3 BestStarCount, 4 ClearCount).
			var packet = ProtoFields.Read(request.Bytes("Packet"));
			foreach (var score in packet.Messages(2))
			{
				user.StageScores[score.Int(1)] = new Dictionary<string, object>
				{
					["StageId"] = score.Int(1),
					["BestScore"] = score.Int(2),
					["BestStarCount"] = score.Int(3),
					["ClearCount"] = score.Int(4),
				};
			}
		}

		private static void UserReward(Request request, Reply reply)
		{
			// CUserRewardPacket: 1 reqType, 2 isSave, 3 showUI, 4 rewardList of CRewardData (1 type,
			// 2 assetCode, 3 count, 4 itemId, 5 resultStr), 5 paramStr, 6-8 resultStr1-3. The
			// rewards asked for are granted as they are.
			var packet = ProtoFields.Read(request.Bytes("Packet"));
			reply.Values["reqType"] = packet.Int(1);
			reply.Values["paramStr"] = packet.Str(5);
			reply.Values["resultStr1"] = packet.Str(6);
			reply.Values["resultStr2"] = packet.Str(7);
			reply.Values["resultStr3"] = packet.Str(8);
			Console.WriteLine("[server] reward request " + packet.Int(1) + " paramStr " + packet.Str(5));
			var list = new List<Dictionary<string, object>>();
			foreach (var item in packet.Messages(4))
			{
				list.Add(new Dictionary<string, object>
				{
					["Type"] = item.Int(1),
					["AssetCode"] = item.Long(2),
					["Count"] = item.Int(3),
					["ItemId"] = item.Long(4),
					["ResultStr"] = item.Str(5),
				});
			}
			reply.Values["Children_1"] = list;
		}

		private static void BuildWork(Account user, int buildCode, Reply reply)
		{
			// The knight of code resultStr1 (its stored record) and the building (the saved build list, game data 5
			// "Data_Build"): kinds 1 and 3 of the game's building table cost the building's required energy and a
			// point, kind 6 moves points into energy up to 100; energy stays within 0..100, points at 0 or more.
			// Without the knight or the building stored nothing changes and both answers are empty.
			var asset = GameAsset.AssetManager.Instance.BuildList.FindCode(buildCode);
			var knight = user.Knights.Values.FirstOrDefault(k => Convert.ToString(k["Code"]) == (string)reply.Values["resultStr1"]);
			var saveKey = (TalvoLio.BuildManager.GAMEDATA_CODE, "Data_Build");
			var builds = user.GameData.TryGetValue(saveKey, out string saved) ? JsonNode.Parse(saved).AsArray() : new JsonArray();
			var build = builds.FirstOrDefault(b => (int)b["m_code"] == buildCode);
			reply.Values["resultStr2"] = reply.Values["resultStr3"] = string.Empty;
			if (asset == null || knight == null || build == null)
				return;
			int energy = Convert.ToInt32(knight["ActionEnergy"]), point = (int)build["m_point"];
			int moved = asset._buildType == 6 ? Math.Min(100 - energy, point) : 0;
			if (asset._buildType == 1 || asset._buildType == 3)
				(energy, point) = (energy - asset._requireEnergy, point - 1);
			energy = Math.Clamp(energy + moved, 0, 100);
			point = Math.Max(point - moved, 0);
			knight["ActionEnergy"] = (long)energy;
			build["m_point"] = point;
			user.GameData[saveKey] = builds.ToJsonString();
			reply.Values["resultStr2"] = energy.ToString();
			reply.Values["resultStr3"] = point.ToString();
		}

		private static void UpdateKnight(Account user, Request request, Reply reply)
		{
			// StrParam carries the knight's fields as a JSON object; the knight is kept under its
			// Id, or under its code when it has none.
			string json = request.Str("StrParam");
			if (json.StartsWith("{"))
			{
				var knight = new Dictionary<string, object>();
				foreach (var field in JsonDocument.Parse(json).RootElement.EnumerateObject())
				{
					switch (field.Value.ValueKind)
					{
						case JsonValueKind.Number: knight[field.Name] = field.Value.GetInt64(); break;
						case JsonValueKind.True: knight[field.Name] = true; break;
						case JsonValueKind.False: knight[field.Name] = false; break;
						default: knight[field.Name] = field.Value.ToString(); break;
					}
				}
				knight["Code"] = request.Int("KnightCode");
				long id = knight.TryGetValue("Id", out var value) ? Convert.ToInt64(value) : 0;
				if (id == 0)
					knight["Id"] = id = request.Int("KnightCode");
				user.Knights[id] = knight;
			}
			reply.Values["Children_1"] = new List<Dictionary<string, object>>(user.Knights.Values);
		}

		private static void UpdateGameItem(Account user, Request request, Reply reply)
		{
			// IntParam is the count the user now has; 0 removes the item.
			int itemCode = request.Int("ItemCode");
			int count = request.Int("IntParam");
			if (count > 0)
				user.GameItems[itemCode] = count;
			else
				user.GameItems.Remove(itemCode);
			var list = new List<Dictionary<string, object>>();
			foreach (var item in user.GameItems)
				list.Add(new Dictionary<string, object> { ["ItemCode"] = item.Key, ["ItemCount"] = item.Value });
			reply.Values["Children_1"] = list;
		}

		private static void UpdateEquip(Account user, Request request, Reply reply)
		{
			// ReqType 1 locks the item, 2 unlocks it.
			long equipId = request.Long("EquipID");
			int reqType = request.Int("ReqType");
			if (reqType == 1 || reqType == 2)
				user.EquipLocks[equipId] = reqType == 1 ? 1 : 0;
			user.EquipLocks.TryGetValue(equipId, out int locked);
			reply.Values["Children_1"] = new List<Dictionary<string, object>>
			{
				new Dictionary<string, object> { ["EquipID"] = equipId, ["Param1"] = locked },
			};
		}
	}

	/// <summary>The fields of a protobuf message, read with protobuf-net's ProtoReader by field number.</summary>
	internal class ProtoFields
	{
		private readonly Dictionary<int, List<object>> fields = new Dictionary<int, List<object>>();

		public static ProtoFields Read(byte[] data)
		{
			var message = new ProtoFields();
			using var reader = ProtoReader.Create(new MemoryStream(data ?? new byte[0]), null, null);
			int field;
			while ((field = reader.ReadFieldHeader()) > 0)
			{
				if (!message.fields.TryGetValue(field, out var values))
					message.fields[field] = values = new List<object>();
				switch (reader.WireType)
				{
					case WireType.Variant: values.Add(reader.ReadInt64()); break;
					case WireType.String: values.Add(ProtoReader.AppendBytes(null, reader)); break;
					default: reader.SkipField(); break;
				}
			}
			return message;
		}

		public long Long(int field) { return fields.TryGetValue(field, out var v) ? (long)v[0] : 0L; }
		public int Int(int field) { return (int)Long(field); }
		public string Str(int field) { return fields.TryGetValue(field, out var v) ? System.Text.Encoding.UTF8.GetString((byte[])v[0]) : null; }

		public List<ProtoFields> Messages(int field)
		{
			var list = new List<ProtoFields>();
			if (fields.TryGetValue(field, out var values))
				foreach (byte[] bytes in values)
					list.Add(Read(bytes));
			return list;
		}
	}
}
