/*
 * Keeps the player's per-stage score records in memory and derives from them a total star count,
 * per-chapter star sums and the highest normal stage reached. Records come from encrypted prefs or
 * from server results, and each new record passes through AddStageData so the derived values
 * follow. ClearStage is the gameplay entry: it adds or improves a record, then updates guild
 * chapter clear counts and reward type. SaveStageData rewrites the whole list to prefs and sends a
 * packet only for a nonzero save type.
 */
using System;
using System.Collections.Generic;

using GameAsset;
using DordeRex;
using PrinoNia;

namespace TalvoLio {
	public class ScoreManager : Singleton<ScoreManager> {

		/// <summary>
		/// Set true by each successful load or default; ClearStageData sets it false.
		/// </summary>
		public bool						m_LoadData				{get;protected set;}
		public List<HiScoreData> 		m_scoreList 			{get;private set;}
		public int						m_HighStageId			{get;private set;}
		public int						m_TotalStarCount		{get;private set;}
		/// <summary>
		/// Index n-1 holds the star sum for chapter n; the list is grown with zeros on demand.
		/// </summary>
		public List<int>				m_ChapterStarCount		{get;private set;}
		int worldIndex = 1;

		public ScoreManager(){
			m_LoadData			= false;
			m_scoreList			= new List< HiScoreData >();
			m_HighStageId		= 0;
			m_TotalStarCount	= 0;
			m_ChapterStarCount	= new List<int>();
		}

		/// <summary>
		/// Resets to an empty list and writes it to prefs; true uses save type 100, which also
		/// sends it, while false keeps it local.
		/// </summary>
		public void SetDefaultStage(bool _sendServer){
			VersionManager.Instance.Save("stage_data_ver", "150923a" );
			ClearStageData();

			int savetype = 0;			
			if( _sendServer )
				savetype = 100;
			SaveStageData( savetype, 0 );
			m_LoadData = true;
		}

		/** 스테이지 초기화*/ 
		public void ClearStageData() {
			m_scoreList.Clear();
			m_HighStageId		= 0;
			m_TotalStarCount	= 0;
			m_ChapterStarCount.Clear();
			m_LoadData			= false;
		}

		/** 스테이지 로드*/ 
		public int LoadStageData() {
			
			// Returns 0 when already loaded. Returns 1001 when the stored version marker does not
			// match, and in that case replaces the stored records with an empty default list
			// instead of parsing them.
			if(IsLoadedData()) 
				return 0;
			
			if(VersionManager.Instance.Check("stage_data_ver", "150923a" ) == false) {
				SetDefaultStage(false);
				return 1001;
			}
			
			string strStageDataList		= Crypto.GetPrefsString( "Data_StageInfo", string.Empty );
			UnityEngine.Debug.Log("-- strStageDataList : "+strStageDataList );
			List< BaseScoreData > listStageData	= new List<BaseScoreData>();
			
			// An absent key yields an empty string, which leaves the list empty and the manager
			// loaded with no records.
			if(strStageDataList.Length > 0 )
				listStageData = LitJson.JsonMapper.ToObject< List< BaseScoreData > >( strStageDataList );

			m_scoreList.Clear();
			m_HighStageId		= 0;
			m_TotalStarCount	= 0;
			m_ChapterStarCount.Clear();
			
			// Each record goes through AddStageData, so totals, chapter sums and the high stage
			// are rebuilt from the resets above.
			for( int i=0; i<listStageData.Count; i++ ){
				HiScoreData stageData = new HiScoreData( listStageData[i] );
				AddStageData( stageData );
			}
			
			m_LoadData = true;
			return 0;
		}

		/** 스테이지 데이터- 네트워크 */ 
		public void LoadNetData(ActionResult[] _pResultArray){
			if(_pResultArray == null) 
				return;

			// Any local records loaded here are discarded right after by ClearStageData, so the
			// server results fully replace them.
			if(IsLoadedData() == false)
				LoadStageData();

			ClearStageData();
			
			for(int i=0; i<_pResultArray.Length; i++){
				ActionResult pResult		= _pResultArray[i];
				int stageid				= (int)pResult["StageId"];
				int BestScore			= (int)pResult["BestScore"];
				int BestStarCount		= (int)pResult["BestStarCount"];
				int ClearCount			= (int)pResult["ClearCount"];
				
				HiScoreData stageData	= new HiScoreData( stageid, BestScore, BestStarCount, ClearCount );
				// The list was just cleared, so the first result for a stage is added. A repeated
				// stage id in the array overwrites the earlier values through the update path.
				UpdateStageData( stageData );
			}
			
			m_LoadData = true;
			// Save type 0 writes the merged list to prefs only, without sending it back.
			SaveStageData( 0, 0 );
		}
		
		/** 스테이지 갱신*/
		public void SaveStageData( int _saveType, int _stageId )
		{
			// Collects the underlying records, not the wrappers, so the prefs JSON holds only the
			// four score fields per entry.
			List<BaseScoreData> dataList = new List<BaseScoreData>();
			for(int i=0;i<m_scoreList.Count;++i)
				dataList.Add( m_scoreList[i].m_Data );

			string strKey		= "Data_StageInfo";
			string strStageData = Newtonsoft.Json.JsonConvert.SerializeObject(dataList);
			Crypto.SetPrefsString( strKey, strStageData );

			// _stageId only filters what is sent; prefs always receive every record.
			Send_SaveData( _saveType, _stageId );
		}

		public void Send_SaveData( int _saveType, int _stagdId ){
			if( _saveType == 0 ) return;
			
			PacketModel.CStageScorePacket pPacket = new PacketModel.CStageScorePacket();
			pPacket._saveType = _saveType;
			
			for(int i=0; i<m_scoreList.Count; i++){
				if(_stagdId != 0 && m_scoreList[i].m_Data.m_StageId != _stagdId)
					continue;
				
				PacketModel.CScoreData pScore = new PacketModel.CScoreData();
				pScore.StageId			= m_scoreList[i].m_Data.m_StageId;
				pScore.BestScore		= m_scoreList[i].m_Data.m_BestScore;
				pScore.BestStarCount	= m_scoreList[i].m_Data.m_BestStarCount;
				pScore.ClearCount		= m_scoreList[i].m_Data.m_ClearCount;
				pPacket.stageList.Add( pScore );
			}

			GameAction.Send( 4008, new ActionParam(pPacket), false, NetStage.Recv_SaveStageScore );
		}

		/** 유저 스테이지 초기화 여부 */ 
		public bool IsLoadedData(){
			return m_LoadData;
		}

		/** 유저 스테이지 번호*/
		public int GetHighStageId(){
			return m_HighStageId;
		}

		/** 유저 스테이지 번호 갱신*/
		bool SetHighStageId( int _stageId ){
			// Ids missing from the stage list, or of a non-normal map type, leave m_HighStageId
			// unchanged and return false.
			AssetStageData assetData = AssetManager.Instance.StageList.FindID( _stageId );

			// 비정상적인 스테이지 번호라면 처리하지 않는다.
			if( assetData == null ) return false;

			// 일반 스테이지만 추가로 처리한다.
			if( assetData._mapType == (int)MAP_TYPE.NORMAL ){
				m_HighStageId = _stageId;
				return true;
			}
			return false;
		}

		// -- Global
		public void SetWorld( int _worldIndex){
			worldIndex = _worldIndex;
		}

		/** 유저 스테이지 정보 */
		public AssetStageData GetHighStageAsset(){
			return AssetManager.Instance.StageList.FindID( m_HighStageId );
		}

		/** 유저 스테이지 챕터 번호*/
		public int GetHighChapterComplete(){
			AssetStageData asset = GetHighStageAsset();
			if( asset == null ) return 0;

			// 특정 챕터 보스를 클리어해야만 다음 챕터 열린다.
			// 보스 클리어 안헀으면 챕터 번호 - 1
			// ( 스테이지 번호가 챕터의 마지막 번호가 아닌경우 )
			if( asset._stageNum >= StageManager.Instance.GetMaxStage() ){
				return asset._chapterNum;
			}
			return asset._chapterNum - 1;
		}

		/** 유저 스테이지 챕터 진행도 */
		public int GetHighChapter(){
			AssetStageData asset = GetHighStageAsset();
			if( asset == null ) return 0;
			return asset._chapterNum;
		}

		/** 유저 스테이지 챕터 진행도 갱신 */
		public bool SetHighChapter( int  _chapter){
			// Returns false and changes nothing when the target equals the current high chapter.
			int currChapter = GetHighChapter();
			// 동일하면 갱신하지 않는다.
			if( currChapter == _chapter ) return false;

			// Walks every normal stage asset. Stages in chapters up to the target are cleared with
			// score 1 and one star, which creates missing records or bumps the clear count of
			// existing ones. Records in later chapters are deleted. The final save with type 100
			// also sends the full list.
			for(int i=0; i<AssetManager.Instance.StageList.GetCount(); i++){
				AssetStageData pAsset = AssetManager.Instance.StageList[i];
				if(pAsset._mapType != (int)MAP_TYPE.NORMAL)
					continue;

				// 클리어 처리
				if( pAsset._chapterNum <= _chapter ){
					ClearStage( pAsset.ID, 1, 1, false );
				}
				// 초기화
				else {
					HiScoreData scoreData = FindStageID( pAsset.ID );
					if( scoreData != null ) DelStageData( pAsset.ID );
				}
			}

			SaveStageData( 100, 0 );
			return true;
		}

		/** 찾기 - 스테이지 아이디 */
		public HiScoreData FindStageID( int _stageId ){
			// Matches on the looked-up asset's ID rather than the stored stage id, and returns the
			// first match or null.
			return m_scoreList.Find(item => item.m_Assset.ID == _stageId);
		}

		/** 찾기 - 인덱스 */
		public HiScoreData FindIndex( int _index ){
			if( _index < 0 || _index >= m_scoreList.Count )
				return null;

			return m_scoreList[ _index ];
		}

		/** ( 위클리 )스테이지가 존재 유무 */
		public AssetStageData FindWeeklyAsset( int _knightJobType){
			for(int i=0; i<AssetManager.Instance.StageList.GetCount(); i++){
				AssetStageData asset = AssetManager.Instance.StageList[i];
				// Returns the first weekly stage whose mode equals the given job type, or null.
				if(asset._mapType != (int)MAP_TYPE.WEEKLY || asset._mode != _knightJobType)
					continue;

				return asset;
			}
			return null;
		}

		/** ( 위클리 )스테이지가 존재하는지 찾기 */
		public int FindWeeklyStageId( int _knightJobType ){
			AssetStageData asset = FindWeeklyAsset( _knightJobType );
			if( asset == null ) return 0;
			return asset.ID;
		}

		/** 위크리 게임 기록*/ 
		public HiScoreData FindWeeklyStageData( int _knightJob ){
			// Searches recorded scores, not assets, so it returns null until a weekly record for
			// that job exists.
			foreach( var data in m_scoreList ){
				if( data.m_Assset._mapType == (int)MAP_TYPE.WEEKLY && data.m_Assset._mode == _knightJob )
					return data;
			}
			return null;
		}
		/** 유저 스테이지 최고 점수*/
		public int GetBestScore( int _stageId ){
			HiScoreData pScore	= FindStageID( _stageId );

			// 게임 기록이 없으면 0
			if(pScore == null) return 0;

			return pScore.m_Data.m_BestScore;
		}

		/** 유저 스테이지 별 갯수 */
		public int GetBestStarCount(  int _stageId ){
			HiScoreData pScore	= FindStageID( _stageId );
			
			// 게임 기록이 없으면 0
			if(pScore == null) return 0;

			return pScore.m_Data.m_BestStarCount;
		}
		public int GetClearCount(  int _stageId ){
			HiScoreData pScore	= FindStageID( _stageId );
			
			// 게임 기록이 없으면 0
			if(pScore == null) return 0;
			
			return pScore.m_Data.m_ClearCount;
		}

		/** 유저 스테이지 별 갯수 - 합계 */
		public int GetTotalStarCount(){
			return m_TotalStarCount;
		}
		public void UpdateTotalStarCount( ){
			m_TotalStarCount = 0;
			for(int i=0; i<m_scoreList.Count; i++){
				m_TotalStarCount += m_scoreList[i].m_Data.m_BestStarCount;
			}
		}

		/** 유저 스테이지 챕터 별 갯수 */
		public int GetChapterStarCount( int _chapterNum ){
			// Chapters outside 1..52, or not yet in the list, read as 0.
			if( _chapterNum <= 0 || _chapterNum > 52 )
				return 0;

			if( _chapterNum > m_ChapterStarCount.Count ) return 0;

			return m_ChapterStarCount[_chapterNum-1];
		}
		/** 유저 스테이지 챕터 별 갯수 갱신  */
		public bool AddChapterStarCount( int _chapterNum, int _count ){
			if( _chapterNum <= 0 || _chapterNum > 52 )
				return false;

			// Pads with zeros up to the chapter. For example, with 2 entries and chapter 5 it
			// appends 3 zeros and adds _count at index 4. _count may be negative, as DelStageData
			// uses it to subtract.
			if( _chapterNum > m_ChapterStarCount.Count ){
				int addCount = _chapterNum - m_ChapterStarCount.Count;
				for(int i=0; i<addCount; i++){
					m_ChapterStarCount.Add( 0 );
				}
			}
			
			m_ChapterStarCount[ _chapterNum-1 ] += _count;
			return true;
		}

		public void RefreshChapterStarCount( int _chapterNum ){
			if( _chapterNum <= 0 || _chapterNum > 52 )
				return;
			
			if( _chapterNum > m_ChapterStarCount.Count ){
				int addCount = _chapterNum - m_ChapterStarCount.Count;
				for(int i=0; i<addCount; i++){
					m_ChapterStarCount.Add( 0 );
				}
			}
			// Zeroes the chapter and re-sums its normal-stage records through AddChapterStarCount,
			// replacing the running sum with a fresh one.
			m_ChapterStarCount[ _chapterNum-1 ] = 0;

			// 특정 챕터 별 합계 갱신 
			for( int i=0; i<m_scoreList.Count; i++ ){
				// 일반 스테이지가 아닐경우 제외
				if(m_scoreList[i].m_Assset._mapType != (int)MAP_TYPE.NORMAL )
					continue;

				int chapterNum = m_scoreList[i].m_Assset._chapterNum;
				int starNum	= m_scoreList[i].m_Data.m_BestStarCount;
				// 챕터 별 갱신 
				if(chapterNum == _chapterNum)
					AddChapterStarCount( _chapterNum, starNum );
			}
		}

		/** 유저 스테이지 갱신 */
		public bool ClearStage( int _stageId, int _score, int _star, bool _save ){
			HiScoreData pScore = FindStageID( _stageId );
			
			// A first clear reports analytics for the stage ids listed below when GetAdjust() is
			// true. It then creates the record through AddStageScore and skips the improvement
			// steps.
			if(pScore == null){
				if(GameManager.Instance.GetAdjust()){
					string adjustToken = string.Empty;
					string facebookToken = string.Empty;
					switch(_stageId){
					case 10101:
						adjustToken = "ADJUST_TOKEN_STAGE_FIRST";//게임 시작 후 첫번째 스테이지 클리어 한 경우
						break;
					case 10106:
						adjustToken = "ADJUST_TOKEN_CHAPTER_1";//1챕터를 클리어 한 경우
						facebookToken = "1";
						break;
					case 10206:
						adjustToken = "ADJUST_TOKEN_CHAPTER_2";//2챕터를 클리어 한 경우
						facebookToken = "2";
						break;
					case 10306:
						adjustToken = "ADJUST_TOKEN_CHAPTER_3";//3챕터를 클리어 한 경우
						facebookToken = "3";
						break;
					case 10406:
						adjustToken = "ADJUST_TOKEN_CHAPTER_4";//4챕터를 클리어 한 경우
						facebookToken = "4";
						break;
					case 10506:
						adjustToken = "ADJUST_TOKEN_CHAPTER_5";//5챕터를 클리어 한 경우
						facebookToken = "5";
						break;
					case 10606:
						adjustToken = "ADJUST_TOKEN_CHAPTER_6";//6챕터를 클리어 한 경우
						break;
					default: 
						break;
					}
					if(!string.IsNullOrEmpty(adjustToken)){
						AdjustEvent adjEvent = new AdjustEvent( adjustToken );
						Adjust.trackEvent( adjEvent );
					}
					if(!string.IsNullOrEmpty(facebookToken)){
						FacebookMng.LogEvent_AchievedLevel(facebookToken);
					}
				}
				return AddStageScore(_stageId, _score, _star, _save);
			}

			// 최고 점수
			if( _score > pScore.m_Data.m_BestScore )
				pScore.m_Data.m_BestScore = _score;

			// 최고 별 갯수
			if( _star > pScore.m_Data.m_BestStarCount ) {
				// Only the star increase counts: raising 1 to 3 adds 2 to the total and, for
				// normal stages, to the chapter sum.
				int addStarCount = _star-pScore.m_Data.m_BestStarCount;
				pScore.m_Data.m_BestStarCount = _star;
				// 스테이지 별 합계 갱신
				m_TotalStarCount += addStarCount;
				// 챕터 별 별 갯수 갱신
				if( pScore.m_Assset._mapType == (int)MAP_TYPE.NORMAL ){
					AddChapterStarCount( pScore.m_Assset._chapterNum, addStarCount );
				}
			}

			// The clear count rises on every clear of an existing record, even when neither score
			// nor stars improve.
			pScore.m_Data.m_ClearCount++;

			// 챕터 클리어
			ClearChapter( _stageId, _save);
			UnityEngine.Debug.Log("ClearChapter : "+_stageId);

			if(_save) {
				SaveStageData( 0, _stageId );
			}
			return true;
		}

		public bool ClearChapter( int _stageId, bool _save ){
			AssetStageData pAsset	= AssetManager.Instance.StageList.FindID( _stageId );
			
			if(pAsset == null)
				return false;
			
			if(pAsset._mapType != (int)MAP_TYPE.NORMAL)
				return false;

			int chapter		= pAsset._chapterNum;
			
			// 보상 타입 갱신
			GuildManager.Instance.AddChapterClearCount( chapter, _save );
			RefreshChapterRewardType( chapter );
			
			return true;
		}

		public void RefreshChapterRewardType( int chapterNum ){
			int starCount	= GetChapterStarCount(chapterNum);
			// Sets reward type 1 once the chapter's stars reach three times GetMaxStage (18 when
			// it returns 6), and only while the reward type is still 0.
			if( starCount >= StageManager.Instance.GetMaxStage()*3 ){
				int rewardType	= GuildManager.Instance.GetChapterRewardType( chapterNum );
				if(rewardType == 0)
					GuildManager.Instance.SetChapterRewardType( chapterNum, 1, true );
			}
		}

		/** 유저 스테이지 추가 */
		bool AddStageScore( int _stageId, int _score, int _star, bool _save ){
			//이미 해당 스테이지 번호가 존재하는경우
			if( FindStageID( _stageId ) != null )
				return false;

			AssetStageData pStageData = AssetManager.Instance.StageList.FindID( _stageId );
			if( pStageData == null ) return false;

			// New records start with a clear count of 1; duplicates and ids missing from the stage
			// list have already returned false.
			HiScoreData scoreData = new HiScoreData( _stageId, _score, _star, 1);
			AddStageData( scoreData );
			
			ClearChapter( _stageId, _save);
			if(_save) {
				SaveStageData( 0, _stageId );
			}
			
			return true;	
		}

		void UpdateStageData( HiScoreData _stageData ) {
			HiScoreData pSaveData	= FindStageID( _stageData.m_Data.m_StageId );
			// 파일 정보와 set 합계 계산
			if( pSaveData != null ) {
				// Server values overwrite the record outright, even if lower. The star difference
				// reaches the totals only when positive and only for normal stages.
				int addStarCount = _stageData.m_Data.m_BestStarCount - pSaveData.m_Data.m_BestStarCount;

				pSaveData.m_Data.m_BestScore		= _stageData.m_Data.m_BestScore;
				pSaveData.m_Data.m_BestStarCount	= _stageData.m_Data.m_BestStarCount;
				pSaveData.m_Data.m_ClearCount		= _stageData.m_Data.m_ClearCount;

				// 일반 스테이지만 stage별 합계와 chapter별 합계 계산한다.
				if(pSaveData.m_Assset._mapType == (int)MAP_TYPE.NORMAL ){

					// star가 이전 파일내용 보다 작으면 합계 계산 안한다.
					if(addStarCount > 0 ){
						m_TotalStarCount += addStarCount;
						int chapterNum = pSaveData.m_Assset._chapterNum;
						AddChapterStarCount( chapterNum, addStarCount );
					}

					// 일반 스테이지만 최고 스테이지 계산한다.
					if( _stageData.GetStageID() > m_HighStageId )
						SetHighStageId( _stageData.GetStageID() );
				}
			}
			// 파일정보가 없다면 추가
			else
				AddStageData( _stageData );
		}
		
		/** 스테이지 데이터 추가 */
		void AddStageData( HiScoreData _newData ){
			// Adds the record's stars to the total and its chapter sum for any map type, then
			// raises the high stage when the new id is larger. SetHighStageId still ignores
			// non-normal ids.
			m_scoreList.Add( _newData );
			// 스테이지 별 합계
			int chapterNum			= 0;
			int starCount			= 0;
			m_TotalStarCount		+= _newData.m_Data.m_BestStarCount;
			chapterNum				= _newData.m_Assset._chapterNum;
			starCount				= _newData.m_Data.m_BestStarCount;
			AddChapterStarCount( chapterNum, starCount );
			
			// 스테이지 번호 갱신
			if( _newData.GetStageID() > m_HighStageId )
				SetHighStageId( _newData.GetStageID() );
		}

		public bool DelStageData( int _stageId ){
			HiScoreData delData = FindStageID( _stageId );
			if( delData == null )
				return false;
			
			// 최고 스테이지 업데이트
			if( m_HighStageId >= _stageId ){
				int newHighId = StageManager.Instance.GetPrevStageId( _stageId );
				SetHighStageId( newHighId );
			}
			
			// Star totals are reduced by the removed entry's stars.
			m_TotalStarCount -= delData.m_Data.m_BestStarCount;
			AddChapterStarCount( delData.m_Assset._chapterNum, -delData.m_Data.m_BestStarCount );
			return m_scoreList.Remove( delData );
		}
	}
}
