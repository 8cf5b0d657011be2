// Stand-in server: the clans and what else users do through reward requests. A clan is founded by
// a reward request (54: paramStr the name, resultStr1 the flag), users ask to join it, its master
// takes them in or turns them away, hands the clan on, and members raise and fight its raid. The
// clan's pvp point is the sum of its members' saved guilds' points. The reward requests also keep
// a building's charge count, the ads watched each day, the equipment drawn from the shop, a nickname
// change and the clan buildings' daily rewards; a GM is an account named when the server starts.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace GameServer
{
	internal class Clan
	{
		public int ClanId;
		public string Name;
		public int FlagIndex;
		public int MasterId;
		public DateTime Regist;
		/// <summary>Members in the order they joined, each with their raid record.</summary>
		public readonly List<int> Members = new List<int>();
		public readonly HashSet<int> Promoted = new HashSet<int>();
		public readonly List<(int UserId, DateTime Time)> Requests = new List<(int, DateTime)>();
		public readonly Dictionary<int, (long Point, int Attacks, int TotalAttacks)> Raid = new Dictionary<int, (long, int, int)>();
		/// <summary>The raid: 0 none up, 1 a boss up; the member attacking it and its points.</summary>
		public int RaidState;
		public int RaidLevel;
		public int RaidStateCount;
		public int RaidAttackId;
		public int RaidRegUser;
		public DateTime RaidReg;
		public DateTime RaidAttack;
		public DateTime RaidClear;
		public long RaidPoint;
		public long RaidTotalPoint;
	}

	internal partial class World
	{
		private const int MaxClanMembers = 30;

		private readonly List<Clan> clans = new List<Clan>();
		private readonly HashSet<string> gmAccounts = new HashSet<string>();
		/// <summary>Per user: building charge counts, the day's ads, drawn equipment, clan build rewards taken.</summary>
		private readonly Dictionary<(int UserId, int Code), long> buildCharges = new Dictionary<(int, int), long>();
		private readonly Dictionary<(int UserId, DateTime Day, string Type), int> adsWatched = new Dictionary<(int, DateTime, string), int>();
		private readonly Dictionary<int, (int Normal, int Epic, List<int> Codes)> equipHistory = new Dictionary<int, (int, int, List<int>)>();
		private readonly Dictionary<(int UserId, int Build), DateTime> clanBuildRewards = new Dictionary<(int, int), DateTime>();

		public World(IEnumerable<string> gms)
		{
			gmAccounts.UnionWith(gms);
		}

		private Clan ClanOf(Account user)
		{
			return clans.Find(c => c.Members.Contains(user.UserId));
		}

		private static long Millis(DateTime time)
		{
			return time == default ? 0L : new DateTimeOffset(time).ToUnixTimeMilliseconds();
		}

		/// <summary>A number from the user's saved guild (game data 1, "Data_Guild"), 0 when none is saved.</summary>
		private static int GuildInt(Account account, string name)
		{
			if (!account.GameData.TryGetValue((1, "Data_Guild"), out string json))
				return 0;
			return JsonDocument.Parse(json).RootElement.TryGetProperty(name, out var value) && value.ValueKind == JsonValueKind.Number ? value.GetInt32() : 0;
		}

		private static long BestKnightLevel(Account account)
		{
			long best = 0;
			foreach (var knight in account.Knights.Values)
				if (knight.TryGetValue("Level", out var level))
					best = Math.Max(best, Convert.ToInt64(level));
			return best;
		}

		/// <summary>The job (the client's knight table) of the user's knight of the highest level, the first of them; 0 without one.</summary>
		private static int BestKnightJob(Account account)
		{
			var best = account.Knights.Values.OrderByDescending(k => k.TryGetValue("Level", out var level) ? Convert.ToInt64(level) : 0).FirstOrDefault();
			return best == null ? 0 : KnightJob(best);
		}

		/// <summary>A stored knight's job, from the client's knight table; 0 for a code the table doesn't hold.</summary>
		private static int KnightJob(Dictionary<string, object> knight)
		{
			return GameAsset.AssetManager.Instance.KnightList.FindCode(Convert.ToInt32(knight["Code"]))?._job ?? 0;
		}

		private int ClanPvpPoint(Clan clan)
		{
			int sum = 0;
			foreach (int id in clan.Members)
				sum += GuildInt(accounts.Find(a => a.UserId == id), "pvpPoint");
			return sum;
		}

		private Dictionary<string, object> ClanRecord(Clan clan)
		{
			var record = new Dictionary<string, object>();
			if (clan == null)
				return record;
			record["ClanID"] = clan.ClanId;
			record["ClanName"] = clan.Name;
			record["Level"] = 1;
			record["UserCount"] = clan.Members.Count;
			record["SlotCount"] = MaxClanMembers;
			record["MasterID"] = clan.MasterId;
			record["MasterName"] = accounts.Find(a => a.UserId == clan.MasterId).NickName;
			record["RegistTick"] = Millis(clan.Regist);
			record["FlagIndex"] = clan.FlagIndex;
			record["PvpPoint"] = ClanPvpPoint(clan);
			record["RaidLevel"] = clan.RaidLevel;
			record["RaidPoint"] = clan.RaidPoint;
			record["RaidTotalPoint"] = clan.RaidTotalPoint;
			record["RaidStateCount"] = clan.RaidStateCount;
			record["RaidAttackID"] = clan.RaidAttackId;
			record["RaidClearTick"] = Millis(clan.RaidClear);
			record["RaidAttackTick"] = Millis(clan.RaidAttack);
			return record;
		}

		private Dictionary<string, object> UserRecord(int userId)
		{
			var account = accounts.Find(a => a.UserId == userId);
			return new Dictionary<string, object>
			{
				["UserID"] = userId,
				["NickName"] = account.NickName,
				["guildLevel"] = GuildInt(account, "level"),
				["knightLevel"] = BestKnightLevel(account),
				["loginTick"] = Millis(account.GameLogin),
				["PvpPoint"] = GuildInt(account, "pvpPoint"),
			};
		}

		private List<Dictionary<string, object>> MemberRecords(Clan clan)
		{
			var list = new List<Dictionary<string, object>>();
			if (clan == null)
				return list;
			foreach (int id in clan.Members)
			{
				var record = UserRecord(id);
				// 4 is the master, 1 a member; a promoted member carries LongParam3 1.
				record["MemberType"] = id == clan.MasterId ? 4 : 1;
				record["LongParam3"] = clan.Promoted.Contains(id) ? 1L : 0L;
				list.Add(record);
			}
			return list;
		}

		private List<Dictionary<string, object>> RaidRecords(Clan clan)
		{
			var list = new List<Dictionary<string, object>>();
			if (clan == null)
				return list;
			foreach (int id in clan.Members)
			{
				clan.Raid.TryGetValue(id, out var raid);
				list.Add(new Dictionary<string, object> { ["UserID"] = id, ["RaidPoint"] = raid.Point, ["RaidAttackCount"] = raid.Attacks, ["RaidTotalAtkCount"] = raid.TotalAttacks });
			}
			return list;
		}

		private void ClanAction(Account user, Request request, Reply reply)
		{
			var clan = ClanOf(user);
			switch (request.ActionId)
			{
				case 2014:
					foreach (var field in ClanRecord(clan))
						reply.Values[field.Key] = field.Value;
					break;
				case 2015:
					reply.Values["ClanID"] = clan?.ClanId ?? 0;
					reply.Values["Children_1"] = MemberRecords(clan);
					reply.Values["Children_2"] = RaidRecords(clan);
					break;
				case 2016:
				{
					// The requests to the user's clan, for its master.
					var list = new List<Dictionary<string, object>>();
					if (clan != null && clan.MasterId == user.UserId)
					{
						foreach (var (userId, time) in clan.Requests)
						{
							var record = UserRecord(userId);
							record["registTick"] = Millis(time);
							list.Add(record);
						}
					}
					reply.Values["ClanID"] = clan?.ClanId ?? 0;
					reply.Values["Children_1"] = list;
					break;
				}
				case 2018:
				{
					var list = new List<Dictionary<string, object>>();
					foreach (var asked in clans)
					{
						int index = asked.Requests.FindIndex(r => r.UserId == user.UserId);
						if (index >= 0)
							list.Add(new Dictionary<string, object> { ["ClanID"] = asked.ClanId, ["ClanName"] = asked.Name, ["RegistTick"] = Millis(asked.Requests[index].Time), ["FlagIndex"] = asked.FlagIndex });
					}
					reply.Values["Children_1"] = list;
					break;
				}
				case 2020:
				case 2021:
				{
					int id = request.Int("FindClanID");
					string name = request.Str("FindClanName");
					var found = clans.Find(c => id != 0 ? c.ClanId == id : c.Name == name);
					if (found == null)
					{
						reply.Fail(NotFound, "no such clan");
						return;
					}
					foreach (var field in ClanRecord(found))
						reply.Values[field.Key] = field.Value;
					reply.Values["Children_1"] = MemberRecords(found);
					break;
				}
				case 2026:
				{
					// The two reward buildings (eBuildIndex DailyReward, AutoRaid): 1 while a member
					// has not taken the building's reward today (reward request 71).
					var rewards = new List<Dictionary<string, object>>();
					for (int build = 0; build < 2; build++)
					{
						bool taken = clanBuildRewards.TryGetValue((user.UserId, build), out var day) && day == DateTime.Today;
						rewards.Add(new Dictionary<string, object> { ["BuildReward"] = clan != null && !taken ? 1 : 0 });
					}
					reply.Values["ClanID"] = clan?.ClanId ?? 0;
					reply.Values["RaidCount"] = clan != null && clan.Raid.TryGetValue(user.UserId, out var raid) ? raid.Attacks : 0;
					reply.Values["Children_1"] = rewards;
					break;
				}
				case 2028:
					foreach (var field in ClanRecord(clan))
						reply.Values[field.Key] = field.Value;
					if (clan != null)
					{
						reply.Values["ClearType"] = clan.RaidState;
						reply.Values["MonLV"] = clan.RaidLevel + 1;
						reply.Values["RegTick"] = Millis(clan.RaidReg);
						reply.Values["RegUserID"] = clan.RaidRegUser;
					}
					reply.Values["Children_2"] = RaidRecords(clan);
					break;
				case 2104: SearchClans(user, request, reply); break;
				case 2105: ClanCommand(user, clan, request, reply); break;
			}
		}

		private void SearchClans(Account user, Request request, Reply reply)
		{
			// CmdType 0 recommends up to ClanCount clans with room, other than the user's own;
			// any other finds the clan of ClanID or, without one, of ClanName.
			int id = request.Int("ClanID");
			string name = request.Str("ClanName");
			var list = new List<Dictionary<string, object>>();
			foreach (var clan in clans)
			{
				bool match = request.Int("CmdType") == 0
					? !clan.Members.Contains(user.UserId) && clan.Members.Count < MaxClanMembers
					: id != 0 ? clan.ClanId == id : clan.Name == name;
				if (!match || list.Count >= Math.Max(1, request.Int("ClanCount")))
					continue;
				var record = ClanRecord(clan);
				record["RequestFlag"] = clan.Requests.Exists(r => r.UserId == user.UserId) ? 1 : 0;
				list.Add(record);
			}
			reply.Values["Children_1"] = list;
		}

		private void ClanCommand(Account user, Clan clan, Request request, Reply reply)
		{
			int target = request.Int("TargetID");
			bool master = clan != null && clan.MasterId == user.UserId;
			var asked = clans.Find(c => c.ClanId == target);
			switch (request.Int("CmdType"))
			{
				case 1: // ask to join the clan TargetID
					if (clan != null || asked == null)
						break;
					if (!asked.Requests.Exists(r => r.UserId == user.UserId))
						asked.Requests.Add((user.UserId, DateTime.Now));
					return;
				case 2: // take the request back
					asked?.Requests.RemoveAll(r => r.UserId == user.UserId);
					if (asked != null)
						return;
					break;
				case 3: // leave
					if (clan == null || master)
						break;
					clan.Members.Remove(user.UserId);
					return;
				case 10: // the master takes the user TargetID in
					if (!master || !clan.Requests.Exists(r => r.UserId == target) || clan.Members.Count >= MaxClanMembers || clans.Exists(c => c.Members.Contains(target)))
						break;
					foreach (var other in clans)
						other.Requests.RemoveAll(r => r.UserId == target);
					clan.Members.Add(target);
					return;
				case 11: // or turns the request away
					if (!master)
						break;
					clan.Requests.RemoveAll(r => r.UserId == target);
					return;
				case 12: // expels a member
					if (!master || target == user.UserId || !clan.Members.Remove(target))
						break;
					return;
				case 13: // hands the clan on
					if (!master || !clan.Members.Contains(target))
						break;
					clan.MasterId = target;
					reply.Values["ResultParam1"] = accounts.Find(a => a.UserId == target).NickName;
					return;
				case 20: // promotes a member
					if (!master || !clan.Members.Contains(target))
						break;
					clan.Promoted.Add(target);
					return;
				case 30: // raises a raid boss
					if (clan == null || clan.RaidState == 1)
						break;
					clan.RaidState = 1;
					clan.RaidStateCount++;
					clan.RaidReg = DateTime.Now;
					clan.RaidRegUser = user.UserId;
					clan.RaidPoint = 0;
					return;
				case 31: // attacks it
				{
					if (clan == null || clan.RaidState != 1 || (clan.RaidAttackId != 0 && clan.RaidAttackId != user.UserId))
						break;
					clan.RaidAttackId = user.UserId;
					clan.RaidAttack = DateTime.Now;
					clan.Raid.TryGetValue(user.UserId, out var raid);
					clan.Raid[user.UserId] = (raid.Point, raid.Attacks + 1, raid.TotalAttacks + 1);
					return;
				}
				case 32: // retreats
					if (clan == null || clan.RaidAttackId != user.UserId)
						break;
					clan.RaidAttackId = 0;
					return;
				case 33: // the damage done since the last report (InputParam1)
				{
					if (clan == null || clan.RaidAttackId != user.UserId)
						break;
					long damage = long.TryParse(request.Str("InputParam1"), out long d) ? d : 0;
					clan.Raid.TryGetValue(user.UserId, out var raid);
					clan.Raid[user.UserId] = (raid.Point + damage, raid.Attacks, raid.TotalAttacks);
					clan.RaidPoint += damage;
					clan.RaidTotalPoint += damage;
					return;
				}
				case 1000: // the master, alone, disbands the clan
					if (!master || clan.Members.Count > 1)
						break;
					clans.Remove(clan);
					return;
			}
			reply.Fail(NotAllowed, "the clan command is not allowed");
		}

		private void ClanRanking(Account user, Reply reply)
		{
			// The clans by the sum of their members' pvp points.
			var ranked = new List<(Clan Clan, int Point)>();
			foreach (var clan in clans)
				ranked.Add((clan, ClanPvpPoint(clan)));
			ranked.Sort((a, b) => a.Point != b.Point ? b.Point.CompareTo(a.Point) : a.Clan.ClanId.CompareTo(b.Clan.ClanId));
			var own = ClanOf(user);
			var list = new List<Dictionary<string, object>>();
			foreach (var (clan, point) in ranked)
			{
				var record = ClanRecord(clan);
				record["RankIdx"] = list.Count + 1;
				record["UserCount"] = clan.Members.Count;
				list.Add(record);
				if (clan != own)
					continue;
				reply.Values["myClanID"] = clan.ClanId;
				reply.Values["myClanName"] = clan.Name;
				reply.Values["myClanRank"] = list.Count;
				reply.Values["myClanUserCount"] = clan.Members.Count;
				reply.Values["myClanPvpPoint"] = point;
			}
			reply.Values["Children_1"] = list;
		}

		/// <summary>What a granted reward request (4100) changes beyond the rewards, by its reqType.</summary>
		private void Rewarded(Account user, Reply reply)
		{
			string param = (string)reply.Values["paramStr"] ?? string.Empty;
			int.TryParse(param, out int code);
			var rewards = (List<Dictionary<string, object>>)reply.Values["Children_1"];
			switch ((int)reply.Values["reqType"])
			{
				case 54: // founds the clan named paramStr with the flag resultStr1
					if (ClanOf(user) != null || param.Length == 0 || clans.Exists(c => c.Name == param))
					{
						reply.Fail(NameTaken, "the user has a clan or the name is taken");
						rewards.Clear();
						return;
					}
					int.TryParse((string)reply.Values["resultStr1"], out int flag);
					var clan = new Clan { ClanId = clans.Count == 0 ? 1 : clans[clans.Count - 1].ClanId + 1, Name = param, FlagIndex = flag, MasterId = user.UserId, Regist = DateTime.Now };
					clan.Members.Add(user.UserId);
					clans.Add(clan);
					foreach (var other in clans)
						other.Requests.RemoveAll(r => r.UserId == user.UserId);
					break;
				case 15: // a building's work: resultStr1 answers the building's charge count
					buildCharges.TryGetValue((user.UserId, code), out long charges);
					reply.Values["resultStr1"] = charges.ToString();
					break;
				case 10: // a knight's finished work at a building: resultStr2 answers the knight's energy, resultStr3 the building's points
					BuildWork(user, code, reply);
					break;
				case 16: // a building's charge, to the count in resultStr1
					buildCharges[(user.UserId, code)] = long.TryParse((string)reply.Values["resultStr1"], out long count) ? count : 0;
					break;
				case 23: // an ad watched to its end: resultStr1 answers the day's count of its type
					var key = (user.UserId, DateTime.Today, param);
					adsWatched[key] = adsWatched.GetValueOrDefault(key) + 1;
					reply.Values["resultStr1"] = adsWatched[key].ToString();
					break;
				case 57: // a nickname change to resultStr1, refused when another user has that name
					string nickName = (string)reply.Values["resultStr1"] ?? string.Empty;
					if (accounts.Exists(a => a != user && a.NickName == nickName))
					{
						reply.Fail(NameTaken, "nickname taken");
						rewards.Clear();
						return;
					}
					user.NickName = nickName;
					break;
				case 2: // a gacha draw or a shop good (37): each equipment got counts a box opened
				case 37:
					var history = History(user);
					foreach (var reward in rewards)
					{
						int type = Convert.ToInt32(reward["Type"]);
						if (type == 12 || type == 99)
							history.Normal++;
						if (type == 12)
							history.Codes.Add(Convert.ToInt32(reward["AssetCode"]));
					}
					equipHistory[user.UserId] = history;
					break;
				case 68: // the book's gift spends 10 boxes (paramStr 1 normal, 2 epic)
					var spent = History(user);
					if (code == 1 && spent.Normal >= 10)
						spent.Normal -= 10;
					else if (code == 2 && spent.Epic >= 10)
						spent.Epic -= 10;
					else
					{
						reply.Fail(NotAllowed, "fewer than 10 boxes opened");
						rewards.Clear();
						return;
					}
					equipHistory[user.UserId] = spent;
					reply.Values["resultStr1"] = spent.Normal.ToString();
					reply.Values["resultStr2"] = spent.Epic.ToString();
					break;
				case 71: // a clan building's daily reward (paramStr its index): resultStr1 answers the rewards left today
					if (ClanOf(user) == null || (clanBuildRewards.TryGetValue((user.UserId, code), out var day) && day == DateTime.Today))
					{
						reply.Fail(NotAllowed, "no clan reward to take today");
						rewards.Clear();
						return;
					}
					clanBuildRewards[(user.UserId, code)] = DateTime.Today;
					reply.Values["resultStr1"] = "0";
					break;
				case 65: // the relay's reward to come, once due (Relay.cs)
					RelayReward(user, reply, rewards);
					break;
			}
		}

		private (int Normal, int Epic, List<int> Codes) History(Account user)
		{
			return equipHistory.TryGetValue(user.UserId, out var history) ? history : (0, 0, new List<int>());
		}

		private void EquipHistory(Account user, Request request, Reply reply)
		{
			var history = History(user);
			reply.Values["ReqType"] = request.Int("ReqType");
			reply.Values["NormalCount"] = history.Normal;
			reply.Values["EpicCount"] = history.Epic;
			var codes = new List<Dictionary<string, object>>();
			foreach (int code in history.Codes)
				codes.Add(new Dictionary<string, object> { ["EquipCode"] = code });
			reply.Values["Children_1"] = codes;
		}

		private void GmCommand(Account user, Request request, Reply reply)
		{
			// Only an account named at the start runs GM commands; 10 counts the users.
			if (!gmAccounts.Contains(user.AccountId))
			{
				reply.Fail(NotAllowed, "the user has no GM level");
				return;
			}
			string target = request.Str("Target");
			if (target.Length > 0 && !accounts.Exists(a => a.NickName == target))
			{
				reply.Fail(NotFound, "no such user");
				return;
			}
			if (request.Int("Type") == 10)
				reply.Values["ResultValue1"] = accounts.Count.ToString();
		}
	}
}
