/*
 * Owns one helper per asset table, reached through read-only properties, and is shared through
 * DordeRex.Singleton<AssetManager>. The constructor creates every helper first and only then
 * merges the extended equipment table into the base one, because the merge reads EquipExList and
 * writes EquipList. ClearAll empties the tables again but neither rebuilds them nor repeats that
 * merge.
 */
namespace GameAsset {
	public class AssetManager : DordeRex.Singleton<AssetManager> {
		public AssetManager() {
			// Each helper is created once here and its setter is private. Callers therefore get
			// the same instance for the manager's lifetime and cannot swap a table out.
			GuildStory = new AssetStory_Helper();
			Tutorial = new AssetTutorial_Helper();
			GuildReward = new AssetGuildReward_Helper();
			GuildQuest = new AssetGuildQuest_Helper();

			BuildList = new AssetBuildData_Helper();
			BuildReward = new AssetBuildReward_Helper();

			KnightList = new AssetKnightData_Helper();
			KnightWeapon = new AssetKnightWeapon_Helper();
			KnightProperty = new AssetProperty_Helper();

			EquipList = new AssetEquipData_Helper();
			EquipExList = new AssetEquipExData_Helper();
			AbilityList = new AssetAbilityData_Helper();
			MissionList = new AssetMissionData_Helper();

			MapList = new AssetMapData_Helper();
			MonList = new AssetMonData_Helper();
			StageList = new AssetStageData_Helper();


			GameReward = new AssetGameReward_Helper();
			ChapterReward = new AssetChapterReward_Helper();

			ItemList = new AssetItemData_Helper();
			DeliveryItem = new AssetDeliveryItem_Helper();
			ShopItem = new AssetShopData_Helper();
			ShopReward = new AssetShopReward_Helper();
			MaterialGoods = new AssetMeterialGoods_Helper();
			// Property names do not always match helper types: RedCubeGoods holds an
			// AssetArenaGoods_Helper and KnightProperty an AssetProperty_Helper, so search by type
			// when tracing a table.
			RedCubeGoods = new AssetArenaGoods_Helper();
			CasinoGoods = new AssetCasinoGoods_Helper();
			BillingItem = new AssetBillingItem_Helper();
			TodayReward = new AssetTodayReward_Helper();
			LoginReward = new AssetLoginReward_Helper();
			PackageItem = new AssetPackageItem_Helper();
			FlagList = new AssetFlag_Helper();

			GachaList = new AssetGachaData_Helper();
			MeterialGacha = new AssetGachaMeterial_Helper();
			ServerParam = new AssetServerParam_Helper();

			ArenaBuff = new AssetArenaBuffdata_Helper();
			ClanBox = new AssetClanBoxReward_Helper();
			RelayItem = new AssetRelayReward_Helper();
			LevelPack = new AssetLevelupPackage_Helper();

			BluePay = new AssetBluepay_Helper();

			// The loop sees only the entries EquipExList holds once its constructor has returned,
			// and it runs once per manager instance.
			for (int i = 0; i < EquipExList.GetCount(); i++) {
				// Each extended entry is serialized with Newtonsoft.Json and read back as an
				// AssetEquipData through DordeRex.JsonUtils. The conversion depends on the two
				// types sharing JSON member names.
				string strEquip = Newtonsoft.Json.JsonConvert.SerializeObject(EquipExList[i]);
				// The empty array passes no custom converters.
				AssetEquipData equip = DordeRex.JsonUtils.Deserialize<AssetEquipData>(strEquip, new Newtonsoft.Json.JsonConverter[0]);
				// A null result skips that entry instead of handing EquipList nothing.
				if (equip != null) {
					// EquipList.Refresh receives the converted object's own ID, code and index as
					// its keys.
					EquipList.Refresh(equip.ID, equip._code, equip._index, equip);
				}
			}
		}

		public AssetStory_Helper GuildStory { get; private set; }
		public AssetTutorial_Helper Tutorial { get; private set; }
		public AssetGuildReward_Helper GuildReward { get; private set; }
		public AssetGuildQuest_Helper GuildQuest { get; private set; }

		public AssetBuildData_Helper BuildList { get; private set; }
		public AssetBuildReward_Helper BuildReward { get; private set; }

		public AssetKnightData_Helper KnightList { get; private set; }
		public AssetKnightWeapon_Helper KnightWeapon { get; private set; }
		public AssetProperty_Helper KnightProperty { get; private set; }

		public AssetEquipData_Helper EquipList { get; private set; }
		public AssetEquipExData_Helper EquipExList { get; private set; }
		public AssetAbilityData_Helper AbilityList { get; private set; }
		public AssetMissionData_Helper MissionList { get; private set; }

		public AssetMapData_Helper MapList { get; private set; }
		public AssetMonData_Helper MonList { get; private set; }
		public AssetStageData_Helper StageList { get; private set; }

		public AssetGameReward_Helper GameReward { get; private set; }
		public AssetChapterReward_Helper ChapterReward { get; private set; }

		public AssetItemData_Helper ItemList { get; private set; }
		public AssetDeliveryItem_Helper DeliveryItem { get; private set; }
		public AssetShopData_Helper ShopItem { get; private set; }
		public AssetShopReward_Helper ShopReward { get; private set; }
		public AssetMeterialGoods_Helper MaterialGoods { get; private set; }
		public AssetArenaGoods_Helper RedCubeGoods { get; private set; }
		public AssetCasinoGoods_Helper CasinoGoods { get; private set; }
		public AssetBillingItem_Helper BillingItem { get; private set; }
		public AssetTodayReward_Helper TodayReward { get; private set; }
		public AssetLoginReward_Helper LoginReward { get; private set; }
		public AssetPackageItem_Helper PackageItem { get; private set; }
		public AssetFlag_Helper FlagList { get; private set; }

		public AssetGachaData_Helper GachaList { get; private set; }
		public AssetGachaMeterial_Helper MeterialGacha { get; private set; }
		public AssetServerParam_Helper ServerParam { get; private set; }

		public AssetArenaBuffdata_Helper ArenaBuff { get; private set; }
		public AssetClanBoxReward_Helper ClanBox { get; private set; }
		public AssetRelayReward_Helper RelayItem { get; private set; }

		public AssetLevelupPackage_Helper LevelPack { get; private set; }

		public AssetBluepay_Helper BluePay {
			get;
			private set;
		}

		/// <summary>
		/// Calls Clear on each helper except BluePay. The constructor's merge into EquipList is not
		/// repeated here.
		/// </summary>
		private void ClearAll() {
			GuildStory.Clear();
			Tutorial.Clear();
			GuildReward.Clear();
			GuildQuest.Clear();

			BuildList.Clear();
			BuildReward.Clear();

			KnightList.Clear();
			KnightWeapon.Clear();
			KnightProperty.Clear();

			EquipList.Clear();
			EquipExList.Clear();
			AbilityList.Clear();
			MissionList.Clear();

			MapList.Clear();
			MonList.Clear();
			StageList.Clear();

			GameReward.Clear();
			ChapterReward.Clear();

			ItemList.Clear();
			DeliveryItem.Clear();
			ShopItem.Clear();
			ShopReward.Clear();
			MaterialGoods.Clear();
			RedCubeGoods.Clear();
			CasinoGoods.Clear();
			BillingItem.Clear();
			TodayReward.Clear();
			LoginReward.Clear();
			PackageItem.Clear();
			FlagList.Clear();

			GachaList.Clear();
			MeterialGacha.Clear();
			ServerParam.Clear();

			ArenaBuff.Clear();
			ClanBox.Clear();
			RelayItem.Clear();
			LevelPack.Clear();

		}
	}
}
