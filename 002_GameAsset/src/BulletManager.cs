/*
 * Pools and launches enemy bullets, explosions, meteors and finish bullets, all kept in one
 * bulletStat list. Each object gets its list position through Bullet_Stat.SetIndex, and BulletHit,
 * BulletFireOff and the explode methods later find the entry by that index. ShootEnemyBullets maps
 * a pattern kind to a coroutine. The coroutine takes pooled entries, copies damage and attribute
 * into them, places and aims them, then activates them. Raid patterns aim by rotating a dummy
 * transform stored by SetDummyRaidBullet and reading its first child's position, so that method
 * must run before any raid kind fires.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class BulletManager : MonoBehaviour {
	public Transform meteo;
	public Transform explode;
	public Transform finishBullet;
	public Material bulletShadowMat;
	public Texture bulletShadowTex_aim;
	public Texture bulletShadowTex_shadow;
	
	//----------------------------------------------------------------------------
	Transform spawn;
	/// <summary>
	/// Prefab transforms loaded from Resources, parallel to bullet_og_index: slot n holds the
	/// prefab loaded for the mesh index stored at bullet_og_index[n].
	/// </summary>
	List<Transform>	bullet_og_trans = new List<Transform>();
	List<int> bullet_og_index = new List<int>();
	/// <summary>
	/// Every pooled object of every kind. Entries are only appended, so a position never changes
	/// and the index given to SetIndex stays valid.
	/// </summary>
	List<bulletStat> c_bullet = new List<bulletStat>();
	/// <summary>
	/// Scratch reference shared by every spawn routine. Each routine reassigns it and finishes
	/// using it before its next yield, so running coroutines do not pick up each other's entry.
	/// </summary>
	bulletStat cur_bullet;
	/// <summary>
	/// Once SetMapChild has run, newly created enemy bullets are parented under the Respawn
	/// transform; bullets created earlier keep their parent.
	/// </summary>
	bool isMapChild;
	//----------------------------------------------------------------------------
	void Awake(){
		// Needs an object tagged Respawn in the scene; explosions, the ground effect and map-child
		// bullets are parented under it.
		spawn = GameObject.FindWithTag("Respawn").transform;
		// A missing crossHair preference counts as 1, so the aim texture is the default.
		int crossHairValue = PlayerPrefs.GetInt("crossHair", 1);
		BulletShadowOn(crossHairValue > 0);
	}
	public void SetMapChild(){
		isMapChild = true;
	}
	/// <summary>
	/// Changes the shared material asset itself, so every renderer using bulletShadowMat switches
	/// at once. True selects the aim texture with alpha blending; false selects the shadow texture
	/// with multiply blending.
	/// </summary>
	public void BulletShadowOn(bool _on){
		if (!_on){
			bulletShadowMat.mainTexture = bulletShadowTex_shadow;
			bulletShadowMat.shader = Shader.Find("Mobile/Particles/Multiply");
		}else{
			bulletShadowMat.mainTexture = bulletShadowTex_aim;
			bulletShadowMat.shader = Shader.Find("Mobile/Particles/Alpha Blended");
		}
	}
	/// <summary>
	/// Returns the prefab cache slot for a mesh index, loading
	/// "BulletEnemy/bulletEnemy&lt;index&gt;" only on the first request. Example: requests for 7,
	/// then 3, then 7 return 0, 1, 0.
	/// </summary>
	public int BulletResourceLoader(int _meshIndex){
		//자원으로 리소스 만들기 ------------------------------------------------------
		if(bullet_og_index.Contains(_meshIndex) == true){
			return bullet_og_index.FindIndex(item => item == _meshIndex);
		}
		GameObject	bulletObjRSC = Resources.Load("BulletEnemy/bulletEnemy" + _meshIndex.ToString()) as GameObject;
		// When that prefab is absent, bulletEnemy0 is cached in its place but still under the
		// requested mesh index, so later requests for that index reuse the fallback without
		// loading again.
		if (bulletObjRSC == null)
			bulletObjRSC = Resources.Load("BulletEnemy/bulletEnemy0") as GameObject;
		bullet_og_trans.Add(bulletObjRSC.transform);
		bullet_og_index.Add(_meshIndex);
		return bullet_og_index.Count - 1;
	}
	/// <summary>
	/// Sends Erase to every pooled object whatever its kind; objects with no receiver ignore it.
	/// </summary>
	public void EraseAllBullet(){
		int c_bulletCNT =  c_bullet.Count;
		for(int i = 0; i < c_bulletCNT; i++){
			c_bullet[i]._trans.SendMessage("Erase", SendMessageOptions.DontRequireReceiver);
		}
	}
	/// <summary>
	/// Returns true when the bullet should stop. A layer 12 target always gives false, a layer 19
	/// target decides through its Cha_Animator_Receiver, and any other layer gives true. An
	/// exploding or penetrating bullet always gives false.
	/// </summary>
	public bool BulletHit(int _bulletIndex, Transform _target){
		bool fireOff = false;
		int laymask = _target.gameObject.layer;
		if (laymask == 12){
			_target.GetComponent<ColliderTrigger>().BulletHit(c_bullet[_bulletIndex]);
		}else if (laymask == 19){
			fireOff = _target.GetComponent<Cha_Animator_Receiver>().BulletHit(c_bullet[_bulletIndex]);
		}else{
			fireOff = true;
		}
		if (fireOff)
			fireOff = !c_bullet[_bulletIndex]._explode && !c_bullet[_bulletIndex]._penetration;
		return fireOff;
	}
	/// <summary>
	/// Takes a free explosion and gives it the damage and attribute of the bullet at _bulletIndex,
	/// at unit scale. EnemyBulletExplodeBig does the same at double scale.
	/// </summary>
	public void EnemyBulletExplode(Vector3 _pos, int _bulletIndex){
		cur_bullet = SelectExplode();
		cur_bullet._damage = c_bullet[_bulletIndex]._damage;
		cur_bullet._attribute = c_bullet[_bulletIndex]._attribute;
		cur_bullet._trans.position = _pos;
		cur_bullet._trans.localScale = Vector3.one;
		cur_bullet._trans.gameObject.SetActive(true);
	}
	public void EnemyBulletExplodeBig(Vector3 _pos, int _bulletIndex){
		cur_bullet = SelectExplode();
		cur_bullet._damage = c_bullet[_bulletIndex]._damage;
		cur_bullet._attribute = c_bullet[_bulletIndex]._attribute;
		cur_bullet._trans.position = _pos;
		cur_bullet._trans.localScale = Vector3.one * 2f;
		cur_bullet._trans.gameObject.SetActive(true);
	}
	//---------메테오---------------------------------
	public void RegenMeteo(Vector3 _startPos, int _power, short _attribute){
		cur_bullet = SelectMeteo();
		cur_bullet._damage = _power;
		cur_bullet._attribute = _attribute;
		cur_bullet._trans.position = _startPos;
		cur_bullet._trans.gameObject.SetActive(true);
	}
	/// <summary>
	/// Reuses the first inactive entry tagged -10; otherwise instantiates a meteor far above the
	/// origin, inactive, and appends it under the next index. Tags -10, -1 and 999 mark meteors,
	/// explosions and finish bullets, while an enemy bullet's tag is its mesh index.
	/// </summary>
	bulletStat SelectMeteo(){
		int c_bulletCNT =  c_bullet.Count;
		for(int i = 0; i < c_bulletCNT; i++){
			if(c_bullet[i]._meshIndex == -10 && !c_bullet[i]._trans.gameObject.activeInHierarchy){
				return c_bullet[i];
			}
		}
		bulletStat bulletData = new bulletStat();
		bulletData._meshIndex = -10;
		bulletData._trans = (Transform)Instantiate(meteo, Vector3.up * 400f, Quaternion.identity);
		bulletData._trans.gameObject.SetActive(false);
		bulletData._trans.GetComponent<Bullet_Stat>().SetIndex(c_bulletCNT, this);
		c_bullet.Add(bulletData);
		return bulletData;
	}
	//---------폭발---------------------------------
	bulletStat SelectExplode(){
		int c_bulletCNT =  c_bullet.Count;
		for(int i = 0; i < c_bulletCNT; i++){
			if(c_bullet[i]._meshIndex == -1 && !c_bullet[i]._trans.gameObject.activeInHierarchy){
				return c_bullet[i];
			}
		}
		bulletStat bulletData = new bulletStat();
		bulletData._meshIndex = -1;
		bulletData._trans = (Transform)Instantiate(explode, Vector3.up * 400f, Quaternion.identity);
		bulletData._trans.GetComponent<Bullet_Stat>().SetIndex(c_bulletCNT, this);
		bulletData._explode = true;
		bulletData._trans.parent = spawn;	
		c_bullet.Add(bulletData);
		return bulletData;
	}
	/// <summary>
	/// Frees the entry for SelectEnemyBullet, which judges enemy bullets free by this flag rather
	/// than by whether their object is active.
	/// </summary>
	public void BulletFireOff( int _index){
		c_bullet[_index]._fire = false;
	}
	/// <summary>
	/// Claims the first entry with this mesh index whose _fire is false, and marks it fired. A new
	/// entry is built from the cached prefab and deactivated before indexing. It takes its
	/// penetration setting from the prefab's Bullet_Stat and starts as fired.
	/// </summary>
	bulletStat SelectEnemyBullet(int _meshIndex)
	{
		int c_bulletCNT =  c_bullet.Count;
		for(int i = 0; i < c_bulletCNT; i++){
			if(c_bullet[i]._meshIndex == _meshIndex && c_bullet[i]._fire == false)
			{
				c_bullet[i]._fire = true;
				return c_bullet[i];
			}
		}
		bulletStat bulletData = new bulletStat();
		int bulletRSCIdx = BulletResourceLoader(_meshIndex);
		bulletData._meshIndex = _meshIndex;
		bulletData._trans = (Transform)Instantiate(bullet_og_trans[bulletRSCIdx], Vector3.up * 400f, Quaternion.identity);
		Bullet_Stat bulletStatComp = bulletData._trans.GetComponent<Bullet_Stat>();
		bulletData._trans.gameObject.SetActive(false);
		bulletStatComp.SetIndex(c_bulletCNT, this);
		bulletData._penetration = bulletStatComp.penetration;
		bulletData._fire = true;
		if(isMapChild){
			bulletData._trans.parent = spawn;	
		}
		c_bullet.Add(bulletData);
		return bulletData;
	}
	/// <summary>
	/// Known kinds start a pattern coroutine with fixed timings; any other kind fires one bullet
	/// from _pos along _dir. _bulletLevel sets the count only for kinds 1 to 5, and _angle is used
	/// only by kind 1.
	/// </summary>
	public void ShootEnemyBullets(Transform _fireDummy, Vector3 _pos, Vector3 _dir, int _power, short _attribute, int _meshIndex, int _bulletKind, int _bulletLevel,  int _angle = 20){
		Transform curBulletTrans = null;
		// Integer Random.Range excludes its upper bound, so the random pick is kind 1 to 5.
		if (_bulletKind == 100)
			_bulletKind = Random.Range(1, 6);
		switch (_bulletKind){
		case 1: 
			StartCoroutine(RepeatBulletsUnion(_meshIndex, _bulletLevel, _pos, _dir, _power, _attribute, _angle));
			break;
		case 2:
			StartCoroutine(RepeatBulletsRandom(_meshIndex, _bulletLevel, _pos, _dir, _power, _attribute));
			break;
		case 3:
			StartCoroutine(RepeatBulletsDir(_meshIndex, _bulletLevel, _pos, _dir, _power, _attribute));
			break;
		case 4:
		case 5:
			StartCoroutine(RepeatBulletsRandom(_meshIndex, _bulletLevel, _pos, _dir, _power, _attribute));
			break;
		case 6://스파이크
			StartCoroutine(RepeatBulletsSpike(_meshIndex, 8, _pos, _dir, _power, _attribute));
			break;
		case 7:
			StartCoroutine(RepeatBulletsArray(_meshIndex, 8, _pos, _dir, _power, _attribute, 0.1f));
			break;
		case 8:
			StartCoroutine(RepeatBulletsSide(_meshIndex, 8, _pos, _dir, _power, _attribute));
			break;
		case 9:
			StartCoroutine(RepeatBulletsOneLine(_meshIndex, 8, _pos, _dir, _power, _attribute));
			break;
		case 10:
			StartCoroutine(RepeatBulletsSideEdge(_meshIndex, 8, _pos, _dir, _power, _attribute));
			break;
		case 11:
			StartCoroutine(RepeatBulletsArray(_meshIndex, 8, _pos, _dir, _power, _attribute, 0.2f));
			break;
		case 91:
			StartCoroutine(RepeatBulletsBress(_meshIndex, 10, _pos, _dir, _power, _attribute));
			break;
		case 92:
			StartCoroutine(RepeatBulletsRaidRandom(_meshIndex, 90, 15, 30, _pos, _power, _attribute, 0.2f));
			break;
			
		// Each of these fires one _meshIndex bullet and then a follow-up pattern. Meshes 100001,
		// 100005 and 100006 follow as a kind 1 fan of 5 to 7 bullets spaced 30 degrees. Mesh
		// 100003 follows as the kind 92 random sweep.
		case 101:
		case 102:
			StartCoroutine(RepeatBulletsRaidMelee(_meshIndex, 10, _pos, _dir, _power, _attribute, 
			                                      100001, 1, 
			                                      Random.Range(5, 8), 30));
			break;
		case 103:
			StartCoroutine(RepeatBulletsRaidMelee(_meshIndex, 10, _pos, _dir, _power, _attribute, 
			                                      100003, 92, 
			                                      Random.Range(5, 8), 30));
			break;
		case 105:
			StartCoroutine(RepeatBulletsRaidMelee(_meshIndex, 10, _pos, _dir, _power, _attribute, 
			                                      100005, 1, 
			                                      Random.Range(5, 8), 30));
			break;
		case 106:
			StartCoroutine(RepeatBulletsRaidMelee(_meshIndex, 10, _pos, _dir, _power, _attribute, 
			                                      100006, 1, 
			                                      Random.Range(5, 8), 30));
			break;
		case 1001:
			StartCoroutine(RepeatBulletsRaid(_meshIndex, 14, _pos, _power, _attribute, 0.05f, 16));
			break;
		case 1002:
			StartCoroutine(RepeatBulletsRaid(_meshIndex, 8, _pos, _power, _attribute, 0.2f, 40));
			break;
		case 1003:
			StartCoroutine(RepeatBulletsRaid(_meshIndex, 14, _pos, _power, _attribute, 0.03f, 5));
			break;
		case 1004:
			StartCoroutine(RepeatBulletsRaidRandom(_meshIndex, 240, 2, 20, _pos, _power, _attribute, 0.1f));
			break;
		case 1005:
			StartCoroutine(RepeatBulletsRaidRandom(_meshIndex, 240, 2, 20, _pos, _power, _attribute, 0.01f));
			break;
		case 1006:
			StartCoroutine(RepeatBulletsRaidBeam(_meshIndex, 10, _pos, _power, _attribute, 0.05f));
			break;
		default://기본
			cur_bullet = SelectEnemyBullet(_meshIndex);
			cur_bullet._damage = _power;
			cur_bullet._attribute = _attribute;
			curBulletTrans = cur_bullet._trans;
			curBulletTrans.position = _pos;
			curBulletTrans.forward = _dir;
			curBulletTrans.gameObject.SetActive(true);
			break;
		}
	}
	/// <summary>
	/// Fires one bullet per frame in a fan centred on _dir's yaw. Example: eulerY 90, level 3,
	/// angle 20 gives 70, 90 and 110 degrees.
	/// </summary>
	IEnumerator RepeatBulletsUnion(int _meshIndex, int _bulletLevel, Vector3 _pos, Vector3 _dir, int _power, short _attribute, int _angle){
		float eulerY = Quaternion.LookRotation(_dir).eulerAngles.y;
		for(int i = 0; i < _bulletLevel; i++){
			yield return null;
			cur_bullet = SelectEnemyBullet(_meshIndex);
			cur_bullet._damage = _power;
			cur_bullet._attribute = _attribute;
			Transform curBulletTrans = cur_bullet._trans;
			curBulletTrans.position = _pos;
			curBulletTrans.rotation = Quaternion.Euler(0f, eulerY - (_bulletLevel-1) * _angle * 0.5f  + i * _angle, 0f);
			curBulletTrans.gameObject.SetActive(true);
		}
	}
	/// <summary>
	/// Every 0.15 s fires along _dir's yaw plus an integer offset from -30 to 29 degrees.
	/// RepeatBulletsBress does the same every 0.1 s with offsets from -8 to 7.
	/// </summary>
	IEnumerator RepeatBulletsRandom(int _meshIndex, int _bulletLevel, Vector3 _pos, Vector3 _dir, int _power, short _attribute){
		float eulerY = Quaternion.LookRotation(_dir).eulerAngles.y;
		for(int i = 0; i < _bulletLevel; i++){
			yield return new WaitForSeconds(0.15f);
			cur_bullet = SelectEnemyBullet(_meshIndex);
			cur_bullet._damage = _power;
			cur_bullet._attribute = _attribute;
			Transform curBulletTrans = cur_bullet._trans;
			curBulletTrans.position = _pos;
			curBulletTrans.rotation = Quaternion.Euler(0f, eulerY + Random.Range(-30, 30), 0f);
			curBulletTrans.gameObject.SetActive(true);
		}
	}
	IEnumerator RepeatBulletsBress(int _meshIndex, int _bulletLevel, Vector3 _pos, Vector3 _dir, int _power, short _attribute){
		float eulerY = Quaternion.LookRotation(_dir).eulerAngles.y;
		for(int i = 0; i < _bulletLevel; i++){
			yield return new WaitForSeconds(0.1f);
			cur_bullet = SelectEnemyBullet(_meshIndex);
			cur_bullet._damage = _power;
			cur_bullet._attribute = _attribute;
			Transform curBulletTrans = cur_bullet._trans;
			curBulletTrans.position = _pos;
			curBulletTrans.rotation = Quaternion.Euler(0f, eulerY + Random.Range(-8, 8), 0f);
			curBulletTrans.gameObject.SetActive(true);
		}
	}
	IEnumerator RepeatBulletsDir(int _meshIndex, int _bulletLevel, Vector3 _pos, Vector3 _dir, int _power, short _attribute){
		float eulerY = Quaternion.LookRotation(_dir).eulerAngles.y;
		// sideDir is -1 or 1 and picks the sweep direction. Example: level 3 with sideDir 1 gives
		// yaw offsets -24, -8 and 8; sideDir -1 mirrors them.
		float sideDir = (Random.Range(0, 2) - 0.5f) * 2f;
		for(int i = 0; i < _bulletLevel; i++){
			yield return new WaitForSeconds(0.15f);
			float dirY = eulerY + (_bulletLevel * -8 + i * 16) * sideDir;
			cur_bullet = SelectEnemyBullet(_meshIndex);
			cur_bullet._damage = _power;
			cur_bullet._attribute = _attribute;
			Transform curBulletTrans = cur_bullet._trans;
			curBulletTrans.position = _pos;
			curBulletTrans.rotation = Quaternion.Euler(0f, dirY, 0f);
			curBulletTrans.gameObject.SetActive(true);
		}
	}
	/// <summary>
	/// Each bullet starts along _dir and is then swung about its own right axis, around the point
	/// MAX.WORLDRADIUS below the origin. The swing grows 3 degrees per shot: 0, 3, ..., 21 for
	/// eight shots.
	/// </summary>
	IEnumerator RepeatBulletsSpike(int _meshIndex, int _bulletLevel, Vector3 _pos, Vector3 _dir, int _power, short _attribute){
		for(int i = 0; i < _bulletLevel; i++){
			yield return new WaitForSeconds(0.1f);
			cur_bullet = SelectEnemyBullet(_meshIndex);
			cur_bullet._damage = _power;
			cur_bullet._attribute = _attribute;
			Transform curBulletTrans = cur_bullet._trans;
			curBulletTrans.position = _pos;
			curBulletTrans.forward = _dir;
			curBulletTrans.RotateAround(-Vector3.up * MAX.WORLDRADIUS, curBulletTrans.right, i * 3);
			curBulletTrans.gameObject.SetActive(true);
		}
	}
	/// <summary>
	/// Spreads bullets along world X and turns each back toward the centre line by a tenth of its
	/// offset. For level 8 the offsets run from -10.5 to 10.5 in steps of 3, in the order set by
	/// sideDir.
	/// </summary>
	IEnumerator RepeatBulletsArray(int _meshIndex, int _bulletLevel, Vector3 _pos, Vector3 _dir, int _power, short _attribute, float _delay){
		float sideDir = (Random.Range(0, 2) - 0.5f) * 2f;
		for(int i = 0; i < _bulletLevel; i++){
			yield return new WaitForSeconds(_delay);
			float dirY = ((_bulletLevel - 1) * -1.5f + i * 3) * sideDir;
			cur_bullet = SelectEnemyBullet(_meshIndex);
			cur_bullet._damage = _power;
			cur_bullet._attribute = _attribute;
			Transform curBulletTrans = cur_bullet._trans;
			curBulletTrans.position = _pos + Vector3.right * dirY;
			curBulletTrans.forward = _dir - Vector3.right * dirY * 0.1f;
			curBulletTrans.gameObject.SetActive(true);
		}
	}
	/// <summary>
	/// Every 0.2 s alternates spawns 8 units right and left of _pos, aiming each at the world
	/// origin shifted along X by a shrinking gap. Example: the first shot spawns at +8 on X, then
	/// side flips to -1 and gap becomes 7, so it aims at -7 on X.
	/// </summary>
	IEnumerator RepeatBulletsSide(int _meshIndex, int _bulletLevel, Vector3 _pos, Vector3 _dir, int _power, short _attribute){
		int side = 1;
		int gap = 8;
		for(int i = 0; i < _bulletLevel; i++){
			yield return new WaitForSeconds(0.2f);
			cur_bullet = SelectEnemyBullet(_meshIndex);
			cur_bullet._damage = _power;
			cur_bullet._attribute = _attribute;
			Transform curBulletTrans = cur_bullet._trans;
			curBulletTrans.position = _pos + Vector3.right * side * 8f;
			side *= -1;
			gap--;
			_dir = Vector3.zero - curBulletTrans.position + Vector3.right * gap * side;
			curBulletTrans.forward = _dir;
			curBulletTrans.gameObject.SetActive(true);
		}
	}
	/// <summary>
	/// Fires the bullets one frame apart from the same point along the same direction.
	/// </summary>
	IEnumerator RepeatBulletsOneLine(int _meshIndex, int _bulletLevel, Vector3 _pos, Vector3 _dir, int _power, short _attribute){
		for(int i = 0; i < _bulletLevel; i++){
			yield return null;
			cur_bullet = SelectEnemyBullet(_meshIndex);
			cur_bullet._damage = _power;
			cur_bullet._attribute = _attribute;
			Transform curBulletTrans = cur_bullet._trans;
			curBulletTrans.position = _pos;
			curBulletTrans.forward = _dir;
			curBulletTrans.gameObject.SetActive(true);
		}
	}
	/// <summary>
	/// Like RepeatBulletsSide, but spawns 4 units out, every 0.1 s. The aim offset starts at -38
	/// and drops by 2 per shot, its sign flipping with side.
	/// </summary>
	IEnumerator RepeatBulletsSideEdge(int _meshIndex, int _bulletLevel, Vector3 _pos, Vector3 _dir, int _power, short _attribute){
		int side = 1;
		int gap = -36;
		for(int i = 0; i < _bulletLevel; i++){
			yield return new WaitForSeconds(0.1f);
			cur_bullet = SelectEnemyBullet(_meshIndex);
			cur_bullet._damage = _power;
			cur_bullet._attribute = _attribute;
			Transform curBulletTrans = cur_bullet._trans;
			curBulletTrans.position = _pos + Vector3.right * side * 4f;
			side *= -1;
			gap -= 2;
			_dir = Vector3.zero - curBulletTrans.position + Vector3.right * gap * side;
			curBulletTrans.forward = _dir;
			curBulletTrans.gameObject.SetActive(true);
		}
	}
	//---------------------finish-----------------------
	public void RegenFinishBullet(int _power, short _attribute){
		cur_bullet = SelectFinishBullet();
		cur_bullet._damage = _power;
		cur_bullet._attribute = _attribute;
		Transform curBulletTrans = cur_bullet._trans;
		curBulletTrans.position = new Vector3(Random.Range(-9f, 9f), -9f, 40f);
		curBulletTrans.forward = -Vector3.forward;
		curBulletTrans.gameObject.SetActive(true);
	}
	
	/// <summary>
	/// Finish bullets use pool tag 999 and are reused once inactive.
	/// </summary>
	bulletStat SelectFinishBullet(){
		int c_bulletCNT =  c_bullet.Count;
		for(int i = 0; i < c_bulletCNT; i++){
			if(c_bullet[i]._meshIndex == 999 && !c_bullet[i]._trans.gameObject.activeInHierarchy){
				return c_bullet[i];
			}
		}
		bulletStat bulletData = new bulletStat();
		bulletData._meshIndex = 999;
		bulletData._trans = (Transform)Instantiate(finishBullet, Vector3.up * 400f, Quaternion.identity);
		bulletData._trans.gameObject.SetActive(false);
		bulletData._trans.GetComponent<Bullet_Stat>().SetIndex(c_bulletCNT, this);
		c_bullet.Add(bulletData);
		return bulletData;
	}
	//---------------------------------------------------------------	
	Transform d_raidBullet;
	/// <summary>
	/// Rotation of the dummy when it was stored. Each raid pattern restores it before turning, so
	/// turns from earlier patterns never build up.
	/// </summary>
	Quaternion d_raidBullet_rotOg;
	Transform pt_ground;
	/// <summary>
	/// Stores the dummy used by kinds 92, 101, 102, 103, 105, 106 and 1001 to 1006.
	/// </summary>
	public void SetDummyRaidBullet(Transform _trans){
		d_raidBullet = _trans;
		d_raidBullet_rotOg = d_raidBullet.rotation;
	}
	/// <summary>
	/// Loads the ground effect once and parents it under the Respawn transform. Each call moves it
	/// to _pos and restarts the ParticleSystem of every child, so each child needs one.
	/// </summary>
	void ShowGroundEffect(Vector3 _pos){
		if (pt_ground == null){
			pt_ground = GameManager.Instance.ResourcesLoadGameObject("BulletEnemy/pt_ground");
			pt_ground.parent = spawn;	
		}
		pt_ground.rotation = Quaternion.identity;
		pt_ground.position = _pos;
		for(int p = 0; p < pt_ground.childCount; p++){
			pt_ground.GetChild(p).GetComponent<ParticleSystem>().Play();
		}
	}
	// 레이드 하위 스킬 소환
	IEnumerator RepeatBulletsRaidMelee(int _meshIndex, int _bulletLevel, Vector3 _pos, Vector3 _dir, int _power, short _attribute, 
	                                   int _subIndex, int _subKind, int _subLevel, int _angle = 20){
		// Spawns one bullet midway between _pos and the dummy's first child, at that child's
		// height. Its up vector points along its position plus MAX.WORLDRADIUS on Y. One frame
		// later the follow-up pattern fires through ShootEnemyBullets from one unit above that
		// point.
		d_raidBullet.rotation = d_raidBullet_rotOg;
		ShowGroundEffect(d_raidBullet.GetChild(0).position);
		cur_bullet = SelectEnemyBullet(_meshIndex);
		cur_bullet._damage = _power;
		cur_bullet._attribute = _attribute;
		Transform curBulletTrans = cur_bullet._trans;
		Vector3 pos = (_pos + d_raidBullet.GetChild(0).position)/2f;
		pos.y = d_raidBullet.GetChild(0).position.y;
		curBulletTrans.position = pos;
		curBulletTrans.up = curBulletTrans.position + Vector3.up * MAX.WORLDRADIUS;
		curBulletTrans.gameObject.SetActive(true);
		yield return null;
		ShootEnemyBullets(d_raidBullet, pos + Vector3.up, _dir, 
		                  _power, _attribute, _subIndex, _subKind, _subLevel, _angle);
	}
	// 레이드 스파이크
	IEnumerator RepeatBulletsRaidSpike(int _meshIndex, int _bulletLevel, Vector3 _pos, int _power, short _attribute, float _delay){
		int plusAngle = 0;
		int i = 0;
		while(i < 5){
			yield return new WaitForSeconds(0.2f);
			d_raidBullet.rotation = d_raidBullet_rotOg;
			if (plusAngle != 0){
				d_raidBullet.Rotate(Vector3.up * plusAngle);
			}else{
				ShowGroundEffect(d_raidBullet.GetChild(0).position);
			}
			cur_bullet = SelectEnemyBullet(_meshIndex);
			cur_bullet._damage = _power;
			cur_bullet._attribute = _attribute;
			Transform curBulletTrans = cur_bullet._trans;
			curBulletTrans.position = d_raidBullet.GetChild(0).position;
			curBulletTrans.up = Vector3.up;
			curBulletTrans.gameObject.SetActive(true);
			if (plusAngle > 0){
				plusAngle -= Random.Range(5, 25) * (i + 1);
			}else{
				plusAngle += Random.Range(5, 25) * (i + 1);
			}
			i++;
		}
	}
	//부채꼴 블리자드
	IEnumerator RepeatBulletsRaid(int _meshIndex, int _bulletLevel, Vector3 _pos, int _power, short _attribute, float _delay, int _angle = 20){
		// factor picks the sweep direction. The dummy first turns back by half the arc, then turns
		// one step before each shot. Each bullet is aimed from _pos at the first child and handed
		// the dummy through SetTargetPos. Example: kind 1002 (level 8, angle 40, factor 1) starts
		// at -160 and fires at -120, -80, ..., 160 degrees.
		int factor = Random.Range(0, 2) == 0 ? -1 : 1;
		d_raidBullet.rotation = d_raidBullet_rotOg;
		d_raidBullet.Rotate(Vector3.up * _bulletLevel * _angle * -0.5f * factor);
		for(int i = 0; i < _bulletLevel; i++){
			yield return new WaitForSeconds(_delay);
			d_raidBullet.Rotate(Vector3.up * _angle * factor);
			cur_bullet = SelectEnemyBullet(_meshIndex);
			cur_bullet._damage = _power;
			cur_bullet._attribute = _attribute;
			Transform curBulletTrans = cur_bullet._trans;
			curBulletTrans.position = _pos;
			curBulletTrans.forward = d_raidBullet.GetChild(0).position - _pos;
			curBulletTrans.gameObject.SetActive(true);
			curBulletTrans.SendMessage("SetTargetPos", d_raidBullet, SendMessageOptions.DontRequireReceiver);
		}
	}
	/// <summary>
	/// Turns the dummy 5 degrees per level (50 for kind 1006) and fires one bullet handed the
	/// dummy. It then turns the dummy at -260 degrees per second for two seconds, about 520 degrees
	/// in all.
	/// </summary>
	IEnumerator RepeatBulletsRaidBeam(int _meshIndex, int _bulletLevel, Vector3 _pos, int _power, short _attribute, float _delay){
		d_raidBullet.rotation = d_raidBullet_rotOg;
		d_raidBullet.Rotate(Vector3.up * _bulletLevel * 5f);
		cur_bullet = SelectEnemyBullet(_meshIndex);
		cur_bullet._damage = _power;
		cur_bullet._attribute = _attribute;
		Transform curBulletTrans = cur_bullet._trans;
		curBulletTrans.position = _pos;
		curBulletTrans.gameObject.SetActive(true);
		curBulletTrans.SendMessage("SetTargetPos", d_raidBullet, SendMessageOptions.DontRequireReceiver);
		float duration = 2;
		while(duration > 0){
			yield return null;
			duration -= Time.deltaTime;
			d_raidBullet.Rotate(Vector3.up * -260f * Time.deltaTime);
		}
	}
	/// <summary>
	/// Splits _rangeAngle into random steps from _minAngle to _maxAngle - 1 until they cover it, so
	/// the last step may overshoot. Example: kind 92 covers 90 degrees in steps of 15 to 29, giving
	/// 4 to 6 shots. Each bullet is placed at the first child after the next turn.
	/// </summary>
	IEnumerator RepeatBulletsRaidRandom(int _meshIndex, int _rangeAngle, int _minAngle, int _maxAngle, Vector3 _pos, int _power, short _attribute, float _delay){
		List<int> gap = new List<int>();
		int radius = _rangeAngle;
		while(radius > 0){
			int rndValue = Random.Range(_minAngle, _maxAngle);
			gap.Add(rndValue);
			radius -= rndValue;
		}
		int factor = Random.Range(0, 2) == 0 ? -1 : 1;
		d_raidBullet.rotation = d_raidBullet_rotOg;
		// Turning back by half the range makes the sweep straddle the stored rotation.
		d_raidBullet.Rotate(Vector3.up * _rangeAngle * -0.5f * factor);
		for(int i = 0; i < gap.Count; i++){
			yield return new WaitForSeconds(_delay);
			d_raidBullet.Rotate(Vector3.up * gap[i] * factor);
			cur_bullet = SelectEnemyBullet(_meshIndex);
			cur_bullet._damage = _power;
			cur_bullet._attribute = _attribute;
			Transform curBulletTrans = cur_bullet._trans;
			curBulletTrans.position = d_raidBullet.GetChild(0).position;
			curBulletTrans.up = curBulletTrans.position + Vector3.up * MAX.WORLDRADIUS;
			curBulletTrans.gameObject.SetActive(true);
		}
	}
}
