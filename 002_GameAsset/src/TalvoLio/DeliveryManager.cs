using System;
using System.Collections.Generic;
using UnityEngine;
using DordeRex;
using GameAsset;
using PacketModel;
using PrinoNia;

namespace TalvoLio
{
	/// <summary>
	/// Delivery quests: quests (DeliveryQuestInven) that take life items of one life type for
	/// gold and delivery experience.
	/// </summary>
	public class DeliveryManager : Singleton<DeliveryManager>
	{
		const string PREFS_ID = "ID_DeliveryQuest";
		/// <summary> Quests shown at once, renewed every RENEWAL_TICK. </summary>
		public const int QUEST_SLOT = 5;
		public const long RENEWAL_TICK = 60L * 60 * 1000;

		public DeliveryQuestInven questInven { get; private set; }
		public HiDeliveryInventory itemInven { get { return Singleton<LifeItemManager>.Instance.itemInven; } }

		public DeliveryManager()
		{
			questInven = new DeliveryQuestInven(QUEST_SLOT, RENEWAL_TICK, 0);
		}

		public long GenerateItemIndex()
		{
			long id = Crypto.GetPrefsLong(PREFS_ID, 0) + 1;
			Crypto.SetPrefsLong(PREFS_ID, id);
			return id;
		}

		public HiDeliveryItem GetItemCode(int _code)
		{
			return itemInven.FindCode(_code);
		}

		public int GetItemCodeCount(int _code)
		{
			return Singleton<LifeItemManager>.Instance.GetItemCodeCount(_code);
		}

		/// <summary> Life items held of one life type. </summary>
		public int GetDeliveryItemCount(short _lifeType)
		{
			int count = 0;
			foreach (HiDeliveryItem item in itemInven.itemList)
			{
				if (item.assetData != null && item.assetData._lifeType == _lifeType)
					count += item.GetItemCount();
			}
			return count;
		}

		/// <summary> Gold for delivering all life items of a type: each item's _coin. </summary>
		public int GetDeliveryGold(short _lifeType)
		{
			int gold = 0;
			foreach (HiDeliveryItem item in itemInven.itemList)
			{
				if (item.assetData != null && item.assetData._lifeType == _lifeType)
					gold += item.assetData._coin * item.GetItemCount();
			}
			return gold;
		}

		/// <summary> Experience for delivering all life items of a type: BALANCE.DeliveryExp_Unit per item. </summary>
		public int GetDeliveryExp(short _lifeType)
		{
			return (int)(GetDeliveryItemCount(_lifeType) * BALANCE.DeliveryExp_Unit * BALANCE.DeliveryExp_AddRate);
		}

		/// <summary>
		/// Delivers every life item of a type for its gold; the building of that life work gets
		/// the delivery experience. Refused when none is held.
		/// </summary>
		public bool DeliveryItemFromType(short _lifeType)
		{
			int gold = GetDeliveryGold(_lifeType);
			int exp = GetDeliveryExp(_lifeType);
			if (GetDeliveryItemCount(_lifeType) <= 0) return false;
			foreach (HiDeliveryItem item in itemInven.itemList)
			{
				if (item.assetData != null && item.assetData._lifeType == _lifeType)
					item.Data.m_Count = 0;
			}
			itemInven.itemList.RemoveAll(item => item.GetItemCount() <= 0);
			Singleton<LifeItemManager>.Instance.SaveData(true);
			Singleton<GuildManager>.Instance.ChargeMoney((int)eMoneyType.GOLD, gold, true, (int)GuildManager.SaveData.GUILD_DATA);
			AssetBuildData buildAsset = Singleton<AssetManager>.Instance.BuildList.FindKnightAction((short)(_lifeType + 1));
			if (buildAsset != null)
				Singleton<BuildManager>.Instance.AddBuildExp(buildAsset._index, exp);
			return true;
		}

		/// <summary>
		/// Completes a quest: its items are taken and the quest's reward points are paid in gold;
		/// refused while an item is lacking.
		/// </summary>
		public bool CompleteDelivery(long _questId)
		{
			HiDeliveryQuest quest = questInven.FindItem(_questId);
			if (quest == null || !quest.IsPossibleComplete()) return false;
			foreach (CQuestItemData need in quest.Data.m_ltItem)
			{
				Singleton<LifeItemManager>.Instance.DelItem(need.itemCode, need.Count);
			}
			quest.SetComplete(true);
			Singleton<GuildManager>.Instance.ChargeMoney((int)eMoneyType.GOLD, quest.rewardPoint, true, (int)GuildManager.SaveData.GUILD_DATA);
			questInven.DelItem(_questId);
			return true;
		}

		/// <summary> New quests for every slot. </summary>
		public void RenewalDelivery()
		{
			questInven.RenewQuestList();
		}

		/// <summary> Fills empty quest slots. </summary>
		public void UpdateDelivery()
		{
			while (questInven.GetCount() < QUEST_SLOT)
			{
				if (!questInven.NewItem()) break;
			}
		}
	}
}
