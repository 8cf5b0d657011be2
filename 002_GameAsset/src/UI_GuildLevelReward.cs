using UnityEngine;
using GameAsset;

/// <summary>
/// The guild reward window (prefab UI/set_guild, registered and opened by UI_ClanScene.UIOn_Guild).
/// "pages" holds one page per GuildRewardTabType, named after it; the level page lists one row per row
/// of the GuildReward table: level, gold and gems.
/// </summary>
public class UI_GuildLevelReward : MonoBehaviour
{
	public GameObject rewardRow;

	Transform pages;
	int curTab = -1;

	void Awake()
	{
		pages = transform.Find("pages");
	}

	void OnStartGuildUI()
	{
		RefreshTabs((int)GuildRewardTabType.Level, false);
	}

	void OnCloseGuildUI()
	{
		curTab = -1;
	}

	/// <summary>
	/// Shows page _tab and hides the others; the page is drawn again only when the tab changes or
	/// _refresh is set.
	/// </summary>
	public void RefreshTabs(int _tab, bool _refresh)
	{
		if (curTab == _tab && !_refresh)
			return;
		curTab = _tab;

		foreach (GuildRewardTabType tab in System.Enum.GetValues(typeof(GuildRewardTabType)))
			pages.Find(tab.ToString()).gameObject.SetActive((int)tab == _tab);

		if (_tab == (int)GuildRewardTabType.Level)
			ShowLevelRewards(pages.Find(GuildRewardTabType.Level.ToString()).Find("grid"));
	}

	void ShowLevelRewards(Transform grid)
	{
		int count = AssetManager.Instance.GuildReward.GetCount();
		for (int i = 0; i < count; i++)
		{
			AssetGuildReward reward = AssetManager.Instance.GuildReward[i];
			Transform row = (i < grid.childCount) ? grid.GetChild(i) : NGUITools.AddChild(grid.gameObject, rewardRow).transform;
			row.Find("num_level").GetComponent<UILabel>().text = reward._level.ToString();
			row.Find("num_gold").GetComponent<UILabel>().text = reward._rewardGold.ToString();
			row.Find("num_gem").GetComponent<UILabel>().text = reward._rewardCash.ToString();
		}
	}
}
