/*
 * Runs a spinning prize wheel in two modes: a 12-slot wheel paid for with a material item, and an
 * 8-slot wheel paid for with cash that allows five rounds, counted by the GOLD_ROULETTE guild
 * parameter. RotationRoulette checks the cost. GetTargetItem_Material or GetTargetItem_Gem then
 * picks the winning slot and sends a reward packet, and the Rotation coroutine spins the wheel
 * until that slot stops under the needle. The reward callback builds the item popup into
 * pNewPopup. Rotation shows it when the wheel settles, or OnCloseUI shows it if the panel closes
 * mid-spin. rouletteType, maxItemCount and costCount are shared by all these steps.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class UI_Roulette : MonoBehaviour {
	public GameObject p_roulette1;
	public GameObject p_roulette2;
	public Transform needle;
	private Transform roulette1;
	private Transform roulette2;

	private UI_House script_UI_House;

	private float rotSpeed;
	private bool rotation_ing;
	/// <summary>
	/// Number of slots on the active wheel. CreatRoulette1 sets it to 12 and CreatRoulette2 to 8.
	/// Slot spacing, the stop angle and the needle timing all derive from 360 / maxItemCount, which
	/// is 30 or 45 degrees.
	/// </summary>
	private int maxItemCount = 12;

	private int targetIndex;
	/// <summary>
	/// targetRotZ is the angle where the spin ends and rotZ is the wheel's current angle, both in
	/// degrees; rotZ restarts from zero on every spin.
	/// </summary>
	private float targetRotZ;
	private float rotZ;

	/// <summary>
	/// 0 selects the material wheel and 1 the cash wheel; SetRouletType flips between them.
	/// </summary>
	private int rouletteType = 0;

	private int gemRoulette_VipLimit = 0;

	////////////////
	//소모 재료 관련
	private int needItemCode = 10003102;
	private int orbCount = 0;
	private TalvoLio.ItemPopupData pNewPopup;
	//소모 재료 관련
	////////////////
	
	////////////////
	//젬 룰렛 관련
	private GameAsset.AssetCasinoGoods pCasinoData;
	/// <summary>
	/// Cash price of one spin on the cash wheel; SetRouletteMenu2 overwrites it from the table.
	/// </summary>
	private int curGemCost = 2000;
	//젬 룰렛 관련
	////////////////

	/// <summary>
	/// 초기화
	/// </summary>
	void Awake(){
		// Children 0 and 1 are taken as the two wheels, so the hierarchy must keep the material
		// wheel first and the cash wheel second.
		roulette1 = transform.GetChild (0);
		roulette2 = transform.GetChild (1);
		script_UI_House = GameObject.FindWithTag ("ui").GetComponent<UI_House> ();
		// Replaces the default needItemCode with the code of the material item found by type and
		// index 1.
		needItemCode = DordeRex.Singleton<GameAsset.AssetManager>.Instance.ItemList.FindTypeAndIndex ((int)GameAsset.eItemType.ITEM_TYPE_MATERIAL, 1)._code;

		string stDate = DordeRex.Singleton<TalvoLio.ServerAsset>.Instance.Get ("GemRoulette_StDate", "2016-10-01 00:00:00");
		string edDate = DordeRex.Singleton<TalvoLio.ServerAsset>.Instance.Get ("GemRoulette_EdDate", "2016-10-03 00:00:00");
		gemRoulette_VipLimit = DordeRex.Singleton<TalvoLio.ServerAsset>.Instance.GetInt ("GemRoulette_VipLimit", 0);
		
		DateTime sDate = Convert.ToDateTime (stDate);
		DateTime eDate = Convert.ToDateTime (edDate);
		DateTime now = DordeRex.Singleton<TalvoLio.UserManager>.Instance.GetServerTime ();

		// The mode switch button shows only while server time lies between the configured start
		// and end times, both ends included.
		if (now > eDate || now < sDate) {
			transform.Find ("bt_switch").gameObject.SetActive (false);
		} else {
			transform.Find ("bt_switch").gameObject.SetActive (true);
		}

		CreatRoulette1 ();
	}

	public void SetRouletType(){
		// The VIP check runs before the toggle. A player below gemRoulette_VipLimit gets a toast
		// and stays on the material wheel. With the default limit of 0, any VIP level of 0 or more
		// passes.
		if (DordeRex.Singleton<TalvoLio.GuildManager>.Instance.GetVIPLevel () < gemRoulette_VipLimit) {
			string vipMsg = string.Format (Localization.Get ("need_vipLv"), gemRoulette_VipLimit);
			GameManager.Instance.CommonPopup (GameManager.eCommonPopupType.TOAST, vipMsg, null, null, null, null);

			rouletteType = 0;
			return;
		}

		rouletteType = (rouletteType+1) % 2;

		switch (rouletteType){
		case 0:
			roulette1.gameObject.SetActive(true);
			roulette2.gameObject.SetActive(false);
			CreatRoulette1 ();
			break;
		case 1:
			roulette1.gameObject.SetActive(false);
			roulette2.gameObject.SetActive(true);
			CreatRoulette2 ();
			break;
		}

		RefreshUI ();
	}
	/// <summary>
	/// 재료용 룰렛 AssetCasinoData.type == 0
	/// </summary>
	private void CreatRoulette1(){
		maxItemCount = 12;
		// Slot prefabs are created only the first time; later calls reuse them and only refresh
		// their contents.
		if (roulette1.childCount == 0) {
			for (int index = 0; index < maxItemCount; index++) {
				GameObject item = NGUITools.AddChild (roulette1.gameObject, p_roulette1);
				// Slot i is turned by -30*i degrees (360 / 12 = 30). Turning the wheel by +30*i
				// therefore brings slot i back to angle zero, and Rotation relies on this to stop
				// on targetIndex.
				item.transform.localRotation = Quaternion.Euler (0, 0, (-(360 / maxItemCount) * index));
			}
		}
		
		SetRouletteMenu1 ();
	}
	
	/// <summary>
	/// 재화용 룰렛 AssetCasinoData.type == 1 + dragon_grade
	/// </summary>
	private void CreatRoulette2(){
		// Same layout with 8 slots placed 45 degrees apart.
		maxItemCount = 8;
		if (roulette2.childCount == 0) {
			for (int index = 0; index < maxItemCount; index++) {
				GameObject item = NGUITools.AddChild(roulette2.gameObject, p_roulette2);
				item.transform.localRotation = Quaternion.Euler (0, 0, (-(360 / maxItemCount) * index));
			}
		}
			
		
		SetRouletteMenu2 ();
		
	}

	/// <summary>
	/// 재료용 룰렛 세팅
	/// </summary>
	private void SetRouletteMenu1(){
		// Casino type 0 entries fill the slots in list order. A shorter list leaves the remaining
		// slots untouched, and null entries or unknown reward codes are skipped.
		List<GameAsset.AssetCasinoGoods> casinoGood = DordeRex.Singleton<GameAsset.AssetManager>.Instance.CasinoGoods.FindType (0);

		for (int index = 0; index < maxItemCount; index++) {
			if(casinoGood.Count <= index){
				break;
			}
			if(casinoGood[index] == null){
				continue;
			}
			GameAsset.AssetItemData item = DordeRex.Singleton<GameAsset.AssetManager>.Instance.ItemList.FindCode(casinoGood[index]._rewardCode);
			if(item == null){
				continue;
			}
			Transform roulette = roulette1.GetChild(index);
			roulette.GetChild(0).GetComponent<UISprite>().spriteName = item._sprName;
			// The frame sprite name is built from the item grade; grade 3 gives "star_circle_3".
			roulette.GetChild(0).GetChild(0).GetComponent<UISprite>().spriteName = "star_circle_"+item._grade;
		}
	}
	
	/// <summary>
	/// 재화용 룰렛 세팅
	/// </summary>
	private void SetRouletteMenu2(){
		int curRoulette = DordeRex.Singleton<TalvoLio.GuildManager>.Instance.GetParam (GameAsset.eGuildParamType.GOLD_ROULETTE);
		// GOLD_ROULETTE counts the cash rounds already used, and the table for the next round is
		// that count + 1, so types 1 to 5 cover the five rounds. At 5 or more nothing is refreshed
		// and the old labels stay.
		int nextType = curRoulette + 1;

		if(curRoulette >= 5){
			return;
		}
		List<GameAsset.AssetCasinoGoods> casinoGood = DordeRex.Singleton<GameAsset.AssetManager>.Instance.CasinoGoods.FindType (nextType);


		for (int index = 0; index < maxItemCount; index++) {
			if(casinoGood.Count <= index){
				break;
			}
			if(casinoGood[index] == null){
				continue;
			}
			Transform roulette = roulette2.GetChild(index);
			roulette.GetChild(0).GetComponent<UILabel>().text = casinoGood[index]._rewardCount.ToString();
			// Each filled entry writes its _buyCost here, so the price kept is the one from the
			// last non-null entry.
			curGemCost = casinoGood[index]._buyCost;
		}
	}

	/// <summary>
	/// 룰렛 버튼 활성화
	/// </summary>
	void OnStartUI(){
		// Caches the material count that bounds costCount in PlusOrb, and resets the bet to one
		// spin each time the panel opens.
		orbCount = DordeRex.Singleton<TalvoLio.GuildItemManager>.Instance.GetItemCodeCount (needItemCode);
		script_UI_House.ShowNPC (true, 13);
		costCount = 1;
		RefreshUI ();
		transform.Find ("bt_rotate").gameObject.SetActive (true);

		if (GameManager.Instance.GetTutorialIndex () == 20) {
			script_UI_House.Mark_Tutorial (true, transform.Find ("bt_rotate"));
		}
	}
	
	void OnCloseUI(){
		if(rotation_ing == true){
			// If the panel closes while the wheel is still turning, the popup Rotation would show
			// at the end is shown here instead.
			TalvoLio.ItemPopupManager.Instance.NewItemPopup(pNewPopup);
			rotation_ing = false;
		}
		script_UI_House.ShowNPC (false, 13);
	}

	/// <summary>
	/// Spins bought at once on the material wheel. It stays between 1 and 10 and never exceeds the
	/// held material count.
	/// </summary>
	private int costCount = 1;
	/// <summary>
	/// 회 증가
	/// </summary>
	public void PlusOrb(){
		// The upper bound is the smaller of orbCount and 10: with 4 materials it stops at 4, with
		// 20 it stops at 10.
		if(costCount < orbCount){
			costCount = costCount + 1;
			costCount = Mathf.Clamp (costCount, 1, 10);
			RefreshUI ();
		}
	}

	/// <summary>
	/// 회 감소
	/// </summary>
	public void MinusOrb(){
		if(costCount > 1){
			costCount = costCount - 1;
			costCount = Mathf.Clamp (costCount, 1, 10);
			RefreshUI ();
		}
	}

	/// <summary>
	/// UI 세팅
	/// </summary>
	private void RefreshUI(){
		Transform set_cost = transform.Find ("set_cost");
		Transform set_gem = transform.Find ("set_gem");
		int curRoulette = 0;

		switch (rouletteType) {
		case 0:
			set_cost.gameObject.SetActive(true);
			set_gem.gameObject.SetActive(false);
			
			set_cost.Find("num_amount").GetComponent<UILabel>().text = DordeRex.Singleton<TalvoLio.GuildItemManager>.Instance.GetItemCodeCount (needItemCode).ToString();
			set_cost.Find("num_betting").GetComponent<UILabel>().text = costCount.ToString();
			break;
		case 1:
			// Cash mode fixes the bet at one spin, so the callback's popup loop adds a single
			// item.
			costCount = 1;//젬 룰렛 회차 고정
			set_cost.gameObject.SetActive(false);
			set_gem.gameObject.SetActive(true);

			set_gem.Find("num_cost").GetComponent<UILabel>().text = curGemCost.ToString();
			
			// The gauge shows remaining rounds: with 2 of 5 used, curRoulette is 3 and the bar
			// reads 0.6.
			curRoulette = 5 - DordeRex.Singleton<TalvoLio.GuildManager>.Instance.GetParam (GameAsset.eGuildParamType.GOLD_ROULETTE);
			set_gem.Find("gauge_use").GetComponent<UIProgressBar>().value = (float)(curRoulette) / 5.0f;
			script_UI_House.RefreshCashUI(false);
			break;
		}
	}

	/// <summary>
	/// 재료용 룰렛 Rand Box
	/// </summary>
	private void GetTargetItem_Material(){
		List<GameAsset.AssetCasinoGoods> casinoGood = DordeRex.Singleton<GameAsset.AssetManager>.Instance.CasinoGoods.FindType (0);
		
		// The roll is in [0, 1000). Every entry whose _chance exceeds it becomes a candidate, and
		// one candidate is then picked uniformly. An entry with _chance 900 is a candidate on 90%
		// of rolls; one with 50, on 5%.
		int randChance = UnityEngine.Random.Range(0, 1000);// 출력 되는 아이템 수량
		List<int> randTargetList = new List<int> ();
		
		for (int index = 0; index < casinoGood.Count; index++) {
			if(casinoGood[index]._chance > randChance){
				randTargetList.Add(index);
			}
		}
		
		int randTotalItem = UnityEngine.Random.Range(0, randTargetList.Count);
		
		targetIndex = randTargetList [randTotalItem];
		// pCasinoData stays set for GetTargetItem_CB, which builds the popup from the same entry.
		pCasinoData = casinoGood [targetIndex];

		PacketModel.CUserRewardPacket pGotRewardPacket = new PacketModel.CUserRewardPacket();
		
		pGotRewardPacket.reqType = (int)PacketEnum.RewardReqType.GOT_REWARD_RESOURCE;
		pGotRewardPacket.isSave = true;
		pGotRewardPacket.showUI = false;
		pGotRewardPacket.paramStr = pCasinoData._code.ToString();
		// The packet spends costCount of needItemCode and grants _rewardCount times costCount. For
		// example, 3 spins of an entry paying 2 send -3 materials and +6 reward.
		pGotRewardPacket.resultStr1 =  costCount.ToString();
		
		// 재료 소모
		pGotRewardPacket.AddReward((int)PacketEnum.RewardType.MATERIAL,
		                           needItemCode,
		                           -costCount,
		                           0,
		                           string.Empty);
		
		// 받을 아이템
		pGotRewardPacket.AddReward(pCasinoData._rewardType,
		                           pCasinoData._rewardCode,
		                           pCasinoData._rewardCount*costCount,
		                           0,
		                           string.Empty);
		
		// The callback is registered with RewardManager both through SetCallbackAction and as the
		// Create argument.
		DordeRex.Singleton<TalvoLio.RewardManager>.Instance.SetCallbackAction (GetTargetItem_CB);
		DordeRex.Singleton<TalvoLio.RewardManager>.Instance.Create (pGotRewardPacket, GetTargetItem_CB, null);
	}
	
	/// <summary>
	/// 젬용 룰렛 Rand Box
	/// </summary>
	private void GetTargetItem_Gem(){
		int curRoulette = DordeRex.Singleton<TalvoLio.GuildManager>.Instance.GetParam (GameAsset.eGuildParamType.GOLD_ROULETTE);
		if(curRoulette >= 5){
			return;
		}
		// Draws from the next cash round's table (rounds used + 1) with the same candidate rule,
		// but the roll is in [0, 250).
		List<GameAsset.AssetCasinoGoods> casinoGood = DordeRex.Singleton<GameAsset.AssetManager>.Instance.CasinoGoods.FindType (curRoulette + 1);
		int randChance = UnityEngine.Random.Range(0, 5 * 50);// 출력 되는 아이템 수량
		List<int> randTargetList = new List<int> ();
		
		for (int index = 0; index < casinoGood.Count; index++) {
			if(casinoGood[index]._chance > randChance){
				randTargetList.Add(index);
			}
		}
		
		int randTotalItem = UnityEngine.Random.Range(0, randTargetList.Count);
		
		targetIndex = randTargetList [randTotalItem];
		pCasinoData = casinoGood [targetIndex];
		
		PacketModel.CUserRewardPacket pGotRewardPacket = new PacketModel.CUserRewardPacket();
		
		// Spends curGemCost cash and grants the entry's _rewardCount once, with no multiplier.
		pGotRewardPacket.reqType = (int)PacketEnum.RewardReqType.GOLD_ROULETTE_REWARD;
		pGotRewardPacket.isSave = true;
		pGotRewardPacket.paramStr = pCasinoData._code.ToString();
		pGotRewardPacket.showUI = false;

		//소모
		pGotRewardPacket.AddReward((int)PacketEnum.RewardType.CASH,
		                           0,
		                           -curGemCost,
		                           0,
		                           string.Empty);
		
		pGotRewardPacket.AddReward(pCasinoData._rewardType,
		                           pCasinoData._rewardCode,
		                           pCasinoData._rewardCount,
		                           0,
		                           string.Empty);
		
		DordeRex.Singleton<TalvoLio.RewardManager>.Instance.SetCallbackAction (GetTargetItem_CB);
		DordeRex.Singleton<TalvoLio.RewardManager>.Instance.Create (pGotRewardPacket, GetTargetItem_CB, null);
	}
	
	public void GetTargetItem_CB(){
		// Builds the popup for the last draw with one line per spin in costCount, each showing
		// _rewardCount. It is held in pNewPopup until Rotation or OnCloseUI shows it.
		pNewPopup = new TalvoLio.ItemPopupData ();
		pNewPopup.SetEvent (0);
		pNewPopup.SetAutoDestroy(true);
		pNewPopup.SetPosY(100);
		for(int index=0; index<costCount; index++) {
			pNewPopup.AddItem (pCasinoData._rewardType, 
			                  pCasinoData._rewardCode, 
			                  pCasinoData._rewardCount.ToString());
		}
		switch (rouletteType) {
		case 0:
			orbCount = DordeRex.Singleton<TalvoLio.GuildItemManager>.Instance.GetItemCodeCount (needItemCode);
			// When the material count reaches zero after a spin, building icon alarm 15 is turned
			// off.
			if(orbCount <= 0){
				script_UI_House.BuildIconAlarm(false, 15);
			}
			break;
		case 1:
		
			break;
		}

		RefreshUI ();
	}

	/// <summary>
	/// 룰렛 회전
	/// </summary>
	public void RotationRoulette () {
		// The draw and reward request run before the spin, because targetRotZ below needs the
		// targetIndex they set.
		switch (rouletteType) {
		case 0:
			if(DordeRex.Singleton<TalvoLio.GuildItemManager>.Instance.GetItemCodeCount (needItemCode) < costCount){
				string errorOrb = Localization.Get("errorMsg_020");
				GameManager.Instance.CommonPopup (GameManager.eCommonPopupType.TOAST, errorOrb, null, null, null, null);
				return;
			}
			GetTargetItem_Material ();
			break;
		case 1:
			int curRoulette = DordeRex.Singleton<TalvoLio.GuildManager>.Instance.GetParam (GameAsset.eGuildParamType.GOLD_ROULETTE);
			if(curRoulette >= 5){
				GameManager.Instance.SimpleError("errorCode_11010");
				return;
			}

			if(DordeRex.Singleton<TalvoLio.GuildManager>.Instance.GetCash () < curGemCost){
				GameManager.Instance.ShortCash();
				return;
			}

			GetTargetItem_Gem ();
			break;
		}

		script_UI_House.HideTopBar (true);

		if (rotation_ing == true) {
			return;
		}
		rotation_ing = true;
		rotZ = 0f;
		needleRotZ = rotZ;
		// Three full turns, plus the chosen slot's offset, plus up to 12 degrees of jitter; the
		// jitter stays inside half a sector (15 for 12 slots, 22.5 for 8). With 12 slots and
		// targetIndex 4 this gives 1080 + 120 ± 12, so 1188 to 1212.
		targetRotZ = 360 * 3 + (targetIndex * (360 / maxItemCount) + 0) + UnityEngine.Random.Range (-12f, 12f);
		if (GameManager.Instance.GetTutorialIndex () == 20) {
			GameManager.Instance.CompleteTutorialIndex();
		}
		StartCoroutine (Rotation ());
		
		GameObject.FindWithTag ("sound").GetComponent<Sound_manager> ().TempSoundLoad ("ui_rattle");
	}

	
	private float needleRotZ = 0f;
	
	
	/// <summary>
	/// 룰렛 회전 코루틴
	/// </summary>
	IEnumerator Rotation(){
		Cha_Control_House script_cha = GameObject.FindWithTag ("Player").GetComponent<Cha_Control_House> ();
		// Player control, the close button and the spin button stay locked during the spin and for
		// one second after it.
		script_cha.SetStopControl (true);
		script_UI_House.ShowCloseButton (false);
		transform.Find ("bt_rotate").gameObject.SetActive (false);

		Transform roulette = null;
		switch (rouletteType) {
		case 0:
			roulette = roulette1;
			break;
		case 1:
			roulette = roulette2;
			break;
		}


		// Needle kick window inside each sector: for 12 slots it runs from 13 to 16 degrees, for 8
		// slots from 20.5 to 23.5.
		float deedleAngle_min = (360 / maxItemCount) * 0.5f - 2f;
		float deedleAngle_max = (360 / maxItemCount) * 0.5f + 1f;
		while (rotZ < targetRotZ) {
			yield return null;
			
			// Speed is (remaining angle + 6) × 0.7 degrees per second, so the wheel slows near the
			// target. The +6 keeps the speed above zero, letting MoveTowards reach targetRotZ and
			// end the loop. Going from 0 toward 1200, the first speed is 844.2.
			rotSpeed = (targetRotZ - rotZ + 6f) * 0.7f;
			float deltaSpeed = rotSpeed * Time.deltaTime;
			rotZ = Mathf.MoveTowards (rotZ, targetRotZ, deltaSpeed);
			roulette.rotation = Quaternion.Euler (0f, 0f, rotZ);
			
			// needleRotZ tracks the wheel's travel within one sector. Past the window start the
			// needle is pulled toward -40 degrees as if struck by a peg, and past the window end
			// the counter wraps back by one sector. Otherwise the needle eases back to rest.
			needleRotZ += deltaSpeed;
			if (needleRotZ > deedleAngle_min) {
				if (needleRotZ > deedleAngle_max) {
					needleRotZ -= (360 / maxItemCount);
				}
				needle.localRotation = Quaternion.Lerp (needle.rotation, Quaternion.Euler (0f, 0f, -40f), deltaSpeed);
			} else {
				needle.localRotation = Quaternion.Lerp (needle.rotation, Quaternion.identity, Time.deltaTime * 10f);
			}
		}
		rotation_ing = false;
		
		// Shows the popup built by the reward callback once the wheel stops.
		TalvoLio.ItemPopupManager.Instance.NewItemPopup (pNewPopup);
		
		yield return new WaitForSeconds (1f);
		script_cha.SetStopControl (false);
		script_UI_House.ShowCloseButton (true);
		transform.Find ("bt_rotate").gameObject.SetActive (true);
		script_UI_House.HideTopBar (false);

		switch (rouletteType) {
		case 0:
			break;
		case 1:
			// In cash mode, the next round's labels and cost are reloaded after every spin.
			SetRouletteMenu2();
			RefreshUI ();
			break;
		}
	}
}
