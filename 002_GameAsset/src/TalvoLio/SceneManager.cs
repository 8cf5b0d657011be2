/*
 * Tracks the current scene type and drives loading, clearing, defaulting and saving of user data
 * across the singleton managers. Construction checks the stored prefs versions and loads the user
 * setup. StartScene is the main entry: on a real change it records the type and runs the network
 * login. It then clears all data on Login, or loads it for House, Game and Reward. The
 * bLoadUserData flag links LoadUserData and ClearData, so data loads once until a clear resets it.
 */
using UnityEngine;
using DordeRex;
using PrinoNia;
namespace TalvoLio{
	public class SceneManager : Singleton<SceneManager> {
		public bool	bLoadUserData{ get; private set; } 
		eSceneType m_SceneType;
		
		public SceneManager(){
			bLoadUserData		=	false;
			m_SceneType			= eSceneType.None;
			VersionManager.Instance.CheckPlayerPrefsData();
			UserManager.Instance.LoadSetup();
		}

		public eSceneType GetScene(){
			return this.m_SceneType;
		}
		/// <summary>
		/// Clan counts as a non-game scene here, as do Login and None.
		/// </summary>
		public bool IsGameScene(){
			if(this.m_SceneType == eSceneType.House ||
				this.m_SceneType == eSceneType.Game ||
				this.m_SceneType == eSceneType.Reward){
				   return true;
			}
			return false;
		}
		public bool IsLoadData(){
			return this.bLoadUserData;
		}
		public bool IsLogin(){
			return m_SceneType == eSceneType.Login;
		}
		public bool IsHouse(){
			return m_SceneType == eSceneType.House;
		}
		public bool IsClan(){
			return m_SceneType == eSceneType.Clan;
		}
		public bool IsGame(){
			return m_SceneType == eSceneType.Game;
		}
		public bool IsReward(){
			return m_SceneType == eSceneType.Reward;
		}
		public void SetScene(eSceneType eType){
			this.m_SceneType = eType;
		}

		/// <summary>
		/// The scene named Stage maps to Game, and any other name, Clan included, yields None.
		/// </summary>
		public eSceneType GetSceneType(string sceneName){
			if(sceneName == "Login"){
				return eSceneType.Login;
			}else if(sceneName == "House"){
				return eSceneType.House;
			}else if(sceneName == "Stage"){
				return eSceneType.Game;
			}else if(sceneName == "Reward"){
				return eSceneType.Reward;
			}
			return eSceneType.None;
		}

		public void StartScene(eSceneType eType){
			// Repeating the current type does nothing, so there is no second login run and no
			// reload. Other types such as Clan get only the login run and the stored type.
			if(eType != m_SceneType){
				m_SceneType = eType;
				NetManager.Instance.RunLogin();
				switch(eType){
				case eSceneType.Login:
					ClearData();
					break;
				case eSceneType.House:
				case eSceneType.Game:
				case eSceneType.Reward:
					LoadUserData();
					break;
				}
			}
		}

		/// <summary>
		/// Writes the user data version marker, then resets each manager to its defaults. Inventory
		/// and score always get false instead of _serverUpdate, and the guild first-login handling
		/// runs last.
		/// </summary>
		public void InitDefaultData(bool _serverUpdate){
			VersionManager.Instance.Save( "user_data_ver", "150708c" );
			GuildManager.Instance.SetDefaultData( _serverUpdate );
			GuildItemManager.Instance.SetDefaultData( _serverUpdate );
            BuildManager.Instance.SetDefaultBuild( _serverUpdate );
			KnightManager.Instance.SetDefaultData( _serverUpdate );
			InvenManager.Instance.SetDefaultData( false );
			ScoreManager.Instance.SetDefaultStage( false );
			MailManager.Instance.SetDefaultData( _serverUpdate );
			FriendManager.Instance.SetDefaultData( _serverUpdate );
			MaterialShopMng.Instance.SetDefaultShop( _serverUpdate );
			RedCubeShopMng.Instance.SetDefaultShop( _serverUpdate );
			DailyDungeonManager.Instance.SetDefaultData( _serverUpdate );
			LifeItemManager.Instance.SetDefaultData( _serverUpdate );
			PvpManager.Instance.SetDefaultData( _serverUpdate );
			GuildManager.Instance.OnTodayFirstLogin();
		}
		
		public void ClearData(){
			GuildManager.Instance.ClearData();
			GuildItemManager.Instance.ClearData();
            BuildManager.Instance.ClearBuildData();
			KnightManager.Instance.ClearData();
			InvenManager.Instance.ClearData();
			ScoreManager.Instance.ClearStageData();
			KnightMissionManager.Instance.ClearData();
			MailManager.Instance.ClearData();
			FriendManager.Instance.ClearData();
			MaterialShopMng.Instance.ClearShopData();
			RedCubeShopMng.Instance.ClearShopData();
			DailyDungeonManager.Instance.ClearDungeon();
			LifeItemManager.Instance.ClearData();
			// Resetting the flag lets the next LoadUserData run its loads again.
			bLoadUserData	=	false;
		}
		
		public void LoadUserData(){
			// Skips every load once data is loaded, so repeated scene changes reload nothing until
			// ClearData.
			if(bLoadUserData) 
				return;
			
			GuildManager.Instance.LoadData();
			GuildItemManager.Instance.LoadData();
			BuildManager.Instance.LoadBuildData();
			KnightManager.Instance.LoadData();
			InvenManager.Instance.LoadAllData();
			ScoreManager.Instance.LoadStageData();
			MailManager.Instance.LoadData();
			FriendManager.Instance.LoadData();
			MaterialShopMng.Instance.LoadShopData();
			RedCubeShopMng.Instance.LoadShopData();
			DailyDungeonManager.Instance.LoadDungeon();
			LifeItemManager.Instance.LoadData();
			PvpManager.Instance.LoadData();

			// Runs after every load above and before the flag is set.
			GuildManager.Instance.TodayFirstLoginCheck();

			bLoadUserData = true;
		}
		
		public void SaveUserData(){
			GuildManager.Instance.SaveGameData(100);
			GuildItemManager.Instance.SaveData(0, 0);
			BuildManager.Instance.SaveBuildData(0);
			KnightManager.Instance.SaveData(100);
			InvenManager.Instance.SaveAllData(true);
			FriendManager.Instance.SaveData(100, 0, 0);
			LifeItemManager.Instance.SaveData(true);
		}

		public void OnEnterScene(eSceneType eType){
		}
	}
}
