/*
 * Runs the weekly-mode panel: a job tab strip, a level stepper, a reward table with drop rates,
 * and a three-slot team. Awake builds a 5×5 grid of reward buttons whose indices encode row and
 * column. It also picks the tab matching StageManager's current weekly job type. OnStartUI loads
 * today's knight code list and calls SetTabIndex, which sets the job type, restyles the tabs,
 * reads the level bounds and calls DrawUI. DrawUI is the central redraw: it clamps the level,
 * fetches the stage, fills rates and icons, pins the matching knight into slot 0, and shows the
 * start button only for a full team. Team edits go through UI_House's knight list and come back
 * through SelectKnightConfirm. StageStart launches mode 12 when the weekly count is positive.
 */
using UnityEngine;
using System;
using DordeRex;
using TalvoLio;
using Spine;
using GameAsset;
using PacketModel;
using System.Collections.Generic;

public class UIStage_Weekly : MonoBehaviour {
	public Transform set_stageInfo;
	Transform set_repeatClear;
	public GameObject list_reward;
	public Transform set_reward;

	public Transform set_cha;

	/// <summary>
	/// Refilled by each DrawUI. OpenPopupUI indexes its rows, and DrawUI pairs them with the five
	/// reward rows Awake created.
	/// </summary>
	List<AssetGameReward>	listRewardData = new List<AssetGameReward>();

	UI_House	script_UI_House;
	Transform myTransform;

   /// <summary>
   /// Assigned in OnStartUI. DrawUI and SetTabIndex index it, so they depend on OnStartUI having
   /// run first.
   /// </summary>
   List<int>	knightCodeList;

	AssetStageData stageAssetData;

	/// <summary>
	/// DrawUI keeps this within 1..curMaxLevel. ChapterNext and ChapterPrev step it by one inside
	/// those bounds.
	/// </summary>
	int curLevel = 1;
	int curMaxLevel = 1;
	int curAtk;

	/// <summary>
	/// The team slot chosen in SelectKnight and filled by SelectKnightConfirm. Slot 0 is rejected,
	/// so in practice it is 1 or 2.
	/// </summary>
	int selectKnightSlot;
	Transform bt_stageStart;
	public Transform tabs;
	int tabIndex;

	void Awake() {

		myTransform = transform;
		set_repeatClear = set_cha.Find("set_repeatClear");

		bt_stageStart = myTransform.Find("bt_stageStart");

		script_UI_House = GameObject.FindWithTag("ui").GetComponent<UI_House>();

		// 보상보기 팝업
		for(int i = 0; i < 5; i++) {
			Transform ci = NGUITools.AddChild(set_reward.gameObject, list_reward).transform;
			ci.localPosition = GameManager.Instance.SetIconArrayPosY(5, i, 66);

			for(int j = 0; j < 5; j++) {
				// Each button's index encodes row i and column j as i*10+j+1. Row 2, column 3
				// gives 24, which OpenPopupUI splits into row 2 and code field 4.
				ci.GetChild(j).GetComponent<ButtonHelper>().index = i * 10 + j + 1;
				EventDelegate.Add(ci.GetChild(j).GetComponent<UIButton>().onClick, OpenPopupUI);
			}

			// Odd rows hide their background to give alternating stripes.
			if(i % 2 == 1) {
				ci.Find("bg").gameObject.SetActive(false);
			}
		}


		List<int> jobTypeIDList = Singleton<StageManager>.Instance.GetTodayWeeklyData().knightCodeList;

		// If the current job type is not in today's list, tabIndex stays at its default 0.
		for(int i = 0; i < jobTypeIDList.Count; i++) {
			if(Singleton<StageManager>.Instance.m_weeklyJobType == jobTypeIDList[i]) {
				tabIndex = i;
				break;
			}
		}
	}

	//=========================== 이벤트 함수

	public void StageStart() {
		if((int)Singleton<GuildManager>.Instance.GetData().weeklyCount <= 0) {
			GameManager.Instance.SimpleError("errorMsg_018");
			return;
		}

		Singleton<StageManager>.Instance.SetStageMode(12, stageAssetData);
	}

	public void WeeklyRepeatReward(int _chapterNum) {
      // When at least 10 clears have accumulated, one reward is granted and 10 are deducted
      // locally. 23 clears leave 13, which are sent in resultStr1. Below 10, nothing happens.
      if((int)Singleton<GuildManager>.Instance.GetData().weeklyClearCount >= 10) {
			CUserRewardPacket rewardPacket = new CUserRewardPacket(52, true, true);
			rewardPacket.AddReward(99, 650001002, 1, 0, string.Empty);

			Singleton<GuildManager>.Instance.GetData().AddWeeklyClearCount(-10);
			int count = (int)Singleton<GuildManager>.Instance.GetData().weeklyClearCount;
			rewardPacket.resultStr1 = count.ToString();

			// The gauge refresh is registered both as the callback action and as the creation
			// callback, so it runs after the reward flow.
			Singleton<RewardManager>.Instance.SetCallbackAction(RefrshRepeatGauge);
			Singleton<RewardManager>.Instance.Create(rewardPacket, RefrshRepeatGauge);
			
      }
	}

   void RefrshRepeatGauge() {
      int count = (int)Singleton<GuildManager>.Instance.GetData().weeklyClearCount;

		// The gauge is count/10, so 7 clears show 0.7. At 10 or more the reward icon animates;
		// below 10 it stops and is reset to identity rotation and unit scale.
		set_repeatClear.GetChild(0).GetComponent<UIProgressBar>().value = count / 10f;

		Animation anim = set_repeatClear.Find("bt_reward").GetChild(0).animation;
		if(count < 10) {
			anim.Stop();
			anim.transform.rotation = Quaternion.identity;
			anim.transform.localScale = Vector3.one;
		} else {
			anim.Play();
		}
	}

   

	void DrawUI() {
      RefrshRepeatGauge();

		curAtk = 0;
		curMaxLevel = Singleton<StageManager>.Instance.GetWeeklyMaxLevel();
		curLevel = Mathf.Clamp(curLevel, 1, curMaxLevel);

		// The level is pushed to StageManager before the stage is fetched, since the stage asset
		// is read from the manager afterwards.
		Singleton<StageManager>.Instance.SetWeeklyLevel(curLevel);

		stageAssetData = Singleton<StageManager>.Instance.GetWeekelyStageAsset();
		// With no stage asset, everything after the gauge refresh keeps its previous contents.
		if(stageAssetData == null) {
			return;
		}

      Singleton<AssetManager>.Instance.GameReward.FindRewardList(stageAssetData._rewardCode, out listRewardData);

      set_stageInfo.Find("txt_lv").GetComponent<UILabel>().text = curLevel.ToString() + "[sub]/" + Singleton<StageManager>.Instance.GetWeeklyMaxLevel().ToString() + "[/sub]";
      set_stageInfo.Find("img").GetComponent<UISprite>().spriteName = "chaList_" + knightCodeList[tabIndex].ToString();

      if(listRewardData.Count > 0) {
			float[] rate = new float[5];
			// Each level above 1 adds 10% to the upper reward rates. Level 5 gives 1.4.
			float rewardPlus = 1f + 0.1f * (curLevel - 1);

			rate[1] = Singleton<StageManager>.Instance.m_weeklyEquipItemRate2 * Singleton<StageManager>.Instance.m_weeklyLevelupRate * rewardPlus;
			rate[2] = Singleton<StageManager>.Instance.m_weeklyEquipItemRate3 * Singleton<StageManager>.Instance.m_weeklyLevelupRate * rewardPlus;
			rate[3] = Singleton<StageManager>.Instance.m_weeklyEquipItemRate4 * Singleton<StageManager>.Instance.m_weeklyLevelupRate * rewardPlus;
			rate[4] = Singleton<StageManager>.Instance.m_weeklyEquipItemRate5 * Singleton<StageManager>.Instance.m_weeklyLevelupRate * rewardPlus;
			// Row 0 gets the remainder, clamped to 0..100. Upper rates of 10, 5, 3 and 2 leave 80.
			// The upper rates themselves are not clamped.
			rate[0] = 100f -  (rate[1] + rate[2] + rate[3] + rate[4]);

			rate[0] = Mathf.Clamp(rate[0], 0f, 100f);


         for(int i = 0; i < listRewardData.Count; i++) {
            Transform ti = set_reward.GetChild(i);


				// The rate is rounded to one decimal before display. Row i shows rate[i], which
				// ties the reward list to at most five rows.
				rate[i] = (float)Math.Round((double)rate[i], 1);
				string rateResult = "[c][ffff00]" + (rate[i]).ToString() + "[/c][-]%";
				Transform rateInfo = ti.Find("txt_rate");
				rateInfo.GetComponent<UILabel>().text = rateResult;
				rateInfo.animation.Play();


				int[] itemList = new int[5];
            itemList[0] = listRewardData[i]._code1;
            itemList[1] = listRewardData[i]._code2;
            itemList[2] = listRewardData[i]._code3;
            itemList[3] = listRewardData[i]._code4;
            itemList[4] = listRewardData[i]._code5;

            for(int j = 0; j < 5; j++) {
               // Zero codes are skipped, leaving that icon's previous sprites in place.
               if(itemList[j] != 0) {
                  ti.GetChild(j).GetChild(0).GetComponent<UISprite>().spriteName = Singleton<RewardManager>.Instance.GetIconName(listRewardData[i]._rewardType, itemList[j]);
                  ti.GetChild(j).GetChild(1).GetComponent<UISprite>().spriteName = "star_circle_" + Singleton<RewardManager>.Instance.GetGrade(listRewardData[i]._rewardType, itemList[j]);
               }
            }
         }
      }


		// The stage's required job decides slot 0. If an owned, non-raiding knight matches, it is
		// pinned there and removed from slots 1–2 so it cannot appear twice. Otherwise slot 0 is
		// cleared and txt_info names the required job.
		KnightPlayer stagePlay = Singleton<KnightManager>.Instance.FindJob((short)stageAssetData._jobType1);

      if(stagePlay != null && !stagePlay.GetEnterRaid()) {
			Singleton<KnightManager>.Instance.SetWeeklyTeamPlayer(0, stagePlay);
			for(int i = 1; i < 3; i++) {
				if(Singleton<KnightManager>.Instance.GetWeeklyTeamPlayer(i) == stagePlay) {
					Singleton<KnightManager>.Instance.SetWeeklyTeamPlayer(i, null);
				}
			}
			myTransform.Find("txt_info").GetComponent<UILabel>().text = Localization.Get("errorMsg_014");
      } else {
			Singleton<KnightManager>.Instance.SetWeeklyTeamPlayer(0, null);
			AssetKnightData confirmKnight = Singleton<AssetManager>.Instance.KnightList.FindJob((short)stageAssetData._jobType1);
         string errorText = string.Format(Localization.Get("errorMsg_050"), Localization.Get("knight_name_"+confirmKnight._job) );
			myTransform.Find("txt_info").GetComponent<UILabel>().text = errorText;
      }

      int teamCount = 0;
		bool isMainKnight = false;
		// Only filled, non-raiding slots count toward teamCount and curAtk. The others show an
		// empty portrait.
		for(int i = 0; i < 3; i++) {
			KnightPlayer points = Singleton<KnightManager>.Instance.GetWeeklyTeamPlayer(i);
			Transform ti = set_cha.GetChild(i);

			if(points != null && !points.GetEnterRaid()) {
				GameManager.Instance.SetPortrait(points, ti.GetChild(0), ti.GetChild(1), ti.GetChild(2));
				ti.GetChild(2).gameObject.SetActive(true);

				if(script_UI_House.IsShowKnightList()) {
					script_UI_House.AddTeamMark(i, points);
				}

				teamCount++;
				curAtk += Singleton<KnightManager>.Instance.AttackPointUI(points);

				if(i == 0) {
					isMainKnight = true;
				}
			} else {
				GameManager.Instance.SetPortrait(null, ti.GetChild(0), ti.GetChild(1), ti.GetChild(2));
				ti.GetChild(2).gameObject.SetActive(false);

				if(script_UI_House.IsShowKnightList()) {
					script_UI_House.AddTeamMark(i, null);
				}
			}
		}

		// Start appears only with all three slots valid. Auto-select is offered only when slot 0
		// holds a knight.
		if(teamCount < 3) {
			HideStartButton(true);
			if(Singleton<KnightManager>.Instance.GetWeeklyTeamPlayer(0) != null) {
				myTransform.Find("set_autoSelect").gameObject.SetActive(true);
			} else {
				myTransform.Find("set_autoSelect").gameObject.SetActive(false);
			}
		}else {
			HideStartButton(false);
			myTransform.Find("set_autoSelect").gameObject.SetActive(false);
		}

		// 요구 공격력
		int reqAtkPoint = (int)(Singleton<StageManager>.Instance.GetRequireAttackPoint(curLevel * 6, 50) * 1.6f);

		UILabel require = set_stageInfo.Find("requireAtkLevel").GetChild(0).GetComponent<UILabel>();
		UILabel current = set_stageInfo.Find("requireAtkLevel").GetChild(1).GetComponent<UILabel>();

		require.text = reqAtkPoint.ToString();
		current.text = "( " + Localization.Get("current") + "  " + curAtk + " )";
	}

	public void SetStage() {
		// DrawUI repeats this clamp, so the clamp here only affects the level pushed on the next
		// line.
		curLevel = Mathf.Clamp(curLevel, 1, curMaxLevel);
		Singleton<StageManager>.Instance.SetWeeklyLevel(curLevel);
		DrawUI();
	}

	public void ChapterNext() {
		if(curLevel < curMaxLevel) {
			curLevel++;
			SetStage();
		}
	}

	public void ChapterPrev() {
		if(curLevel > 1) {
			curLevel--;
			SetStage();
		}
	}

	//================ 팀 선택
	void ShowKnightList(bool _on) {
		// Auto-select is hidden while the knight list is open and shown again when it closes. Team
		// marks are redrawn either way.
		script_UI_House.ShowKnightList( _on );
		myTransform.Find("set_autoSelect").gameObject.SetActive( !_on );

		RefreshTeamMark();
	}

	void RefreshTeamMark() {
		for(int i = 0; i < 3; i++) {
			KnightPlayer points = Singleton<KnightManager>.Instance.GetWeeklyTeamPlayer(i);
			if(points != null && !points.GetEnterRaid()) {
				script_UI_House.AddTeamMark(i, points);
			} else {
				script_UI_House.AddTeamMark(i, null);
			}
		}
	}

	public void SelectKnight() {
      selectKnightSlot = UIButton.current.GetComponent<ButtonHelper>().index;

      // Slot 0 holds the stage's fixed knight and cannot be changed by hand.
      if(selectKnightSlot == 0) {
			GameManager.Instance.SimpleError("error_fixedKnight");
			return;
		}

		HideStartButton(true);
		selectKnightSlot = UIButton.current.GetComponent<ButtonHelper>().index;

		ShowKnightList(true);
	}

   /// <summary>
   /// Fills slots 1 and 2 with the first knights in ltKnightPlayer order, skipping the slot-0
   /// knight, raiding knights, and the knight just placed in slot 1. With A in slot 0 and B, C
   /// available, this gives B then C. If no candidate is found, that slot keeps its old occupant.
   /// </summary>
   public void SelectKnightAuto() {
		KnightPlayer skippedPlayer = null;
		for(int i = 1; i < 3; i++) {
			for(int len = Singleton<KnightManager>.Instance.GetCount(), j = 0; j < len; j++) {
				KnightPlayer knight = Singleton<KnightManager>.Instance.ltKnightPlayer[j];
				if(knight == Singleton<KnightManager>.Instance.GetWeeklyTeamPlayer(0)) {
					continue;
				}

				if(knight.GetEnterRaid()) {
					continue;
				}

				if(knight == skippedPlayer) {
					continue;
				}

				Singleton<KnightManager>.Instance.SetWeeklyTeamPlayer(i, knight);
				skippedPlayer = knight;
				break;
			}
		}

      ShowKnightList(false);
      DrawUI();
   }

	public void SelectKnightConfirm(KnightPlayer _player) {
		// The list is closed and the panel redrawn before validation, so a rejected pick still
		// closes the list.
		ShowKnightList(false);
		DrawUI();

		if(_player == null) {
			return;
		}

		if(_player.GetEnterRaid()) {
			GameManager.Instance.SimpleError("noticeMsg_1");
			return;
		}

		if(_player == Singleton<KnightManager>.Instance.GetWeeklyTeamPlayer(0)) {
			GameManager.Instance.SimpleError("error_fixedKnight");
			return;
		}

		// Picking the knight already in the chosen slot clears that slot. Otherwise the knight is
		// removed from any other editable slot and then placed, which keeps slots 1–2 free of
		// duplicates.
		if(_player == Singleton<KnightManager>.Instance.GetWeeklyTeamPlayer(selectKnightSlot)) {
			Singleton<KnightManager>.Instance.SetWeeklyTeamPlayer(selectKnightSlot, null);
		} else {
			for(int i = 1; i < 3; i++) {
				if(_player == Singleton<KnightManager>.Instance.GetWeeklyTeamPlayer(i)) {
					Singleton<KnightManager>.Instance.SetWeeklyTeamPlayer(i, null);
				}
			}
			Singleton<KnightManager>.Instance.SetWeeklyTeamPlayer(selectKnightSlot, _player);
		}

		DrawUI();
	}

	void HideStartButton(bool _on) {
		// true hides the start button and shows the txt_info message explaining why.
		bt_stageStart.gameObject.SetActive( !_on );
		myTransform.Find("txt_info").gameObject.SetActive( _on );
	}

	void OnStartUI () {
		script_UI_House.SetBg_pattern(true, 1);
		// knightCodeList must be loaded before SetTabIndex, which indexes it. The count label is
		// shown against a fixed 3.
		knightCodeList = Singleton<StageManager>.Instance.GetTodayWeeklyData().knightCodeList;
		SetTabIndex(tabIndex);
		int count = (int)Singleton<GuildManager>.Instance.GetData().weeklyCount;
		bt_stageStart.Find("num_amount").GetComponent<UILabel>().text = count.ToString() + " / " + 3;
	}

	void OnCloseUI() {
		script_UI_House.SetBg_pattern(false, 1);

		// Closing restores the team marks from the regular game team, not the weekly one.
		for(int i = 0; i < 3; i++) {
			script_UI_House.AddTeamMark(i, Singleton<KnightManager>.Instance.GetGameTeamPlayer(i));
		}
	}

	public void SetTab() {
		tabIndex = UIButton.current.GetComponent<ButtonHelper>().index;
		SetTabIndex(tabIndex);
	}

	public void SetTabIndex(int _index) {
		List<int> jobTypeIDList = Singleton<StageManager>.Instance.GetTodayWeeklyData().knightCodeList;
		// The index is clamped to today's list. The tabIndex field itself keeps the unclamped
		// value.
		_index = Mathf.Clamp(_index, 0, jobTypeIDList.Count-1);

		Singleton<StageManager>.Instance.SetWeeklyJobType(knightCodeList[_index]);
		// Four tab objects exist. Those beyond the list length are hidden. The selected tab gets
		// the raised frame, is lifted 14 units and is drawn above the others at depth 12/13.
		for(int i = 0; i < 4; i++) {
			Transform tabsrc = tabs.GetChild(i);

			// jobType 수 만큼
			if(i < knightCodeList.Count) {

				tabsrc.gameObject.SetActive(true);
				Transform bg = tabsrc.GetChild(0);

				bg.GetChild(0).GetComponent<UISprite>().spriteName = "cha_thumbnail" + knightCodeList[i].ToString();

				// tab 프레임
				if(i == _index)
				{
					bg.GetComponent<UISprite>().spriteName = "bg_tab2";
					bg.GetComponent<UISprite>().depth = 12;
					bg.GetChild(0).GetComponent<UISprite>().depth = 13;
					bg.localPosition = Vector3.up * 14f;
				} else {
					bg.GetComponent<UISprite>().spriteName = "bg_tab3";
					bg.GetComponent<UISprite>().depth = 0;
					bg.GetChild(0).GetComponent<UISprite>().depth = 1;
					bg.localPosition = Vector3.zero;
				}
			} 

			// jobType 보다 더 있으면 제거
			else {
				tabsrc.gameObject.SetActive(false);
			}
		}

		// The level bounds are reread after the job type changes, then the panel is redrawn.
		curMaxLevel = Singleton<StageManager>.Instance.GetWeeklyMaxLevel();
		curLevel = Singleton<StageManager>.Instance.m_weeklyLevel;
		DrawUI();
	}

   public void OpenPopupUI() {
      int index = UIButton.current.GetComponent<ButtonHelper>().index;
      // This decodes the Awake encoding: 24 gives row 2 and field 4. Rows beyond the current
      // reward list are ignored.
      int i = index / 10;
      index %= 10;

      if(i >= listRewardData.Count) return;

      int itemCode = 0;
      switch(index) {
           case 1: itemCode = listRewardData[i]._code1; break;
           case 2: itemCode = listRewardData[i]._code2; break;
           case 3: itemCode = listRewardData[i]._code3; break;
           case 4: itemCode = listRewardData[i]._code4; break;
           case 5: itemCode = listRewardData[i]._code5; break;
      }

      AssetEquipData itemAsset = Singleton<AssetManager>.Instance.EquipList.FindCode(itemCode);
      // Codes not found in the equip list return before the popup is opened.
      if(itemAsset == null) return;
      script_UI_House.UIOn_PopDetail();

		UI_PopupDetail popupScript = Singleton<UI_Control>.Instance.GetUIObj(eGUISetID.Popup_Detail).GetComponent<UI_PopupDetail>();
		popupScript.SetPos(new Vector3(120f, -80f, 0f));
		popupScript.SetSize(430, 360);

      // 이름정보 채우기
      string nameText = Localization.Get(Singleton<AssetManager>.Instance.EquipList.FindName(itemCode)) + "[sup] " + Localization.Get("item_Rarity" + itemAsset._rarity) + "[/sup]";

      // 아이콘 채우기 및 랭크
		popupScript.SetIconImg(true, itemAsset._resName, itemAsset._grade, 0, itemAsset._rarity);

      // 옵션
      int listIndex = 0;

      List<AssetAbilityData> ltList = new List<AssetAbilityData>();
      // Only nonzero ability codes are added, in slot order. Each one fills the next ability line.
      if(itemAsset._abilCode1 != 0 ) ltList.Add(Singleton<AssetManager>.Instance.AbilityList.FindCode(itemAsset._abilCode1));
      if(itemAsset._abilCode2 != 0 ) ltList.Add(Singleton<AssetManager>.Instance.AbilityList.FindCode(itemAsset._abilCode2));
      if(itemAsset._abilCode3 != 0 ) ltList.Add(Singleton<AssetManager>.Instance.AbilityList.FindCode(itemAsset._abilCode3));
      if(itemAsset._abilCode4 != 0 ) ltList.Add(Singleton<AssetManager>.Instance.AbilityList.FindCode(itemAsset._abilCode4));

      for(int j = 0; j < ltList.Count; j++) {
         // The ability value is scaled by the rarity multiplier, rounded to one decimal, colored,
         // and inserted into the localized ability format.
         float num = ltList[j]._value * BALANCE.RarityValue(itemAsset._rarity);
			string hexColor = "[c][0066ff]" + Math.Round((double)num, 1) + "[-][/c]";

			string abilText = string.Format(Localization.Get(ltList[j]._name), hexColor);

			popupScript.SetAbilityText(listIndex, true, abilText);
			listIndex++;
      }

      int sex = itemAsset._sexType;
      int job = itemAsset._jobType;

		var player = Singleton<KnightManager>.Instance.selectPlayer;

      // 성별 체크
      string text = string.Empty;
      // A job restriction takes precedence over a sex restriction. A sex value of -1 with no job
      // gives an empty restriction line.
      if(job > 0) {
			text = "(" + string.Format(Localization.Get("errorMsg_011"), Localization.Get("knight_name_"+itemAsset._jobType))+ ")";
      } else if(sex != -1) {
			text = "(" + string.Format(Localization.Get("errorMsg_011"), Localization.Get("Sex" + sex))+ ")";
      } 

		popupScript.SetTitle(true, nameText);
		popupScript.SetInfo(true, "\n[c][0000ff]" + text + "[-][/c]", new Vector3(0, 94, 0));
   }
}
