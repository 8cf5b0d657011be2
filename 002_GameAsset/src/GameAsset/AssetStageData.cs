namespace GameAsset
{
	/// <summary>
	/// One stage's settings. Fields are grouped by the divider comments: mode, monsters, clear
	/// rewards, wave reward, killer mode, text selection, and heart cost.
	/// </summary>
	public class AssetStageData
	{
		public int ID;						//unique id
		public int _code;						//ID_SERVER_XML
		/// <summary>
		/// _index, _mode, _chapterNum, _stageNum and _level are short, so values above 32767 do not
		/// fit. The constructor takes these as short too.
		/// </summary>
		public short _index; 					//ID_INDEX
		public int _mapType;					//게임 모드 SD
		//------------------------------------------------ 일반 모드 데이터 정보 
		public short _mode;				        //각 게임 모드 별 항목
		public short _chapterNum;				//챕터
		public short _stageNum;				//스테이지 넘버
		public int _lockLevel;				//스테이지 적용 최소 레벨
		public short _level;                  //해당 스테이지 맵의 레벨
		//------------------------------------------------ 일반 모드  몬스터 정보 
		public int _mapCode1;                 //맵 정보 코드 
        public int _mapCode2;                 //맵 정보 코드 
        public int _mapCode3;                 //맵 정보 코드 
        public int _bossmonCode;				//보스 몬스터 코드 번호
		//------------------------------------------------ 일반 모드 보상 정보 
		public int _clearExp;					//클리어 경험치
		public int _clearGold;					//클리어 시 킬러 수 					
		//------------------------------------------------ 웨이브  몬스터 정보 
		public int _rewardCode;				//킬러 보상 코드 @self _index
		public int _rewardGrade;				//보상 등급 - 미사용
		//------------------------------------------------ 킬러 모드 상세 정보 
		public int _condType;					//킬러모드 상세 타입
		//------------------------------------------------ 게임 모드 문구 선택
		public int _sexType;					//게임 문구 선택 타입	
		public int _weekType;					//주차 타입
		public int _jobType1;					//모드 설명 문구 타입 1번째 직업
		public int _jobType2;					//모드 설명 문구 타입 2번째 직업
		public int _jobType3;					//모드 설명 문구 타입 3번째 직업
		//------------------------------------------------ 하트 사용 정보
		public int _needHeart;
		
		/// <summary>
		/// Every field, _needHeart included, starts at zero; with no other value a stage costs no
		/// hearts and has no lock level.
		/// </summary>
		public AssetStageData()
		{
			ID=0;
			_code=0;
			_index=0;
			_mapType=0;
			_mode=0;
			_chapterNum=0;
			_stageNum=0;
			_lockLevel=0;
			_level=0;
			_mapCode1=0;
			_mapCode2=0;
			_mapCode3=0;
			_bossmonCode=0;
			_clearExp=0;
			_clearGold=0;
			_rewardCode=0;
			_rewardGrade=0;
			_condType=0;
			_sexType=0;
			_weekType=0;
			_jobType1=0;
			_jobType2=0;
			_jobType3=0;
			_needHeart=0;
		}
		
		/// <summary>
		/// All 24 parameters are positional and match the field order. Values of the same type can
		/// be swapped without a compile error, so a shifted column fills the wrong field.
		/// </summary>
		public AssetStageData(int ID, int _code, short _index, int _mapType, short _mode, short _chapterNum, short _stageNum, int _lockLevel, short _level, int _mapCode1, int _mapCode2, int _mapCode3, int _bossmonCode, int _clearExp, int _clearGold, int _rewardCode, int _rewardGrade, int _condType, int _sexType, int _weekType, int _jobType1, int _jobType2, int _jobType3, int _needHeart)
		{
			this.ID = ID;
			this._code = _code;
			this._index = _index;
			this._mapType = _mapType;
			this._mode = _mode;
			this._chapterNum = _chapterNum;
			this._stageNum = _stageNum;
			this._lockLevel = _lockLevel;
			this._level = _level;
			this._mapCode1 = _mapCode1;
			this._mapCode2 = _mapCode2;
			this._mapCode3 = _mapCode3;
			this._bossmonCode = _bossmonCode;
			this._clearExp = _clearExp;
			this._clearGold = _clearGold;
			this._rewardCode = _rewardCode;
			this._rewardGrade = _rewardGrade;
			this._condType = _condType;
			this._sexType = _sexType;
			this._weekType = _weekType;
			this._jobType1 = _jobType1;
			this._jobType2 = _jobType2;
			this._jobType3 = _jobType3;
			this._needHeart = _needHeart;
		}
		
		/// <summary>
		/// The finalizer has an empty body; the object holds nothing that needs releasing.
		/// </summary>
		~AssetStageData()
		{
			
		}
		
	}
}
