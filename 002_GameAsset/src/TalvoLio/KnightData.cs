/*
 * Holds a knight's stats in two forms: SaveKnightData keeps plain values for the user save file,
 * and KnightData keeps the same values in ObscuredTypes wrappers for use while the game runs. Each
 * class has a constructor that copies from the other, so the data can be converted in both
 * directions. KnightData can also be filled with defaults through InitData or read from an
 * ActionParam by key through SetData. Weapon grade and face-index checks read asset tables through
 * the AssetManager singleton, and RefreshUpdateTime reads the server time from UserManager.
 */
using UnityEngine;
using GameAsset;
using CodeStage.AntiCheat.ObscuredTypes;
using DordeRex;

namespace TalvoLio {
    //! 유저 파일 저장용 데이터 클래스
    //! Obscured 타입을 사용하지 않음
    public class SaveKnightData {
        /// <summary>
        /// Setters are protected or private, so outside code sets these values only through a
        /// constructor.
        /// </summary>
        public long id { get; protected set; }
        public int code { get; protected set; }
        public string name { get; protected set; }
        public int actionType { get; protected set; } //<! Action 타입
        public short level { get; protected set; }
        public int exp { get; protected set; }
        /// <summary>
        /// Unlike the other members, actionEnergy and actionChargeTime are public fields, so any
        /// caller can write them directly.
        /// </summary>
        public int actionEnergy;
        public long actionChargeTime;
        public int levelGrade { get; protected set; } //<! 레벨 등급 값
        public int weaponLevel { get; protected set; }//<! 무기 레벨 값
        public bool missionReward { get; protected set; } //<! 보상받았느냐?
        public bool enterRaid { get; private set; } //<! 멤버 탭 입장 유무
        public long updateTime { get; private set; } //<! 보상 획득을 위해 

        public int equipCode1 { get; private set; } //<! 장착된 아이템 코드 
        public int equipCode2 { get; private set; } //<! 장착된 아이템 코드 
        public int equipCode3 { get; private set; } //<! 장착된 아이템 코드 
        public int equipCode4 { get; private set; } //<! 장착된 아이템 코드 

        /// <summary>
        /// Leaves every member at its default: zeros, false, and a null name.
        /// </summary>
        public SaveKnightData()
        {
        }

        /// <summary>
        /// Copies all 17 members, and each Obscured value is converted to its plain type as it is
        /// read. A new member must also be added here, in both KnightData copy constructors, in
        /// InitData and in SetData, or it is lost on save or load.
        /// </summary>
        public SaveKnightData(KnightData copyData)
        {
            this.id = copyData.id;
            this.code = copyData.code;
            this.name = copyData.name;
            this.actionType = copyData.actionType;
            this.level = copyData.level;
            this.exp = copyData.exp;
            this.actionEnergy = copyData.actionEnergy;
            this.actionChargeTime = copyData.actionChargeTime;
            this.levelGrade = copyData.levelGrade;
            this.weaponLevel = copyData.weaponLevel;
            this.missionReward = copyData.missionReward;
            this.enterRaid = copyData.enterRaid;
            this.updateTime = copyData.updateTime;
            this.equipCode1 = copyData.equipCode1;
            this.equipCode2 = copyData.equipCode2;
            this.equipCode3 = copyData.equipCode3;
            this.equipCode4 = copyData.equipCode4;
        }
    }

    // 기사정보
    public class KnightData
    {
        /// <summary>
        /// ObscuredTypes keep each value in an encoded form in memory and convert to and from the
        /// plain type on assignment and read.
        /// </summary>
        public ObscuredLong id { get; protected set; }
        public ObscuredInt code { get; protected set; }
        public string name { get; protected set; }
        public ObscuredInt actionType { get; protected set; } //<! Action 타입
        public ObscuredShort level { get; protected set; }
        public ObscuredInt exp { get; protected set; }
        public ObscuredInt actionEnergy;
        public ObscuredLong actionChargeTime;
        public ObscuredInt levelGrade { get; protected set; } //<! 레벨 등급 값
        public ObscuredInt weaponLevel { get; protected set; }//<! 무기 레벨 값
        public ObscuredBool missionReward { get; protected set; } //<! 보상받았느냐?
        public ObscuredBool enterRaid { get; private set; } //<! 멤버 탭 입장 유무
		public ObscuredLong updateTime { get; private set; } //<! 보상 획득을 위해 

        public ObscuredInt equipCode1 { get; private set; } //<! 장착된 아이템 코드 
        public ObscuredInt equipCode2 { get; private set; } //<! 장착된 아이템 코드 
        public ObscuredInt equipCode3 { get; private set; } //<! 장착된 아이템 코드 
        public ObscuredInt equipCode4 { get; private set; } //<! 장착된 아이템 코드 

        /// <summary>
        /// Starts with id 0, a fixed knight code and level 1, and resets every other member as
        /// InitData does.
        /// </summary>
        public KnightData()
        {
            InitData( 0, 30001001, 1 );
        }

        public KnightData(KnightData copyData)
        {
            this.id = copyData.id;
            this.code = copyData.code;
            this.name = copyData.name;
            this.actionType = copyData.actionType;
            this.level = copyData.level;
            this.exp = copyData.exp;
            this.actionEnergy = copyData.actionEnergy;
            this.actionChargeTime = copyData.actionChargeTime;
            this.levelGrade = copyData.levelGrade;
            this.weaponLevel = copyData.weaponLevel;
            this.missionReward = copyData.missionReward;
            this.enterRaid = copyData.enterRaid;
            this.updateTime = copyData.updateTime;
            this.equipCode1 = copyData.equipCode1;
            this.equipCode2 = copyData.equipCode2;
            this.equipCode3 = copyData.equipCode3;
            this.equipCode4 = copyData.equipCode4;
        }

        /// <summary>
        /// Wraps each plain saved value back into its Obscured type with an explicit cast, so
        /// loading a SaveKnightData rebuilds the runtime object field by field.
        /// </summary>
        public KnightData(SaveKnightData copyData)
        {
            this.id = (ObscuredLong)copyData.id;
            this.code = (ObscuredInt)copyData.code;
            this.name = copyData.name;
            this.actionType = (ObscuredInt)copyData.actionType;
            this.level = (ObscuredShort)copyData.level;
            this.exp = (ObscuredInt)copyData.exp;
            this.actionEnergy = (ObscuredInt)copyData.actionEnergy;
            this.actionChargeTime = (ObscuredLong)copyData.actionChargeTime;
            this.levelGrade = (ObscuredInt)copyData.levelGrade;
            this.weaponLevel = (ObscuredInt)copyData.weaponLevel;
            this.missionReward = (ObscuredBool)copyData.missionReward;
            this.enterRaid = (ObscuredBool)copyData.enterRaid;
            this.updateTime = (ObscuredLong)copyData.updateTime;
            this.equipCode1 = (ObscuredInt)copyData.equipCode1;
            this.equipCode2 = (ObscuredInt)copyData.equipCode2;
            this.equipCode3 = (ObscuredInt)copyData.equipCode3;
            this.equipCode4 = (ObscuredInt)copyData.equipCode4;
        }

        public KnightData( long _id, int _code )
        {
            InitData(_id, _code, 1 );
        }

        public KnightData( long _id, int _code, short _level )
        {
            InitData(_id, _code, _level );
        }

        /// <summary>
        /// Sets only id and code before SetData runs. SetData never assigns actionType or exp, so
        /// those two keep their default values here.
        /// </summary>
        public KnightData( long _id, int _code, ActionParam _param )
        {
            id = _id;
            code = _code;
            SetData(_param);
        }

        /// <summary>
        /// Resets every member. The name becomes an empty string rather than null, action energy
        /// starts at 100, and level grade starts at 1.
        /// </summary>
        public void InitData( long id, int code, short level )
        {
            this.id = id;
            this.code = code;
            name = string.Empty;
            this.level = level;
            exp = 0;
            actionType = 0;
            actionEnergy = 100;
            actionChargeTime = 0;
            levelGrade = 1;
            weaponLevel = 0;
            missionReward = false;
            enterRaid = false;
            updateTime = 0;
            equipCode1 = 0;
            equipCode2 = 0;
            equipCode3 = 0;
            equipCode4 = 0;
        }

        // 기사 아이디
        public long GetID()
        {
            return id;
        }

        public void SetID( long _id )
        {
            id = _id;
        }

        public float GetExp()
        {
            // Scales exp by one percent per level. For example, exp 200 at level 5 gives 200 ×
            // 0.05 = 10.0.
            return (int)exp * (level * 0.01f);
        }
            
        public void SetData( ActionParam _param )
        {
            // Each cast assumes its key is present with a matching type. Only equipCode4 is
            // checked with IsExist, so data without that key gives 0 instead of failing.
            name = (string)_param["Name"];
            level = (short)_param["Level"];
            // The value is read as a short and then widened into the int field.
            actionEnergy = (short)_param["ActionEnergy"];
            actionChargeTime = (long)_param["ActionChargeTime"];
            levelGrade = (int)_param["LevelGrade"];
            weaponLevel = (int)_param["WeaponLevel"];
            missionReward = (bool)_param["MissionReward"];
            enterRaid = (bool)_param["EnterRaid"];
            updateTime = (long)_param["UpdateTime"];
            equipCode1 = (int)_param["equipCode1"];
            equipCode2 = (int)_param["equipCode2"];
            equipCode3 = (int)_param["equipCode3"];
            equipCode4 = _param.IsExist("equipCode4") ? (int)_param["equipCode4"] : 0; 
        }

		/// <summary>
		/// Uses only its arguments and the asset table, not this knight's own fields.
		/// </summary>
		public bool IsValidFaceIndex(int knightCode, short faceindex)
		{
			// A code of 0 is rejected before the asset lookup, and a code with no asset entry also
			// returns false.
			if ( knightCode == 0 ) return false;
			AssetKnightData knightData = DordeRex.Singleton<AssetManager>.Instance.KnightList.FindCode( knightCode );
			if ( knightData == null ) return false;

			//남자
			if ( knightData._sex == 0 )
			{
				// Sex 0 accepts faces 1 to 12, and sex 1 accepts faces 101 to 112. Face 101 is
				// therefore rejected for sex 0, and any other sex value is always rejected.
				if ( 1 <= faceindex && faceindex <= 12 ) return true;
				return false;
			}
			//여자
			else if ( knightData._sex == 1 )
			{
				if ( 101 <= faceindex && faceindex <= 112 ) return true;
				return false;
			}

			return false;
		}

        // 무기 정보는 KnightWeapon 에셋에서 확인
        protected AssetKnightWeapon FindWeaponAsset()
        {
            // weaponLevel is used directly as an index into the KnightWeapon table. If the table
            // has 10 entries, levels 0 to 9 find an asset, while level 10 or a negative level
            // returns null.
            int lv = weaponLevel;
            if ( lv < 0 || lv >= Singleton<AssetManager>.Instance.KnightWeapon.GetCount() ) return null;
            return Singleton<AssetManager>.Instance.KnightWeapon[ lv ];
        }

        // 무기 레벨 값
        public int GetWeaponLevel()
        {
            return weaponLevel;
        }

        // equipGrade 가져옴
        public int GetWeaponGrade()
        {
            AssetKnightWeapon wpnAsset = FindWeaponAsset();

            // When no weapon asset matches the current level, grade 1 is returned instead of
            // failing.
            if ( wpnAsset == null ) return 1;
            return wpnAsset._equipGrade;
        }

        // 멤버 탭 입장 유무
        public bool GetEnterRaid()
        {
            return enterRaid;
        }

        public void SetEnterRaid( bool _on )
        {
            enterRaid = _on;
        }

        // 업데이트 시간
        public long GetUpdateTime()
        {
            return updateTime;
        }

        public void SetUpdateTime( long _time )
        {
            updateTime = _time;
        }

        public void RefreshUpdateTime()
        {
            // Uses the server time tick rather than the local clock, so the stored time follows
            // the server.
            long timeTick = DordeRex.Singleton<UserManager>.Instance.GetServerTimeTick();
            updateTime = timeTick;
        }

        // 장착 아이템
        public virtual void SetEquipCode1( int _equipCode )
        {
            // Stores the code without checking it. These setters are virtual, so a subclass can
            // override how an equip change is applied.
            equipCode1 = _equipCode;
        }

        public virtual void SetEquipCode2( int _equipCode )
        {
            equipCode2 = _equipCode;
        }

        public virtual void SetEquipCode3( int _equipCode )
        {
            equipCode3 = _equipCode;
        }

        public virtual void SetEquipCode4( int _equipCode )
        {
            equipCode4 = _equipCode;
        }
    }
}
