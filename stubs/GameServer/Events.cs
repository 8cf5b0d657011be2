// Stand-in server: the running events' achievements (2011), kept as the server's settings are. The one event
// that runs is the level-up ladder that the house's level-up reward screen shows (UI_LvUpReward): achievements
// 201 to 210, one goal every ten guild levels (ConditionValue2), each with a reward of the kinds RewardManager
// names (gold, cash, an item of the client's item table). It keeps no user's progress in them.
using System.Collections.Generic;

namespace GameServer
{
	internal partial class World
	{
		private static readonly (int Type, int Code, int Count)[] LevelUpRewards =
		{
			(eAssetType.GOLD, 0, 10000),
			(eAssetType.ETC_ITEM, 10001201, 5),
			(eAssetType.CASH, 0, 30),
			(eAssetType.ETC_ITEM, 10001301, 5),
			(eAssetType.GOLD, 0, 50000),
			(eAssetType.CASH, 0, 50),
			(eAssetType.ETC_ITEM, 10001401, 3),
			(eAssetType.GOLD, 0, 100000),
			(eAssetType.CASH, 0, 100),
			(eAssetType.ETC_ITEM, 10001501, 1),
		};

		private static List<Dictionary<string, object>> EventList()
		{
			var list = new List<Dictionary<string, object>>();
			foreach (var (type, code, count) in LevelUpRewards)
			{
				list.Add(new Dictionary<string, object>
				{
					["AchiveId"] = 201 + list.Count,
					["ConditionValue2"] = 10 * (list.Count + 1),
					["RewardType"] = type,
					["RewardCode"] = code,
					["RewardCount"] = count,
				});
			}
			return list;
		}
	}
}
