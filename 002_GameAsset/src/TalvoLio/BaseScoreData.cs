/*
 * A per-stage score record holding the stage id, best score, best star count and clear count.
 * Instances are built empty, from explicit values, or as field-by-field copies of another record.
 * They can be written out as JSON through Newtonsoft or as a key:value line for logging.
 */
using System;

namespace TalvoLio {
	public class BaseScoreData {
		public int  m_StageId;
		public int	m_BestScore;
		public int	m_BestStarCount;
		public int	m_ClearCount;

		public BaseScoreData(){
			ClearData();
		}
		public BaseScoreData( int _stageId, int _score, int _star, int _count ) {
			m_StageId		= _stageId;
			m_BestScore		= _score;
			m_BestStarCount	= _star;
			m_ClearCount	= _count;
		}
		public BaseScoreData( BaseScoreData pCopyData ) {
			m_StageId		= pCopyData.m_StageId;
			m_BestScore		= pCopyData.m_BestScore;
			m_BestStarCount	= pCopyData.m_BestStarCount;
			m_ClearCount	= pCopyData.m_ClearCount;
		}

		public void ClearData(){
			m_StageId		= 0;
			m_BestScore		= 0;
			m_BestStarCount	= 0;
			m_ClearCount	= 0;
		}

		/// <summary>
		/// Serializes the public fields under their own names, so the m_ prefixed names become the
		/// JSON keys.
		/// </summary>
		public string ToJson(){
			string strJson = Newtonsoft.Json.JsonConvert.SerializeObject( this );
			return strJson;
		}

		public override string ToString(){
			string strResult = String.Format( "stageId:{0},score:{1},starCount:{2},clearCount:{3}", 
			                                 m_StageId, m_BestScore, m_BestStarCount, 
			                                 m_ClearCount );
			return strResult;

		}
	}
}
