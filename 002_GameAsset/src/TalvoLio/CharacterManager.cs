using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using DordeRex;
using GameAsset;

namespace TalvoLio
{
	/// <summary>
	/// Builds the knights' bodies (prefab "Character/" + the job's resource name) with their
	/// parts (face, hair, glass, wing) and weapons (prefab "Weapon/" + the job's weapon names),
	/// finds the bones the play attaches to, and gives a stage character the knight's battle
	/// numbers.
	/// </summary>
	public class CharacterManager : Singleton<CharacterManager>
	{
		const string BONE_HAND_R = "hand_R";
		const string BONE_HAND_L = "hand_L";
		const string BONE_SPINE = "spine";
		const string BONE_HAIR = "hair";

		/// <summary> Each weapon level adds this share of the base attack. </summary>
		public const float WEAPON_LEVEL_ATTACK = 0.01f;

		/// <summary>
		/// Makes the knight's body (a body code other than 0 or -1 takes that knight's look) and
		/// puts its parts and weapons on the knight; a body it had is destroyed first.
		/// </summary>
		public Transform SetCharacterFromDetail(int _type, int _bodyCode, KnightPlayer _player)
		{
			if (_player == null) return null;
			if (_player.body != null)
				Object.Destroy(_player.body.gameObject);
			AssetKnightData asset = _player.assetData;
			if (_bodyCode > 0)
			{
				AssetKnightData bodyAsset = Singleton<AssetManager>.Instance.KnightList.FindCode(_bodyCode);
				if (bodyAsset != null) asset = bodyAsset;
			}
			string resName = asset != null ? asset._resName : "Knight";
			Transform body = GameManager.Instance.ResourcesLoadGameObject("Character/" + resName);
			if (body == null)
			{
				body = new GameObject(resName).transform;
			}
			_player.body = body;
			_player.face = FindOrMake(body, "face");
			_player.hair = FindOrMake(body, BONE_HAIR);
			_player.glass = body.Find("glass");
			_player.wing = body.Find("wing");
			SetCostume(_player);
			SetWeapon(_player, null);
			return body;
		}

		/// <summary> Shows the worn costume pieces (equip codes 1..4) on the body: a part per code. </summary>
		void SetCostume(KnightPlayer _player)
		{
			if (_player.glass != null) _player.glass.gameObject.SetActive(_player.assetCostume3 != null);
			if (_player.wing != null) _player.wing.gameObject.SetActive(_player.assetCostume4 != null);
		}

		/// <summary>
		/// Changes one costume piece (1 hair, 2 body, 3 glass, 4 wing) of the knight with the id.
		/// </summary>
		public bool SetCharacter(int _part, int _equipCode, long _knightId)
		{
			KnightPlayer player = Singleton<KnightManager>.Instance.FindId(_knightId);
			if (player == null) return false;
			switch (_part)
			{
				case 1: player.SetEquipCode1(_equipCode); break;
				case 2: player.SetEquipCode2(_equipCode); break;
				case 3: player.SetEquipCode3(_equipCode); break;
				case 4: player.SetEquipCode4(_equipCode); break;
				default: return false;
			}
			SetCostume(player);
			Singleton<KnightManager>.Instance.Save_KnightData(1, (int)player.code);
			return true;
		}

		/// <summary>
		/// Puts the job's weapons (right and left) in the knight's hands, or under _parent when
		/// one is given.
		/// </summary>
		public void SetWeapon(KnightPlayer _player, Transform _parent)
		{
			if (_player == null || _player.assetData == null) return;
			if (_player.weapon_R != null) Object.Destroy(_player.weapon_R.gameObject);
			if (_player.weapon_L != null) Object.Destroy(_player.weapon_L.gameObject);
			_player.weapon_R = MakeWeapon(_player.assetData._weaponName_R, _parent != null ? _parent : GetTransformHandR(_player.body));
			_player.weapon_L = MakeWeapon(_player.assetData._weaponName_L, _parent != null ? _parent : GetTransformHandL(_player.body));
		}

		Transform MakeWeapon(string _name, Transform _parent)
		{
			if (string.IsNullOrEmpty(_name)) return null;
			Transform weapon = GameManager.Instance.ResourcesLoadGameObject("Weapon/" + _name);
			if (weapon == null) weapon = new GameObject(_name).transform;
			if (_parent != null)
			{
				weapon.parent = _parent;
				weapon.localPosition = Vector3.zero;
				weapon.localRotation = Quaternion.identity;
			}
			return weapon;
		}

		/// <summary>
		/// Shows only the knight's weapon under _parent (the weapon screen). With _bool its
		/// upgrade mark ("upgrade" child) shows too, when _itemCheck only while the upgrade items
		/// are at hand.
		/// </summary>
		public void ShowWeaponOnly(KnightPlayer _player, Transform _parent, bool _bool, bool _itemCheck = true)
		{
			if (_parent == null || _player == null) return;
			for (int i = _parent.childCount - 1; i >= 0; --i)
				Object.Destroy(_parent.GetChild(i).gameObject);
			SetWeapon(_player, _parent);
			bool mark = _bool && (!_itemCheck || _player.IsExistWeaponUpgradeItem());
			if (_player.weapon_R != null)
			{
				Transform upgrade = _player.weapon_R.Find("upgrade");
				if (upgrade != null) upgrade.gameObject.SetActive(mark);
			}
		}

		public Transform GetTransformHandR(Transform _body) { return FindBone(_body, BONE_HAND_R); }
		public Transform GetTransformHandL(Transform _body) { return FindBone(_body, BONE_HAND_L); }
		public Transform GetTransformSpine(Transform _body) { return FindBone(_body, BONE_SPINE); }
		public Transform GetTransformHair(Transform _body) { return FindBone(_body, BONE_HAIR); }

		/// <summary> A bone anywhere under the body; the body itself when it has none. </summary>
		Transform FindBone(Transform _body, string _name)
		{
			if (_body == null) return null;
			Transform bone = FindDeep(_body, _name);
			return bone != null ? bone : _body;
		}

		Transform FindDeep(Transform _parent, string _name)
		{
			for (int i = 0; i < _parent.childCount; ++i)
			{
				Transform child = _parent.GetChild(i);
				if (child.name == _name) return child;
				Transform found = FindDeep(child, _name);
				if (found != null) return found;
			}
			return null;
		}

		Transform FindOrMake(Transform _body, string _name)
		{
			Transform part = FindDeep(_body, _name) ?? _body.Find(_name);
			if (part == null)
			{
				part = new GameObject(_name).transform;
				part.parent = _body;
				part.localPosition = Vector3.zero;
			}
			return part;
		}

		/// <summary>
		/// The knight's battle numbers for a stage character: attack (the knight's attack with
		/// WEAPON_LEVEL_ATTACK per weapon level), BALANCE's base critical rate and power, the
		/// table's skill and ultimate powers, the bullet kind and the skill levels. False for a
		/// knight without a table row.
		/// </summary>
		public bool SetStageCharacterJobData(KnightPlayer _player, ref stageCharacter _stageCha)
		{
			if (_player == null || _player.assetData == null || _stageCha == null) return false;
			_player.UpdateStatus();
			AssetKnightData asset = _player.assetData;
			_stageCha._job = asset._job;
			_stageCha._atkPower = (ObscuredInt)(int)((int)_player.attack * (1f + (int)_player.weaponLevel * WEAPON_LEVEL_ATTACK));
			_stageCha._criticalRate = BALANCE.CriticalRate_Base;
			_stageCha._criticalPower = BALANCE.CriticalPower_Base;
			_stageCha._exPower = asset._exSkillPow;
			_stageCha._ultimatePower = asset._ultimateSkillPow;
			_stageCha._bulletKind = asset._bulletKind;
			_stageCha._centerFire = asset._fireCenter > 0f;
			_stageCha._firePosZ = asset._firePos_Z;
			for (int i = 0; i < _stageCha._skill.Length && i < MAX.KNIGHT_SKILL; ++i)
				_stageCha._skill[i] = (short)_player.GetSkillLevel(i);
			return true;
		}
	}
}
