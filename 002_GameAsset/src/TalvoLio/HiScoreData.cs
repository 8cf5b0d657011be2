/*
 * Pairs a score record with the stage asset looked up for its stage id. The value constructors
 * copy or build a fresh record and look the asset up at once, while the default constructor leaves
 * the asset null.
 */
using GameAsset;
using DordeRex;

namespace TalvoLio {
	public class HiScoreData {
		public	AssetStageData m_Assset{get;private set;}	
		public BaseScoreData m_Data;		

		public HiScoreData(){ 
			m_Data	= new BaseScoreData();
			m_Assset = null; 
		} 
		public HiScoreData( BaseScoreData pBaseData ){
			m_Data = new BaseScoreData( pBaseData );
			UpdateLocalData();
		}
		public HiScoreData( int _stageId, int _score, int _star, int _count ) { 
			m_Data = new BaseScoreData( _stageId, _score, _star, _count );
			UpdateLocalData();
		}

		public void ClearData(){
			m_Data.ClearData();
			m_Assset = null;
		}

		public void UpdateLocalData(){
			m_Assset = AssetManager.Instance.StageList.FindID( m_Data.m_StageId );
		}

		public int GetStageID() {
			if(m_Assset == null)
				return 0;
			
			return m_Assset.ID;
		}
	}
}
