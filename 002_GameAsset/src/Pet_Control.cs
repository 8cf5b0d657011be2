/*
 * Spawns a player's equipped pet for the lobby or for a stage. Both loaders swap the passed asset
 * for the equipCode4 equipment when that code is positive, and remove any pet the player already
 * has. They then load the prefab from the Pet resources folder into the shared pet field and
 * attach a movement component. A lobby pet gets PetMove_House beside the player's body; a stage
 * pet gets PetMove_Stage through InitPet. Start loads inventory data first if it is not loaded
 * yet.
 */
using UnityEngine;

public class Pet_Control : MonoBehaviour {

	Transform 		pet;
	public Transform	shadow;

	void Awake () {
	}
	
	void Start () {
		if ( !DordeRex.Singleton<TalvoLio.InvenManager>.Instance.IsLoadedData() ) {
			DordeRex.Singleton<TalvoLio.InvenManager>.Instance.LoadAllData ();
		}
	}

	
	/// <summary>
	/// Loads "Pet/" plus the asset's resource name into the pet field. It returns false when
	/// nothing was loaded, and callers then skip setup.
	/// </summary>
	bool SetPet ( GameAsset.AssetEquipData _pAsset ) {
		pet = GameManager.Instance.ResourcesLoadGameObject ( "Pet/" + _pAsset._resName );
		return pet != null;
	}

	// --------------------------------------------------
	// USER DEF : 위치 랜덤
	// --------------------------------------------------
	int RandomPosIndex () {
		// Returns 0 to 15, because the integer Random.Range excludes its upper bound.
		return UnityEngine.Random.Range ( 0, 16 );
	}

	// --------------------------------------------------
	// USER DEF : 로비 펫
	// --------------------------------------------------
	public GameObject LoadPet_House ( GameAsset.AssetEquipData _pAsset, TalvoLio.KnightPlayer _player ) {

		if ( _player == null ) {
			return null;
		}

		// 펫 장착.
		if ( _player.equipCode4 > 0 ) {
			_pAsset = DordeRex.Singleton<GameAsset.AssetManager>.Instance.EquipList.FindCode ( (int)_player.equipCode4 );
		}

		// --------------------------------------------------
		// USER DEF : 펫 장착
		// --------------------------------------------------
		if ( _player.pet != null ) {
			// The old lobby pet is removed through DestroyObj, so its shadow goes too.
			_player.pet.GetComponent <PetMove_House> ().DestroyObj ();
		}

		if ( SetPet ( _pAsset ) ) {

			Transform shadow = (Transform)Instantiate ( this.shadow );

			pet.gameObject.AddComponent <PetMove_House> ();
			PetMove_House comp = pet.GetComponent <PetMove_House> ();


			comp.SetCha ( _player.body );
			comp.SetShadow ( shadow );
			// Spawns the pet 5 units to the right of the body. PetMove_House then eases it toward
			// its follow point.
			pet.transform.position = _player.body.position + new Vector3 ( 5f, 0f, 0f );
		}

		return pet != null ? pet.gameObject : null;


	}
	
	// --------------------------------------------------
	// USER DEF : 스테이지 펫
	// --------------------------------------------------
	public GameObject LoadPet_Stage ( GameAsset.AssetEquipData _pAsset, TalvoLio.KnightPlayer _player, int _chaIndex, bool _isEnemy ) {

		if ( _player == null ) {
			return null;
		}

		// 펫 장착.
		if ( _player.equipCode4 > 0 ) {
			_pAsset = DordeRex.Singleton<GameAsset.AssetManager>.Instance.EquipList.FindCode ( (int)_player.equipCode4 );
		}

		// --------------------------------------------------
		// USER DEF : 펫 장착
		// --------------------------------------------------
		if ( _player.pet != null ) {
			Destroy ( _player.pet );
		}

		if ( SetPet ( _pAsset ) ) {

			Transform shadow = null;
			// Enemy pets get no shadow. PetMove_Stage skips shadow updates when the shadow is
			// null.
			if ( !_isEnemy ) {
				shadow = (Transform)Instantiate ( this.shadow );
			}


			pet.gameObject.AddComponent <PetMove_Stage> ();
			PetMove_Stage comp = pet.GetComponent <PetMove_Stage> ();

			comp.InitPet ( _isEnemy, _chaIndex, _pAsset._grade, _player, shadow );
		}

		// Null when the prefab failed to load, because SetPet leaves pet null.
		return pet != null ? pet.gameObject : null;
	}



	public void RemovePet ( GameObject _pet ) {
		if ( _pet != null ) {

			// Expects the pet to carry PetMove_House, as lobby pets do.
			_pet.GetComponent <PetMove_House>().DestroyObj ();
		}
	}

}
