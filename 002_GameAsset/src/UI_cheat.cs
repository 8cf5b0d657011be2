/*
 * Drives a two-page debug panel that edits the local player's progress and inventory through the
 * game's singleton managers, and for some actions sends a GM command over GameAction. Start shows
 * page 0 and caches the Cha_Control_House on the object tagged Player. SetCheatPage switches the
 * active child panel and refills its labels from ScoreManager, KnightManager and GuildManager.
 * Page 2 holds five per-slot grade counters that cycle from 1 to MaxEquipGrade and decide which
 * starting equipment the AddEquip buttons grant. Most handlers change manager state and then
 * refresh the affected labels or house character slots themselves.
 */
using System;
using UnityEngine;
using TalvoLio;
using DordeRex;
using PrinoNia;
using GameAsset;

public class UI_cheat : MonoBehaviour
{
	/// <summary>
	/// Upper bound of the grade counters. Plus wraps from 6 back to 1 and Minus wraps from 1 down
	/// to 6, so each counter stays within 1..6 and picks a sprite from star_circle_1 to
	/// star_circle_6.
	/// </summary>
	private const int MaxEquipGrade = 6;

	/// <summary>
	/// Index of the visible page, either 0 or 1. Click_NextPage toggles it with modulo 2.
	/// </summary>
	private int select_page = 0;

	/// <summary>
	/// Cached in Start and used by Cheat_Heart. Other handlers look the component up again by the
	/// Player tag.
	/// </summary>
	Cha_Control_House script_cha;
	/// <summary>
	/// Weapon level shown by UIUpgrade. It is set from the main knight when page 1 opens, and from
	/// CheatWeaponLevel's return value afterwards.
	/// </summary>
	int cur_weaponLevel;

	/// <summary>
	/// Grade selections per equipment slot, held only in this component and starting at 1. They
	/// survive page switches because OnStartPage2 redraws the icons from them instead of resetting
	/// them.
	/// </summary>
	int equip_head_grade = 1;
	int equip_body_grade = 1;
	int equip_etc_grade = 1;
	int equip_pet_grade = 1;
	int equip_wing_grade = 1;


	/// <summary>
	/// Page setup runs before script_cha is assigned. This works because page 0's setup never reads
	/// script_cha.
	/// </summary>
	void Start()
	{
		SetCheatPage(select_page);

		script_cha = GameObject.FindWithTag("Player").GetComponent<Cha_Control_House>();
	}

	void OnOpenCheat()
	{
		// Sends the same type-10 GM command that SetCheatPage sends on every page change.
		SendGMCommand("", 10, 0, 0, "");
	}

	void OnCloseCheat()
	{

	}

	public void CloseUI()
	{
		Singleton<UI_Control>.Instance.CloseUI(eGUISetID.Cheat);
	}

	/// <summary>
	/// Sends the type-10 GM command first, then activates exactly one of Page1 and Page2 and fills
	/// it. Any other value is stored in select_page but changes neither panel; Click_NextPage only
	/// ever passes 0 or 1.
	/// </summary>
	public void SetCheatPage(int _page)
	{
		SendGMCommand("", 10, 0, 0, "");

		select_page = _page;

		switch(select_page)
		{
		case 0:
			transform.Find("Panel/Page1").gameObject.SetActive(true);
			transform.Find("Panel/Page2").gameObject.SetActive(false);

			OnStartPage1();
			break;

		case 1:
			transform.Find("Panel/Page1").gameObject.SetActive(false);
			transform.Find("Panel/Page2").gameObject.SetActive(true);

			OnStartPage2();
			break;
		}
	}

	void OnStartPage1()
	{
		// stage
		int chapter = Singleton<ScoreManager>.Instance.GetHighChapter();
		// Passing the current high chapter to SetChapter rewrites the same value when it is below
		// 52 and redraws the chapter label.
		SetChapter(chapter);


		// weapon
		KnightPlayer know = Singleton<KnightManager>.Instance.GetMainKnight();
		// UIUpgrade reads this field, so the field must be set before the call.
		cur_weaponLevel = (int)know.weaponLevel;
		UIUpgrade();



		// guild level
		int guild_lv = Singleton<GuildManager>.Instance.GetLevel();
		transform.Find("Panel/Page1/guild/name").GetComponent<UILabel>().text = "Guild_Level : " + guild_lv;
	}

	void OnStartPage2()
	{
		// Redraws the five grade icons from the stored counters, then the quest point label, then
		// the clear-count text from LoadData.
		Transform trans = transform.Find("Panel/Page2");

		// test_equipment
		trans.Find("bt_equip_head/icon_grade").GetComponent<UISprite>().spriteName = "star_circle_" + equip_head_grade;
		trans.Find("bt_equip_body/icon_grade").GetComponent<UISprite>().spriteName = "star_circle_" + equip_body_grade;
		trans.Find("bt_equip_etc/icon_grade").GetComponent<UISprite>().spriteName = "star_circle_" + equip_etc_grade;
		trans.Find("bt_equip_wing/icon_grade").GetComponent<UISprite>().spriteName = "star_circle_" + equip_wing_grade;
		trans.Find("bt_equip_pet/icon_grade").GetComponent<UISprite>().spriteName = "star_circle_" + equip_pet_grade;

		trans.Find("questPoint").GetChild(0).GetComponent<UILabel>().text = "Quest Point : " + Singleton<GuildManager>.Instance.GetQuestClearPoint();
		
		LoadData();
	}

	/// <summary>
	/// Sums m_ClearCount over every HiScoreData in ScoreManager's list. For example, three entries
	/// with 10, 4 and 0 clears show 14, and an empty list shows 0.
	/// </summary>
	void LoadData()
	{
		int stage_clear_count = 0;
		int chapter_count = Singleton<ScoreManager>.Instance.m_scoreList.Count;
		for(int i = 0; i < chapter_count; i++)
		{
			HiScoreData hdata = Singleton<ScoreManager>.Instance.m_scoreList[i];

			stage_clear_count += hdata.m_Data.m_ClearCount;
		}

		Transform trans = transform.Find("Panel/Page2");

		string str = "stage clear count : " + stage_clear_count + "\n";
		
		trans.Find("set_data/txt_data").GetComponent<UILabel>().text = str;
	}

	public void Click_NextPage()
	{
		// (0+1)%2 = 1 and (1+1)%2 = 0, so the button alternates between the two pages.
		SetCheatPage((select_page+1) % 2);
	}
	
	/// <summary>
	/// Each Plus/Minus pair changes one counter with wrap-around and updates only that slot's icon.
	/// The chosen grade is used later by the matching Cheat_AddEquip method.
	/// </summary>
	public void Cheat_Head_Plus()
	{
		equip_head_grade++;
		if (equip_head_grade > MaxEquipGrade)
			equip_head_grade = 1;

		transform.Find("Panel/Page2/bt_equip_head/icon_grade").GetComponent<UISprite>().spriteName = "star_circle_" + equip_head_grade;

	}

	public void Cheat_Head_Minus()
	{
		equip_head_grade--;
		if (equip_head_grade <= 0)
			equip_head_grade = MaxEquipGrade;

		transform.Find("Panel/Page2/bt_equip_head/icon_grade").GetComponent<UISprite>().spriteName = "star_circle_" + equip_head_grade;
	}

	public void Cheat_Body_Plus()
	{
		equip_body_grade++;
		if (equip_body_grade > MaxEquipGrade)
			equip_body_grade = 1;

		transform.Find("Panel/Page2/bt_equip_body/icon_grade").GetComponent<UISprite>().spriteName = "star_circle_" + equip_body_grade;
	}

	public void Cheat_Body_Minus()
	{
		equip_body_grade--;
		if (equip_body_grade <= 0)
			equip_body_grade = MaxEquipGrade;

		transform.Find("Panel/Page2/bt_equip_body/icon_grade").GetComponent<UISprite>().spriteName = "star_circle_" + equip_body_grade;
	}

	public void Cheat_Etc_Plus()
	{
		equip_etc_grade++;
		if (equip_etc_grade > MaxEquipGrade)
			equip_etc_grade = 1;

		transform.Find("Panel/Page2/bt_equip_etc/icon_grade").GetComponent<UISprite>().spriteName = "star_circle_" + equip_etc_grade;
	}

	public void Cheat_Etc_Minus()
	{
		equip_etc_grade--;
		if (equip_etc_grade <= 0)
			equip_etc_grade = MaxEquipGrade;

		transform.Find("Panel/Page2/bt_equip_etc/icon_grade").GetComponent<UISprite>().spriteName = "star_circle_" + equip_etc_grade;
	}

	public void Cheat_Pet_Plus()
	{
		equip_pet_grade++;
		if (equip_pet_grade > MaxEquipGrade)
			equip_pet_grade = 1;

		transform.Find("Panel/Page2/bt_equip_pet/icon_grade").GetComponent<UISprite>().spriteName = "star_circle_" + equip_pet_grade;
	}

	public void Cheat_Pet_Minus()
	{
		equip_pet_grade--;
		if (equip_pet_grade <= 0)
			equip_pet_grade = MaxEquipGrade;

		transform.Find("Panel/Page2/bt_equip_pet/icon_grade").GetComponent<UISprite>().spriteName = "star_circle_" + equip_pet_grade;
	}

	public void Cheat_Wing_Plus()
	{
		equip_wing_grade++;
		if (equip_wing_grade > MaxEquipGrade)
			equip_wing_grade = 1;

		transform.Find("Panel/Page2/bt_equip_wing/icon_grade").GetComponent<UISprite>().spriteName = "star_circle_" + equip_wing_grade;
	}

	public void Cheat_Wing_Minus()
	{
		equip_wing_grade--;
		if (equip_wing_grade <= 0)
			equip_wing_grade = MaxEquipGrade;

		transform.Find("Panel/Page2/bt_equip_wing/icon_grade").GetComponent<UISprite>().spriteName = "star_circle_" + equip_wing_grade;
	}

	/// <summary>
	/// Adds to the inventory every equipment asset whose _type is 11, whose _grade equals the head
	/// counter and whose _startItem is 1, then calls SaveData once for that type. If no asset
	/// matches, nothing is added but SaveData still runs. The other four AddEquip methods repeat
	/// this pattern with types 12 to 15 and their own counters.
	/// </summary>
	public void Cheat_AddEquip_Head()
	{
		int _type = 11;
		int _grade = equip_head_grade;
		for (int i = 0; i < Singleton<AssetManager>.Instance.EquipList.GetCount(); i++)
		{
			AssetEquipData asset = Singleton<AssetManager>.Instance.EquipList[i];
			if(asset._type == _type && asset._grade == _grade && asset._startItem == 1)
			{
				Singleton<InvenManager>.Instance.NewInvenItem(0, asset._code, 0, false);
			}
		}

		Singleton<InvenManager>.Instance.SaveData(0, _type, 0);
	}

	public void Cheat_AddEquip_Body()
	{
		int _type = 12;
		int _grade = equip_body_grade;
		for (int i = 0; i < Singleton<AssetManager>.Instance.EquipList.GetCount(); i++)
		{
			AssetEquipData asset = Singleton<AssetManager>.Instance.EquipList[i];
			if(asset._type == _type && asset._grade == _grade && asset._startItem == 1)
			{
				Singleton<InvenManager>.Instance.NewInvenItem(0, asset._code, 0, false);
			}
		}

		Singleton<InvenManager>.Instance.SaveData(0, _type, 0);
	}

	public void Cheat_AddEquip_Etc()
	{
		int _type = 13;
		int _grade = equip_etc_grade;
		for (int i = 0; i < Singleton<AssetManager>.Instance.EquipList.GetCount(); i++)
		{
			AssetEquipData asset = Singleton<AssetManager>.Instance.EquipList[i];
			if(asset._type == _type && asset._grade == _grade && asset._startItem == 1)
			{
				Singleton<InvenManager>.Instance.NewInvenItem(0, asset._code, 0, false);
			}
		}

		Singleton<InvenManager>.Instance.SaveData(0, _type, 0);
	}

	public void Cheat_AddEquip_Pet()
	{
		int _type = 14;
		int _grade = equip_pet_grade;
		for (int i = 0; i < Singleton<AssetManager>.Instance.EquipList.GetCount(); i++)
		{
			AssetEquipData asset = Singleton<AssetManager>.Instance.EquipList[i];
			if(asset._type == _type && asset._grade == _grade && asset._startItem == 1)
			{
				Singleton<InvenManager>.Instance.NewInvenItem(0, asset._code, 0, false);
			}
		}

		Singleton<InvenManager>.Instance.SaveData(0, _type, 0);
	}

	public void Cheat_AddEquip_Wing()
	{
		int _type = 15;
		int _grade = equip_wing_grade;
		for (int i = 0; i < Singleton<AssetManager>.Instance.EquipList.GetCount(); i++)
		{
			AssetEquipData asset = Singleton<AssetManager>.Instance.EquipList[i];
			if(asset._type == _type && asset._grade == _grade && asset._startItem == 1)
			{
				Singleton<InvenManager>.Instance.NewInvenItem(0, asset._code, 0, false);
			}
		}

		Singleton<InvenManager>.Instance.SaveData(0, _type, 0);
	}
	

	/// <summary>
	/// Clears InvenManager's data before saving everything, so the save runs on the cleared
	/// inventory.
	/// </summary>
	public void Cheat_Equip_DeleteAll()
	{
		Singleton<InvenManager>.Instance.ClearData();
		Singleton<InvenManager>.Instance.SaveAllData(true);
	}


	public void Cheat_EventDummy()
	{
		Singleton<GuildManager>.Instance.SetFullHouseObj(true);
	}

	/// <summary>
	/// Sends GM command 101, then sets local values: GuildManager hearts to max, and every knight's
	/// action energy via SetActionEnergy(100, 0) with that knight's house slot refreshed. It also
	/// fills dungeon tickets and PvP hearts. It relies on script_cha having been found in Start.
	/// </summary>
	public void Cheat_Heart()
	{
		SendGMCommand("", 101, 0, 0, "");


		//heart
		Singleton<GuildManager>.Instance.SetHeartAllMax(0);
		for(int i = 0; i < Singleton<KnightManager>.Instance.GetCount(); i++)
		{
			KnightPlayer knight = Singleton<KnightManager>.Instance.ltKnightPlayer[i];
			knight.SetActionEnergy(100, 0);
			
			script_cha.RefreshCharacterSlot_Index(knight);
		}


		// pvp
		Singleton<DailyDungeonManager>.Instance.SetFullTicket(true);
		Singleton<GuildManager>.Instance.SetFullPvpHeart(false);


	}

	/// <summary>
	/// Each currency cheat calls ChargeMoney with a fixed amount for one eTowerCostType: 500000
	/// Money, 1000 Gem, 1000 Star or 5000 RedCube. The remaining arguments are true and 9999 in all
	/// four.
	/// </summary>
	public void Cheat_Gold()
	{
		int _value = 500000;

		Singleton<GuildManager>.Instance.ChargeMoney(eTowerCostType.Money, _value, true, 9999);
	}

	public void Cheat_Gem()
	{
		int _value = 1000;

		Singleton<GuildManager>.Instance.ChargeMoney(eTowerCostType.Gem, _value, true, 9999);
	}

	public void Cheat_Coin()
	{
		int _value = 1000;

		Singleton<GuildManager>.Instance.ChargeMoney(eTowerCostType.Star, _value, true, 9999);
	}

	public void Cheat_RedCube()
	{
		int _value = 5000;

		Singleton<GuildManager>.Instance.ChargeMoney(eTowerCostType.RedCube, _value, true, 9999);
	}

	/// <summary>
	/// Posts the literal text as a normal chat message through NetChat rather than through
	/// SendGMCommand.
	/// </summary>
	public void Cheat_Invite()
	{
		NetChat.Instance.SendNormalMessage("!invitefriend");
	}

	public void Max_Full_Gauge()
	{
		// Sends GM command 100, runs OnTodayFirstLogin, and sets industry_point through SetParam
		// before refreshing the house build icons.
		SendGMCommand("", 100, 0, 0, "");


		GuildManager game_info = Singleton<GuildManager>.Instance;
		
		game_info.OnTodayFirstLogin();
		game_info.SetParam(eUserInfoType.industry_point, 3, 200);

		UI_House ui = GameObject.FindWithTag("ui").GetComponent<UI_House>();
		ui.RefreshBuildIconPoint();
		
		// This local shadows the cached field and is looked up fresh. Every knight's slot is
		// refreshed only when the component was found.
		Cha_Control_House script_cha = GameObject.FindWithTag("Player").GetComponent<Cha_Control_House>();
		if(script_cha != null)
		{
			for (int i=0; i<Singleton<KnightManager>.Instance.GetCount(); i++)
			{
				KnightPlayer knight = Singleton<KnightManager>.Instance.ltKnightPlayer[i];
				
				script_cha.RefreshCharacterSlot_Index(knight);
			}
		}
	}
	
	// guildlevel
	public void Cheat_GuildLevel_Plus()
	{
		// Raises the level by one with no upper bound here, then refreshes the house UI. The level
		// is read back for the label, so the label shows what SetLevel actually stored.
		int guild_lv = Singleton<GuildManager>.Instance.GetLevel() + 1;
		Singleton<GuildManager>.Instance.SetLevel(guild_lv, 9999);

		UI_House ui = GameObject.FindWithTag("ui").GetComponent<UI_House>();
		ui.RefreshGuildLevel();

		guild_lv = Singleton<GuildManager>.Instance.GetLevel();
		transform.Find("Panel/Page1/guild/name").GetComponent<UILabel>().text = "Guild Level : " + guild_lv;
	}
	
	/// <summary>
	/// Lowers the level but clamps it at 1: level 1 stays 1 and level 5 becomes 4. The label again
	/// reads the stored value back.
	/// </summary>
	public void Cheat_GuildLevel_Minus()
	{
		int guild_lv = Singleton<GuildManager>.Instance.GetLevel();
		guild_lv = guild_lv - 1;
		if( guild_lv < 1)
			guild_lv = 1;
		Singleton<GuildManager>.Instance.SetLevel(guild_lv, 9999);

		UI_House ui = GameObject.FindWithTag("ui").GetComponent<UI_House>();
		ui.RefreshGuildLevel();

		guild_lv = Singleton<GuildManager>.Instance.GetLevel();
		transform.Find("Panel/Page1/guild/name").GetComponent<UILabel>().text = "Guild_Level : " + guild_lv;
	}

	/// <summary>
	/// CheatWeaponLevel(true) is called here and CheatWeaponLevel(false) in the Minus handler. The
	/// returned value becomes cur_weaponLevel, so the label shows whatever the character component
	/// returns.
	/// </summary>
	public void Cheat_UpgradePlus()
	{
		Cha_Control_House cha = GameObject.FindWithTag("Player").GetComponent<Cha_Control_House>();
		cur_weaponLevel = cha.CheatWeaponLevel(true);
		UIUpgrade();
	}
	
	
	public void Cheat_UpgradeMinus()
	{
		Cha_Control_House cha = GameObject.FindWithTag("Player").GetComponent<Cha_Control_House>();
		cur_weaponLevel = cha.CheatWeaponLevel(false);
		UIUpgrade();
	}

	/// <summary>
	/// Each level cheat sets the main knight's level grade to 14, then its level to 30, 50 or 100.
	/// It then refreshes that knight's house slot through a freshly found Cha_Control_House.
	/// </summary>
	public void Cheat_Leve_30()
	{
		KnightPlayer knight = Singleton<KnightManager>.Instance.GetMainKnight();
		
		knight.SetLevelGrade(14, 9999);
		knight.SetLevel(30, false, true);
		
		Cha_Control_House script_cha = GameObject.FindWithTag("Player").GetComponent<Cha_Control_House>();

		script_cha.RefreshCharacterSlot_Index(knight);
	}
	
	public void Cheat_Level_50()
	{
		KnightPlayer knight = Singleton<KnightManager>.Instance.GetMainKnight();

		knight.SetLevelGrade(14, 9999);
		knight.SetLevel(50, false, true);

		Cha_Control_House script_cha = GameObject.FindWithTag("Player").GetComponent<Cha_Control_House>();

		script_cha.RefreshCharacterSlot_Index(knight);
	}
	
	public void Cheat_Level_100()
	{
		KnightPlayer knight = Singleton<KnightManager>.Instance.GetMainKnight();

		knight.SetLevelGrade(14, 9999);
		knight.SetLevel(100, false, true);

		Cha_Control_House script_cha = GameObject.FindWithTag("Player").GetComponent<Cha_Control_House>();

		script_cha.RefreshCharacterSlot_Index(knight);
	}
	
	
	/// <summary>
	/// Adds 100 of each listed item code, and 10 of the last four, through GuildItemManager.NewItem
	/// with false as the third argument. It saves once at the end, so any new code must be added
	/// before the SaveData call.
	/// </summary>
	public void Cheat_Medal()
	{
		GuildItemManager itm = Singleton<GuildItemManager>.Instance;
		int cnt = 100;

		itm.NewItem(10001101, cnt, false);
		itm.NewItem(10001102, cnt, false);
		itm.NewItem(10001103, cnt, false);
		itm.NewItem(10001104, cnt, false);
		itm.NewItem(10001201, cnt, false);
		itm.NewItem(10001202, cnt, false);
		itm.NewItem(10001203, cnt, false);
		itm.NewItem(10001204, cnt, false);
		itm.NewItem(10001301, cnt, false);
		itm.NewItem(10001302, cnt, false);
		itm.NewItem(10001303, cnt, false);
		itm.NewItem(10001304, cnt, false);
		itm.NewItem(10001401, cnt, false);
		itm.NewItem(10001402, cnt, false);
		itm.NewItem(10001403, cnt, false);
		itm.NewItem(10001404, cnt, false);
		itm.NewItem(10001501, cnt, false);
		itm.NewItem(10001502, cnt, false);
		itm.NewItem(10001503, cnt, false);
		itm.NewItem(10001504, cnt, false);

		itm.NewItem(10004101, cnt, false);
		itm.NewItem(10004102, cnt, false);
		itm.NewItem(10004103, cnt, false);
		itm.NewItem(10004104, cnt, false);
		itm.NewItem(10004201, cnt, false);
		itm.NewItem(10004202, cnt, false);
		itm.NewItem(10004203, cnt, false);
		itm.NewItem(10004204, cnt, false);

		itm.NewItem(10003102, cnt, false);
		itm.NewItem(10005501, cnt, false);
		itm.NewItem(10005502, cnt, false);
		itm.NewItem(10005503, cnt, false);
		itm.NewItem(10005504, cnt, false);
		itm.NewItem(10005505, cnt, false);
		itm.NewItem(10003103, cnt, false);

		itm.NewItem(10007101, cnt, false);
		itm.NewItem(10007102, cnt, false);
		itm.NewItem(10007103, cnt, false);
		itm.NewItem(10007104, cnt, false);

		itm.NewItem(10006101, cnt, false);
		itm.NewItem(10006102, cnt, false);
		itm.NewItem(10006103, cnt, false);
		itm.NewItem(10006104, cnt, false);
		itm.NewItem(10006105, cnt, false);

		itm.NewItem(10009101, cnt, false);
		itm.NewItem(10009102, cnt, false);
		itm.NewItem(10009103, cnt, false);
		itm.NewItem(10009104, cnt, false);
		itm.NewItem(10009105, cnt, false);

		itm.NewItem(10010001, cnt, false);
		itm.NewItem(10010002, cnt, false);
		itm.NewItem(10010003, cnt, false);
		itm.NewItem(10010004, cnt, false);
		itm.NewItem(10010005, cnt, false);
		itm.NewItem(10011001, cnt, false);

		itm.NewItem(10012001, 10, false);
		itm.NewItem(10012002, 10, false);
		itm.NewItem(10012003, 10, false);
		itm.NewItem(10012004, 10, false);

		Singleton<GuildItemManager>.Instance.SaveData(9999, 0);
	}
	
	
	/// <summary>
	/// Moves the high chapter up by one through SetChapter. SetChapter drops values of 52 or more,
	/// so repeated presses stop there.
	/// </summary>
	public void Cheat_Chapter_Plus()
	{
		int chapter = Singleton<ScoreManager>.Instance.GetHighChapter();
		int value = chapter+1;

		SetChapter(value);
	}
	

	public void Cheat_Chapter_Minus()
	{	
		int chapter = Singleton<ScoreManager>.Instance.GetHighChapter();
		int value = chapter-1;

		SetChapter(value);
	}

	/// <summary>
	/// Writes the chapter only when it is below 52, then reads back whatever ScoreManager holds and
	/// displays it one-based. A stored 0 shows Chapter : 1, and a stored 51 shows Chapter : 52.
	/// </summary>
	void SetChapter(int _chapter)
	{
		if (_chapter < 52)
		{
			Singleton<ScoreManager>.Instance.SetHighChapter(_chapter);
		}

		int alive_chapter = Singleton<ScoreManager>.Instance.GetHighChapter();
		transform.GetChild(0).Find("Page1/stage").GetChild(0).GetComponent<UILabel>().text = "Chapter : " + (alive_chapter+1);
	}

	public void Cheat_QuestPoint_Plus()
	{
		int chapter = Singleton<ScoreManager>.Instance.GetHighChapter();
		int value = chapter+80;

		SetQuestPoint(value);
	}

	public void Cheat_QuestPoint_Minus()
	{	
		int chapter = Singleton<ScoreManager>.Instance.GetHighChapter();
		int value = chapter-80;

		SetQuestPoint(value);
	}

	/// <summary>
	/// The label shows GuildManager.GetQuestClearPoint(), the same source OnStartPage2 uses.
	/// </summary>
	void SetQuestPoint(int _point)
	{
		transform.GetChild(0).Find("Page2/questPoint").GetChild(0).GetComponent<UILabel>().text = "Quest Point : " + Singleton<GuildManager>.Instance.GetQuestClearPoint();
	}
	
	void UIUpgrade()
	{
		// Shows cur_weaponLevel in the page-1 weapon label. Callers set the field before calling
		// this.
		transform.GetChild(0).Find("Page1/weapon").GetChild(0).GetComponent<UILabel>().text = "Weapon Level : " +  cur_weaponLevel;
	}


	/// <summary>
	/// Builds an ActionParam with Target, Type and three values and sends it as the GMCommand
	/// protocol, with NetUser.Recv_GMCommand as the reply handler. It is static, so it needs no
	/// panel instance. Every caller in this class passes empty strings and zeros apart from the
	/// type (10, 100 or 101).
	/// </summary>
	public static void SendGMCommand(string inTarget, int inType, int inValue1, int inValue2, string inValue3)
	{
		ActionParam param = new ActionParam();

		param["Target"] = inTarget;		// 누구대상으로 동작할지
		param["Type"] = inType;		// 동작하는 GM 커맨트의 번호
		param["Value1"] = inValue1;		// 추가 동작0 (동작하는 GM커맨드에 따라 사용됨)
		param["Value2"] = inValue2;		// 추가 동작1 (동작하는 GM커맨드에 따라 사용됨)
		param["Value3"] = inValue3;		// 추가 동작2 (동작하는 GM커맨드에 따라 사용됨)

		GameAction.Send((int)GameAction.eActionProtocolType.GMCommand, param, true, NetUser.Recv_GMCommand);
	}
	

	
	private void ShowUserCount(string _count)
	{
		// Writes the given text into the num_user label found directly under the first child.
		transform.GetChild(0).Find("num_user").GetComponent<UILabel>().text = _count;
	}


}
