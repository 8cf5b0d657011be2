/*
 * Runs the gacha shop screen and the 3D scene that plays each purchase. Awake spawns the scene and
 * builds one button per listed shop item; OnStartUI and OnCloseUI switch the scene and cameras on
 * and off. A purchase runs as a chain: SelectItem checks the player's currency, InputDragReady
 * waits for the NPC to be dragged down, BuyConfirm and GetItem send a reward packet, and its
 * callback starts RegenBall. RegenBall drops the balls, MoveBallAll and MoveBall line them up, and
 * GetAll_Loop shows the results popup and collects them. The chain shares selectShopAsset,
 * lt_ball, moveFinishCount and dragMode, and it expects them to be set in that order.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using TalvoLio;
using GameAsset;
using PacketModel;

public class UI_GachaShop : MonoBehaviour
{
	public Transform gachaBg;
	public GameObject bt_item;
	
	/// <summary>
	/// ball holds the ball prefabs, indexed by the shop item's _goodsType in RegenBall. ballTex is
	/// indexed 0 to 3 by the equipment grade mapping there.
	/// </summary>
	public Transform[] ball = new Transform[2];
	public Texture[] ballTex = new Texture[4];
	
	Transform contents;
	ParticleSystem pt_dust;
	ParticleSystem pt_fire;
	Transform items;
	Transform balls;
	Transform pt_click;
	Transform c_gachaBg;
	Transform set_shortCut;
	
	/// <summary>
	/// Holds the shop items that passed the filter in CreatMenu. Entry i belongs to the i-th child
	/// of items, and ShowGoodsUI depends on that match.
	/// </summary>
	List<AssetShopData> ltCurShopAsset = new List<AssetShopData>();
	AssetShopData selectShopAsset = null; 
	
	public GameObject d_sound;
	public AudioClip snd_boxDrop;
	
	public GameObject guide_drag;
	
	/// <summary>
	/// Keeps the InputDragReady loop running. BuyConfirm's path and ResetNpc clear it, which ends
	/// the drag loop at its next check.
	/// </summary>
	bool dragMode = false;
	
	public Transform set_title;
	
	/// <summary>
	/// Counts the balls that have reached their grid slot in MoveBall. MoveBallAll resets it to
	/// zero before each pull.
	/// </summary>
	int moveFinishCount = 0;
	Sound_manager script_sound;
	
	void Awake()
	{	
		if(c_gachaBg == null)
		{
			// The scene is spawned 20 units above the origin, apart from the UI. OnDestroy
			// destroys it along with this component.
			c_gachaBg = (Transform)Instantiate(gachaBg, Vector3.up * 20.0f, Quaternion.identity);
		}
		script_sound = GameObject.FindWithTag("sound").GetComponent<Sound_manager>();
		contents = transform.GetChild(0);
		contents.GetComponent<UIAnchor>().container = GameObject.FindWithTag("pack_ui");
		
		items = contents.GetChild(0);
		set_shortCut = contents.Find("set_shortcut");
		
		// The code relies on the scene prefab's child order: 0 is the NPC, 1 the ball container, 2
		// the click effect, 3 the dust particles and 4 the fire particles.
		balls = c_gachaBg.GetChild(1);
		pt_click = c_gachaBg.GetChild(2);
		
		pt_dust = c_gachaBg.GetChild(3).particleSystem;
		pt_fire = c_gachaBg.GetChild(4).particleSystem;
			
		
		// The idle clip plays at half speed. ResetNpc sets the same speed on the idle clip it
		// queues.
		c_gachaBg.GetChild(0).animation["idle_npc"].speed = 0.5f;
		CreatMenu();
	}
	
	/// <summary>
	/// Keeps only entries with _shopType 1 and _show 1. Button i starts 1500 + 600·i units to the
	/// right (for example, i = 2 starts at 2700) and slides to the position from SetIconArrayPosX2.
	/// </summary>
	void CreatMenu()
	{	
		int nShopCount = DordeRex.Singleton<AssetManager>.Instance.ShopItem.GetCount();
		for(int i=0;i<nShopCount;i++)
		{
			AssetShopData data = DordeRex.Singleton<AssetManager>.Instance.ShopItem[i];
			
			if(data._shopType != 1)
				continue;
			
			if(data._show != 1)
				continue;
			
			ltCurShopAsset.Add(data);
		}
		
		for(int i=0;i<ltCurShopAsset.Count;i++)
		{
			Transform child = (NGUITools.AddChild(items.gameObject, bt_item)).transform;
			
			child.GetComponent<MoveTargetPos>().SetOriginPos(Vector3.right * (1500 + 600 * i));
			
			child.GetComponent<MoveTargetPos>().targetPos = GameManager.Instance.SetIconArrayPosX2(i, 220.0f, 98);
		
			child.Find("icon").GetComponent<UISprite>().spriteName = ltCurShopAsset[i]._iconName;	
			child.Find("txt_info").GetComponent<UILabel>().text = Localization.Get("info_" + ltCurShopAsset[i]._name);
			child.Find("txt_title").GetComponent<UILabel>().text = Localization.Get(ltCurShopAsset[i]._name);
			// This is the index into ltCurShopAsset. SelectItem compares it with each item's
			// _goodsIndex.
			child.GetComponent<ButtonHelper>().index = i;
		
			EventDelegate.Add(child.GetComponent<UIButton>().onClick, SelectItem);
		}
	}
	
	/// <summary>
	/// Registered in MoveBall as the popup close action, so closing the results brings the goods
	/// list back and shows the close button again.
	/// </summary>
	void ShowGoodsUI_On() { ShowGoodsUI(true); GameObject.FindWithTag("ui").SendMessage("ShowCloseButton", true, SendMessageOptions.DontRequireReceiver);}
	void ShowGoodsUI(bool _on)
	{
		// The extra camera's MoveTargetPos gets the opposite of _on.
		GameManager.Instance.GetCamExtra().GetComponent<MoveTargetPos>().MoveOn(!_on);
		contents.gameObject.SetActive(_on);
		
		if(_on)
			RefreshRepeatUI();
		
		// Walks the buttons CreatMenu made. Child i is priced from ltCurShopAsset[i].
		for(int i=0;i<items.childCount;i++)
		{
			Transform obj = items.GetChild(i);
		
			int iBuyPrice = ltCurShopAsset[i]._buyGem;
			// The currency shown is the first positive price, checked in the order gem, coin,
			// clover.
			if(ltCurShopAsset[i]._buyGem > 0 )
			{
				if(ltCurShopAsset[i]._code == 80000002)
				{
					// The server sale value is added to the base gem price. For example, a base of
					// 300 with a sale of -30 shows a cost of 270 and a badge of "-10%", which is
					// the sale as a percentage of the base price.
					int iBuySale = DordeRex.Singleton<ServerAsset>.Instance.GetInt("Gacha_Price_Sale_10", 0);
					if(iBuySale != 0)
					{
						Transform eventinfo = obj.Find("icon_event");
						eventinfo.gameObject.SetActive(true);
						eventinfo.GetChild(0).GetComponent<UILabel>().text = ((float)iBuySale / (float)iBuyPrice * 100 ).ToString("N0") + "%";
					}
					iBuyPrice += iBuySale;
				}
					
				obj.Find("set_cost/num_cost").GetComponent<UILabel>().text = iBuyPrice.ToString();
				obj.Find("set_cost/icon_cost").GetComponent<UISprite>().spriteName = "icon_soul";
			}
			else if(ltCurShopAsset[i]._buyCoin > 0 )
			{
				obj.Find("set_cost/num_cost").GetComponent<UILabel>().text = ltCurShopAsset[i]._buyCoin.ToString();
				obj.Find("set_cost/icon_cost").GetComponent<UISprite>().spriteName = "icon_medal";
			}
			else if(ltCurShopAsset[i]._buyClover > 0 )
			{
				obj.Find("set_cost/num_cost").GetComponent<UILabel>().text = ltCurShopAsset[i]._buyClover.ToString();
				obj.Find("set_cost/icon_cost").GetComponent<UISprite>().spriteName = "icon_clover";
			}
		}
	}
	
	/// <summary>
	/// Resets any drag state left from a previous visit, then shows the scene, moves the extra
	/// camera into place and opens the goods list with the get button hidden.
	/// </summary>
	void OnStartUI()
	{
		dragMode = false;
		guide_drag.SetActive(false);
		set_title.gameObject.SetActive(false);
		d_sound.SetActive(false);
		pt_dust.Stop();
		lt_ball.Clear();
		
		
		c_gachaBg.gameObject.SetActive(true);
		GameManager.Instance.SetExtraCam(true, new Vector3(0, 53, 11), Quaternion.Euler(10, -180, 0), 80, false, 50);
		GameManager.Instance.SetUIcamLayer(20);
			
		Camera.main.SendMessage("DownCam", true, SendMessageOptions.DontRequireReceiver);
		
		ShowGoodsUI(true);
		ShowGetButton(false);
		
		 
		Transform npc = c_gachaBg.GetChild(0);
		npc.animation.Play("idle_npc");
		// This is the same rest position that InputDragReady and ResetNpc return the NPC to.
		npc.localPosition = new Vector3(-1.25f, -5.36f, -2.51f);
		
		// The gem shortcut shows its event badge when a bonus cash value is set or the event flag
		// is 1 or 2. The level-up shortcut shows its badge only when the flag is 3.
		int nEvent = DordeRex.Singleton<ServerAsset>.Instance.GetInt("BillingItemEventOn", 0);
		int nBonusCash = DordeRex.Singleton<ServerAsset>.Instance.GetInt("BillingBonusCash", 0);
		if(nBonusCash != 0 || nEvent == 1 || nEvent == 2)
			set_shortCut.Find("bt_gem/icon_event").gameObject.SetActive(true);
		else
			set_shortCut.Find("bt_gem/icon_event").gameObject.SetActive(false);
		
		if(nEvent == 3)
			set_shortCut.Find("bt_levelup/icon_event").gameObject.SetActive(true);
		else
			set_shortCut.Find("bt_levelup/icon_event").gameObject.SetActive(false);
		
	}
	
	void OnCloseUI()
	{
		// Clears the previous gacha results, hides the scene, restores the cameras and turns off
		// every ball.
		ShopManager.Instance.ClearGachaResultItem();
		
		c_gachaBg.gameObject.SetActive(false);
		
		GameManager.Instance.SetExtraCam(false, new Vector3(0, 52, 15), Quaternion.Euler(10, -170, 0), 60, false, 30);
		GameManager.Instance.SetUIcamLayer(0);
		Camera.main.SendMessage("DownCam", false, SendMessageOptions.DontRequireReceiver);
		
		DisableBallDirect();
	}
	
	void OnDestroy()
	{
		if(c_gachaBg != null)
			Destroy(c_gachaBg.gameObject);
	}
	
	/// <summary>
	/// Fills the repeat gauge as gachaPoint / 5. For example, 3 points gives 0.6. GetRepeatBonus
	/// uses the same threshold of 5.
	/// </summary>
	void RefreshRepeatUI()
	{
		Transform set_repeat= contents.Find("set_repeat");
		
		int nEvent = DordeRex.Singleton<ServerAsset>.Instance.GetInt("GachaMileageEventOn", 0);
		set_repeat.Find("txt_Event").gameObject.SetActive(nEvent > 0);
		
		int point = (int)DordeRex.Singleton<GuildManager>.Instance.GetData().gachaPoint;
		
		float fRito = point / 5.0f;
		set_repeat.Find("gauge_repeat").GetComponent<UIProgressBar>().value = fRito;
	}
	
	/// <summary>
	/// Looks through the type-1 shop entries for one whose _goodsIndex equals the button's index;
	/// if several match, the last one wins. If the player is short of the needed currency, it calls
	/// the matching shortage handler and stops. Otherwise it moves the camera, hides the list and
	/// starts the drag.
	/// </summary>
	public void SelectItem()
	{
		int selectIndex = UIButton.current.GetComponent<ButtonHelper>().index;
		
		int nShopCount = DordeRex.Singleton<AssetManager>.Instance.ShopItem.GetCount();
		for(int i=0;i<nShopCount;i++)
		{
			AssetShopData data = DordeRex.Singleton<AssetManager>.Instance.ShopItem[i];
			
			if(data._shopType != 1)
				continue;	
		
			if(data._goodsIndex == selectIndex)
			{
				selectShopAsset = data;
			}
		}
		if(selectShopAsset != null)
		{
			if(selectShopAsset._buyGem > 0)
			{
				// This price rule also appears in ShowGoodsUI and GetItem, and all three must stay
				// the same or the displayed, checked and charged prices will differ.
				int iBuyPirce = selectShopAsset._buyGem;
				if(selectShopAsset._code == 80000002)
				{
					int iBuySale = DordeRex.Singleton<ServerAsset>.Instance.GetInt("Gacha_Price_Sale_10", 0);
					iBuyPirce += iBuySale;
				}
				
				if(iBuyPirce > DordeRex.Singleton<GuildManager>.Instance.GetCash())
				{
					GameManager.Instance.ShortCash();
					return;
				}
			}
			else if(selectShopAsset._buyCoin > 0)
			{
				if(selectShopAsset._buyCoin > DordeRex.Singleton<GuildManager>.Instance.GetCoin())
				{
					GameManager.Instance.ShortMedal();
					return;
				}
			}
			else if(selectShopAsset._buyClover > 0)
			{
				if(selectShopAsset._buyClover > DordeRex.Singleton<GuildManager>.Instance.GetClover())
				{
					GameManager.Instance.ShortClover();
					return;
				}
			}
			
			GameManager.Instance.GetCamExtra().GetComponent<MoveTargetPos>().targetPos = new Vector3(0, 54, 10);
			ShowGoodsUI(false);
						
			StartCoroutine(InputDragReady());			
		}
	}
	
	/// <summary>
	/// Plays the NPC start animation, shows the title, then tracks how far the pointer is held and
	/// dragged down. Pulling far enough calls BuyConfirm.
	/// </summary>
	IEnumerator InputDragReady()
	{
		dragMode = true;
		bool keyDown = false;
		
		Transform npc = c_gachaBg.GetChild(0);
		npc.animation.CrossFade("get_start");
		
		AnimationState aa = npc.animation.PlayQueued("get_start_loop");
		
		
		Vector2 mousePos_s = Vector2.zero;
		Vector2 mousePos = Vector2.zero;
		Vector3 originPos = new Vector3(-1.25f, -5.36f, -2.51f);
		
		set_title.GetChild(0).GetComponent<UILabel>().text = Localization.Get(selectShopAsset._name);
		set_title.gameObject.SetActive(true);
		
		float delay = 0.3f;
		// There is a 0.3 second grace period. If the goods list becomes active again during it,
		// for example through Back, the coroutine ends before the drag guide appears.
		while(delay > 0)
		{
			yield return null;
			delay -= Time.deltaTime;
			if(contents.gameObject.activeInHierarchy == true)
				yield break;
		}
		guide_drag.SetActive(true);
		
		while(dragMode)
		{
			if(Input.anyKey)
			{
				if(!keyDown)
				{
					keyDown = true;
					mousePos_s = Input.mousePosition;
					npc.animation.CrossFade("get_ing");
					pt_dust.loop = true;
					pt_dust.Play();
					d_sound.SetActive(true);
				}
				else
				{
					mousePos = Input.mousePosition;
					// Each 64 pixels dragged downward moves the NPC 1 unit, since 20 / 1280 =
					// 1/64. The NPC starts at y = -5.36, so the purchase triggers at y < -10.5,
					// which takes about 330 pixels.
					float dy = (mousePos_s.y - mousePos.y) * 20 / 1280;
				
					// Only a downward drag moves the NPC. Dragging upward leaves it where it is.
					if(dy > 0)
					{
						npc.localPosition = originPos - Vector3.up * dy;
					}
					
					if(npc.localPosition.y < -10.5f)
					{
						// dragMode is cleared before BuyConfirm, so the loop exits after this
						// frame and BuyConfirm cannot run twice.
						dragMode = false;
						
						BuyConfirm();
					}
				}
			}
			else
			{
				if(keyDown)
				{
					pt_dust.Stop();
					
					keyDown = false;
					d_sound.SetActive(false);
					npc.animation.CrossFade("get_start_loop");
				}
				
				// When no input is held, the NPC eases back to its rest position.
				npc.localPosition = Vector3.Lerp(npc.localPosition, originPos, Time.deltaTime * 10);
			}
			
			yield return null;
		}
	}
	
	/// <summary>
	/// If _finish is true, the finish clip plays and then idle at half speed; otherwise idle plays
	/// at once. Either way the NPC eases home for one second and then snaps exactly into place.
	/// </summary>
	IEnumerator ResetNpc(bool _finish)
	{
		dragMode = false;
		guide_drag.SetActive(false);
		set_title.gameObject.SetActive(false);
		d_sound.SetActive(false);
		pt_dust.Stop();
		
		Transform npc = c_gachaBg.GetChild(0);

		Vector3 originPos = new Vector3(-1.25f, -5.36f, -2.51f);
		
		if(_finish)
		{
			npc.animation.CrossFade("get_finish");
			AnimationState aa = npc.animation.CrossFadeQueued("idle_npc");
			aa.speed = 0.5f;
		}
		else
		{
			npc.animation.CrossFade("idle_npc");
		}
		
		float duration = 1.0f;
		while(duration > 0)
		{
			npc.localPosition = Vector3.Lerp(npc.localPosition, originPos, Time.deltaTime * 20);
			duration -= Time.deltaTime;
	
			yield return null;
		}
		
		npc.localPosition = originPos;
	}
	
	/// <summary>
	/// Back closes the reward-info panel if it is open. Otherwise, during a drag it cancels and
	/// returns to the list. From the list, it closes the shop.
	/// </summary>
	public void Back()
	{
		if(DordeRex.Singleton<UI_Control>.Instance.IsOpenUI(eGUISetID.GachaRewardInfo) == true)
		{
			DordeRex.Singleton<UI_Control>.Instance.CloseUI(eGUISetID.GachaRewardInfo);
		}
		else if(contents.gameObject.activeInHierarchy == false)
		{		
			StartCoroutine(ResetNpc(false));
			ShowGoodsUI(true);
		}
		else
		{
			DordeRex.Singleton<UI_Control>.Instance.CloseUI(eGUISetID.GachaShop);
		}
	}
	
	/// <summary>
	/// The NPC is reset in both cases, but the goods list only comes back when no request was sent.
	/// </summary>
	void BuyConfirm()
	{
		bool bMoveNext = GetItem();
		
		StartCoroutine(ResetNpc(bMoveNext));
		
		if(bMoveNext == false)
		{
			ShowGoodsUI(true);
			return;
		}
	}
	
	/// <summary>
	/// Gathers every reward row whose _shopCode matches the selected item and returns false if
	/// there are none. For a gem or coin price, the packet's first entry is the negative payment,
	/// followed by each reward.
	/// </summary>
	bool GetItem()
	{
		GameObject.FindWithTag("ui").SendMessage("ShowCloseButton", false, SendMessageOptions.DontRequireReceiver);
		
		if(selectShopAsset == null)
			return false;
		
		List<AssetShopReward> ltReward = new List<AssetShopReward>();
		
		for(int i = 0; i < DordeRex.Singleton<AssetManager>.Instance.ShopReward.GetCount(); i++)
		{
			AssetShopReward data = DordeRex.Singleton<AssetManager>.Instance.ShopReward[i];
			
			if(data._shopCode != selectShopAsset._code)
				continue;
			
			ltReward.Add(data);
		}
		
		if(ltReward.Count <= 0)
			return false;
		
		DordeRex.Singleton<RewardManager>.Instance.SetCallbackAction(GetItem_CB);
		CUserRewardPacket kPacket = new CUserRewardPacket();
		kPacket.reqType = 37;		// 상점아이템
		kPacket.isSave = true;
		kPacket.showUI = false;
		kPacket.paramStr = selectShopAsset._code.ToString();
		
		// 다이아상품 지불
		if(selectShopAsset._buyGem > 0)
		{
			int iBuyPirce = selectShopAsset._buyGem;
			if(selectShopAsset._code == 80000002)
			{
				int iBuySale = DordeRex.Singleton<ServerAsset>.Instance.GetInt("Gacha_Price_Sale_10", 0);
				iBuyPirce += iBuySale;
			}
			// The balance is checked with the negative amount that the packet will apply.
			if(DordeRex.Singleton<GuildManager>.Instance.IsCheckMoney(2, -1 * iBuyPirce) == false)		// 소지검사
			{
				return false;
			}
			
			kPacket.AddReward(2, 0, ((int)-iBuyPirce), 0, string.Empty);		// 먼저 가격지불
			
			foreach(AssetShopReward reward in ltReward)
			{
				kPacket.AddReward((int)reward._rewardType, reward._rewardCode, reward._rewardcount, 0, string.Empty);
			}
		}
		else if(selectShopAsset._buyCoin > 0)
		{
			if(DordeRex.Singleton<GuildManager>.Instance.IsCheckMoney(3, -1 * selectShopAsset._buyCoin) == false)		// 소지검사
			{
				return false;
			}
			
			kPacket.AddReward(3, 0, ((int)-selectShopAsset._buyCoin), 0, string.Empty);		// 먼저 가격지불
			
			foreach(AssetShopReward reward in ltReward)
			{
				kPacket.AddReward((int)reward._rewardType, reward._rewardCode, reward._rewardcount, 0, string.Empty);
			}
		}
		
		DordeRex.Singleton<RewardManager>.Instance.Create(kPacket, GetItem_CB);
		
		// After sending the request, item 80000002 adds one gacha point. This feeds the gauge in
		// RefreshRepeatUI and the threshold in GetRepeatBonus.
		if(selectShopAsset._code == 80000002)
			DordeRex.Singleton<GuildManager>.Instance.GetData().ChangeGachaPoint(1);
		
		return true;
	}
	
	/// <summary>
	/// Runs when the reward request completes. It plays the fire, sound and shake effects, starts
	/// dropping balls and asks the UI to refresh the clover count.
	/// </summary>
	void GetItem_CB()
	{
		pt_fire.Play();
		pt_fire.transform.GetChild(0).particleEmitter.Emit();
		script_sound.Explode();
		
		StartCoroutine(GameManager.Instance.ShakeTrans(new Vector3(0, 54, 10), 2.4f, 15, 0.0f));
		
		StartCoroutine(RegenBall());
		
		
		GameObject.FindWithTag("ui").SendMessage("RefreshClover", SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// Returns an inactive child of the ball container named "ball_&lt;type&gt;" so it can be
	/// reused, or null if there is none. In that case RegenBall instantiates a new ball.
	/// </summary>
	Transform FindBall(int _type)
	{
		string _name = "ball_" + _type;
		Transform ball;
		for(int i=0;i<balls.childCount;i++)
		{
			ball = balls.GetChild(i);
			if(ball.gameObject.activeInHierarchy)
				continue;
			
			if(ball.name == _name)
				return ball;
		}
		return null;
	}
	
	List<Transform> lt_ball = new List<Transform>();
	/// <summary>
	/// Drops one ball per _goodsCount, 0.1 seconds apart. Ball i is textured from the grade of
	/// ShopManager.item_gacha[i]: grade 3 uses texture 1, grade 4 texture 2, grade 5 texture 3 plus
	/// an extra child, and any other grade texture 0. Balls of type 1 keep their own texture.
	/// </summary>
	IEnumerator RegenBall()
	{
		lt_ball.Clear();
		yield return new WaitForSeconds(0.2f);
	
		if(selectShopAsset == null)
			yield break;
		
		int ballCount = selectShopAsset._goodsCount;
		int ballType = selectShopAsset._goodsType;
		for(int end = 0; end < ballCount; end++)
		{
			Transform c_ball = FindBall(ballType);
			
			if(c_ball == null)
			{
				c_ball = (Transform)Instantiate(ball[ballType], new Vector3(0, 12, 0), Quaternion.Euler(0, Random.Range(0, 360), 0));
				c_ball.name = "ball_" + ballType;
				c_ball.parent = balls;
			}			
			else
			{
				c_ball.rotation = Quaternion.Euler(0, Random.Range(0, 360), 0);
			}
			
			lt_ball.Add(c_ball);

			int curIdx = end;
		
			AssetEquipData equipData = null;
			if(ShopManager.Instance.item_gacha.Count > curIdx)
			{
				equipData = DordeRex.Singleton<AssetManager>.Instance.EquipList.FindCode(ShopManager.Instance.item_gacha[curIdx]);
			}
			
			
			
			int texType = 0;
			// Balls are reused, so the grade-5 extra child is switched off first and re-enabled
			// only when this ball needs it.
			c_ball.GetChild(0).GetChild(0).gameObject.SetActive(false);
			if(ballType != 1)
			{
				if(equipData != null)
				{
					switch(equipData._grade)
					{
					case 3:
						texType = 1;
						break;
					case 4:
						texType = 2;
						break;
					case 5:
						texType = 3;
						c_ball.GetChild(0).GetChild(0).gameObject.SetActive(true);
						break;
					default:
						break;
					}
					c_ball.GetChild(0).renderer.material.mainTexture = ballTex[texType];
				}
			}
			
			Vector3 rndPos = Vector3.zero;
			// When there are more than 5 balls, each starts at a random x within ±2 and z within
			// ±0.2 so they don't stack.
			if(ballCount > 5)
			{
				rndPos.x = Random.Range(-2.0f, 2.0f);
				rndPos.z = Random.Range(-0.2f, 0.2f);
			}
			rndPos.y = 12;
			
			c_ball.localPosition = rndPos;
			c_ball.gameObject.SetActive(true);
			
			c_ball.GetChild(0).GetChild(1).particleSystem.Play();
			// Physics is turned on so the ball falls. MoveBall turns it off again before moving
			// the ball into its slot.
			c_ball.collider.isTrigger = false;
			c_ball.rigidbody.useGravity = true;
			c_ball.rigidbody.isKinematic = false;
			c_ball.GetChild(0).animation.Stop();
			
			StartCoroutine(GameManager.Instance.ShakeTrans(new Vector3(0, 54, 10), 1.4f, 3, 0.55f));
			StartCoroutine(script_sound.TempSound_Delay(snd_boxDrop, false, false, 0.55f));
			
			pt_dust.loop = false;
			pt_dust.Play();

			yield return new WaitForSeconds(0.1f);
		}
		
		StartCoroutine(MoveBallAll());
	}
	
	void DisableBallDirect()
	{
		for(int i=0;i<balls.childCount;i++)
		{
			balls.GetChild(i).gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Sends ball i to slot i of a grid from SetIconArrayPosXY (5 per row), raised 4 units, with
	/// 0.1 seconds between balls. It relies on lt_ball holding _goodsCount entries from RegenBall.
	/// </summary>
	IEnumerator MoveBallAll()
	{
		moveFinishCount = 0;
		int ballCount = selectShopAsset._goodsCount;

		for(int end = 0; end < ballCount; end++)
		{
			yield return new WaitForSeconds(0.1f);
			
			Vector3 pos = GameManager.Instance.SetIconArrayPosXY(ballCount,5, end, -1.4f, 1.6f);
			pos.y += 4;
			StartCoroutine(MoveBall(lt_ball[end], pos));
		}
		
		DordeRex.Singleton<TalvoLio.EquipHistoryManager>.Instance.Send_LoadData(1);
	} 
	
	/// <summary>
	/// Waits 1.4 seconds for the ball to land, makes it kinematic, then moves it at 25 units per
	/// second. MoveTowards ends exactly on _pos, so the equality loop finishes. A random start time
	/// for the floating clip keeps the balls from bobbing in step.
	/// </summary>
	IEnumerator MoveBall(Transform _ball, Vector3 _pos)
	{
		int ballCount = selectShopAsset._goodsCount;

		yield return new WaitForSeconds(1.4f);
		_ball.collider.isTrigger = true;
		_ball.rigidbody.useGravity = false;
		_ball.rigidbody.isKinematic = true;
		
		while(_ball.localPosition != _pos)
		{
			_ball.localPosition = Vector3.MoveTowards(_ball.localPosition, _pos, Time.deltaTime * 25);
			_ball.rotation = Quaternion.Lerp(_ball.rotation, Quaternion.Euler(-90, 0, 0), Time.deltaTime * 6);
			yield return null;
		}
		_ball.rotation = Quaternion.Euler(-90, 0, 0);
		_ball.GetChild(0).animation["idle_floating"].time = Random.Range(0.0f, 1.0f);
		_ball.GetChild(0).animation.Play();

		
		// 전부 도달후
		moveFinishCount++;
		
		// Only the last ball to arrive makes the count equal ballCount, so GetAll runs once per
		// pull.
		if(moveFinishCount == ballCount)
		{
			// closebutton -> showgoodsui
			ItemPopupManager.Instance.SetCloseButtonAction(ShowGoodsUI_On);
			
			GetAll();
		}
	}
	
	void ShowGetButton(bool _on)
	{
		// This object's second child is the get button.
		transform.GetChild(1).gameObject.SetActive(_on);
	}
	
	public void GetAll()
	{
		StartCoroutine(GetAll_Loop());
	}
	
	/// <summary>
	/// Builds a popup that lists every item_gacha entry as a PART resource. Then, every 0.2
	/// seconds, it hides one ball and plays the click effect and sound at that ball's position.
	/// </summary>
	public IEnumerator GetAll_Loop()
	{
		ItemPopupData pNewPopup = new ItemPopupData();
		pNewPopup.SetAutoDestroy(false);
		pNewPopup.SetPosY(0);
		int ballCount = selectShopAsset._goodsCount;
		for(int i=0;i<ballCount;i++)
		{
			pNewPopup.AddItem((int)eResourceKind.PART, ShopManager.Instance.item_gacha[i], string.Empty);
		}
		
		ItemPopupManager.Instance.NewItemPopup(pNewPopup);
		
		ShowGetButton(false);
		
		for(int i=0;i<ballCount;i++)
		{
			yield return new WaitForSeconds(0.2f);
			
			lt_ball[i].gameObject.SetActive(false);
			pt_click.position = lt_ball[i].position;
			pt_click.particleEmitter.Emit();
			pt_click.GetChild(0).particleSystem.Play();
			
			script_sound.DragOn();
		}
	}
	
	public void GetRepeatBonus()
	{
		// With fewer than 5 points it opens the reward-info panel instead of requesting the bonus.
		if(DordeRex.Singleton<GuildManager>.Instance.GetData().gachaPoint < 5)
		{
			GameObject.FindWithTag("ui").SendMessage("UIOn_GachaRewardInfo", SendMessageOptions.DontRequireReceiver);
			
			return;
		}
		
		DordeRex.Singleton<RewardManager>.Instance.SetCallbackAction(GetRepeatBonus_CB);
		CUserRewardPacket kPacket = new CUserRewardPacket();
		kPacket.reqType = 56;
		kPacket.isSave = true;
		
		DordeRex.Singleton<RewardManager>.Instance.Create(kPacket, GetRepeatBonus_CB);
	}
	
	public void GetRepeatBonus_CB()
	{
		// After the repeat bonus request completes, this shows a simple message and reopens the
		// goods list.
		GameManager.Instance.SimpleError("Sent Reward Msg");
		
		ShowGoodsUI(true);
	}
	
	public void UIOff_GachaRewardInfo()
	{
		DordeRex.Singleton<UI_Control>.Instance.CloseUI(eGUISetID.GachaRewardInfo);
	}
	
	public void OnStartGachaRewardInfo()
	{
		// The panel's event label follows the same mileage flag as the gauge's label in
		// RefreshRepeatUI.
		int nEvent = DordeRex.Singleton<ServerAsset>.Instance.GetInt("GachaMileageEventOn", 0);
		DordeRex.Singleton<UI_Control>.Instance.GetUIObj(eGUISetID.GachaRewardInfo).Find("txt_Event").gameObject.SetActive(nEvent > 0);
	}
	
	public void OnCloseGachaRewardInfo()
	{
		
	}
	
	/// <summary>
	/// Each shortcut asks the UI to open a shop screen and then calls GachaOpenReady on that
	/// screen's script.
	/// </summary>
	public void UIOn_Shop_Cash()
	{
		GameObject.FindWithTag("ui").SendMessage("UIOn_Shop_Cash", SendMessageOptions.DontRequireReceiver);
		DordeRex.Singleton<UI_Control>.Instance.GetScriptObj(eGUISetID.Shop).GetComponent<UI_Shop>().GachaOpenReady();
	}
	
	public void UIOn_Shop_Event()
	{
		GameObject.FindWithTag("ui").SendMessage("UIOn_Shop_Event", SendMessageOptions.DontRequireReceiver);
		DordeRex.Singleton<UI_Control>.Instance.GetScriptObj(eGUISetID.Shop).GetComponent<UI_Shop>().GachaOpenReady();
	}
	
	public void UIOn_Shop_Gold()
	{
		GameObject.FindWithTag("ui").SendMessage("UIOn_Shop_Gold", SendMessageOptions.DontRequireReceiver);
		DordeRex.Singleton<UI_Control>.Instance.GetScriptObj(eGUISetID.Shop).GetComponent<UI_Shop>().GachaOpenReady();
	}
	
	public void UIOn_Shop_LevelUp()
	{
		GameObject.FindWithTag("ui").SendMessage("UIOn_ShopLevelUp", SendMessageOptions.DontRequireReceiver);
		DordeRex.Singleton<UI_Control>.Instance.GetScriptObj(eGUISetID.Shop_LevelUp).GetComponent<UI_Shop_LevelUp>().GachaOpenReady();
	}
	
	void Update()
	{
		// Escape closes an open popup first. Only when no popup is open does it close the last UI.
		if(Input.GetKeyDown(KeyCode.Escape) == true)
		{
			if(GameManager.Instance.IsPopupOn() == true)
			{
				GameManager.Instance.ClosePopup();
			}	
			else
			{
				DordeRex.Singleton<UI_Control>.Instance.CloseLastUI();
			}
		}
	}
}
