using UnityEngine;

namespace Host
{
	/// <summary>
	/// The game's scene and prefab table: for each scene the code loads and each prefab it loads, the
	/// components on its root and no more. Tests register the same table.
	/// </summary>
	public static class SceneTable
	{
		public static void Register()
		{
			// The logo; it goes on to LogIn.
			EngineHost.RegisterScene("UI_CI", typeof(UI_CI));

			// The loading screen that GameManager.MoveScene goes through; it loads GameManager.nextSceneName.
			EngineHost.RegisterScene(GameManager.LOADING_SCENE, typeof(UI_Dummy));

			// The login screen (UI_CI loads "LogIn"; NetLogin moves back to "Login"): the terms, the server, the
			// sign-in buttons and the nickname page.
			EngineHost.RegisterScene("LogIn", typeof(UI_LogIn));
			EngineHost.RegisterScene("Login", typeof(UI_LogIn));

			// The story of a new player (GameManager.NewStart); it goes on to the tutorial stage.
			EngineHost.RegisterScene("Intro", typeof(UI_Intro));

			// The home screen (after the first stage, or a returning player's login); the pets' control (tag "pet") on it too.
			EngineHost.RegisterScene("House", typeof(UI_House), typeof(Cha_Control_House), typeof(KnightWorkControl), typeof(Sound_manager), typeof(Pet_Control));
			// The house's panels in its fields: the knight details (UI_House.set_character_info) and the game modes (set_gameMode).
			EngineHost.RegisterSceneField("House", "set_character_info", typeof(InvenKnightEquip));
			// Its four look-costume slots carry their slot (InvenKnightEquip.OpenPopupUI).
			EngineHost.RegisterPrefabArt("House/set_character_info", panel => Numbered(panel.GetComponent<InvenKnightEquip>().set_lookCostume, 4));
			// Its weapon panel (UI_House.UIOn_WeaponUpgrade), art only: the four materials carry their building's work, 1 to 4
			// (InvenKnightEquip.ShowMaterialUI, WorkNow); and the material popup (UIOn_PopMaterial), art only: its grades
			// past the first carry their place, the grade that combines into them (OpenPopCombine).
			EngineHost.RegisterPrefab("UI/set_weaponUpgrade");
			EngineHost.RegisterPrefabArt("UI/set_weaponUpgrade", screen => Numbered(screen.transform.Find("set_upgrade/set_materials"), 4, 1));
			EngineHost.RegisterPrefab("UI/set_pop_material");
			EngineHost.RegisterPrefabArt("UI/set_pop_material", screen =>
			{
				for (int i = 1; i < 6; i++) screen.transform.GetChild(0).GetChild(i).gameObject.AddComponent<ButtonHelper>().index = i;
			});
			EngineHost.RegisterSceneField("House", "set_gameMode", typeof(UI_GameMode));
			EngineHost.RegisterPrefabArt("House/set_gameMode", ModeButtons);

			// A stage (StageManager.SetStageMode / SetStageModeTutorial).
			EngineHost.RegisterScene("Stage", typeof(UI_ingame), typeof(Cha_Control), typeof(BulletManager),
				typeof(Cha_Magic), typeof(EffectManager), typeof(Sound_manager), typeof(Pet_Control));
			// The play finds the stage's parts by tag (Player: Cha_Control, bulletManager, magic, ef, sound, pet):
			// on the stage's root. The ground (Respawn) turns with the enemies on it, apart from the knights.
			EngineHost.RegisterSceneObject("Stage", "Respawn", typeof(Respawn));
			// The item that a killed enemy drops (Respawn.item), blank art: it homes in on the knights when told.
			EngineHost.RegisterSceneField("Stage", "item", typeof(Item_Homing));
			// What the stage loads:
			// the knights' bodies (CharacterManager.SetCharacterFromDetail, "Character/<resName>"), on the
			// allies' layer that enemy shots look for;
			foreach (GameAsset.AssetKnightData knight in GameAsset.AssetManager.Instance.KnightList.m_assetDataList)
			{
				EngineHost.RegisterPrefab("Character/" + knight._resName, (int)EnumLayer.ALLY, typeof(Cha_Animator_Receiver), typeof(Animator), typeof(CapsuleCollider));
				EngineHost.RegisterPrefabArt("Character/" + knight._resName, KnightClips);
			}
			// the monsters its maps send (Respawn.SummonEnemy, "Monster/<resName>"), on the enemies' layer
			// (their hit collider is the first child);
			foreach (GameAsset.AssetMonData mon in GameAsset.AssetManager.Instance.MonList.m_assetDataList)
			{
				EngineHost.RegisterPrefab("Monster/" + mon._resName, (int)EnumLayer.Enemy, typeof(Enemy_Control), typeof(Animation));
				EngineHost.RegisterPrefabArt("Monster/" + mon._resName, MonsterHitPart);
			}
			// the enemies' bullets (BulletManager.BulletResourceLoader falls back to bulletEnemy0);
			EngineHost.RegisterPrefab("BulletEnemy/bulletEnemy0", typeof(Bullet_Stat), typeof(Bullet_Enemy_reflection), typeof(SphereCollider));
			// the knights' shots by skill level 1..6 (Cha_Control.SetCharacter, "Bullet/bullet_<resName><level>").
			foreach (GameAsset.AssetKnightData knight in GameAsset.AssetManager.Instance.KnightList.m_assetDataList)
				for (int level = 1; level <= 6; level++)
				{
					EngineHost.RegisterPrefab("Bullet/bullet_" + knight._resName + level, typeof(Bullet_ally), typeof(SphereCollider));
					// and their burst shots by skill 2 level ("Bullet/bullet_<resName>_burst<level>").
					EngineHost.RegisterPrefab("Bullet/bullet_" + knight._resName + "_burst" + level, typeof(Skill_stat), typeof(SphereCollider));
				}
			// the pets' shots by pet kind 1..4 and grade 1..5 (PetMove_Stage.InitPet, "BulletPet/bullet_pet_<kind>_<grade>").
			for (int kind = 1; kind <= 4; kind++)
				for (int grade = 1; grade <= 5; grade++)
					EngineHost.RegisterPrefab("BulletPet/bullet_pet_" + kind + "_" + grade, typeof(Bullet_Pet1), typeof(SphereCollider));

			// The house's world map and explore screens (UI_House.UIOn_World / UIOn_StageExplore).
			EngineHost.RegisterPrefab("UI/set_world", typeof(UI_World));
			EngineHost.RegisterPrefab("UI/set_gameMode_Explore", typeof(UIStage_Explore));
			// The explore screen's stage slots (set_stage/0/<world>/0) carry their stage from 1 (UIStage_Explore.SetStage).
			EngineHost.RegisterPrefabArt("UI/set_gameMode_Explore", screen =>
			{
				Transform worlds = screen.transform.Find("set_stage").GetChild(0);
				Numbered(worlds.GetChild(0).GetChild(0), MAX.STAGE_MAX, 1);
				Numbered(worlds.GetChild(1).GetChild(0), MAX.STAGE_MAX_2, 1);
			});

			// The maps the log-in screen turns behind its menus (UI_LogIn.ShowMap): art only.
			for (int i = 0; i < MAX.MAPITEM; i++)
				EngineHost.RegisterPrefab("Map/map" + i);

			// The guild reward window that the clan scene opens (UI_ClanScene.UIOn_Guild).
			EngineHost.RegisterPrefab("UI/set_guild", typeof(UI_GuildLevelReward));
			// The reward guide popup that the clan scene opens (UI_ClanScene.UIOn_Guide_ClanWar).
			EngineHost.RegisterPrefab("UI/set_leagueGuide4", typeof(UI_Guide));
			// The league reward guide that the house opens (UI_House.UIOn_Guide_PVP).
			EngineHost.RegisterPrefab("UI/set_leagueGuide", typeof(UI_LeagueGuide));
			// Its leagues' list and the top ranks' panel by number, ahead of its row template's blank (UI_LeagueGuide.Start).
			EngineHost.RegisterPrefabArt("UI/set_leagueGuide", screen => Panels(screen, 2));
			// The clan scene's screens (UI_ClanScene.UIOn_Clan, UIOn_ClanRaid, UIOn_ClanTreasure).
			EngineHost.RegisterPrefab("UI/set_clan", typeof(UI_Clan));
			// Its find bar's input is its first child, bg_input (UI_Clan.SetTab sets it by number, SearchClan reads it by name).
			EngineHost.RegisterPrefabArt("UI/set_clan", screen => { NumberedTabs(screen, 5); screen.transform.Find("set_find").GetChild(0).name = "bg_input"; });
			EngineHost.RegisterPrefab("UI/set_clanRaid", typeof(UI_ClanRaid));
			EngineHost.RegisterPrefab("UI/set_clanTreasure", typeof(UI_ClanTreasure));
			EngineHost.RegisterPrefabArt("UI/set_clanTreasure", ClanChests);
			// The house's game-mode and guild screens (UI_House.UIOn_StagePvp, UIOn_Weekly, UIOn_StageUndead,
			// UIOn_StageFriend, UIOn_Dispatch, UIOn_Equip, UIOn_Quest).
			EngineHost.RegisterPrefab("UI/set_gameMode_Pvp", typeof(UIStage_Pvp));
			EngineHost.RegisterPrefab("UI/set_gameMode_Weekly", typeof(UIStage_Weekly));
			// Its team's three slots by number ahead of set_cha's repeat bar, each carrying its slot (UIStage_Weekly.SelectKnight),
			// and its four tabs their numbers (SetTab).
			EngineHost.RegisterPrefabArt("UI/set_gameMode_Weekly", screen => { Numbered(screen.transform.Find("set_cha"), 3); NumberedTabs(screen, 4); });
			EngineHost.RegisterPrefab("UI/set_gameMode_Undead", typeof(UIStage_Undead));
			EngineHost.RegisterPrefab("UI/set_friendQuest", typeof(UI_FriendQuest));
			EngineHost.RegisterPrefab("UI/set_dispatch", typeof(UI_Dispatch));
			// Its area list and the area's page by number (UI_Dispatch.SetSubMenu), ahead of its fields' blanks, and
			// the page's two boost items (set_time/items) their kind from 1 (UseBoostItem).
			EngineHost.RegisterPrefabArt("UI/set_dispatch", screen => { Panels(screen, 2); Numbered(screen.transform.GetChild(1).Find("set_time/items"), 2, 1); });
			EngineHost.RegisterPrefab("UI/set_invenEquip", typeof(InvenEquip));
			// Its items' and pages' panels by number, ahead of its fields' blanks (InvenEquip.Awake).
			EngineHost.RegisterPrefabArt("UI/set_invenEquip", screen => Panels(screen, 2));
			EngineHost.RegisterPrefab("UI/set_guildQuest", typeof(UI_GuildQuest));
			// The clan scene (ClanManager moves to it): its screen, the clan's player control and the pets' control on the root.
			EngineHost.RegisterScene("Clan", typeof(UI_ClanScene), typeof(Cha_Control_Clan), typeof(Sound_manager), typeof(Pet_Control));

			// The screens the house and the clan scene open (UI_House, UI_ClanScene: UIOn_...), and the option
			// screen of the stage (UI_ingame.UIOn_Option).
			EngineHost.RegisterPrefab("UI/set_teamSet", typeof(UI_TeamSet));
			EngineHost.RegisterPrefab("UI/set_shop", typeof(UI_Shop));
			// Its goods and its tab row by number, the goods' panels (0 packages, 1 gold, 2 gems) ahead of their
			// "empty" notice (UI_Shop.SetGoodsKind shows the tab's one), and the tabs their kind (SelectTab).
			EngineHost.RegisterPrefabArt("UI/set_shop", screen => { Panels(screen, 2); Panels(screen.transform.GetChild(0).gameObject, 3); Numbered(screen.transform.GetChild(1), 3); });
			EngineHost.RegisterPrefab("UI/set_shop_levelup", typeof(UI_Shop_LevelUp));
			// Its tabs carry their numbers (UI_Shop_LevelUp.SetTabClick); its row template's four button states come by number
			// (ShowUI), the first the claim button bt_Reward, which Awake joins and ShowUI numbers by name.
			EngineHost.RegisterPrefabArt("UI/set_shop_levelup", screen =>
			{
				NumberedTabs(screen, 3);
				Transform states = screen.GetComponent<UI_Shop_LevelUp>().bt_item.transform.Find("set_bts");
				Panels(states.gameObject, 4);
				states.GetChild(0).name = "bt_Reward";
			});
			EngineHost.RegisterPrefab("UI/set_shop_specialWing", typeof(UI_Shop_SpecialWing));
			EngineHost.RegisterPrefab("UI/set_shopMaterial", typeof(UI_Shop_Material));
			// Its buy and sell panels by number (UI_Shop_Material.ChangeUI), then its tabs, the third "tab3" (Awake).
			EngineHost.RegisterPrefabArt("UI/set_shopMaterial", screen => { Panels(screen, 2); NumberedTabs(screen, 3, "tab"); });
			EngineHost.RegisterPrefab("UI/set_gachaShop", typeof(UI_GachaShop));
			// its contents and its get-all button by number (UI_GachaShop.ShowGetButton), its backdrop's five parts by
			// number (Awake: the keeper, the balls' holder, the click, dust and fire effects), and its balls of each kind
			// (UI_GachaShop.ball, art that the prefab names), which a draw drops and lifts
			EngineHost.RegisterPrefabArt("UI/set_gachaShop", shop =>
			{
				UI_GachaShop gacha = shop.GetComponent<UI_GachaShop>();
				Panels(shop, 2);
				Panels(gacha.gachaBg.gameObject, 5);
				for (int i = 0; i < gacha.ball.Length; i++) gacha.ball[i] = gacha.gachaBg.Find("ball_" + i);
			});
			EngineHost.RegisterPrefab("UI/set_roulette", typeof(UI_Roulette));
			// Its two roulettes by number, ahead of its fields' blanks (UI_Roulette.Awake).
			EngineHost.RegisterPrefabArt("UI/set_roulette", screen => Panels(screen, 2));
			EngineHost.RegisterPrefab("UI/set_book", typeof(UI_Book));
			// Its tabs carry their place: the grades (tabX), the equipment types (tabY) and the rarities (tabX2), five each
			// (UI_Book.SetButton_Grade, SetButton_Type, SetButton_Rarity); its reward buttons their kind, 1 normal, 2 epic (GetReward),
			// after the count and the two bars that each reward's set has by number (RefreshPossessUI).
			EngineHost.RegisterPrefabArt("UI/set_book", screen =>
			{
				Transform book = screen.transform;
				Numbered(book.Find("tabX"), MAX.EQUIP_GRADE);
				Numbered(book.Find("tabY"), 5);
				Numbered(book.Find("tabX2"), 5);
				for (int i = 0; i < 2; i++)
				{
					Panels(book.Find("set_reward").GetChild(i).gameObject, 3);
					book.Find("set_reward").GetChild(i).Find("bt_reward").gameObject.AddComponent<ButtonHelper>().index = i + 1;
				}
			});
			EngineHost.RegisterPrefab("UI/set_pop_detail", typeof(UI_PopupDetail));
			EngineHost.RegisterPrefab("UI/set_gameMode_Arena", typeof(UI_Arena));
			EngineHost.RegisterPrefab("UI/set_gameMode_Defense", typeof(UIStage_Defence));
			EngineHost.RegisterPrefab("UI/set_option", typeof(UI_Option));
			// The ranking the clan scene opens (UI_ClanScene.UIOn_Ranking); its guide button asks the clan scene.
			EngineHost.RegisterPrefab("UI/set_RankingRaid", typeof(UI_Ranking));
			EngineHost.RegisterPrefabArt("UI/set_RankingRaid", screen => NumberedTabs(screen, 4));
			// The chat window (UI_ConsoleWindow) is on the chatting set's first child; its mode buttons (set_mode's
			// children, the clan's "bt_clan") carry the mode that UI_ConsoleWindow.SetMode reads from the pressed button,
			// and its user search's first child is the input that SearchUser reads.
			EngineHost.RegisterPrefab("UI/set_chatting");
			EngineHost.RegisterPrefabArt("UI/set_chatting", screen =>
			{
				UI_ConsoleWindow window = screen.transform.GetChild(0).GetComponent<UI_ConsoleWindow>();
				window.set_search.GetChild(0).GetComponent<UIInput>();
				Transform modes = window.set_mode;
				for (int i = 0; i < 3; i++) modes.GetChild(i).gameObject.AddComponent<ButtonHelper>().index = i;
				modes.GetChild(2).name = "bt_clan";
			});
			// The store's loading cover (ShopManager.Instance).
			EngineHost.RegisterPrefab("loadingObj");
			// The screens that only the house opens (UI_House.UIOn_Option, UIOn_Present, ..., UIOn_ClanWar), and the
			// arena's guide (UIOn_Guide_Arena), which is art only.
			EngineHost.RegisterPrefab("UI/set_present", typeof(UI_Present2));
			// Its item row and the seventh day's slot by number (UI_Present2.Awake), and its four weeks' tabs (SetTabs).
			EngineHost.RegisterPrefabArt("UI/set_present", screen => { Panels(screen, 2); NumberedTabs(screen, 4); });
			EngineHost.RegisterPrefab("UI/set_present3", typeof(UI_Present3));
			EngineHost.RegisterPrefab("UI/set_LvUpReward", typeof(UI_LvUpReward));
			EngineHost.RegisterPrefab("UI/set_banner", typeof(UI_Banner));
			EngineHost.RegisterPrefab("UI/set_eventBanner", typeof(UI_EventBanner));
			EngineHost.RegisterPrefab("UI/set_eventShare", typeof(UI_EventShare));
			EngineHost.RegisterPrefabArt("UI/set_eventShare", screen => NumberedTabs(screen, 2));
			EngineHost.RegisterPrefab("UI/set_recommend", typeof(UI_recommendSys));
			EngineHost.RegisterPrefab("UI/set_master", typeof(UI_Master));
			// Its reward kinds' picker (set_itemType/0): a button for each kind that a GM's mail carries, which it reads
			// from the pressed button (UI_Master.SetRewardType).
			EngineHost.RegisterPrefabArt("UI/set_master", screen =>
			{
				Transform kinds = screen.GetComponent<UI_Master>().set_itemType.GetChild(0);
				foreach (int kind in System.Enum.GetValues(typeof(C2P_GMC_SendMailItemData.eRewardType)))
					kinds.GetChild(kinds.childCount).gameObject.AddComponent<ButtonHelper>().index = kind;
			});
			EngineHost.RegisterPrefab("UI/set_cheat", typeof(UI_cheat));
			EngineHost.RegisterPrefab("UI/set_shop_bluepay", typeof(UI_BluePay));
			// Its two countries' panels (Vietnam's second) and its goods by number, ahead of its goods' template (UI_BluePay.Start, Awake).
			EngineHost.RegisterPrefabArt("UI/set_shop_bluepay", screen => Panels(screen, 3));
			EngineHost.RegisterPrefab("UI/set_deliveryQuest", typeof(UI_DeliveryGuildItem));
			EngineHost.RegisterPrefab("UI/set_invenGuildItem", typeof(InvenGuildItem));
			EngineHost.RegisterPrefab("UI/set_linkShare", typeof(UI_LinkShare));
			EngineHost.RegisterPrefab("UI/set_screenShot", typeof(UI_ScreenShot));
			EngineHost.RegisterPrefab("UI/set_clanWar", typeof(UI_ClanWar));
			EngineHost.RegisterPrefab("UI/set_arenaGuide");
		}

		// A screen's tab buttons (the children of its "tabs") carry their number, which the tab's handler reads
		// from the pressed button (UI_Clan.SetTabButton, UI_Ranking.SetTabIndex, UI_Shop_Material.SetTab_Button:
		// UIButton.current's ButtonHelper); where the code finds one by name, they are named from 1 (tab1, tab2, ...).
		static void NumberedTabs(GameObject screen, int count, string name = null)
		{
			Transform tabs = screen.transform.Find("tabs");
			for (int i = 0; i < count; i++)
			{
				tabs.GetChild(i).gameObject.AddComponent<ButtonHelper>().index = i;
				if (name != null) tabs.GetChild(i).name = name + (i + 1);
			}
		}

		// A row's first buttons carry their place, counted from the first number (a stage slot its stage, an item
		// its kind), which the handler reads from the pressed button.
		static void Numbered(Transform row, int count, int first = 0)
		{
			for (int i = 0; i < count; i++)
				row.GetChild(i).gameObject.AddComponent<ButtonHelper>().index = first + i;
		}

		// The game-mode panel's buttons carry the mode that UI_GameMode.SetMode reads from the pressed button (its
		// cases: 0 pvp, 1 explore, 2 the quest, which set1's mission button opens too, 3 weekly, 4 defence, 5 arena,
		// 6 undead), made in the order its Awake finds them.
		static void ModeButtons(GameObject panel)
		{
			string[] buttons = { "set1/bt_explore", "set1/bt_pvp", "set1/bt_mission", "set2/bt_quest", "set2/bt_weekly", "set2/bt_defense", "set2/bt_arena", "set2/bt_undead" };
			int[] modes = { 1, 0, 2, 2, 3, 4, 5, 6 };
			for (int i = 0; i < buttons.Length; i++)
				panel.transform.Find(buttons[i]).gameObject.AddComponent<ButtonHelper>().index = modes[i];
		}

		// A screen's first children, which the code switches by number, ahead of its fields' blanks (which count
		// after them) and of the parts it finds by name: asked for past its end, a placeholder makes its next own.
		static void Panels(GameObject screen, int count)
		{
			for (int i = 0; i < count; i++)
				screen.transform.GetChild(screen.transform.childCount);
		}

		// The clan chests (UI_ClanTreasure): the chest panel and the reward list by number, and in the chest panel's
		// first child one item per chest. Chest i's key button (num_key/bt_getKey) carries its key i (GetKey); the
		// chest item itself is its open button and carries i + 1, the box whose keys ShowKeyTime counts for it
		// (GetTreasure).
		static void ClanChests(GameObject screen)
		{
			Panels(screen, 2);
			Transform chests = screen.transform.GetChild(0).GetChild(0);
			for (int i = 0; i < 3; i++)
			{
				chests.GetChild(i).Find("num_key/bt_getKey").gameObject.AddComponent<ButtonHelper>().index = i;
				chests.GetChild(i).gameObject.AddComponent<ButtonHelper>().index = i + 1;
			}
		}

		// The knights' clips, whose events the animator sends to the body (Cha_Animator_Receiver): the weapon
		// draw (while "equipSwitch" is on) draws the weapon, the attack (while "shootMode" is set) fires a shot
		// each half second, the cast (while "magicCastOn" is on) strikes, the extra attack ("ex1") fires its burst.
		static void KnightClips(GameObject body)
		{
			// The body's hit part is as big as the knight (a PvP opponent stands lower, on the turning ground).
			CapsuleCollider hit = body.GetComponent<CapsuleCollider>();
			hit.radius = 2f;
			hit.height = 14f;
			hit.center = Vector3.up * 5f;
			Animator anim = body.GetComponent<Animator>();
			EngineHost.AddClipEvent(anim, "equipSwitch", 0.3f, "SwitchWeapon");
			EngineHost.AddClipEvent(anim, "shootMode", 0.25f, "BulletShoot", 0, 0.5f);
			EngineHost.AddClipEvent(anim, "magicCastOn", 1f, "MagicCastImpact");
			EngineHost.AddClipEvent(anim, "ex1", 0.3f, "BulletShootExtra");
		}

		// A monster's hit part (its first child, Enemy_Control) is a trigger as big as the monster; a hit on it
		// flashes the body's ("mon") material (ChildColliders, which a boss's hit parts use).
		static void MonsterHitPart(GameObject monster)
		{
			SphereCollider hit = monster.transform.GetChild(0).gameObject.AddComponent<SphereCollider>();
			hit.isTrigger = true;
			hit.radius = 7f;
			hit.center = Vector3.up * 7f;
			ChildColliders parts = monster.AddComponent<ChildColliders>();
			parts.colliders = new Collider[] { hit };
			parts.renderers = new Renderer[] { monster.transform.Find("mon").renderer };
		}
	}
}
