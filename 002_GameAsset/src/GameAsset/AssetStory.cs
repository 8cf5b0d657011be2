namespace GameAsset
{
    /// <summary>
    /// One line of a cutscene. _index selects the scene and _subIndex orders the lines within it.
    /// </summary>
    public class AssetStory
    {
        public int ID;						//unique id
        public int _code;						//id_server_xml
        public int _index; 					//id_index
        public int _subIndex;					//스크립트 서브 인덱스
        public int _cha; 						//캐릭터 번호
        public string _imgName;					//PNG 컷신 경로 및 이미지 명
        public int _emotion;					//캐릭터 표정
        public int _lookX; 					//화면을 바라보는 위치
        public int _txtPosX;					//텍스트 위치
        public int _txtBG;						//텍스트 창 배경 사용여부
        public int _duration; 					//줄마다 방치시간 
        public int _chaPosX;					//보여지는 캐릭터 X축 위치
        public int _fontSize;					//폰트 사이즈
        public int _motion;						//스킬모션 동작
		
        /// <summary>
        /// _imgName starts as string.Empty rather than null, which matches the rows that show no
        /// image.
        /// </summary>
        public AssetStory()
        {
            ID = 0;
            _code = 0;
            _index = 0;
            _subIndex = 0;
            _cha = 0;
            _imgName = string.Empty;
            _emotion = 0;
            _lookX = 0;
            _txtPosX = 0;
            _txtBG = 0;
            _duration = 0;
            _chaPosX = 0;
            _fontSize = 0;
            _motion = 0;

        }
		
        /// <summary>
        /// Fourteen positional parameters. Apart from _imgName all are int, so a misplaced column
        /// still compiles.
        /// </summary>
        public AssetStory(int ID, int _code, int _index, int _subIndex, int _cha, string _imgName, int _emotion, int _lookX, int _txtPosX, int _txtBG, int _duration, int _chaPosX, int _fontSize, int _motion)
        {
            this.ID = ID;
            this._code = _code;
            this._index = _index;
            this._subIndex = _subIndex;
            this._cha = _cha;
            this._imgName = _imgName;
            this._emotion = _emotion;
            this._lookX = _lookX;
            this._txtPosX = _txtPosX;
            this._txtBG = _txtBG;
            this._duration = _duration;
            this._chaPosX = _chaPosX;
            this._fontSize = _fontSize;
            this._motion = _motion;
        }
		
        /// <summary>
        /// The finalizer has an empty body and does no cleanup.
        /// </summary>
        ~AssetStory()
        {
			
        }

    }

}
