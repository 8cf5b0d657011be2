/*
 * Drives one enemy on a curved battlefield, a sphere of radius MAX.WORLDRADIUS whose centre sits
 * at -up * MAX.WORLDRADIUS, so movement is done by rotating around that centre. The spawner calls
 * SetStat to set stats and pick a behaviour by enemyKind; Update then runs a state machine keyed
 * on which animation clip is playing, and a delay_behavior countdown makes SetAction choose
 * between MoveOn and AttackOn. An attack fires Shoot once when the impact clip starts. BulletHit
 * applies resisted damage, starts one status coroutine at a time through the shared status and
 * hitImpact flags, and reaches DestroyObj, which reports to the spawner only once. Update reads
 * shadow every frame, so SetStat must run before the first Update.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;

public class Enemy_Control : MonoBehaviour
{
    /// <summary>
    /// These values use the anti-cheat library's obscured types, which keep them masked in memory
    /// and convert implicitly for arithmetic; hp and maxHp stay at this default unless SetStat
    /// receives positive values.
    /// </summary>
    private ObscuredInt hp = 999999;
    private ObscuredInt maxHp = 999999;
    private ObscuredInt power = 10;
    private ObscuredShort level = 1;
    /// <summary>
    /// Stays false until Update reveals the enemy (z below 40 or directShow); until then Update
    /// runs no behaviour branch and Shoot returns at once.
    /// </summary>
    private ObscuredBool battleReady = false;
    /// <summary>
    /// Makes Shoot fire only once per play of the impact clip; Update clears it while the wind-up
    /// clip plays and sets it again on the first impact frame.
    /// </summary>
    private ObscuredBool attackImpact = false;
    /// <summary>
    /// Cleared by the first DestroyObj call, so later calls return early and BulletHit returns 0.
    /// </summary>
    private ObscuredBool life = true;

    /// <summary>
    /// Resistance percentages for bullet attributes 1 to 4; SetStat replaces the whole array
    /// reference.
    /// </summary>
    private short[] attribute = new short[4];
    
    private Transform myTransform;
    private Transform target;
    private Transform shadow;
    private Animation myAnimation;
    private AnimationState tempAni;

    private Cha_Control script_cha;
    private Respawn script_spawn;
    private BulletManager script_bullet;
    private ChildColliders script_collider;
    private Material myMaterial;
    private Quaternion targetRot;
    private Vector3 shadowPos, originScale, lookDir;
    /// <summary>
    /// Suffix added to the attack clip names; "2" picks the second attack set, which only kinds
    /// 1000 and above choose.
    /// </summary>
    private string attackIndexNum = string.Empty;

    private int enemyKind;
    /// <summary>
    /// status is nonzero while a freeze or poison coroutine runs, which stops a second one from
    /// starting and changes how ColorChange flashes; extraAttackRate builds up toward the second
    /// attack set.
    /// </summary>
    private int status, extraAttackRate;
    /// <summary>
    /// running is 1 when this enemy may start a run, and 2 once RunningMove has started, which
    /// stops the idle countdown.
    /// </summary>
    private int objIndex, running;
    private int bulletIndex1, bulletIndex2, bulletKind1, bulletKind2, bulletLevel = 1;
    private int rotSpeed = 3;

    /// <summary>
    /// delay_behavior counts down in Update's idle branch and triggers SetAction when it drops
    /// below zero; jumpY is the outward speed while airborne; rotX is the backward slide's angular
    /// speed in degrees per second.
    /// </summary>
    private float delay_behavior, jumpY, rotX;
    /// <summary>
    /// moveZ adds up the degrees advanced in the current move and is capped near 4; sideX is the
    /// local x the enemy steers toward.
    /// </summary>
    private float moveZ, sideX, bounceX;

    private bool flying, jump, reflect, hitImpact, dontHitBack, bossAppear, directShow;

    // Use this for initialization
    void Awake ()
    {
        // Cache the transform and the legacy Animation component so per-frame code avoids repeated
        // lookups.
        myTransform = transform;
        myAnimation = animation;

        script_collider = GetComponent<ChildColliders>();
        // Expects a "bulletManager"-tagged object and a "Player"-tagged object to already exist in
        // the scene when Awake runs.
        script_bullet = GameObject.FindWithTag("bulletManager").GetComponent<BulletManager>();
        Transform tempTrans = GameObject.FindWithTag("Player").transform;
        script_cha = tempTrans.GetComponent<Cha_Control>();
        target = tempTrans;
    }

    void Start ()
    {
        // Clip playback speeds; AttackOnDelay and MoveOn set the speeds of queued clips again,
        // because PlayQueued plays a copy of the clip.
        myAnimation["idle_enemy"].speed = 0.1f;
        myAnimation["ready_enemy"].speed = 0.2f;
        myAnimation["attack_enemy"].speed = 0.4f;
        myAnimation["guard_enemy"].speed = 0.25f;
        myAnimation["down_enemy"].speed = 0.2f;
        myAnimation["move_enemy"].speed = 0.3f;
        myAnimation["dead_enemy"].speed = 0.4f;
        myAnimation["down_hit_enemy"].speed = 0.3f;
        myAnimation["faint"].speed = 0.2f;

        // Higher layers take priority in legacy animation blending, so down, faint, hit and death
        // clips override move or attack clips that are playing at the same time.
        myAnimation["down_enemy"].layer = 3;
        myAnimation["dead_enemy"].layer = 4;
        myAnimation["down_hit_enemy"].layer = 4;
        myAnimation["faint"].layer = 2;
        myAnimation["dead_enemy"].wrapMode = WrapMode.Once;
    }

    /// <summary>
    /// Called by the spawner with the enemy's stats. Bullet level example: _bulletLevel 2 at level
    /// 30 gives 2 + 1 (integer division 30/24) + 2 = 5; at level 100 it gives 2 + 4 + 2 = 8, which
    /// Mathf.Clamp lowers to 7.
    /// </summary>
    public void SetStat(Respawn _script, short _level, int _maxHp, int _hp, int _atk, int _def, int _enemyKind, short[] _attribute, int _index, Transform _shadow, int _bulletIndex1, int _bulletIndex2, int _bulletKind1, int _bulletKind2, int _bulletLevel, int _gameMode, int _monType)
    {
        script_spawn = _script;
        shadow = _shadow;
        level = _level;
        enemyKind = _enemyKind;
        // Zero or negative values keep the current values, which start at 999999.
        if (_maxHp > 0) maxHp = _maxHp;
        if (_hp > 0) hp = _hp;
        power = _atk;
        attribute = _attribute;
        objIndex = _index;

        bulletIndex1 = _bulletIndex1;
        bulletIndex2 = _bulletIndex2;
        bulletKind1 = _bulletKind1;
        bulletKind2 = _bulletKind2;
        bulletLevel = _bulletLevel + _level / 24 + 2;
        bulletLevel = Mathf.Clamp(bulletLevel, 1, 7);
        
        // These monster types take no knockback tilt; BulletHit gives them only a short slide.
        if (_monType == 13 || _monType == 3)
            dontHitBack = true;
        
        // If no child named "mon" exists, myMaterial stays unassigned.
        if (myTransform.Find("mon") != null)
            myMaterial = myTransform.Find("mon").renderer.material;
        
        // The default branch covers every kind not listed, such as 1 to 3: a random x within ±9, a
        // scale of 70–90%, and a shadow sized to that scale.
        switch (enemyKind)
        {
            default:
                myTransform.position = Vector3.right * Random.Range(-9f, 9f);
                myTransform.localScale *= Random.Range(0.7f, 0.9f);
                originScale = myTransform.localScale;
                shadow.localScale = new Vector3(6, 1, 6.1f) * originScale.x;
                // Makes the enemy eligible for the 1-in-16 run check in SetAction, which also
                // requires enemyKind 1.
                if (_monType == 3)
                    running = 1;
                break;
            // Flying enemies are moved only by FlyingMove; SetAction returns early for them.
            case 5:     // flying enemy
                flying = true;
                myTransform.rotation = Quaternion.Euler(0, 180, 0);
                // Game mode 7 widens the random spawn range to ±14 x and up to 24 height.
                if (_gameMode != 7)
                    StartCoroutine(FlyingMove(8, 12));
                else
                    StartCoroutine(FlyingMove(14, 24));
                shadow.localScale = new Vector3(6, 1, 6.1f) * originScale.x;
                break;
            // jump starts true with jumpY at 0, so Update's airborne code drops the enemy onto the
            // surface and plays the down clip before it acts.
            case 0:     // kind of robbery enemy
                myTransform.position = Vector3.right * Random.Range(-9, 9f);
                myTransform.localScale *= Random.Range(0.7f, 0.9f);
                originScale = myTransform.localScale;
                jump = true;
                myTransform.rotation = Quaternion.Euler(0, 180, 0);
                shadow.localScale = new Vector3(6, 1, 6.1f) * originScale.x;
                break;
            // Bosses start at zero scale with bossAppear set, so hits are ignored until Update
            // reveals them and BossShow clears the flag.
            case 10:    // normal boss
                bossAppear = true;
                originScale = myTransform.localScale;
                myTransform.localScale = Vector3.zero;
                myAnimation.Stop();
                myAnimation["move_enemy"].speed = 0.3f;
                shadow.localScale = new Vector3(14, 1, 14.1f);

                // For monster type 3 the boss's Bone03 bone is shrunk to 70%.
                if (_monType == 3)
                    myTransform.Find("Bone_pelvis/Bone_heart/Bone03").localScale *= 0.7f;

                break;
            case 1000:  // overlord boss
                originScale = myTransform.localScale;
                bossAppear = true;
                myTransform.localScale = Vector3.zero;
                myAnimation.Stop();
                myAnimation["move_enemy"].speed = 0.3f;
                myAnimation["attack_enemy2"].speed = 0.4f;
                shadow.localScale = new Vector3(20, 1, 20.1f);
                break;
            case 1100:  // overlord boss direct show
                // directShow lets Update reveal the boss at any z. The 1.5× scale is stored now
                // and applied at the reveal; the shadow stays at zero scale.
                originScale = myTransform.localScale * 1.5f;
                directShow = true;
                bossAppear = true;
                myTransform.localScale = Vector3.zero;
                myAnimation.Stop();
                myAnimation["move_enemy"].speed = 0.3f;
                myAnimation["attack_enemy2"].speed = 0.4f;
                shadow.localScale = Vector3.zero;
                break;
        }
    }

    /// <summary>
    /// Waits one frame, removes this enemy from the spawner's nearest-target search, and runs along
    /// the surface until z reaches 5. It may then attack (50% chance) and waits for the attack
    /// clips. Finally it runs straight back until z drops below -20, where Update removes it.
    /// </summary>
    IEnumerator RunningMove()
    {
        yield return null;
        myAnimation["run_enemy"].speed = 0.7f;
        myAnimation["run_enemy"].wrapMode = WrapMode.Loop;
        myAnimation.Play("run_enemy");

        // An axis perpendicular to the line to the player and to up; rotating about -rotAxis
        // around the world centre at 20 degrees per second moves the enemy along a great circle.
        Vector3 rotAxis = Vector3.Cross(target.position - myTransform.position, Vector3.up);

        // except this obj from find nearest target process
        script_spawn.ExceptFindNearObj(objIndex);
        lookDir = target.position - myTransform.position;

        while (myTransform.position.z > 5f)
        {
            // The vertical part of lookDir grows with z, so the enemy tilts with the curve while
            // it is far away.
            lookDir.y = myTransform.position.z * 0.2f;
            if (lookDir != Vector3.zero)
                myTransform.rotation = Quaternion.Lerp(myTransform.rotation, Quaternion.LookRotation(lookDir), Time.deltaTime * rotSpeed);
            myTransform.RotateAround(-Vector3.up * MAX.WORLDRADIUS, -rotAxis, Time.deltaTime * 20);
            yield return null;
        }

        if (Random.Range(0, 2) == 1)
        {
            myAnimation.Play("attack_enemy" + attackIndexNum);
            tempAni = myAnimation.PlayQueued("attack_enemy_i" + attackIndexNum);
            tempAni.speed = 0.4f;
            yield return null;
        }
        // Ends at once if the 50% attack was skipped; while the clips play, Update's impact branch
        // calls Shoot.
        while (myAnimation.IsPlaying("attack_enemy") || myAnimation.IsPlaying("attack_enemy_i"))
        {
            yield return null;
        }

        myAnimation.Play("run_enemy");
        // Second leg on a fixed axis, facing -forward, until z passes -20.
        while (myTransform.position.z > -20f)
        {
            myTransform.rotation = Quaternion.Lerp(myTransform.rotation, Quaternion.LookRotation(-Vector3.forward), Time.deltaTime * rotSpeed);
            myTransform.RotateAround(-Vector3.up * MAX.WORLDRADIUS, -Vector3.right, Time.deltaTime * 20);
            yield return null;
        }
    }

    /// <summary>
    /// Places the flyer at x = sideX, targetPosY beyond the world radius along +z from the centre.
    /// It orbits at 60 degrees per second until z is 40 or less, then slides straight at 3 units
    /// per second to z 35. It attacks once, lingers 3 s, shrinks to almost zero and is removed with
    /// -1, so no character gets credit for the kill.
    /// </summary>
    IEnumerator FlyingMove(float _rangeX, float _rangeY)
    {
        sideX = Random.Range(-_rangeX, _rangeX);
        float targetPosY = Random.Range(8f, _rangeY);

        Vector3 startPos = new Vector3(sideX, -MAX.WORLDRADIUS, MAX.WORLDRADIUS + targetPosY);
        myTransform.position = startPos;

        while (myTransform.position.z > 40)
        {
            myTransform.RotateAround(-Vector3.up * MAX.WORLDRADIUS, -Vector3.right, Time.deltaTime * 60);
            yield return null;
        }

        while (myTransform.position.z > 35)
        {
            myTransform.position -= Vector3.forward * Time.deltaTime * 3;
            yield return null;
        }

        myAnimation.CrossFade("ready_enemy");
        AttackOn();
        yield return new WaitForSeconds(3f);
        
        while (myTransform.localScale.x > 0.1f)
        {
            myTransform.localScale = Vector3.MoveTowards(myTransform.localScale, Vector3.zero, Time.deltaTime * 10);
            yield return null;
        }
        DestroyObj(-1);
    }

    // set object's action
    void SetAction()
    {
        // Flyers are controlled only by FlyingMove.
        if (flying)
            return;

        SetRndPosX();

        // Bosses always attack, ground enemies closer than z 10 always move, and farther ones may
        // run or pick at random.
        if (enemyKind >= 10)
        {
            AttackOn();
        }
        else if (myTransform.position.z < 10)
        {
            MoveOn();
        }
        else
        {
            if (running == 1 && enemyKind == 1)
            {
                // Range(0,16) returns 0–15, so the run starts with a 1-in-16 chance on each
                // decision. delay_behavior 10 and running 2 keep SetAction from firing again
                // during the run.
                int runningIndex = Random.Range(0, 16);
                if (runningIndex == 5)
                {
                    running = 2;
                    delay_behavior = 10;
                    StartCoroutine(RunningMove());
                    return;
                }
            }

            // Roll of 0–99 plus level, attack when above 90: at level 1 this gives rolls 90–99, a
            // 10% chance; at level 50 it is 59%; at level 91 or above the enemy always attacks.
            int actionIndex = Random.Range(0, 100) + level;
            if (actionIndex > 90)
                AttackOn();
            else
                MoveOn();
        }

        // The next decision comes 0.5–2 s later, but the countdown only runs in Update's idle
        // branch, that is, when no move, attack or down clip is playing.
        delay_behavior = Random.Range(0.5f, 2f);
    }

    //  random set side x position value
    void SetRndPosX()
    {
        // Chooses an offset of 3–6 on a random side and flips it if the target would pass |x| 9.
        // Example: x = 7 and offset +4 gives 11, which flips to -4, so sideX = 3.
        sideX = Random.Range(3f, 6f);
        if (Random.Range(0, 2) == 0) sideX *= -1f;
        if (Mathf.Abs(sideX + myTransform.position.x) > 9f) sideX *= -1f;
        sideX += myTransform.position.x;
    }

    // move toward side
    void MoveOn()
    {
        // Starts from the direction to the player. The sideways part is set to 10% of the distance
        // to sideX, clamped to ±0.4 (5 units away gives 0.5, then 0.4). z is forced negative so
        // the enemy always faces toward -z.
        lookDir = Vector3.Normalize(target.position - myTransform.position);
        lookDir.x = (sideX - myTransform.position.x) * 0.1f;
        lookDir.x = Mathf.Clamp(lookDir.x, -0.4f, 0.4f);
        lookDir.z = -Mathf.Abs(lookDir.z);
        // Resetting moveZ lets Update's move branch advance again, up to about 4 degrees.
        moveZ = 0;
        myAnimation.Play("move_enemy");
        tempAni = myAnimation.PlayQueued("ready_enemy");
        tempAni.speed = myAnimation["ready_enemy"].speed = 0.2f;
    }

    void AttackOn()
    {
        StartCoroutine(AttackOnDelay());
    }

    /// <summary>
    /// Starts the attack only once ready_enemy is playing, so it never cuts into a move or down
    /// clip; until then it waits frame by frame.
    /// </summary>
    IEnumerator AttackOnDelay()
    {
        while (!myAnimation.IsPlaying("ready_enemy"))
        {
            yield return null;
        }
        moveZ = 0;

        // Kinds 1000 and above play the attack clips directly; kinds 1100 and above also shake the
        // player.
        if (enemyKind >= 1000)
        {
            if (enemyKind >= 1100)
            {
                script_cha.VibrationContinue(2f, Vector3.up * -0.2f);
            }

            // using extra attack rate
            if (extraAttackRate > 100)  // can attack extra
            {
                attackIndexNum = "2";
                extraAttackRate = 0;
            }
            else    // can't attack extra
            {
                attackIndexNum = string.Empty;
                extraAttackRate += Random.Range(30, 90);
            }

            myAnimation.Play("attack_enemy" + attackIndexNum);
            tempAni = myAnimation.PlayQueued("attack_enemy_i" + attackIndexNum);
            tempAni.speed = 0.4f;
        }
        else
        {
            // runner don't use extra attack
            attackIndexNum = string.Empty;
            // Other kinds step forward with move_enemy, then wind up and strike through the queued
            // clips.
            myAnimation.Play("move_enemy");
            tempAni = myAnimation.PlayQueued("attack_enemy" + attackIndexNum);
            tempAni.speed = 0.4f;
            tempAni = myAnimation.PlayQueued("attack_enemy_i" + attackIndexNum);
            tempAni.speed = 0.4f;
        }
        // ready_enemy is queued last so the next AttackOnDelay can begin and the idle countdown
        // resumes.
        tempAni = myAnimation.PlayQueued("ready_enemy");
        tempAni.speed = myAnimation["ready_enemy"].speed = 0.2f;
    }

    // calculate bullet's target position
    Vector3 ProjectBulletPos(Transform _target)
    {
        // Drops x, takes the point relative to the world centre, scales it to radius 80.5 in the x
        // = 0 plane, then puts the original x back.
        Vector3 tempVec = _target.position;

        tempVec.x = 0;
        tempVec = Vector3.Normalize(tempVec + Vector3.up * MAX.WORLDRADIUS) * 80.5f + Vector3.up * -MAX.WORLDRADIUS;
        tempVec.x = _target.position.x;

        return tempVec;
    }

    // shoot bullets to player
    void Shoot()
    {
        // Called from Update on the first frame of the impact clip; enemies not yet revealed do
        // not shoot.
        if (!battleReady) return;

        Vector3 shootPos = myTransform.position;
        Vector3 shootAngle = myTransform.forward;
        
        // For kinds 1100 and above, bullets start at shoot-point transforms chosen by attack set
        // (index 1 for "2", else 0) and aim along -shootPos. A missing point keeps the enemy's own
        // position and forward.
        if (enemyKind >= 1100)
        {
            EnemyShootPos script = GetComponent<EnemyShootPos>();
            Transform posTrans = null;

            if (attackIndexNum == "2")
            {
                posTrans = script.attackPosTrans[1];
                if (posTrans != null)
                {
                    shootPos = posTrans.position;
                    shootAngle = -shootPos;
                }
                script_bullet.ShootEnemyBullets(posTrans, shootPos, shootAngle, power, 0, bulletIndex2, bulletKind2, (short)bulletLevel);
            }
            else
            {
                posTrans = script.attackPosTrans[0];
                if (posTrans != null)
                {
                    shootPos = posTrans.position;
                    shootAngle = -shootPos;
                }
                script_bullet.ShootEnemyBullets(posTrans, shootPos, shootAngle, power, 0, bulletIndex1, bulletKind1, (short)bulletLevel);
            }
            script_cha.VibrationPos(Vector3.up * -2f);
        }
        else if (enemyKind == 1000)
        {
            EnemyShootPos script = GetComponent<EnemyShootPos>();
            Transform posTrans = null;

            if (attackIndexNum == "2")
            {
                posTrans = script.attackPosTrans[1];
                if (posTrans != null) shootPos = ProjectBulletPos(posTrans);
                script_bullet.ShootEnemyBullets(posTrans, shootPos, shootAngle, power, 0, bulletIndex2, bulletKind2, (short)bulletLevel);
            }
            else
            {
                posTrans = script.attackPosTrans[0];
                if (posTrans != null) shootPos = ProjectBulletPos(posTrans);
                script_bullet.ShootEnemyBullets(posTrans, shootPos, shootAngle, power, 0, bulletIndex1, bulletKind1, (short)bulletLevel);
            }
            script_cha.Vibration();
        }
        else if (enemyKind == 10)
        {
            shootPos = ProjectBulletPos(myTransform);

            script_bullet.ShootEnemyBullets(null, shootPos, shootAngle, power, 0, bulletIndex1, 100, (short)bulletLevel);
        }
        else if (enemyKind == 5)
        {
            // Flyers shoot from where they are, without projecting onto the shell.
            shootPos = myTransform.position;    // for flying unit

            script_bullet.ShootEnemyBullets(null, shootPos, shootAngle, power, 0, bulletIndex1, bulletKind1, (short)bulletLevel);
        }
        else if (enemyKind == 2)
        {
            shootPos = ProjectBulletPos(myTransform);

            script_bullet.ShootEnemyBullets(null, shootPos, shootAngle, power, 0, bulletIndex1, bulletKind1, (short)bulletLevel);
        }
        else
        {
            shootPos = ProjectBulletPos(myTransform);

            script_bullet.ShootEnemyBullets(null, shootPos, shootAngle, power, 0, bulletIndex1, bulletKind1, (short)bulletLevel);
        }
    }

    // pause ani while monster dead animation playing
    public void AnimationPause()
    {
        // Stops every clip playing on this enemy.
        myAnimation.Stop();
    }

    /// <summary>
    /// Ignored for bosses and for enemies already past z -4. Sets an angular speed that Update
    /// reduces at 120 degrees per second while it rotates the enemy about +right, opposite to the
    /// move branch. Example: 40 stops after 1/3 s, about 6.7 degrees in total. Clearing reflect
    /// allows one sideways bounce reversal.
    /// </summary>
    public void BackSlide(float _angle)
    {
        if (enemyKind >= 10 || myTransform.position.z < -4f)
            return;

        reflect = false;
        rotX = _angle;
    }

    /// <summary>
    /// Returns the damage applied: 0 while a boss is still hidden or after death.
    /// </summary>
    public int BulletHit(bulletStat _bulletStat, Transform _colliderTrans)
    {
        if (bossAppear || !life) return 0;

        // Attributes 1 to 4 pick a resistance percentage; damage is multiplied by 1 minus that
        // percentage and truncated. Example: 200 damage with 25 resistance gives 150; with -50 it
        // gives 300.
        int tempElement = 0;
        if (_bulletStat._attribute > 0 && _bulletStat._attribute < 5)
            tempElement = attribute[_bulletStat._attribute - 1];

        int currentDamage = _bulletStat._damage;
        if (tempElement != 0)
            currentDamage = (int)(currentDamage * (1f - tempElement * 0.01f));

        if (enemyKind >= 10)
        {
            hp -= currentDamage;
            // The ratio can be negative once hp passes zero.
            float hpRatio = (float)(int)hp / (int)maxHp;
            script_spawn.DamageBoss(hpRatio, currentDamage, hp);
            
            // Bosses with ChildColliders flash only the part that was hit and take no status
            // effect or tilt. Others get the status effect and, unless dontHitBack is set, a
            // backward tilt for status-0 bullets: 20 degrees with camera shake, otherwise 3.
            if (script_collider != null)
            {
                StartCoroutine(ColorChange(script_collider.GetColliderIndex(_colliderTrans), script_spawn.hitToonTex, 0.06f));
            }
            else
            {
                ChangeStatus(_bulletStat, myMaterial, 0.5f);
                if (!dontHitBack)
                {
                    if (_bulletStat._status == 0)
                    {
                        if (_bulletStat._camShake)
                            myTransform.Rotate(Vector3.right * -20);
                        else
                            myTransform.Rotate(Vector3.right * -3);
                    }
                }
            }
        }
        else
        {
            hp -= currentDamage;
            float hpRatio = (float)(int)hp / (int)maxHp;

            if (dontHitBack)
            {
                BackSlide(10f);
            }
            else if (_bulletStat._jump)
            {
                // A launching bullet throws the enemy only if it is on the ground and alive: 6–10
                // outward speed, a random tumble target, the faint clip, a 2-unit lift and a
                // 40-degree slide.
                if (!jump && hp > 0)
                {
                    jump = true;
                    jumpY = Random.Range(6f, 10f);
                    myAnimation.Stop();
                    myAnimation.Play("faint");
                    targetRot = Random.rotation;
                    myTransform.position += Vector3.up * 2f;

                    BackSlide(40f);
                }
            }
            else
            {
                // The 30-degree tilt is skipped while frozen or poisoned.
                if (status == 0)
                    myTransform.Rotate(Vector3.right * -30);
                BackSlide(10f);
            }
            ChangeStatus(_bulletStat, myMaterial, 1.5f);
            script_spawn.DamageObj(objIndex, hpRatio);
        }

        // Repeated hits at hp 0 or below are harmless, because DestroyObj returns once life is
        // false.
        if (hp <= 0)
        {
            DestroyObj(_bulletStat._chaIndex);
        }
        return currentDamage;
    }

    private void ChangeStatus(bulletStat _bullet, Material _material, float _duration)
    {
        // Status 3 freezes for _duration (0.5 s for bosses, 1.5 s for others), status 5 poisons,
        // and any other value gives a 0.06 s hit flash.
        switch (_bullet._status)
        {
            case 3:     // freezing
                StartCoroutine(ColorChangeFreeze(_material, script_spawn.freezeToonTex, _duration));
                break;
            case 5:     // poisoning
                StartCoroutine(ColorChangePoison(_material, script_spawn.poisonToonTex, _bullet));
                break;
            default:    // no status
                StartCoroutine(ColorChange(_material, script_spawn.hitToonTex, 0.06f));
                break;
        }
    }

    /// <summary>
    /// Does nothing if a status is already active. Otherwise it deals _initPower every 0.5 s, five
    /// times, and reports each tick to the spawner. Example: 20 power gives 100 damage over 2.5 s.
    /// Then it clears status and restores the original texture.
    /// </summary>
    IEnumerator ColorChangePoison(Material _material, Texture _tex, bulletStat _bulletStat)
    {
        if (status > 0)
            yield break;

        status = 1;
        _material.SetTexture("_MatCap", _tex);
        for (int i = 0; i < 5; i++)
        {
            yield return new WaitForSeconds(0.5f);
            script_spawn.EfOnPoison(myTransform.position);
            int damage = _bulletStat._initPower;
            hp -= damage;
            if (hp <= 0)
            {
                DestroyObj(_bulletStat._chaIndex);
            }
            else
            {
                float hpRatio = (float)(int)hp / (int)maxHp;

                if (enemyKind >= 10)
                    script_spawn.DamageBoss(hpRatio, damage, (int)hp);
                else
                    script_spawn.DamageObj(objIndex, hpRatio);
            }
        }
        status = 0;
        myMaterial.SetTexture("_MatCap", script_spawn.originToonTex);
    }

    /// <summary>
    /// Disabling the Animation component also makes Update stop after its airborne code, so the
    /// frozen enemy does not slide, act or move its shadow until _delay has passed.
    /// </summary>
    IEnumerator ColorChangeFreeze(Material _material, Texture _tex, float _delay)
    {
        if (status > 0)
            yield break;

        status = 1;
        _material.SetTexture("_MatCap", _tex);
        myAnimation.enabled = false;
        yield return new WaitForSeconds(_delay);

        status = 0;
        myAnimation.enabled = true;
        myMaterial.SetTexture("_MatCap", script_spawn.originToonTex);
    }

    IEnumerator ColorChange(Material _material, Texture _tex, float _delay)
    {
        // hitImpact keeps flashes from overlapping; a hit during a flash gets no new flash.
        if (hitImpact)
            yield break;
        
        // While a status is active, the flash raises _LightPower instead of swapping the texture,
        // so the status texture stays; afterwards the texture is restored only if no status is
        // active.
        if (status > 0)
        {
            _material.SetFloat("_LightPower", 4f);
        }
        else
        {
            _material.SetTexture("_MatCap", _tex);
        }
        hitImpact = true;
        yield return new WaitForSeconds(_delay);

        hitImpact = false;
        _material.SetFloat("_LightPower", 1f);

        if (status == 0)
        {
            _material.SetTexture("_MatCap", script_spawn.originToonTex);
        }
    }

    public void DeadDirect()
    {
        // Only sets hp to zero; the destroy path runs when a later hit or poison tick checks hp <=
        // 0.
        hp = 0;
    }

    public void Crash(int _chaIndex)
    {
        // Overlord kinds (1000 and above) ignore collisions.
        if (enemyKind <= 10) DestroyObj(_chaIndex);
    }

    /// <summary>
    /// A character index of 0 or more means a kill: the enemy faces the player with its up pointing
    /// away from the world centre and slides back at 50 degrees per second. Bosses get a 2 s death
    /// motion, notify the character and lose their colliders. Others lose their collider and hand
    /// their texture to the spawner. A negative index removes the enemy at once with no kill
    /// effects.
    /// </summary>
    public void DestroyObj(int _chaIndex)
    {
        if (!life) return;
        life = false;

        int deleteTime = 0;
        Texture objTexture = null;

        if (_chaIndex >= 0)
        {
            rotX = 50;
            jump = false;
            myTransform.rotation = Quaternion.LookRotation(target.position - myTransform.position, myTransform.position + Vector3.up * MAX.WORLDRADIUS);

            if (enemyKind >= 10)
            {
                deleteTime = 2;
                myAnimation.enabled = true;
                StartCoroutine(DeadMotion());
                script_cha.BossDead(myTransform.GetChild(0));
                
                if (script_collider != null)
                {
                    script_collider.DisableCollider();
                }
                else
                {
                    myTransform.GetChild(0).collider.enabled = false;
                }
            }
            else
            {
                myTransform.GetChild(0).collider.enabled = false;
                objTexture = myMaterial.mainTexture;
            }
        }

        // Kind 3 is reported to the spawner as kind 2.
        if (enemyKind == 3) enemyKind = 2;
        script_spawn.DestroyObj(_chaIndex, myTransform, enemyKind, objIndex, shadowPos, objTexture);

        if (deleteTime > 0)
            Destroy(gameObject, deleteTime);
        else
            Destroy(gameObject);
    }

    /// <summary>
    /// Waits two frames after stopping the clips, then places the boss on the surface point below
    /// it (the same projection as Update's airborne code) and plays the death clip.
    /// </summary>
    IEnumerator DeadMotion()
    {
        myAnimation.Stop();
        yield return null;
        yield return null;

        shadowPos = myTransform.position + Vector3.up * MAX.WORLDRADIUS;
        shadowPos.x = 0;
        float height = Vector3.Magnitude(shadowPos);
        Vector3 normalUp = shadowPos / height;
        shadowPos = normalUp * MAX.WORLDRADIUS - Vector3.up * MAX.WORLDRADIUS;
        shadowPos.x = myTransform.position.x;
        myTransform.position = shadowPos;
        myAnimation.Play("dead_enemy");
    }

    IEnumerator BossShow()
    {
        // Keeps hits ignored for 0.5 s while the warning shows, then hands the boss to the
        // character's BossShow.
        bossAppear = true;
        script_cha.Warning(maxHp, hp);
        yield return new WaitForSeconds(0.5f);
        bossAppear = false;

        script_cha.BossShow(myTransform);
    }
    
    // Update is called once per frame
    void Update ()
    {
        // Airborne motion. shadowPos is the surface point below in the x = 0 plane with x
        // restored. The enemy moves outward at jumpY × 5 per second while jumpY falls by 30 per
        // second, so 8 stops rising after about 0.27 s. It lands once its distance from the centre
        // in that plane drops below 79.5.
        if (jump)
        {
            myTransform.rotation = Quaternion.Lerp(myTransform.rotation, targetRot, Time.deltaTime * 2);
            shadowPos = myTransform.position + Vector3.up * MAX.WORLDRADIUS;
            shadowPos.x = 0;
            float height = Vector3.Magnitude(shadowPos);
            Vector3 normalUp = shadowPos / height;
            shadowPos = normalUp * MAX.WORLDRADIUS - Vector3.up * MAX.WORLDRADIUS;
            shadowPos.x = myTransform.position.x;
            myTransform.Translate(normalUp * jumpY * Time.deltaTime * 5f, Space.World);
            jumpY -= Time.deltaTime * 30;
            if (height < 79.5f)
            {
                jump = false;
                myTransform.position = shadowPos;
                myAnimation.Stop();
                myAnimation.Play("down_enemy");
                myAnimation.Play("ready_enemy");
            }
        }
        else
        {
            // On the ground the shadow sits straight under the enemy.
            shadowPos = myTransform.position;
        }

        // A frozen enemy, with its animation disabled, skips everything below, including the
        // shadow update.
        if (!myAnimation.isActiveAndEnabled)
            return;
        
        // Slide from BackSlide or DestroyObj. The first time local x passes ±7, bounceX flips
        // sign; bounceX then fades and adds 20 × bounceX units per second to x.
        if (rotX > 0)
        {
            rotX = Mathf.MoveTowards(rotX, 0, Time.deltaTime * 120);
            if (!reflect)
            {
                if (myTransform.localPosition.x > 7f || myTransform.localPosition.x < -7f)
                {
                    bounceX *= -1f;
                    reflect = true;
                }
            }
            myTransform.RotateAround(Vector3.up * -MAX.WORLDRADIUS, Vector3.right, Time.deltaTime * rotX);
            bounceX = Mathf.MoveTowards(bounceX, 0, Time.deltaTime);
            float tempX = myTransform.localPosition.x;
            tempX += bounceX * 20f * Time.deltaTime;
            Vector3 tempVec = myTransform.localPosition;
            tempVec.x = tempX;
            myTransform.localPosition = tempVec;
        }

        // Dead enemies keep sliding, which shows during a boss's 2 s removal delay, but stop
        // acting here.
        if (!life)
            return;

        // The first matching case wins: airborne or not ready does nothing; past z -20 is removed
        // without credit; down blocks shooting; wind-up aims and turns fast; impact shoots once
        // and stops turning; move advances; anything else is idle.
        if (jump || !battleReady)
        {
        }
        else if (myTransform.position.z < -20f)
        {
            DestroyObj(-1);
        }
        else if (myAnimation.IsPlaying("down_enemy"))
        {
            attackImpact = true;
        }
        else if (myAnimation.IsPlaying("attack_enemy" + attackIndexNum))
        {
            lookDir = (target.position - myTransform.position) + Vector3.up * myTransform.position.z * 0.2f;
            attackImpact = false;
            rotSpeed = 10;
        }
        else if (myAnimation.IsPlaying("attack_enemy_i" + attackIndexNum))
        {
            if (!attackImpact)
            {
                attackImpact = true;
                rotSpeed = 0;
                Shoot();
            }
        }
        else if (myAnimation.IsPlaying("move_enemy"))
        {
            // Kinds 0 to 2 advance 14 degrees per second around the centre until moveZ reaches 4
            // (about 0.29 s); other kinds only turn to the player while x eases toward sideX.
            if (enemyKind <= 2)
            {
                if (moveZ < 4f)
                {
                    float tempZ = 14f * Time.deltaTime;
                    moveZ += tempZ;
                    myTransform.RotateAround(Vector3.up * -MAX.WORLDRADIUS, -Vector3.right, tempZ);
                }
            }
            else
            {
                lookDir = target.position - myTransform.position;
            }
            float tempX = myTransform.localPosition.x;
            tempX = Mathf.Lerp(tempX, sideX, Time.deltaTime * 5f);
            Vector3 tempVec = myTransform.localPosition;
            tempVec.x = tempX;
            myTransform.localPosition = tempVec;
            rotSpeed = 3;
        }
        else
        {
            // When idle, the enemy aims at the player only while it is far (z above 12); the
            // decision countdown pauses during a run and never runs for flyers.
            if (myTransform.position.z > 12f)
            {
                lookDir = (target.position - myTransform.position) + Vector3.up * myTransform.position.z * 0.2f;
            }
            rotSpeed = 3;
            if (!flying)
            {
                if (running < 2)
                    delay_behavior -= Time.deltaTime;
            }
        }

        // The reveal happens once, when the enemy comes within z 40 or when directShow is set.
        if (!battleReady)
        {
            if (myTransform.position.z < 40f || directShow)
            {
                battleReady = true;
                shadow.gameObject.SetActive(true);

                // Overlord bosses appear at full scale and play show_enemy if they have it.
                // Without it they are pushed outward by 40% of their offset from the world centre
                // and drop with the airborne code. Either way the first decision comes 0.6 s later
                // and BossShow starts.
                if (enemyKind >= 1000)
                {
                    targetRot = myTransform.rotation;
                    myTransform.localScale = originScale;
                    if (myAnimation["show_enemy"] != null)
                    {
                        myAnimation["show_enemy"].speed = 0.5f;
                        myAnimation.Play("show_enemy");
                        tempAni = myAnimation.PlayQueued("ready_enemy");
                        tempAni.speed = myAnimation["ready_enemy"].speed = 0.2f;
                        myTransform.position = shadowPos;
                    }
                    else
                    {
                        myTransform.position += (myTransform.position + Vector3.up * MAX.WORLDRADIUS) * 0.4f;
                        jump = true;
                    }
                    delay_behavior = 0.6f;
                    StartCoroutine(BossShow());
                }
                else if (enemyKind == 10)
                {
                    // The normal boss always makes the outward jump entrance, playing move_enemy
                    // as it lands.
                    jump = true;
                    targetRot = myTransform.rotation;
                    myTransform.position += (myTransform.position + Vector3.up * MAX.WORLDRADIUS) * 0.4f;
                    myTransform.localScale = originScale;
                    myAnimation.Play("move_enemy");
                    delay_behavior = 0.6f;
                    StartCoroutine(BossShow());
                }
                else if (!flying)
                {
                    myAnimation.CrossFade("ready_enemy");
                }
            }
        }

        // A decision replaces turning for that frame; turning toward lookDir is skipped while
        // airborne.
        if (delay_behavior < 0)
            SetAction();
        else if (!jump && lookDir != Vector3.zero)
            myTransform.rotation = Quaternion.Lerp(myTransform.rotation, Quaternion.LookRotation(lookDir), Time.deltaTime * rotSpeed);
        
        // The shadow floats 0.05 above shadowPos plus 1% of |x| (0.15 at x = 10); its up points
        // away from the world centre, with x scaled by -0.4.
        shadow.position = shadowPos + Vector3.up * (Mathf.Abs(shadowPos.x * 0.01f) + 0.05f);
        Vector3 tempUp = shadow.position + Vector3.up * MAX.WORLDRADIUS;
        tempUp.x *= -0.4f;
        shadow.up = tempUp;
    }
}
