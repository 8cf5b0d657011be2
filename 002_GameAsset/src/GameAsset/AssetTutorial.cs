namespace GameAsset
{
	/// <summary>
	/// One tutorial step, with the stage and building-level conditions, the text number, the UI
	/// target and an optional extra key in _etc.
	/// </summary>
	public class AssetTutorial
	{
		public int ID;						//unique id
        public int _code;						//ID_SERVER_XML
        public int _index;					//ID_INDEX
        public int _con_stageNum;    			//조건값 (스테이지 값)
        public int _action;					//발생 액션 ID
        public int _con_guildLv;				//조건값 (건물 레벨)
        public int _text;						//문구번호
        public int _uiIndex;					//UI index (UI 버튼 눌러져야함)
        public int _isStage;					//UI (스테이지의 버튼인지? 아님 하단인지?)
        public int _con_chaCount;				//옆으로 넘어가는 캐릭터 조건 값 (몇 번째 캐릭터인지)
        public int _buildId;					//건물 번호
        public string _etc;					//스킬버튼 등 기타 사항
        
        /// <summary>
        /// _etc starts as string.Empty rather than null; steps without an extra key use the same
        /// value.
        /// </summary>
        public AssetTutorial()
        {
            ID = 0;
            _code = 0;
            _index = 0;
            _con_stageNum = 0;
            _action = 0;
            _con_guildLv = 0;
            _text = 0;
            _uiIndex = 0;
            _isStage = 0;
            _con_chaCount = 0;
            _buildId = 0;
            _etc = string.Empty;

        }
        
        /// <summary>
        /// Eleven int parameters come before the string, so a shifted int column still compiles
        /// silently.
        /// </summary>
        public AssetTutorial(int ID, int _code, int _index, int _con_stageNum, int _action, int _con_guildLv, int _text, int _uiIndex, int _isStage, int _con_chaCount, int _buildId, string _etc)
        {
            this.ID = ID;
            this._code = _code;
            this._index = _index;
            this._con_stageNum = _con_stageNum;
            this._action = _action;
            this._con_guildLv = _con_guildLv;
            this._text = _text;
            this._uiIndex = _uiIndex;
            this._isStage = _isStage;
            this._con_chaCount = _con_chaCount;
            this._buildId = _buildId;
            this._etc = _etc;
        }
        
        /// <summary>
        /// The finalizer has an empty body.
        /// </summary>
        ~AssetTutorial()
        {
            
        }

    }
    
}
