/*
 * Fills a reward guide popup for one of four reward types. The type chooses an icon, a localized
 * title and info text, and two parallel lists of rank labels and reward amounts. Rows under the
 * first child are reused, or created from the list_guide prefab, and are stacked vertically. Each
 * row shows a rank, an amount and the icon.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_Guide : MonoBehaviour 
{
	public GameObject list_guide;

	public void SetType( int _type ) 
	{
		// _txt and _data are parallel, so index i pairs a rank label with its amount. Each case
		// adds the same number of entries to both lists.
		List<string> _txt = new List<string>();
		List<int> _data = new List<int>();
		string _iconName = string.Empty;
		string _title = string.Empty;
		string _info = string.Empty;
		
		switch (_type) 
		{
			case 0://클랜 쟁탈전
				_iconName = "key_treasure3";
				_title = Localization.Get("Clan Reward Title");
				_info = Localization.Get("Clan Reward Guide");
				_txt.Add("1");
				_txt.Add("2");
				_txt.Add("3");
				// A range label such as "4 - 10" gives all of those ranks one amount.
				_txt.Add("4 - 10");
				_txt.Add("11 - 20");
				_txt.Add("21 - 50");
				_data.Add(50);
				_data.Add(45);
				_data.Add(40);
				_data.Add(30);
				_data.Add(20);
				_data.Add(10);
				break;
			case 1://클랜보스
				_iconName = "icon_soul";
				_title =Localization.Get("clanRaid_reward_title1");
				_info = Localization.Get("clanRaid_reward_Info1");
				_txt.Add("1");
				_txt.Add("2");
				_txt.Add("3");
				_txt.Add("4");
				_txt.Add("5");
				_txt.Add("6");
				_txt.Add("7");
				_txt.Add("8");
				_txt.Add("9");
				_txt.Add("-");
				_data.Add(200);
				_data.Add(150);
				_data.Add(100);
				_data.Add(60);
				_data.Add(50);
				_data.Add(40);
				_data.Add(30);
				_data.Add(20);
				_data.Add(10);
				_data.Add(3);
				break;		
			case 2://클랜 던전 중반 받는보상
				_iconName = "icon_soul";
				_title = Localization.Get("clanRaid_reward_title0");
				_info = Localization.Get("clanRaid_reward_Info0");
				_txt.Add("1");
				_txt.Add("2");
				_txt.Add("3");
				_txt.Add("4");
				_txt.Add("5");
				_txt.Add("6 - 10");
				_txt.Add("11 - 30");
				_txt.Add("31 - 50");
				_txt.Add("51 - 100");
				_txt.Add("101 - 200");
				_txt.Add("201 - 300");
				_txt.Add("301 - 400");
				_txt.Add("401 - 500");
				_data.Add(450);
				_data.Add(360);
				_data.Add(300);
				_data.Add(240);
				_data.Add(180);
				_data.Add(130);
				_data.Add(100);
				_data.Add(80);
				_data.Add(60);
				_data.Add(40);
				_data.Add(30);
				_data.Add(20);
				_data.Add(10);
				break;		
			case 3:
				//주간 점령전
				_iconName = "icon_soul";
				_title = Localization.Get("clanRaid_reward_title2");
				_info = Localization.Get("clanRaid_reward_Info2");
				_txt.Add("1");
				_txt.Add("2");
				_txt.Add("3");
				_txt.Add("4");
				_txt.Add("5");
				_txt.Add("6");
				_txt.Add("7");
				_txt.Add("8");
				_txt.Add("9");
				_txt.Add("10");
				_txt.Add("11 - 50");
				_txt.Add("51 - 100");
				_data.Add(550);
				_data.Add(450);
				_data.Add(370);
				_data.Add(300);
				_data.Add(240);
				_data.Add(190);
				_data.Add(160);
				_data.Add(130);
				_data.Add(100);
				_data.Add(70);
				_data.Add(40);
				_data.Add(20);
				break;
		}

		// Every row is hidden first so rows left over from a longer list stay hidden. For example,
		// showing type 2's 13 rows and then type 0's 6 leaves rows 6 to 12 hidden.
		Transform content = this.transform.GetChild (0);
		
		for( int i = 0; i < content.childCount; i++ ) content.GetChild(i).gameObject.SetActive( false );
		
		// The row count comes from _data; an unknown type leaves both lists empty, so no rows are
		// shown.
		int count = _data.Count;
		
		for (int i = 0; i < count; i++) 
		{
			Transform itemObj = null;
			// A new row is added only when there are not enough children, so later calls reuse
			// what earlier calls created.
			if( content.childCount <= i ) itemObj = NGUITools.AddChild( content.gameObject, this.list_guide ).transform;
			else itemObj = content.GetChild(i);
			
			itemObj.gameObject.SetActive(true);
			// Positions depend on the total count, so the rows are laid out 82 apart for that
			// count.
			itemObj.localPosition = GameManager.Instance.SetIconArrayPosY(count, i, 82 );
			itemObj.GetChild(0).GetComponent<UILabel>().text = _txt[i];
			// Child 0 is the rank label and child 1 the amount label, such as "x 50", whose own
			// child 0 is the icon sprite.
			itemObj.GetChild(1).GetComponent<UILabel>().text = "x " + _data[i].ToString();
			itemObj.GetChild( 1 ).GetChild(0).GetComponent<UISprite>().spriteName = _iconName;
		}
		
		this.transform.Find("txt_title").GetComponent<UILabel>().text = _title;
		this.transform.Find ("txt_info").GetComponent<UILabel>().text = _info;
	}
	
	void OnStartUI() { }
}
