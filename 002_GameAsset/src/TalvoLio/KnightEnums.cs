namespace TalvoLio
{
	/// <summary>
	/// What a house knight is doing; KnightManager.RandomActionState picks one of these and
	/// ChangeKnightState stores it in the knight's actionType.
	/// </summary>
	public enum eKnightActionType
	{
		NONE = 0,
		WALKING,
		WORKING,
		EATING,
		RESTING,
		MAX,
	}

	/// <summary>
	/// Ability kinds of the ability table (AssetAbilityData._type); GetAbilityValue sums the
	/// knight's abilities of one kind.
	/// </summary>
	public enum eAbilityType
	{
		none = 0,
		absorb_hp,
		after_power,
		after_time,
		bullet_eraser,
		creatShield,
		dash,
		dead_rage,
		evade_ego,
		evade_heal,
		explode_guard,
		fire_pillar,
		freeze,
		gold_boost,
		hit_lightning,
		item_use,
		lockOn,
		magnetic,
		night_vision,
		nullify_damage,
		party_heal,
		pet_attackRate_boost,
		pet_attack_boost_gun,
		pet_attack_boost_magic,
		pet_attack_boost_melee,
		pet_attack_boost_range,
		pet_master,
		rage,
		revenge,
		skill_boost,
		skill_coolTime,
		stream,
		ultimate_boost,
		ultimate_rate,
		weapon_master,
	}

	/// <summary>
	/// Grades of the delivery (life) quests; NONE and MAX bound the valid grades 1..5.
	/// </summary>
	public enum eKnightLifeGrade
	{
		NONE = 0,
		Grade_1,
		Grade_2,
		Grade_3,
		Grade_4,
		Grade_5,
		MAX,
	}

	/// <summary> Which side a knight object belongs to; passed as the first KnightPlayer argument. </summary>
	public static class SceneControlType
	{
		public const int Player = 0;
		public const int Friend = 1;
		public const int Enemy = 2;
	}

	/// <summary> Slot of a knight built for another user (friend, clan, pvp). </summary>
	public enum eMY_KNIGHT
	{
		MAIN = 0,
	}

	/// <summary> Save type of KnightPlayer.ChangeWeaponLevel; NONE changes the value only. </summary>
	public enum eKNIGHT_WEAPON_CHANGE
	{
		NONE = 0,
		SAVE = 1,
	}

	/// <summary>
	/// Equipment slots, numbered as the equipment table's _type: the slot of an item is its type.
	/// The random equipment of the gacha takes the types 11..14 (RewardManager).
	/// </summary>
	public enum eSLOT_TYPE
	{
		WEAPON = 11,
		BODY = 12,
		HAIR = 13,
		ACCESSORY = 14,
		PET = 15,
		WING = 16,
	}

	/// <summary> The same equipment types under the names the clan knight list uses. </summary>
	public enum eCatalogKind
	{
		Equip_Weapon = eSLOT_TYPE.WEAPON,
		Equip_Armor = eSLOT_TYPE.BODY,
		Equip_Headgear = eSLOT_TYPE.HAIR,
		Equip_Gauntlet = eSLOT_TYPE.ACCESSORY,
		Equip_Crest = eSLOT_TYPE.WING,
	}
}
