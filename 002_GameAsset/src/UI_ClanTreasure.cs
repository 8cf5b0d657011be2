/*
 * Drives the clan treasure chest panel. Awake caches the chest popup and the reward-list popup by
 * child order. OpenTreasureUI shows the chest popup and, two frames later, ShowKeyTime redraws the
 * key slots, key counts and key timers for the three chests. GetKey and GetTreasure send reward
 * packets that carry the clicked button index, and GetTreasure_CB reruns OpenTreasureUI so the
 * panel is redrawn. OpenTreasureReward fills the reward list for one box type from the ClanBox
 * asset, reusing rows or adding new ones.
 */
using UnityEngine;
using System.Collections;

using DordeRex;
using GameAsset;
using PacketModel;

public class UI_ClanTreasure : MonoBehaviour
{
	Transform pop_Chest;
	Transform pop_TreasureList;

	public GameObject bt_treasure;

	void Awake()
	{
		// The prefab's child order is relied on: child 0 is the chest popup and child 1 the reward
		// list.
		pop_Chest = transform.GetChild( 0 );
		pop_TreasureList = transform.GetChild( 1 );
	}

	void OnStartUI()
	{
		OpenTreasureUI();
	}

	public void OpenTreasureReward()
	{
		// The clicked button's index is the box type; it is matched against each reward's _type
		// and appended to the localization keys and sprite names below.
		int boxType = UIButton.current.GetComponent<ButtonHelper>().index;

		pop_Chest.gameObject.SetActive( false );
		pop_TreasureList.gameObject.SetActive( true );

		int boxRewardCount = AssetManager.Instance.ClanBox.GetCount();
		Transform boxReward = pop_TreasureList.GetChild( 0 );
		// Every row is hidden first, so rows left over from a box with more rewards do not stay
		// visible.
		for( int i = 0; i < boxReward.childCount; ++i )
		{
			boxReward.GetChild( i ).gameObject.SetActive( false );
		}

		int onCount = 0;
		for( int i = 0; i < boxRewardCount; ++i )
		{
			AssetClanBoxReward reward = AssetManager.Instance.ClanBox[ i ];
			if( reward._type == boxType )
			{
				string name = TalvoLio.RewardManager.Instance.GetName( reward._rewardType, reward._rewardCode );
				string iconName = TalvoLio.RewardManager.Instance.GetIconName( reward._rewardType, reward._rewardCode );
				// A count above one is shown as a suffix; for example, a count of 3 gives the name
				// followed by " x 3".
				if( reward._rewardCount > 1 )
				{
					name += " x " + reward._rewardCount;
				}

				Transform oneReward = null;
				// Rows are reused by position; when onCount reaches the child count, a new row is
				// instantiated from bt_treasure, so the pool only grows.
				if( boxReward.childCount <= onCount )
				{
					oneReward = NGUITools.AddChild( boxReward.gameObject, bt_treasure ).transform;
				}
				else
				{
					oneReward = boxReward.GetChild( onCount );
				}
				oneReward.gameObject.SetActive( true );
				oneReward.GetChild( 0 ).GetComponent<UISprite>().spriteName = iconName;
				oneReward.GetChild( 1 ).GetComponent<UILabel>().text = name;
				++onCount;
			}
		}

		for( int i = 0; i < boxReward.childCount; ++i )
		{
			Transform info = boxReward.GetChild( i );
			if( info.gameObject.activeInHierarchy )
			{
				// activeInHierarchy works here because pop_TreasureList was activated above. Only
				// active rows are moved, but the total passed is childCount, which includes hidden
				// rows; i is the slot index and 50 is the last argument.
				boxReward.GetChild( i ).localPosition = GameManager.Instance.SetIconArrayPosY( boxReward.childCount, i, 50 );
			}
		}

		pop_TreasureList.Find( "title" ).GetComponent<UILabel>().text = Localization.Get( "Treasure Chest" + boxType.ToString() );
		pop_TreasureList.Find( "treasureBox" ).GetComponent<UISprite>().spriteName = "clanbox" + boxType.ToString();
		pop_TreasureList.Find( "txt_bonuskeyInfo" ).GetComponent<UILabel>().text = Localization.Get( "bonusKey Info" + boxType.ToString() );
	}

	public void CloseTreasureReward()
	{
		pop_Chest.gameObject.SetActive( true );
		pop_TreasureList.gameObject.SetActive( false );
	}

	public void GetKey()
	{
		int buttonIndex = UIButton.current.GetComponent<ButtonHelper>().index;

		// GetTreasure_CB is handed over both through SetCallbackAction and as the Create argument;
		// it redraws the chest panel.
		TalvoLio.RewardManager.Instance.SetCallbackAction( GetTreasure_CB );
		CUserRewardPacket rewardPacket = new CUserRewardPacket();
		rewardPacket.reqType = CUserRewardPacket.eCTRewardType.ClanTreasureKey;
		rewardPacket.paramStr = buttonIndex.ToString();
		rewardPacket.isSave = true;
		TalvoLio.RewardManager.Instance.Create( rewardPacket, GetTreasure_CB );
	}

	public void GetTreasure()
	{
		int buttonIndex = UIButton.current.GetComponent<ButtonHelper>().index;
		int keyCount = TalvoLio.GuildItemManager.Instance.GetItemCount( BALANCE.GetClanBoxItemCode( buttonIndex ) );
		// Opening a box needs at least five keys of that box's item code, which matches the five
		// key slots drawn in ShowKeyTime; with fewer, an error popup is shown and no packet is
		// sent.
		if( keyCount >= 5 )
		{
			StartCoroutine( GetTreasure_Loop( buttonIndex ) );
		}
		else
		{
			GameManager.Instance.SimpleError( "errorCode_11012" );
		}
	}

	IEnumerator GetTreasure_Loop( int _buttonIndex )
	{
		Transform pop_boxOpen = transform.Find( "pop_boxOpen" );
		Transform img_box = pop_boxOpen.GetChild( 0 );
		img_box.GetComponent<UISprite>().spriteName = "clanbox" + _buttonIndex.ToString();
		img_box.animation.Play();
		pop_boxOpen.gameObject.SetActive( true );
		// Player control stays stopped through the 1.2 s and 1.0 s waits and is restored at the
		// end of the coroutine.
		GameObject.FindWithTag( "Player" ).SendMessage( "SetStopControl", true );
		yield return new WaitForSeconds( 1.2f );

		pop_boxOpen.gameObject.SetActive( true );
		TalvoLio.RewardManager.Instance.SetCallbackAction( GetTreasure_CB );
		CUserRewardPacket rewardPacket = new CUserRewardPacket();
		rewardPacket.reqType = CUserRewardPacket.eCTRewardType.ClanTreasureReward;
		rewardPacket.paramStr = _buttonIndex.ToString();
		rewardPacket.isSave = true;
		TalvoLio.RewardManager.Instance.Create( rewardPacket, GetTreasure_CB );

		// The opened-box sprite and the particle burst follow the request without waiting for its
		// result.
		img_box.GetComponent<UISprite>().spriteName = "clanbox_open" + _buttonIndex.ToString();
		img_box.GetChild( 0 ).particleEmitter.Emit();
		yield return new WaitForSeconds( 1.0f );

		GameObject.FindWithTag( "Player" ).SendMessage( "SetStopControl", false );
		pop_boxOpen.gameObject.SetActive( false );
	}

	public void GetTreasure_CB()
	{
		OpenTreasureUI();
	}

	public void OpenTreasureUI()
	{
		pop_Chest.gameObject.SetActive( true );
		StartCoroutine( ShowKeyTime() );
	}

	IEnumerator ShowKeyTime()
	{
		// Two frames are skipped after OpenTreasureUI activates the chest popup, before counts and
		// timers are read.
		yield return null;
		yield return null;

		var chests = pop_Chest.GetChild( 0 );
		// There are three chests. Chest i reads its key count from box number i + 1, but the
		// switch casts i itself to ECLANKEYITEM to pick the tick field, so the bronze, silver and
		// gold values must line up with boxes 1 to 3.
		for( int i = 0; i < 3; ++i )
		{
			var item = chests.GetChild( i );
			var num_key = item.Find( "num_key" );
			int keyCount = TalvoLio.GuildItemManager.Instance.GetItemCount( BALANCE.GetClanBoxItemCode( i + 1 ) );
			var slot_key = item.Find( "slot_key" );
			// Slots below the key count are drawn white and the rest translucent black; for
			// example, 3 keys light slots 0 to 2.
			for( int key = 0; key < 5; ++key )
			{
				if( key < keyCount )
				{
					slot_key.GetChild( key ).GetComponent<UISprite>().color = Color.white;
				}
				else
				{
					slot_key.GetChild( key ).GetComponent<UISprite>().color = new Color( 0, 0, 0, 0.3f );
				}
			}
			num_key.GetComponent<UILabel>().text = "x " + keyCount.ToString();

			long targetTick = 0;
			switch( (BALANCE.ECLANKEYITEM)( i ) )
			{
			case BALANCE.ECLANKEYITEM.CLANKEY_BRONZE:
				targetTick = TalvoLio.GuildManager.Instance.GetData().bronzeKeyTick;
				break;
			case BALANCE.ECLANKEYITEM.CLANKEY_SILVER:
				targetTick = TalvoLio.GuildManager.Instance.GetData().silverKeyTick;
				break;
			case BALANCE.ECLANKEYITEM.CLANKEY_GOLD:
				targetTick = TalvoLio.GuildManager.Instance.GetData().goldKeyTick;
				break;
			}

			// Dividing by 1000 below treats the gap as milliseconds. For example, 5,430,000 gives
			// 5430 s, which is minute 30 and hour 1. Hours wrap at 24, so a wait longer than a day
			// shows only the remainder.
			long gap = targetTick - TalvoLio.UserManager.Instance.GetServerTimeTick();
			if( gap > 0 )
			{
				num_key.Find( "num_timer" ).gameObject.SetActive( true );
				num_key.Find( "bt_getKey" ).gameObject.SetActive( false );
				gap /= 1000;
				var minute = ( gap / 60 ) % 60;
				var hour = ( gap / 60 / 60 ) % 24;
				num_key.Find( "num_timer" ).GetComponent<UILabel>().text = hour + Localization.Get( "hour" ) + " " + minute + Localization.Get( "minute" );
			}
			else
			{
				// Once the time has passed, the timer is hidden and the get-key button is shown
				// instead.
				num_key.Find( "num_timer" ).gameObject.SetActive( false );
				num_key.Find( "bt_getKey" ).gameObject.SetActive( true );
			}
		}
	}
}
