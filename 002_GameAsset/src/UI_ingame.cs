/*
 * Runs the in-battle HUD of a Unity/NGUI stage: per-character portraits with HP and ultimate
 * gauges, the boss HP bar, the time or distance gauge, damage numbers, combo, star grade, tutorial
 * overlays and pop-up panels. Battle code calls SetGameMode first, then SetCharacter for each
 * fighter and StageStart and SetStageTime. After that, Damage, Heal, ChargeUltimate and Dead
 * update the shared uiCha list that every gauge reads. Coroutines tick every second or half
 * second, and several of them stop once FinishStageUI sets finishStage. The integer gameMode
 * switches behaviour throughout, and stopTime holds the clocks until TimeStop(false) is called.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class UI_ingame : MonoBehaviour {
    /// <summary>
    /// ShowDefenseScore increments this before using it, so the first boss it scores uses 2 in
    /// (bossCount + 2) * 200.
    /// </summary>
    private int bossCount = 1;
    /// <summary>
    /// No quotient of an int hp by 100000 can reach this value (int.MaxValue / 100000 is 21474), so
    /// the first RefreshBossGauge call always repaints the bar colours and the "x N" label.
    /// </summary>
    private int bossHpMutipleFactor = 10000000;
    /// <summary>
    /// HP held by one full layer of the stacked boss bar that RefreshBossGauge draws in gameMode
    /// 20.
    /// </summary>
    private const int bossHpLimit = 100000;
    
    /// <summary>
    /// Next NGUI depth for ally portrait textures. Each ally takes two values going down, -1 and -2
    /// for the first and -3 and -4 for the second, so each later portrait gets lower depths than
    /// the ones before it.
    /// </summary>
    private int portraitDepth = -1;
    
    // hp gauage
    private int chaAllCount;
    /// <summary>
    /// Per-fighter state (hp, maxhp, defence, skill point, portrait, gauges) indexed by the
    /// character index that the battle code passes to every method. SetCharacter creates the
    /// entries and reuses them if it runs again. chaAllCount counts the portraits created and
    /// bounds the loops in ShortHPCharacter and BossExtraAttack.
    /// </summary>
    private List<statCharacter> uiCha = new List<statCharacter>();
    
    public Transform set_stones;
    public UILabel txt_coin;
    public UILabel txt_stage;

    public UIProgressBar gauge_hp_boss;
    public UILabel gauge_hp_boss_multi;
    public UISprite gauge_hp_boss_ef;
    public GameObject portrait_ally;
    public GameObject portrait_enemy;
    public Transform set_speech;
    public Transform set_stageClear;

    public UIProgressBar gauge_time;
    public UIProgressBar gauge_distance;

    private Cha_Control script_cha;
    private Respawn script_spawn;
    public GameObject screen_ef_damage;
    public Transform num_damage;
    public GameObject txt_msg;
    /// <summary>
    /// Filled in Start from the first two children of num_damage. Index 0 shows normal and received
    /// damage, and index 1 shows critical hits.
    /// </summary>
    private HUDText[] text_damage = new HUDText[2];
    public Transform set_boostItem;

    private GameObject uiRoot;
    private bool bossAppear;
    
    private TalvoLio.StagePlayData playData;
    private float stageTime;
    /// <summary>
    /// Full stage length that the timer gauges divide by. In gameMode 13, DefenseTimeCount instead
    /// adds one to it each second, so it works as an elapsed-seconds counter that ShowDefenseScore
    /// reads and clears.
    /// </summary>
    private float maxStageTime;

    private int tutorialIndex;
    public Transform mark_finger;
    public Transform set_autoskill;
    private int allyChaCount;
    private int enemyChaCount;

    /// <summary>
    /// Set by TotalBattle. While true, Dead greys out team icons instead of checking the world-2
    /// star condition.
    /// </summary>
    private bool totalBattle;
    public GameObject icon_man;
    public Transform mans;
    private int allyCount;
    private int enemyCount;

    public GameObject portraits_ally;
    public GameObject portraits_enemy;
    private float duration_chat;
    public GameObject chat_mini;
    private Transform tutorialEtcBase;
    public ParticleEmitter pt_break;
    private bool finishStage;

    private int damageCount;
    private int deadCount;
    public UISprite starGrade;
    private Transform set_chatting;
    private bool showDamage;

    UIProgressBar gauge_npc;
    int npcMaxHp;
    int npcHp;
    int gameMode;
    bool ultimateButtonEnable;

    public UISprite gauge_hp_boss_inner;

    #region Unity Function
    /// <summary>
    /// Finds the player controller, spawner and UI root by tag, so objects tagged Player, Respawn
    /// and pack_ui must already exist when this wakes. The damage-number setting is read from prefs
    /// and defaults to 1 (shown) when unset.
    /// </summary>
    void Awake() {
        tutorialIndex = GameManager.Instance.GetTutorialIndex();
        playData = DordeRex.Singleton<TalvoLio.StageManager>.Instance.GetPlayData();
                
        Transform t = GameObject.FindWithTag("Player").transform;
        script_cha = t.GetComponent<Cha_Control>();
        script_spawn = GameObject.FindWithTag("Respawn").GetComponent<Respawn>();
        
        uiRoot = GameObject.FindWithTag("pack_ui");

        showDamage = Crypto.GetPrefsInt("show_damage", 1) > 0;

        DordeRex.Singleton<TalvoLio.SceneManager>.Instance.OnEnterScene(TalvoLio.eSceneType.Game);

        // The cheat button is shown only when UserManager reports a development user and is hidden
        // for everyone else.
        if(DordeRex.Singleton<TalvoLio.UserManager>.Instance.IsDevelopType()) {
            uiRoot.transform.Find("bt_cheat").gameObject.SetActive(true);
        } else {
            uiRoot.transform.Find("bt_cheat").gameObject.SetActive(false);
        }
    }

    // Use this for initialization
    void Start() {
        // num_damage must have at least two children carrying HUDText; HitOn and Damage index them
        // as 0 and 1.
        for(int i = 0; i < 2; i++) text_damage[i] = num_damage.GetChild(i).GetComponent<HUDText>();        
    }

    void OnDestroy() {
        // Clears the UI_Control singleton's data when the HUD is destroyed. UIOn_Chatting and
        // UIOn_Option register their panels with that singleton.
        DordeRex.Singleton<UI_Control>.Instance.ClearData();
    }
    
    /// <summary>
    /// On regaining focus, tries to open the option panel, which applies its own guards. gameMode
    /// 20 is excluded and keeps running.
    /// </summary>
    void OnApplicationFocus(bool _on) {
        if(gameMode == 20) {
            return;
        }

        if (_on) {
            UIOn_Option();
        }
    }
    #endregion

    /// <summary>
    /// Builds the team-count bar: one icon per fighter under the first (ally) and second (enemy)
    /// child of mans, spaced 20 units apart, and an "allies : enemies" label in its third child.
    /// Names and PvP points are shown only when both counts are positive.
    /// </summary>
    public void TotalBattle(int _allyCount, int _enemyCount) {
        txt_coin.gameObject.SetActive(false);
        totalBattle = true;

        GameObject ally = mans.GetChild(0).gameObject;
        GameObject enemy = mans.GetChild(1).gameObject;
        allyCount = _allyCount;
        enemyCount = _enemyCount;
        Transform ally_name = ally.transform.GetChild(0);
        Transform enemy_name = enemy.transform.GetChild(0);
        // Each team's name label is moved up to mans before icons are added, so afterwards child i
        // of a team is icon i, which Dead relies on. Reparenting appends the labels at the end of
        // mans, so GetChild(2) still finds the score label.
        ally_name.parent = mans;
        enemy_name.parent = mans;
        if(allyCount > 0 && enemyCount > 0) {
            mans.GetChild(2).gameObject.SetActive(true);
            mans.GetChild(2).GetComponent<UILabel>().text = "[c][99aaff]" + allyCount + "[-][/c] : [c][ffaa99]" + enemyCount + "[-][/c]";
            ally_name.gameObject.SetActive(true);
            enemy_name.gameObject.SetActive(true);            
            ally_name.GetComponent<UILabel>().text = DordeRex.Singleton<TalvoLio.UserManager>.Instance.NickName;
            enemy_name.GetComponent<UILabel>().text = DordeRex.Singleton<TalvoLio.PvpManager>.Instance.enemyKnight.m_FriendData.strNickName;

            ally_name.Find("num_point").GetComponent<UILabel>().text = DordeRex.Singleton<TalvoLio.GuildManager>.Instance.GetData().GetPvpPoint().ToString();
            enemy_name.Find("num_point").GetComponent<UILabel>().text = DordeRex.Singleton<TalvoLio.PvpManager>.Instance.enemyKnight.m_FriendData.pvpPoint.ToString();
        } else {
            ally_name.gameObject.SetActive(false);
            enemy_name.gameObject.SetActive(false); 
        }        

        for(int i = 0; i < _allyCount; i++) {
            Transform man = NGUITools.AddChild(ally, icon_man).transform;
            man.GetComponent<UISprite>().color = new Color(0.5f, 0.7f, 1f);
            man.localPosition = Vector3.right * i * 20;
        }
        for(int i = 0; i < _enemyCount; i++) {
            Transform man = NGUITools.AddChild(enemy, icon_man).transform;
            man.GetComponent<UISprite>().color = new Color(1f, 0.7f, 0.5f);
            man.localPosition = Vector3.right * i * 20;
        }
    }

    /// <summary>
    /// Registers or re-registers the fighter at _chaIndex. Only allies get the attribute buff from
    /// GetBuffAmount_Rate on max HP. HP starts full and the skill point restarts at 0. The portrait
    /// is created once, hidden until ShowPortrait, and reused on later calls. Allies get a
    /// clickable portrait wired to UltimateSkillButton and a speech bubble that follows _knight.
    /// Enemies get a helmet or default hair sprite.
    /// </summary>
    public void SetCharacter(int _chaIndex, TalvoLio.KnightPlayer _knightPlayer, Transform _knight, bool _isEnemy) {
        // Only one entry is appended per call, so indices must arrive in order 0, 1, 2 without
        // gaps.
        if(uiCha.Count <= _chaIndex) {
            statCharacter newData = new statCharacter();
            uiCha.Add(newData);
        }

        uiCha[_chaIndex]._life = true;
        uiCha[_chaIndex]._isEnemy = _isEnemy;

        float rate = 1f;
        if(!uiCha[_chaIndex]._isEnemy) {
            rate = DordeRex.Singleton<TalvoLio.StageManager>.Instance.GetBuffAmount_Rate(_knightPlayer.assetData._attribute);
        }

        uiCha[_chaIndex]._maxhp = (int)_knightPlayer.maxHp * rate;
        uiCha[_chaIndex]._defence = (int)_knightPlayer.defence;
        uiCha[_chaIndex]._attackRate = _knightPlayer.assetData._attackRate;
        // Charge added every 0.5 s by ChargeUltimateLoop: 0.012, raised by the ultimate_rate
        // ability taken as a percent. With ability 50 it is 0.012 * 1.5 = 0.018, so an empty gauge
        // fills in 56 ticks, about 28 s. With 0 it needs 84 ticks, about 42 s.
        uiCha[_chaIndex]._ultimateRate = 0.012f * (_knightPlayer.GetAbilityValue(TalvoLio.eAbilityType.ultimate_rate) * 0.01f + 1f);
        uiCha[_chaIndex]._skillPoint = 0;

        if (_isEnemy) {
            Debug.Log("Enemy " + _knightPlayer.GetJobName() + " attack : " + _knightPlayer.attack + " defence : " + _knightPlayer.defence);
                
        }
        else {
            Debug.Log("Ally  " + _knightPlayer.GetJobName() + " attack : " + _knightPlayer.attack + " defence : " + _knightPlayer.defence);
        }

        uiCha[_chaIndex]._hp = uiCha[_chaIndex]._maxhp;
        
        if (uiCha[_chaIndex]._portrait == null) {
            if (_isEnemy) {
                uiCha[_chaIndex]._portrait = NGUITools.AddChild(portraits_enemy, portrait_enemy).transform;
                enemyChaCount++;
                // Portraits stack downward 110 units per fighter on each side: the first at -110,
                // the second at -220.
                uiCha[_chaIndex]._portrait.localPosition = new Vector3(0, -110 * enemyChaCount, 0);
            } else {
                uiCha[_chaIndex]._portrait = NGUITools.AddChild(portraits_ally, portrait_ally).transform;
                allyChaCount++;
                uiCha[_chaIndex]._portrait.localPosition = new Vector3(0, -110 * allyChaCount, 0);
                uiCha[_chaIndex]._portrait.GetChild(0).GetComponent<UITexture>().depth = portraitDepth;
                portraitDepth--;
                uiCha[_chaIndex]._portrait.GetChild(0).GetChild(0).GetComponent<UITexture>().depth = portraitDepth;
                portraitDepth--;

                // The stored index is how UltimateSkillButton learns which portrait was clicked.
                uiCha[_chaIndex]._portrait.GetComponent<ButtonHelper>().index = _chaIndex;
                EventDelegate.Add(uiCha[_chaIndex]._portrait.GetComponent<UIButton>().onClick, UltimateSkillButton);
            }
            
            uiCha[_chaIndex]._gauge_hp = uiCha[_chaIndex]._portrait.GetChild(2).GetComponent<UIProgressBar>();
            
            uiCha[_chaIndex]._portrait.gameObject.SetActive(false);            
            chaAllCount++;
        }

        if (_isEnemy) {
            if(_knightPlayer.myEquip.head.IsExist()) {
                uiCha[_chaIndex]._portrait.GetChild(0).GetComponent<UISprite>().spriteName = _knightPlayer.myEquip.head.assetEquip._resName;
            } else {
                uiCha[_chaIndex]._portrait.GetChild(0).GetComponent<UISprite>().spriteName = "hair_" + _knightPlayer.GetJobName() + "0";
            }
            
            // When _sex is 1 the face sprite is mirrored on x. Otherwise the scale is set back to
            // one, since a reused portrait may have been mirrored before.
            if(_knightPlayer.assetData._sex == 1) {
                uiCha[_chaIndex]._portrait.GetChild(0).localScale = new Vector3(-1, 1, 1);
            } else {
                uiCha[_chaIndex]._portrait.GetChild(0).localScale = Vector3.one;
            }
        } else {
            // showPortrait is false in gameModes 2 and 3. There the UITexture is swapped for a
            // 64x64 sprite from the enemy portrait atlas and the inner texture child is destroyed.
            // Damage only runs DamagePortrait_ally when showPortrait is true.
            if (showPortrait) {
                Transform[] tex = new Transform[2] { uiCha[_chaIndex]._portrait.GetChild(0), uiCha[_chaIndex]._portrait.GetChild(0).GetChild(0) };
                StartCoroutine(GameManager.Instance.LoadPortraitTex_multi(_knightPlayer.GetCaptureImgName(), tex));
            } else {
                Destroy(uiCha[_chaIndex]._portrait.GetChild(0).GetComponent<UITexture>());
                UISprite face = uiCha[_chaIndex]._portrait.GetChild(0).gameObject.AddComponent<UISprite>();
                face.atlas = portrait_enemy.transform.GetChild(0).GetComponent<UISprite>().atlas;
                face.SetDimensions(64, 64);
                if(_knightPlayer.myEquip.head.IsExist()) {
                    face.spriteName = _knightPlayer.myEquip.head.assetEquip._resName;
                } else {
                    face.spriteName = "hair_" + _knightPlayer.GetJobName() + "0";
                }
                Destroy(uiCha[_chaIndex]._portrait.GetChild(0).GetChild(0).gameObject);
            }

            // set_speech needs a child at each ally index. The bubble tracks the knight's
            // transform 6 units up and 2 forward.
            UIFollowTarget follower = set_speech.GetChild(_chaIndex).GetComponent<UIFollowTarget>();
            follower.target = _knight;
            follower.extraPos = new Vector3(0, 6, 2);
        }
        
        uiCha[_chaIndex]._gauge_hp.value = 1;
        
        // Reads gameMode, so SetGameMode must run before SetCharacter for the periodic damage to
        // start. A non-zero _grDamage means a loop is already running for this index, so only its
        // damage is reset and no second loop starts.
        if(gameMode == 13) {
            if(uiCha[_chaIndex]._grDamage == 0) {
                StartCoroutine(Damage_Loop(_chaIndex));
            } else {
                uiCha[_chaIndex]._grDamage = 30;
            }
        }
    }

    /// <summary>
    /// Once per second, while a boss is present and this fighter lives, raises the fighter's
    /// periodic damage by 2 and applies it through Damage with grade 2. That grade skips defence
    /// and is not added to damageCount. Starting from 30 the hits are 32, 34, 36 and so on, so ten
    /// seconds deal 32 + ... + 50 = 410 before itemBoostDefence. A lethal hit is handed to
    /// script_cha.DeadReady.
    /// </summary>
    IEnumerator Damage_Loop(int _chaIndex) {
        uiCha[_chaIndex]._grDamage = 30;

        while(!finishStage) {
            yield return new WaitForSeconds(1f);

            if (bossAppear && uiCha[_chaIndex]._life) {
                uiCha[_chaIndex]._grDamage += 2;

                if(Damage((int)uiCha[_chaIndex]._grDamage, _chaIndex, 2, Vector3.zero)) {
                    StartCoroutine(script_cha.DeadReady(_chaIndex));
                }
            }
        }
    }

    /// <summary>
    /// Counts whole seconds into maxStageTime until the stage finishes. BossAppear zeroes it when a
    /// boss arrives and ShowDefenseScore zeroes it after scoring.
    /// </summary>
    IEnumerator DefenseTimeCount() {
        while(!finishStage) {
            yield return new WaitForSeconds(1f);

            maxStageTime++;
        }
    }

    /// <summary>
    /// Click handler for ally portraits. ultimateButtonEnable is false by default and SetGameMode
    /// leaves it false for gameModes 7 and 10. Clicks are also ignored while any UI_Control panel
    /// is open or while the controller has control locked. It casts only on a full gauge.
    /// </summary>
    public void UltimateSkillButton() {
        if (!ultimateButtonEnable) {
            return;
        }

        if (DordeRex.Singleton<UI_Control>.Instance.GetOpenUICount() > 0) {
            return;
        }

        if (!script_cha.GetControlEnable()) {
            return;
        }
        
        // UIButton.current is the portrait button whose onClick is firing.
        int chaIndex = UIButton.current.GetComponent<ButtonHelper>().index;

        if (uiCha[chaIndex]._skillPoint >= 1) {
            script_cha.UltimateSkillCast(chaIndex);
        }
    }

    /// <summary>
    /// On first use, binds portrait child 1 as the ultimate gauge and places it at x -40 for
    /// enemies or x 40 for allies. It then switches to the charging look (child 0 off, child 1 on)
    /// and fills to the current skill point. ChargeUltimate reads this gauge when a fighter becomes
    /// full, so it must have run for that index first.
    /// </summary>
    public void ShowUltimateSkillIcon(int _chaIndex, bool _on) {
        if (uiCha[_chaIndex]._gauge_ultimate == null) {
            uiCha[_chaIndex]._gauge_ultimate = uiCha[_chaIndex]._portrait.GetChild(1).GetComponent<UISprite>();
            Transform marker = uiCha[_chaIndex]._gauge_ultimate.transform;
            marker.gameObject.SetActive(true);
            if (uiCha[_chaIndex]._isEnemy) {
                marker.localPosition = new Vector3(-40, -28, 0);
            } else {
                marker.localPosition = new Vector3(40, -28, 0);
            }
        }
        uiCha[_chaIndex]._gauge_ultimate.transform.GetChild(0).gameObject.SetActive(false);
        uiCha[_chaIndex]._gauge_ultimate.transform.GetChild(1).gameObject.SetActive(true);
        uiCha[_chaIndex]._gauge_ultimate.gameObject.SetActive(true);
        uiCha[_chaIndex]._gauge_ultimate.fillAmount = uiCha[_chaIndex]._skillPoint;
    }

    /// <summary>
    /// Shows _txt in the mini chat bubble and hides it once 5 s of scaled time have run down. A
    /// call while the bubble is visible replaces the text and resets the shared duration_chat to 5.
    /// </summary>
    public IEnumerator ShowChat(string _txt) {
        if (chat_mini.activeInHierarchy) {
            duration_chat = 5f;
        } else {
            duration_chat = 5f;
            chat_mini.SetActive(true);
        }

        chat_mini.transform.GetChild(0).GetComponent<UILabel>().text = _txt;

        while (duration_chat > 0) {
            duration_chat -= Time.deltaTime;
            yield return null;
        }

        // Unity's overloaded == reports a destroyed object as null, which guards against the
        // bubble being destroyed while this coroutine waited.
        if (chat_mini != null) {
            chat_mini.SetActive(false);
        }
    }

    /// <summary>
    /// All callers share one label, so a later call overwrites its text and position, while each
    /// coroutine still hides it after its own duration. An empty _icon hides the icon child.
    /// </summary>
    public IEnumerator ShowMsg(string _txt, string _icon, float _duration, int _posY) {
        txt_msg.SetActive(true);
        txt_msg.transform.localPosition = Vector3.up * _posY;
        txt_msg.GetComponent<UILabel>().text = _txt;

        GameObject icon = txt_msg.transform.GetChild(0).gameObject;

        if(_icon != string.Empty) {
            icon.SetActive(true);
            icon.GetComponent<UISprite>().spriteName = _icon;
        } else {
            icon.SetActive(false);
        }
        
        yield return new WaitForSeconds(_duration);
        txt_msg.SetActive(false);
    }

    /// <summary>
    /// Starts true, so the countdown coroutines do not advance and UIOn_Option refuses to open
    /// until TimeStop(false). CountDown sets it back to true.
    /// </summary>
    private bool stopTime = true;
    public void TimeStop(bool _on) {
        stopTime = _on;
    }

    /// <summary>
    /// gameMode 2 always plays tutorial entry 0. Other modes play the entry at tutorialIndex when
    /// it is 0 or more, then start ChargeUltimateLoop. Passive charging therefore never runs in
    /// gameMode 2, where BossExtraAttack fills the gauges instead.
    /// </summary>
    public void StageStart() {
        if(gameMode == 2) {
            GameAsset.AssetTutorial info = DordeRex.Singleton<GameAsset.AssetManager>.Instance.Tutorial[0];
            StartCoroutine(script_cha.TutorialStart(info._etc));
            tutoStageOn = false;
            GameManager.Instance.CompleteTutorialIndex();
        } else {
            if(tutorialIndex >= 0) {
                GameAsset.AssetTutorial info = DordeRex.Singleton<GameAsset.AssetManager>.Instance.Tutorial[tutorialIndex];
                StartCoroutine(script_cha.TutorialStart(info._etc));
                tutoStageOn = false;
                GameManager.Instance.CompleteTutorialIndex();
            }
            StartCoroutine(ChargeUltimateLoop());
        }

        bool repeat = DordeRex.Singleton<TalvoLio.StageManager>.Instance.GetRepeatMode();
        // The repeat-mode badge follows StageManager's repeat flag; CancelRepeatMode hides it
        // again.
        set_repeatMode.gameObject.SetActive(repeat);
    }

    /// <summary>
    /// Adds 50 s per map and resets the countdown to the full length. For example, 3 maps add 150 s
    /// on top of anything already in maxStageTime, such as boost item 3's extra seconds.
    /// _gaugeDistance 1 starts a timer, the real-clock one in gameMode 20. 2 starts the distance
    /// bar, and any other value starts neither.
    /// </summary>
    public void SetStageTime(int _mapCount, int _gaugeDistance) {
        maxStageTime += _mapCount * 50;
        stageTime = maxStageTime;

        if (_gaugeDistance == 1) {
            if (gameMode == 20) {
                StartCoroutine(StartPlayTimeReal());
            } else {
                StartCoroutine(StartPlayTime());
            }
        }else if(_gaugeDistance == 2) {
            StartCoroutine(StartDistanceRun());
        }
    }

    /// <summary>
    /// Indexes 1 to 6 give the six boss-bar colours, 0 gives transparent so no layer shows beneath,
    /// and any other value falls back to red.
    /// </summary>
    private Color HpGaugeColor(int _index) {
        Color color = Color.red;
        switch (_index) {
            case 0: color = Color.clear; break;
            case 1: color = new Color(0.91f, 0.07f, 0.07f); break;
            case 2: color = new Color(0.71f, 0.07f, 0.83f); break;
            case 3: color = new Color(0.24f, 0.37f, 0.82f); break;
            case 4: color = new Color(0.06f, 0.54f, 0.88f); break;
            case 5: color = new Color(0.32f, 0.55f, 0.04f); break;
            case 6: color = new Color(0.86f, 0.37f, 0.06f); break;
        }
        return color;
    }

    /// <summary>
    /// Shows or hides the boss bar, except in gameMode 2 where it stays as it is. When a boss
    /// appears, the bar starts full, or is drawn from _hp in gameMode 20. Extra attacks start in
    /// every mode but 20. When the boss leaves, the bar empties and the spawner stops extra
    /// attacks.
    /// </summary>
    public void BossAppear(bool _on, int _maxHp, int _hp) {
        bossAppear = _on;

        if(gameMode != 2) {
            gauge_hp_boss.gameObject.SetActive(_on);
        }

        // Any evade gauges still up are hidden whenever the boss state changes.
        set_gaugeEvade.gameObject.SetActive(false);
        
        if (bossAppear) {
            if(gameMode == 20) {
                RefreshBossGauge(_hp);
            } else {
                gauge_hp_boss.value = 1f;
            }
            if(gameMode != 20) StartCoroutine(BossExtraAttack());            
            // Restarting the elapsed counter makes the clear time in ShowDefenseScore cover only
            // this boss fight.
            if(gameMode == 13) maxStageTime = 0;            
        } else {
            gauge_hp_boss.value = 0;
            script_spawn.StopAllExtraAttack();

            if(gameMode == 13) StartCoroutine(ShowDefenseScore());
        }
    }

    /// <summary>
    /// Scores one boss in gameMode 13 from how far its bar is down, the clear time and the hits
    /// taken, then reveals the four figures 0.2 s apart. For the first boss (bossCount 2) with the
    /// bar at 0, cleared in 20 s with 2 hits: base 4 * 200 = 800, timeFactor 1 + 20 * 0.02 = 1.4,
    /// hitFactor 1 + 3 * 0.1 = 1.3, total about 1456.
    /// </summary>
    IEnumerator ShowDefenseScore() {
        Transform set_defensePoint = uiRoot.transform.Find("set_top/set_defensePoint");
        set_defensePoint.gameObject.SetActive(true);
        for(int i = 0; i < 4; i++) set_defensePoint.GetChild(i).gameObject.SetActive(false);
        
        bossCount++;
        // BossAppear(false) empties the bar before this runs, so a killed boss gets the full base.
        // When FinishStageUI calls this with the boss alive, only the lost share of its bar
        // counts.
        int basePoint = (int)((bossCount + 2) * 200 * (1 - gauge_hp_boss.value));
        int clearTme = (int)maxStageTime;
        int hitTime = damageCount;
        float timeFactor = 1f + (40 - clearTme) * 0.02f;
        // A 0 s clear gives the 1.8 cap, and 40 s or longer gives 1.0.
        timeFactor = Mathf.Clamp(timeFactor, 1f, 1.8f);        
        float hitFactor = 1f + (5 - damageCount) * 0.1f;
        // No hits gives the 1.5 cap, and 5 or more hits give 1.0.
        hitFactor = Mathf.Clamp(hitFactor, 1f, 1.5f);
        int totalPoint = (int)(basePoint * timeFactor * hitFactor);
        
        // Both counters restart so the next boss is scored on its own fight.
        damageCount = 0;
        maxStageTime = 0;

        set_defensePoint.GetChild(0).GetComponent<UILabel>().text = basePoint.ToString();
        set_defensePoint.GetChild(1).GetComponent<UILabel>().text = clearTme.ToString();
        set_defensePoint.GetChild(2).GetComponent<UILabel>().text = hitTime.ToString();
        set_defensePoint.GetChild(3).GetComponent<UILabel>().text = totalPoint.ToString();

        for (int i = 0; i < 4; i++) {
            yield return new WaitForSeconds(0.2f);
            Transform context = set_defensePoint.GetChild(i);
            context.gameObject.SetActive(true);
        }

        // The running total goes to the combo label, which SetGameMode renames "score" in gameMode
        // 13.
        playData.AddScore(totalPoint);
        txt_combo.gameObject.SetActive(true);
        txt_combo.Play();
        txt_combo.transform.GetChild(0).GetComponent<UILabel>().text = playData.GetScore().ToString();        

        yield return new WaitForSeconds(2f);
        set_defensePoint.gameObject.SetActive(false);
    }

    public void TutorialAddOn(string _name) {
        // Only the latest overlay is kept in tutorialEtcBase. TutorialAddOff destroys it and also
        // hides the finger mark.
        tutorialEtcBase = GameManager.Instance.ResourcesLoadGUI(uiRoot, "tutorialImg/" + _name);        
    }

    public void TutorialAddOff() {
        if(tutorialEtcBase != null) {
            Destroy(tutorialEtcBase.gameObject);
            ShowMarkTuto(null);
        }
    }

    /// <summary>
    /// Points the finger at the first fighter with a full gauge and shows a brief hint. Because
    /// ShowMarkTuto drops Time.timeScale to 0.001, the 0.2 s message lasts about 200 real seconds
    /// while that scale holds. With no full gauge, it hides the mark and asks the controller to
    /// finish the boss directly.
    /// </summary>
    public void ShowUltimateSkillMark() {
        for(int i = 0; i < uiCha.Count; i++) {
            if(uiCha[i]._skillPoint >= 1f) {
                ShowMarkTuto(uiCha[i]._gauge_ultimate.transform);
                StartCoroutine(ShowMsg(Localization.Get("tutorial_battle3"), string.Empty, 0.2f, -300));
                return;
            }
        }

        ShowMarkTuto(null);
        script_cha.BossKillDirect();
    }

    /// <summary>
    /// A non-null parent almost freezes the game (timeScale 0.001) and pins the finger at that
    /// parent's origin. Null only hides the finger.
    /// </summary>
    public void ShowMarkTuto(Transform _parent) {
        if(_parent != null) {
            Time.timeScale = 0.001f;
            mark_finger.parent = _parent;
            mark_finger.localPosition = Vector3.zero;
            mark_finger.gameObject.SetActive(true);
        } else {
            mark_finger.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Waits 2 to 4 s, then alternates two attacks while the boss remains: a summon of 3 or 4 extra
    /// enemies (the integer Random.Range excludes its maximum) and a meteor strike, 4.5 to 6 s
    /// apart.
    /// </summary>
    IEnumerator BossExtraAttack() {
        yield return new WaitForSeconds(UnityEngine.Random.Range(2f, 4f));

        // In gameMode 2 before the sub-tutorial, fills every living fighter's gauge at once. That
        // triggers ChargeUltimate's tutorial overlay and points the finger at the first portrait.
        if(gameMode == 2 && !tutoStageOn) {            
            for(int i = 0; i < chaAllCount; i++) {
                if(uiCha[i]._hp > 0) ChargeUltimate(i, 1f);
            }
            ShowMarkTuto(uiCha[0]._gauge_ultimate.transform);
        }
        
        int bossPattern = 0;
        while(bossAppear) {
            if(bossPattern == 0) {
                script_spawn.SummonExtraEnemyS(UnityEngine.Random.Range(3, 5));
            }
            else {
                script_spawn.StartMeteoDirect();
            }

            bossPattern = (bossPattern + 1) % 2;

            yield return new WaitForSeconds(UnityEngine.Random.Range(4.5f, 6f));
        }
    }

    /// <summary>
    /// Draws the stacked boss bar for gameMode 20, one layer per 100000 hp, cycling through six
    /// colours. For hp 1234567 the layer count is 12, 12 % 6 = 0, so the front uses colour 1, and
    /// the inner layer wraps from 0 to 6. The label reads "x 12" and the fill is 34567 / 100000 =
    /// 0.34567.
    /// </summary>
    private void RefreshBossGauge(int _hp) {
        // x6
        int curFactor = _hp / bossHpLimit;
        bool max = false; 
        if(curFactor != bossHpMutipleFactor) {
            bossHpMutipleFactor = curFactor;
            gauge_hp_boss_inner.gameObject.SetActive(true);

            int mod5 = bossHpMutipleFactor % 6;
            int num = mod5 + 1;
            int num_inner = num - 1;
            // On the last layer (count 0) the inner index stays 0, which is transparent, so
            // nothing shows behind the final bar.
            if(num_inner == 0 && bossHpMutipleFactor > 0) {
                num_inner = 6;
            }
            gauge_hp_boss.foregroundWidget.color = HpGaugeColor(num);
            gauge_hp_boss_inner.color = HpGaugeColor(num_inner);
            gauge_hp_boss_multi.text = "x " + curFactor;
            gauge_hp_boss_multi.color = gauge_hp_boss_inner.color;
            gauge_hp_boss_multi.animation.Play();

            max = true;
        }

        // A new blink starts only when none is in progress. max makes it flash the full width when
        // the layer has just changed.
        if(!gauge_hp_boss_ef.gameObject.activeInHierarchy) StartCoroutine(BlinkHpGauge(max));

        gauge_hp_boss.value = (_hp % bossHpLimit) / 100000f;
    }

    /// <summary>
    /// Flashes the effect sprite for 0.1 s, then trims it to the current fill width. It starts from
    /// the full bar width when _max is set, otherwise from the width left by the previous blink.
    /// </summary>
    IEnumerator BlinkHpGauge(bool _max) {
        if(_max) gauge_hp_boss_ef.width = gauge_hp_boss.foregroundWidget.width;
        gauge_hp_boss_ef.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.1f);
        gauge_hp_boss_ef.gameObject.SetActive(false);
        gauge_hp_boss_ef.width = (int)(gauge_hp_boss.foregroundWidget.width * gauge_hp_boss.value);
    }
    
    /// <summary>
    /// gameMode 20 adds the damage to the score, records the boss's remaining hp and the damage not
    /// yet sent (StartPlayTimeReal sends it), and redraws the stacked bar. Other modes set the bar
    /// straight to _damageRatio.
    /// </summary>
    public void BossDamage(float _damageRatio, int _damage, int _hp) {
        if(gameMode == 20) {
            playData.AddScore(_damage);
            playData.SetBossRemainHp(_hp);
            playData.AddTempDamage(_damage);
            RefreshBossGauge(_hp);
        } else {
            gauge_hp_boss.value = _damageRatio;
        }
    }
    public void MagicImpact() { }

    // hp gauage
    public int ShortHPCharacter(bool _isEnemy) {
        // Returns the index of the living fighter on the requested side with the lowest hp, or -1
        // when none is alive. Ties go to the lower index because the comparison is strict.
        float curHp = float.MaxValue;
        int leastHPChar = -1;
        for(int i = 0; i < chaAllCount; i++) {
            if(uiCha[i]._isEnemy == _isEnemy) {
                if(uiCha[i]._hp <= 0) continue;

                if(uiCha[i]._hp < curHp) {
                    curHp = uiCha[i]._hp;
                    leastHPChar = i;
                }
            }
        }

        return leastHPChar;
    }

    /// <summary>
    /// Adds flat hp clamped to [0, maxhp], so overheal is lost.
    /// </summary>
    public void Heal(int _chaIndex, float _amount) {
        uiCha[_chaIndex]._hp += _amount;
        uiCha[_chaIndex]._hp = Mathf.Clamp(uiCha[_chaIndex]._hp, 0, uiCha[_chaIndex]._maxhp);        
        SetHPGauge(_chaIndex);
    }

    /// <summary>
    /// _rate is a percent of max HP: 20 on a 500-HP fighter heals 100, clamped at maxhp.
    /// </summary>
    public void HealRate(int _chaIndex, float _rate) {
        uiCha[_chaIndex]._hp += _rate * uiCha[_chaIndex]._maxhp * 0.01f;
        uiCha[_chaIndex]._hp = Mathf.Clamp(uiCha[_chaIndex]._hp, 0, uiCha[_chaIndex]._maxhp);        
        SetHPGauge(_chaIndex);
    }

    /// <summary>
    /// Applies a hit and returns true when it brings hp to 0. Every hit is scaled by
    /// itemBoostDefence and deals at least 1. gameMode 2 leaves hp untouched. gameMode 13 returns
    /// right after updating hp, skipping damage numbers, combo reset, portrait flash and ultimate
    /// charge.
    /// </summary>
    public bool Damage(float _amount, int _chaIndex, int _defenceGrade, Vector3 _hitPos) {
        float resultDamage = _amount;
        int chargeFactor = 1;

        float defence = uiCha[_chaIndex]._defence;
        float exp = 0;
        float defenceCalc = 1;

        // Grade 0 plays the screen flash, applies the stronger defence curve and quadruples the
        // ultimate charge. Grade 1 applies a weaker curve, the PvP rate and 0.3. Grade 2 ignores
        // defence.
        switch (_defenceGrade) {
            case 0:
                StartCoroutine(GameManager.Instance.DamageScreenEffect(screen_ef_damage, 0.1f));
                // Defence 200 gives e^-1, about 0.37, so a 100 hit becomes 37. Defence 0 leaves it
                // whole.
                exp = -0.005f * defence;
                defenceCalc = Mathf.Pow(2.718f, exp);
                resultDamage *= defenceCalc;                
                chargeFactor = 4;
                break;
            case 1:
                exp = -0.003f * defence;
                defenceCalc = Mathf.Pow(2.718f, exp);
                resultDamage *= defenceCalc;
                resultDamage *= DordeRex.Singleton<TalvoLio.PvpManager>.Instance.GetPvpDamageRate();
                // With defence 100 and a PvP rate of 1: 100 * e^-0.3 (about 0.74) * 0.3 gives
                // about 22.
                resultDamage *= 0.3f;
                break;
            case 2:
                break;
        }

        resultDamage *= itemBoostDefence;
        // The floor of 1 keeps heavy defence or boosts from cancelling a hit entirely.
        resultDamage = Mathf.Max(resultDamage, 1f);

        switch (gameMode) {
            case 2:
                break;
            case 13:
                uiCha[_chaIndex]._damage = (int)resultDamage;
                uiCha[_chaIndex]._hp -= resultDamage;
                uiCha[_chaIndex]._hp = Mathf.Clamp(uiCha[_chaIndex]._hp, 0, uiCha[_chaIndex]._maxhp);
                SetHPGauge(_chaIndex);

                // Grade 2 hits from Damage_Loop do not lower the hit factor in ShowDefenseScore.
                if (_defenceGrade != 2) {
                    damageCount++;
                }

                if (uiCha[_chaIndex]._hp <= 0) {
                    uiCha[_chaIndex]._life = false;
                    uiCha[_chaIndex]._hp = 0;
                    return true;
                }
                return false;
            default:
                uiCha[_chaIndex]._damage = (int)resultDamage;
                uiCha[_chaIndex]._hp -= resultDamage;
                uiCha[_chaIndex]._hp = Mathf.Clamp(uiCha[_chaIndex]._hp, 0, uiCha[_chaIndex]._maxhp);
                SetHPGauge(_chaIndex);
                break;
        }
        
        // Ally hits break the kill combo, show a red number, count toward damageCount and flash
        // the portrait when textures are in use.
        if (!uiCha[_chaIndex]._isEnemy) {
            comboCount = 0;
            txt_combo.gameObject.SetActive(false);

            if(showDamage) {
                int intDamage = (int)resultDamage;
                string damage = intDamage.ToString();
                text_damage[0].Add(damage, Color.red, 0, _hitPos + Vector3.up * 3);
            }

            damageCount++;
            // Equality fires only on exactly the third ally hit, and only in world 1 while the
            // star grade is shown, removing star condition 3.
            if (damageCount == 3 && starGrade.gameObject.activeInHierarchy && DordeRex.Singleton<TalvoLio.StageManager>.Instance.GetWorld() == 1) {
                ReduceStarCount(3);
                string txt = string.Format(Localization.Get("conditionType3"), 3);
                StartCoroutine(ShowMsg(txt, "icon_x", 2f, -160));
            }

            if (showPortrait) {
                StartCoroutine(DamagePortrait_ally(_chaIndex));
            }
        } else {
            if(showDamage) {
                string damage = ((int)resultDamage).ToString();
                text_damage[0].Add(damage, Color.yellow, 0, _hitPos + Vector3.up * 3);
            }

            StartCoroutine(DamagePortrait_enemy(_chaIndex));
        }
        
        bool isDead = false;

        // Survivors gain 0.03 ultimate per hit, or 0.12 for grade 0. A lethal hit gives nothing.
        if (uiCha[_chaIndex]._hp <= 0) {
            uiCha[_chaIndex]._life = false;
            isDead = true;
            uiCha[_chaIndex]._hp = 0;            
        } else {
            ChargeUltimate(_chaIndex, 0.03f * chargeFactor);
        }

        return isDead;
    }

    /// <summary>
    /// Ally portraits are UITextures and enemy ones UISprites, matching what SetCharacter built.
    /// Each flashes red for 0.11 s.
    /// </summary>
    IEnumerator DamagePortrait_ally(int _chaIndex) {
        uiCha[_chaIndex]._portrait.GetChild(0).GetComponent<UITexture>().color = Color.red;
        yield return new WaitForSeconds(0.11f);
        uiCha[_chaIndex]._portrait.GetChild(0).GetComponent<UITexture>().color = Color.white;
    }
    IEnumerator DamagePortrait_enemy(int _chaIndex) {        
        uiCha[_chaIndex]._portrait.GetChild(0).GetComponent<UISprite>().color = Color.red;
        yield return new WaitForSeconds(0.11f);
        uiCha[_chaIndex]._portrait.GetChild(0).GetComponent<UISprite>().color = Color.white;
    }

    /// <summary>
    /// Fighters without a gauge are skipped. Otherwise the fill is hp / maxhp, so 150 of 600 shows
    /// 0.25.
    /// </summary>
    private void SetHPGauge(int _chaIndex) {
        if (uiCha[_chaIndex]._gauge_hp == null)
            return;

        float hp = uiCha[_chaIndex]._hp / uiCha[_chaIndex]._maxhp;

        uiCha[_chaIndex]._gauge_hp.value = hp;
    }

    public void BurnOut(int _chaIndex) {
        if (uiCha[_chaIndex]._gauge_hp != null) {
            uiCha[_chaIndex]._gauge_hp.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Hides the portrait, zeroes the gauge and plays the break particles at its position. In a
    /// total battle it greys out one team icon. Otherwise the first death in world 2, while the
    /// star grade is shown, removes star condition 3.
    /// </summary>
    public void Dead(int _chaIndex, bool _isEnemy) {
        ShowPortrait(false, _chaIndex);
        uiCha[_chaIndex]._skillPoint = 0;

        deadCount++;

        if (totalBattle) {
            if (!_isEnemy) {
                Transform stat = mans.GetChild(0);
                allyCount--;
                // Decrementing before indexing greys the highest remaining icon. With 3 allies the
                // first death greys icon 2.
                stat.GetChild(allyCount).GetComponent<UISprite>().color = new Color(0, 0, 0, 0.5f);
            } else {
                Transform stat = mans.GetChild(1);
                enemyCount--;
                stat.GetChild(enemyCount).GetComponent<UISprite>().color = new Color(0, 0, 0, 0.5f);
            }

            mans.GetChild(2).GetComponent<UILabel>().text = "[c][99aaff]" + allyCount + "[-][/c] : [c][ffaa99]" + enemyCount + "[-][/c]";
        } else if(deadCount == 1 && starGrade.gameObject.activeInHierarchy && DordeRex.Singleton<TalvoLio.StageManager>.Instance.GetWorld() == 2) {
            ReduceStarCount(3);
            string txt = Localization.Get("conditionType4");
            StartCoroutine(ShowMsg(txt, "icon_x", 2f, -160));
        }

        if (uiCha[_chaIndex]._gauge_hp != null) {
            uiCha[_chaIndex]._gauge_hp.value = 0;
            pt_break.transform.localPosition = uiCha[_chaIndex]._portrait.localPosition;
            pt_break.Emit();
        }

        // Also removes any tutorial overlay, through UseUltimateSkill.
        UseUltimateSkill(_chaIndex);
    }

    /// <summary>
    /// Setting finishStage stops the periodic-damage and elapsed-time loops, the time and distance
    /// gauges, and Escape handling in LateUpdate. gameMode 13 scores the boss in progress instead
    /// of hiding the top bar. A positive _status shows the clear title, picked by mode, and fades
    /// it out after 3 s.
    /// </summary>
    public IEnumerator FinishStageUI(int _status) {
        finishStage = true;
        if(gameMode == 13) {
            StartCoroutine(ShowDefenseScore());
        } else {
            uiRoot.transform.Find("set_top").gameObject.SetActive(false);
        }

        if (_status > 0) {
            // Polls each frame until Time.timeScale is back to 0.5 or more before showing the
            // title.
            while (Time.timeScale < 0.5f) {
                yield return null;
            }
            
            set_stageClear.gameObject.SetActive(true);
            set_stageClear.GetComponent<UIPanel>().alpha = 1;

            string name = "set_resultTitle_Eng";
            // Only the "Chinese1" language selects the Cn title prefab; every other language uses
            // Eng.
            if(Localization.language == "Chinese1") name = "set_resultTitle_Cn";

            Transform txt_result = GameManager.Instance.ResourcesLoadGUI(set_stageClear.gameObject, "ui/" + name);
            Transform txt = null;

            switch(gameMode) {
                case 4:
                case 5:
                case 6:
                case 8:
                    txt = txt_result.Find("Quest Clear");
                    break;
                case 10:
                case 19:
                    txt = txt_result.Find("Victory");
                    break;
                default:
                    txt = txt_result.Find("Stage Clear");
                    break;
            }

            StartCoroutine(GameManager.Instance.TxtAnimation(txt, set_stageClear.GetChild(0).particleEmitter, 5));

            StartCoroutine(UIFadeOut(3, set_stageClear.GetComponent<UIPanel>()));
        }
    }

    public void LastHitBonus() {
    }

    void UIEfOn() {
        set_stageClear.GetChild(1).particleEmitter.Emit();
        set_stageClear.GetChild(2).particleEmitter.Emit();
    }

    /// <summary>
    /// Waits _delay seconds of scaled time before asking GameManager to fade the panel.
    /// </summary>
    IEnumerator UIFadeOut(float _delay, UIPanel _panel) {
        yield return new WaitForSeconds(_delay);

        GameManager.Instance.PanelFadeOut(_panel);
    }

    private string mapName = string.Empty;
    /// <summary>
    /// Keeps the map key, which ShowStageTitle localizes and tweens in after 1 s.
    /// </summary>
    public void SetStageLV(int _chapter, int _stage, string _mapName) {
        mapName = _mapName;
        StartCoroutine(ShowStageTitle(1));
    }

    IEnumerator ShowStageTitle(float _delay) {
        yield return new WaitForSeconds(_delay);
        txt_stage.transform.parent.GetComponent<GUISetTweenPosition>().TweenStart(true, 2f);
        txt_stage.text = Localization.Get(mapName);
    }

    /// <summary>
    /// _index is 1-based and passed to ReduceStar 0-based. Nothing changes while the star grade is
    /// hidden. The sprite name is built from the remaining star count.
    /// </summary>
    public void ReduceStarCount(int _index) {
        if (!starGrade.gameObject.activeInHierarchy)
            return;
        
        playData.ReduceStar(_index - 1);        
        starGrade.spriteName = "3star_line_" + playData.GetStarCount();
    }

    /// <summary>
    /// Cleared by SetGameMode for modes 2 and 3, switching ally portraits to sprites.
    /// </summary>
    bool showPortrait = true;
    /// <summary>
    /// Restores full stars and clears the hit, death and hurry-up state. The first three fighters
    /// get 0.9 skill point: at the base rate of 0.012 per 0.5 s tick they need 9 more ticks, about
    /// 4.5 s, to be ready.
    /// </summary>
    public void ResetStarCount() {
        hurryUp = 0;

        playData.ResetStar();
        damageCount = 0;
        deadCount = 0;
        starGrade.spriteName = "3star_line_" + playData.GetStarCount();

        for (int i = 0; i < 3; i++) {
            uiCha[i]._skillPoint = 0.9f;
        }

        if(set_countDown != null) set_countDown.gameObject.SetActive(false);
    }

    public void SetAddCoin(int _amount, float _boostValue) {
        // _boostValue is a percent: 100 coins with a boost of 50 add 150.
        int totalCoin = playData.AddGoldCount((int)(_amount * (1 + (_boostValue * 0.01f))));
        txt_coin.text = totalCoin.ToString();
    }

    public void SetAddStone(int _amount, int _type) {
        // The counter under set_stones child _type is refreshed only when AddPieceItem reports
        // success.
        bool result = playData.AddPieceItem(_type, _amount);
        if (result) {
            set_stones.GetChild(_type).GetComponent<UILabel>().text = playData.GetPieceItem(_type).ToString();
        }
    }

    /// <summary>
    /// Needs guild level 5, the same level at which SetGameMode keeps the chat button for gameMode
    /// 0. The panel is loaded and registered on first use, and later calls toggle it open or
    /// closed.
    /// </summary>
    public void UIOn_Chatting() {
        if(DordeRex.Singleton<TalvoLio.GuildManager>.Instance.GetLevel() < 5) {
            string errorTxt = string.Format(Localization.Get("errorMsg_100"), 5.ToString());
            GameManager.Instance.SimpleError_Direct(errorTxt);
            return;
        }

        if (set_chatting == null) {
            set_chatting = GameManager.Instance.ResourcesLoadGUI(uiRoot, "UI/set_chatting");            
            DordeRex.Singleton<UI_Control>.Instance.RegistUI(eGUISetID.Chatting, eTwinUI_Type.Scale, eGUILayer.Main1, set_chatting, set_chatting.GetChild(0), "OnStartUI", "OnCloseUI");
        }

        if (DordeRex.Singleton<UI_Control>.Instance.IsOpenUI(eGUISetID.Chatting)) {
            DordeRex.Singleton<UI_Control>.Instance.CloseUI(eGUISetID.Chatting);
        } else {
            DordeRex.Singleton<UI_Control>.Instance.StartUI(eGUISetID.Chatting);
        }
    }

    public void ShowDamageTxt(bool _on) {
        showDamage = _on;
    }

    /// <summary>
    /// Numbers for hits dealt, shown only while showDamage is on. Criticals use the second emitter
    /// in white 4 units up, normal hits the first in yellow 3 units up.
    /// </summary>
    public void HitOn(int _chaIndex, int _damage, Vector3 _hitPos, bool _critical) {
        if (showDamage) {
            string damage = _damage.ToString();

            if (_critical) {
                text_damage[1].Add(damage, Color.white, 0, _hitPos + Vector3.up * 4);
            } else {
                text_damage[0].Add(damage, Color.yellow, 0, _hitPos + Vector3.up * 3);
            }
        }
        
    }
    
    /// <summary>
    /// VIP level 3 or higher shows the toggle and restores the saved choice. Below that, the pref
    /// is forced to 0 so auto-skill stays off.
    /// </summary>
    private void JudgeAutoSkill() {
        if(DordeRex.Singleton<TalvoLio.GuildManager>.Instance.GetVIPLevel() >= 3) {
            set_autoskill.gameObject.SetActive(true);
            autoSkillOn = PlayerPrefs.GetInt("autoSkill") > 0;
            SetAutoSkillColor();
        } else {
            set_autoskill.gameObject.SetActive(false);
            PlayerPrefs.SetInt("autoSkill", 0);
            autoSkillOn = false;
        }
    }

    /// <summary>
    /// Must be called before SetCharacter, BossAppear and Damage, which all branch on gameMode.
    /// Each case sets ultimateButtonEnable; modes 7 and 10 leave it false. Some modes also start
    /// coroutines or build NPC gauges.
    /// </summary>
    public void SetGameMode(int _gameMode) {
        gameMode = _gameMode;
        switch (_gameMode) {
            case 0:
                ultimateButtonEnable = true;
                starGrade.gameObject.SetActive(true);
                StartCoroutine(ShowBoostItem());
                JudgeAutoSkill();

                // Below guild level 5 the chat button is hidden, matching the gate in
                // UIOn_Chatting.
                if(DordeRex.Singleton<TalvoLio.GuildManager>.Instance.GetLevel() < 5) {
                    uiRoot.transform.Find("set_topRight/bt_chat").gameObject.SetActive(false);
                }
                break;
            case 14:
                ultimateButtonEnable = true;
                JudgeAutoSkill();
                break;
            case 6:
                ultimateButtonEnable = true;
                ShowNpc(5, "UI/gauge_escort", uiRoot.transform.Find("set_top").gameObject);
                JudgeAutoSkill();
                break;
            case 7:
                ultimateButtonEnable = false;
                ShowNpc(20, "UI/gauge_transport", uiRoot);
                break;
            case 10:
                StartCoroutine(PvpTimeFlow());
                break;
            case 13:
                set_stones.gameObject.SetActive(true);
                ultimateButtonEnable = true;
                StartCoroutine(DefenseTimeCount());
                txt_combo.transform.GetChild(1).GetComponent<UILabel>().text = "score";
                playData.SetScore(0);
                JudgeAutoSkill();
                break;
            case 3:
                ultimateButtonEnable = true;
                showPortrait = false;
                break;
            case 20:
                ultimateButtonEnable = true;
                JudgeAutoSkill();
                playData.SetBossRemainHp(DordeRex.Singleton<TalvoLio.ClanManager>.Instance.m_raidData.MonHP);
                playData.SetScore(0);
                playData.SetTempDamage(0);
                break;
            case 2:
                showPortrait = false;
                ultimateButtonEnable = true;
                uiRoot.transform.Find("set_topRight/bt_chat").gameObject.SetActive(false);
                chat_mini.collider.enabled = false;
                chat_mini.transform.GetChild(0).gameObject.SetActive(false);
                break;
            default:
                ultimateButtonEnable = true;
                JudgeAutoSkill();
                break;
        }
    }

    /// <summary>
    /// Calls ChangePvpDamageRate(0.1f) eight times, once every 10 s, over the first 80 s. Damage
    /// reads the result for grade 1 hits.
    /// </summary>
    IEnumerator PvpTimeFlow() {
        for(int i = 0; i < 8; i++) {
            yield return new WaitForSeconds(10f);
            DordeRex.Singleton<TalvoLio.PvpManager>.Instance.ChangePvpDamageRate(0.1f);
        }
    }

    /// <summary>
    /// For each of the four boost slots that StageManager marks and that the player owns, applies
    /// the effect and shows its icon one by one 0.5 s apart. It also adds an entry for that item
    /// code to a single reward packet, sent only if at least one boost applied.
    /// </summary>
    IEnumerator ShowBoostItem() {
        yield return new WaitForSeconds(0.5f);

        set_boostItem.gameObject.SetActive(true);
        Transform ef = set_boostItem.GetChild(4);
        int count = 0;

        // send reward packet
        PacketModel.CUserRewardPacket rewardPacket = new PacketModel.CUserRewardPacket();
        rewardPacket.reqType = 41;
        rewardPacket.isSave = true;
        rewardPacket.showUI = false;

        for(int i = 0; i < 4; i++) {            
            if(DordeRex.Singleton<TalvoLio.StageManager>.Instance.GetBoostItem(i)) {
                int itemCode = DordeRex.Singleton<GameAsset.AssetManager>.Instance.ItemList.FindTypeAndIndex(30, i + 1)._code;
                int itemCount = DordeRex.Singleton<TalvoLio.GuildItemManager>.Instance.GetItemCodeCount(itemCode);

                if(itemCount > 0) {
                    if (!BoostItemAbility(i)) continue;
                    set_boostItem.GetChild(i).gameObject.SetActive(true);
                    set_boostItem.GetChild(i).localPosition = Vector3.right * count * 100;
                    ef.localPosition = set_boostItem.GetChild(i).localPosition;
                    ef.gameObject.SetActive(true);
                    count++;
                    // Recentres the row: icons sit at 0, 100, 200, so with 3 shown the parent
                    // moves to x -100.
                    set_boostItem.localPosition = new Vector3((count - 1) * -50, 400, 0);
                    rewardPacket.AddReward(20, itemCode, -1, 0, string.Empty);
                    yield return new WaitForSeconds(0.5f);
                } else {
                    set_boostItem.GetChild(i).gameObject.SetActive(false);
                }
            } else {
                set_boostItem.GetChild(i).gameObject.SetActive(false);
            }
        }

        // send packet
        if(count > 0) {
            DordeRex.Singleton<TalvoLio.RewardManager>.Instance.Create(rewardPacket, null, null);
        }

        yield return new WaitForSeconds(1.5f);
        set_boostItem.gameObject.SetActive(false);
    }

    /// <summary>
    /// Factor on every damage taken. 1 leaves damage unchanged, and boost 1 lowers it.
    /// </summary>
    private float itemBoostDefence = 1f;

    // return : success
    private bool BoostItemAbility(int _index) {
        switch (_index) {
            // starting power
            case 0:
                script_cha.ItemBoostAttack();
                break;
            case 1:
                // With a boost factor of 1, incoming damage drops to 60%.
                itemBoostDefence = 0.6f * script_cha.GetItemBoostFactor();
                break;
            case 2:
                script_spawn.SetBoostGoldValue(1.5f);
                break;
            case 3:
                // Adds 20 s times the boost factor to both the length and the current countdown.
                maxStageTime += 20f * script_cha.GetItemBoostFactor();
                stageTime = maxStageTime;
                break;
        }

        return true;
    }

    /// <summary>
    /// NPC health counts hits, not damage: gameMode 6 builds a 5-hit gauge and gameMode 7 a 20-hit
    /// gauge.
    /// </summary>
    void ShowNpc(int _maxHp, string _resName, GameObject _parent) {
        npcMaxHp = _maxHp;
        npcHp = npcMaxHp;
        gauge_npc = GameManager.Instance.ResourcesLoadGUI(_parent, _resName).GetComponent<UIProgressBar>();
    }

    /// <summary>
    /// Each hit removes one point; with 5 max the first hit leaves 0.8. Returns true, after telling
    /// the controller, once the NPC reaches 0.
    /// </summary>
    public bool HitNpc() {
        npcHp--;
        gauge_npc.value = (float)npcHp / npcMaxHp;

        script_cha.VibrationPos(Vector3.up * 0.1f, false);

        if(npcHp <= 0) {
            script_cha.NpcDead();
            return true;
        }

        return false;
    }

    /// <summary>
    /// Set in gameMode 2 when a gauge first fills, or when the gold tutorial starts, so each
    /// sub-tutorial shows once. StageStart clears it.
    /// </summary>
    bool tutoStageOn;
    public Transform set_gaugeEvade;
    /// <summary>
    /// Adds each fighter's _ultimateRate every 0.5 s. It never ends by itself and stops only when
    /// Unity stops this component's coroutines.
    /// </summary>
    IEnumerator ChargeUltimateLoop() {
        while (true) {
            yield return new WaitForSeconds(0.5f);
            for (int i = 0; i < uiCha.Count; i++) {
                ChargeUltimate(i, uiCha[i]._ultimateRate);
            }
        }
    }

    public void ShowFinger() { }

    /// <summary>
    /// Charges only below 1. Crossing 1 switches the gauge to its full look (child 0 on, child 1
    /// off) and tells the controller the ultimate is ready. Below 1 it just updates the fill.
    /// </summary>
    public void ChargeUltimate(int _chaIndex, float _point) {
        if (uiCha[_chaIndex]._skillPoint < 1) {
            uiCha[_chaIndex]._skillPoint += _point;
            
            if (uiCha[_chaIndex]._skillPoint >= 1) {

                Transform marker = uiCha[_chaIndex]._gauge_ultimate.transform;
                if (marker != null) {
                    marker.GetChild(0).gameObject.SetActive(true);
                    marker.GetChild(1).gameObject.SetActive(false);
                }
                
                script_cha.UltimateSkillReady(true, _chaIndex);

                // The first full gauge in gameMode 2 loads the "tutosub14" overlay and draws its
                // line from 120 units below the first portrait's parent to the overlay's first
                // child.
                if(gameMode == 2 && !tutoStageOn) {
                    tutoStageOn = true;
                    TutorialAddOn("tutosub14");
                    tutorialEtcBase.Find("line").GetComponent<LineRenderer>().SetPosition(0, uiCha[0]._portrait.parent.localPosition + Vector3.up * -120);
                    tutorialEtcBase.Find("line").GetComponent<LineRenderer>().SetPosition(1, tutorialEtcBase.GetChild(0).localPosition);
                }

            } else if (uiCha[_chaIndex]._gauge_ultimate != null) {
                uiCha[_chaIndex]._gauge_ultimate.fillAmount = uiCha[_chaIndex]._skillPoint;
            }
            
        }
    }

    /// <summary>
    /// Empties the gauge and puts it back in its charging look. It also removes any tutorial
    /// overlay, but only for fighters whose gauge has been bound.
    /// </summary>
    public void UseUltimateSkill(int _chaIndex) {
        uiCha[_chaIndex]._skillPoint = 0;
        if (uiCha[_chaIndex]._gauge_ultimate != null) {
            uiCha[_chaIndex]._gauge_ultimate.fillAmount = 0;
            uiCha[_chaIndex]._gauge_ultimate.transform.GetChild(0).gameObject.SetActive(false);
            uiCha[_chaIndex]._gauge_ultimate.transform.GetChild(1).gameObject.SetActive(true);
            TutorialAddOff();
        }
    }

    public void ShowPortrait(bool _on, int _chaIndex) {
        if (uiCha[_chaIndex]._portrait != null) {
            uiCha[_chaIndex]._portrait.gameObject.SetActive(_on);
        }
    }

    /// <summary>
    /// Shows a bar above _target that fills from 0 to 1 over _delay seconds. With 2 s, after 0.5 s
    /// the rate is 0.75 and the bar shows 0.25. It closes early if the fighter dies.
    /// </summary>
    public IEnumerator EvadeGaugeOn(int _chaIndex, float _delay, Transform _target) {
        float curDelay = _delay;
        UIFollowTarget gauge_evade = set_gaugeEvade.GetChild(_chaIndex).GetComponent<UIFollowTarget>();
        gauge_evade.target = _target;
        gauge_evade.extraPos = Vector3.up * 7;
        gauge_evade.gameObject.SetActive(true);

        UIProgressBar gauge = gauge_evade.transform.GetChild(0).GetComponent<UIProgressBar>();
        while (curDelay > 0) {
            curDelay -= Time.deltaTime;
            float rate = curDelay / _delay;
            gauge.value = 1 - rate;

            if (!uiCha[_chaIndex]._life)
                break;
            
            yield return null;
        }

        gauge_evade.gameObject.SetActive(false);        
    }

    /// <summary>
    /// Enemies get no bubble. Scales the whole speech group by 1.4, not only this bubble, and
    /// widens this one to a 280-wide label on a 300-wide background.
    /// </summary>
    public void SpeechOnLoudly(int _chaIndex, string _txt) {
        if (uiCha[_chaIndex]._isEnemy)
            return;

        set_speech.localScale = Vector3.one * 1.4f;
        set_speech.GetChild(_chaIndex).GetComponent<UIFollowTarget>().extraPos = Vector3.up * 4;

        Transform label = set_speech.GetChild(_chaIndex).GetChild(0);
        label.GetComponent<UILabel>().width = 280;
        label.GetComponent<UILabel>().text = Localization.Get(_txt);
        label.GetChild(0).GetComponent<UISprite>().width = 300;
        set_speech.GetChild(_chaIndex).GetComponent<GUISetTweenScale>().TweenStart(true, 1.2f);
    }

    private void SpeechOff(int _chaIndex) {
        Transform context = set_speech.GetChild(_chaIndex);
        context.GetComponent<GUISetTweenScale>().TweenStart(false, 0);
    }

    /// <summary>
    /// Skipped for enemies and in gameMode 2. The text is looked up as "name_" plus the ability's
    /// enum name.
    /// </summary>
    public void SkillTxtOn(int _chaIndex, TalvoLio.eAbilityType _ability) {
        if (uiCha[_chaIndex]._isEnemy || gameMode == 2)
            return;

        Transform context = set_speech.GetChild(_chaIndex);
        context.GetChild(0).GetComponent<UILabel>().text = Localization.Get("name_" + _ability.ToString());
        context.GetComponent<GUISetTweenScale>().TweenStart(true, 0.8f);
    }

    public void SpeechOn(int _chaIndex, string _txt) {
        if (uiCha[_chaIndex]._isEnemy)
            return;

        Transform context = set_speech.GetChild(_chaIndex);
        context.GetChild(0).GetComponent<UILabel>().text = Localization.Get(_txt);
        context.GetComponent<GUISetTweenScale>().TweenStart(true, 0.8f);
    }

    public void KillTxtOn() {
        
    }

    int comboCount = 0;
    public Animation txt_combo;

    /// <summary>
    /// gameMode 13 uses the combo label for the score, so kills are not counted there. Each kill
    /// replays the combo animation from the start. Killing enemy kind 2 at tutorial index 3 starts
    /// the gold tutorial once.
    /// </summary>
    public void KillCount(int _enemyKind) {
        if (gameMode == 13) return;

        comboCount++;
        txt_combo.gameObject.SetActive(true);
        txt_combo.Stop();
        txt_combo.Play();
        txt_combo.transform.GetChild(0).GetComponent<UILabel>().text = comboCount.ToString();

        if(tutorialIndex == 3 && _enemyKind == 2 && !tutoStageOn) {
            tutoStageOn = true;
            StartCoroutine(GoldTuto());
        }
    }
    
    /// <summary>
    /// After 1.5 s, nearly freezes time for 2.2 real seconds. It points an overlay and line at the
    /// gold pickup named "itemGold" while player control is locked, then restores time, control and
    /// the overlay.
    /// </summary>
    IEnumerator GoldTuto() {
        yield return new WaitForSeconds(1.5f);

        float startTime = Time.realtimeSinceStartup;
        Time.timeScale = 0.001f;

        TutorialAddOn("tutosub12");
        Transform line = tutorialEtcBase.Find("line");
        line.parent = tutorialEtcBase.parent;
        GameObject gold = GameObject.Find("itemGold");

        if(gold != null) {
            // Viewport is 0 to 1 from the bottom-left. Subtracting 0.5 and scaling by screen size
            // gives UI coordinates from the centre: viewport (0.75, 0.6) on 1280x720 becomes (320,
            // 72).
            Vector3 lockPos = Camera.main.WorldToViewportPoint(gold.transform.position);
            lockPos.x -= 0.5f;
            lockPos.y -= 0.5f;
            lockPos.x = lockPos.x * GameManager.Instance.screenWidth;
            lockPos.y = lockPos.y * GameManager.Instance.screenHeight;
            tutorialEtcBase.localPosition = lockPos + Vector3.up * -200f;
            line.GetComponent<LineRenderer>().SetPosition(0, lockPos);
            line.GetComponent<LineRenderer>().SetPosition(1, tutorialEtcBase.localPosition);
        }

        script_cha.SetControlEnable(false);
        // Real time is used because at timeScale 0.001 a WaitForSeconds(2.2f) would last about
        // 2200 real seconds.
        while(Time.realtimeSinceStartup - startTime < 2.2f) {
            yield return null;
        }
        Time.timeScale = 1;
        script_cha.SetControlEnable(true);
        Destroy(line.gameObject);
        TutorialAddOff();
    }

    #region AutoSkill
    /// <summary>
    /// Flips auto-ultimate, saves it to prefs and refreshes the button tint and message.
    /// </summary>
    public void SetAutoSkill() {
        autoSkillOn = !autoSkillOn;
        PlayerPrefs.SetInt("autoSkill", autoSkillOn ? 1 : 0);
        SetAutoSkillColor();
    }
    bool autoSkillOn;
    private void SetAutoSkillColor() {
        if (autoSkillOn) {
            set_autoskill.GetChild(0).GetChild(0).GetComponent<UISprite>().color = Color.white;
            StartCoroutine(ShowMsg(Localization.Get("Auto Ultimate On"), string.Empty, 1.3f, -160));
        } else {
            set_autoskill.GetChild(0).GetChild(0).GetComponent<UISprite>().color = new Color(0.5f, 0.5f, 0.5f, 0.3f);
            StartCoroutine(ShowMsg(Localization.Get("Auto Ultimate Off"), string.Empty, 1.3f, -160));
        }
    }
    #endregion

    public void CancelRepeatMode() {
        
        // Hides the badge shown by StageStart and turns repeat mode off in StageManager.
        set_repeatMode.gameObject.SetActive(false);
        DordeRex.Singleton<TalvoLio.StageManager>.Instance.SetRepeatMode(false);
    }

    public bool GetAutoSkill() {
        return autoSkillOn;
    }

    public void GetItem() {        
    }

    #region UIOn / Off
    public Transform set_repeatMode;
    Transform set_option;
    private int hurryUp;
    private Transform set_countDown;
    /// <summary>
    /// Refused when the stage is over, while stopTime is set, in gameMode 2 or while chat is open.
    /// The panel is loaded and registered once, then opened through UI_Control.
    /// </summary>
    public void UIOn_Option() {
        if (script_cha.IsFinishStage() || stopTime || gameMode == 2 ||
            DordeRex.Singleton<UI_Control>.Instance.IsOpenUI(eGUISetID.Chatting)) {
            return;
        }

        if (set_option == null) {
            set_option = GameManager.Instance.ResourcesLoadGUI(uiRoot, "UI/set_option");
            DordeRex.Singleton<UI_Control>.Instance.RegistUI(eGUISetID.OptionInfo, eTwinUI_Type.Active, eGUILayer.Main1, set_option, set_option, "OnStartOptionUI", "OnCloseOptionUI");
        }

        DordeRex.Singleton<UI_Control>.Instance.StartUI(eGUISetID.OptionInfo);
    }
    #endregion

    /// <summary>
    /// Advances the distance bar one second at a time as stageTime runs out. Ticks while stopTime
    /// is set are skipped without using time. When the time is spent, it tells the spawner time is
    /// over.
    /// </summary>
    IEnumerator StartDistanceRun() {
        float timeSpan = 1.0f;
        gauge_distance.gameObject.SetActive(true);

        while (stageTime > 0) {
            yield return new WaitForSeconds(timeSpan);
            if (stopTime) continue;
            if (finishStage) yield break;

            stageTime -= timeSpan;
            // With 100 s total and 75 left, the bar shows 0.25.
            gauge_distance.value = 1 - (stageTime / maxStageTime);            
        }

        script_spawn.TimeOver();
    }

    /// <summary>
    /// Extends only the remaining time, not maxStageTime.
    /// </summary>
    public void PlusTime(float _amount) {
        stageTime += _amount;
    }

    /// <summary>
    /// gameMode 20 timer, measured on the real clock after a 2 s intro. When it reaches
    /// maxStageTime, it tells the spawner time is over.
    /// </summary>
    IEnumerator StartPlayTimeReal() {
        Debug.Log("StartPlayTimeReal");
        gauge_time.gameObject.SetActive(true);
        UILabel num_countDown = gauge_time.transform.Find("num_countDown").GetComponent<UILabel>();
        num_countDown.text = DordeRex.HiStdUtil.TimeFormatedString((int)stageTime);
        yield return new WaitForSeconds(2);

        float startTime = Time.realtimeSinceStartup;
        float stageTime_real = 0;
        int sendPacketTime = 0;
        while (stageTime_real < maxStageTime) {
            yield return new WaitForSeconds(1f);

            // Every sixth tick sends the accumulated boss damage to the clan server and clears it.
            // This runs before the stopTime check, so sends continue while the clock is held.
            sendPacketTime++;
            if (sendPacketTime > 5) {
                DordeRex.Singleton<TalvoLio.ClanManager>.Instance.Send_ClanCommand(33, 0, playData.GetTempDamage().ToString(), string.Empty, false);
                playData.SetTempDamage(0);
                sendPacketTime = 0;
            }

            if (stopTime) continue;
            if (finishStage) yield break;

            // Elapsed time is taken from startTime on the real clock, so seconds spent with
            // stopTime set count once the timer resumes.
            stageTime_real = Time.realtimeSinceStartup - startTime;
            // From 10 s left, the first pass turns the gauge and countdown red and enlarged, and
            // every tick replays the countdown animation.
            if (stageTime_real > maxStageTime - 10) {
                if(hurryUp == 1) {
                    hurryUp = 2;
                    gauge_time.foregroundWidget.color = Color.red;
                    gauge_time.transform.Find("ef_glow").gameObject.SetActive(true);
                    num_countDown.fontSize = 38;
                    num_countDown.color = Color.red;
                    num_countDown.transform.localPosition = new Vector3(296, -40, 0);
                }
                num_countDown.animation.Play();
            } else if(stageTime_real > maxStageTime - 20 && hurryUp == 0) {
                hurryUp = 1;
                if (starGrade.gameObject.activeInHierarchy) {
                    ReduceStarCount(2);
                    string txt = string.Format(Localization.Get("conditionType2"), 80);
                    StartCoroutine(ShowMsg(txt, "icon_x", 2f, -160));
                }
            }
            num_countDown.text = DordeRex.HiStdUtil.TimeFormatedString((long)(maxStageTime - stageTime_real));
            gauge_time.value = 1 - stageTime_real / maxStageTime;
        }

        script_spawn.TimeOver();
    }

    /// <summary>
    /// Counts stageTime down one second per tick while the clock is not held. It applies the same
    /// 20 s star penalty and 10 s red warning as the real-time timer, and tells the spawner once
    /// time is out.
    /// </summary>
    IEnumerator StartPlayTime() {
        Debug.Log("StartPlayTime");
        gauge_time.gameObject.SetActive(true);
        UILabel num_countDown = gauge_time.transform.Find("num_countDown").GetComponent<UILabel>();
        float timeSpan = 1.0f;
        num_countDown.text = DordeRex.HiStdUtil.TimeFormatedString((int)stageTime);
        yield return new WaitForSeconds(2);
        while (stageTime > 0) {
            yield return new WaitForSeconds(timeSpan);
            if (stopTime) continue;
            if (finishStage) yield break;

            stageTime -= timeSpan;
            if (stageTime < 10) {
                if(hurryUp == 1) {
                    hurryUp = 2;
                    gauge_time.foregroundWidget.color = Color.red;
                    gauge_time.transform.Find("ef_glow").gameObject.SetActive(true);
                    num_countDown.fontSize = 38;
                    num_countDown.color = Color.red;
                    num_countDown.transform.localPosition = new Vector3(296, -40, 0);
                }                
                num_countDown.animation.Play();
            } else if(stageTime < 20 && hurryUp == 0) {
                hurryUp = 1;
                if (starGrade.gameObject.activeInHierarchy) {
                    ReduceStarCount(2);
                    string txt = string.Format(Localization.Get("conditionType2"), 80);
                    StartCoroutine(ShowMsg(txt, "icon_x", 2f, -160));
                }
            }
            num_countDown.text = DordeRex.HiStdUtil.TimeFormatedString((int)stageTime);
            gauge_time.value = stageTime / maxStageTime;
        }

        script_spawn.TimeOver();
    }
    

    bool revive;
    bool countDownNo;
    /// <summary>
    /// Offers a continue only once per stage, only with at least 5 cash and only with more than 2 s
    /// left, by starting CountDown.
    /// </summary>
    public bool CheckRevive() {
        int calttag = DordeRex.Singleton<TalvoLio.GuildManager>.Instance.GetCash();
        if(revive == false && calttag >= 5 && stageTime > 2) {
            StartCoroutine(CountDown());
            return true;
        }

        return false;
    }

    public void ReviveComplete() {
        revive = true;
    }
    
    /// <summary>
    /// Holds the clocks and counts from 9 to 0 at one step per second, about 10 s in all. Yes
    /// revives through the controller and No fails at once. If neither was chosen by the end, the
    /// stage fails.
    /// </summary>
    public IEnumerator CountDown() {
        int count = 10;
        set_countDown = GameManager.Instance.ResourcesLoadGUI(uiRoot, "UI/set_continue");
        set_countDown.gameObject.SetActive(true);
        set_countDown.GetChild(1).GetComponent<UILabel>().text = 5.ToString();
        set_countDown.GetChild(2).GetComponent<UILabel>().text = DordeRex.Singleton<TalvoLio.GuildManager>.Instance.GetCash().ToString();

        TimeStop(true);
        
        EventDelegate.Add(set_countDown.Find("bt_Yes").GetComponent<UIButton>().onClick, script_cha.Revive);
        EventDelegate.Add(set_countDown.Find("bt_No").GetComponent<UIButton>().onClick, CountDown_No);

        while(count > 0) {
            count--;
            set_countDown.GetChild(0).GetComponent<UILabel>().text = count.ToString();
            if(!revive) yield return new WaitForSeconds(1f);
            else yield break;
        }

        if (!revive && !countDownNo) {
            script_cha.StageFailDirect();
        }
    }

    /// <summary>
    /// Marks the refusal so CountDown does not fail the stage a second time, hides the panel and
    /// fails now.
    /// </summary>
    public void CountDown_No() {
        countDownNo = true;
        if (set_countDown != null) set_countDown.gameObject.SetActive(false);
        script_cha.StageFailDirect();        
    }
    
    /// <summary>
    /// Until the stage ends, Escape opens the option panel when no UI_Control panel is open, and
    /// otherwise closes all of them.
    /// </summary>
    void LateUpdate() {
        if (finishStage)
            return;

        if (Input.GetKeyDown(KeyCode.Escape)) {
            if(DordeRex.Singleton<UI_Control>.Instance.GetOpenUICount() == 0) {
                UIOn_Option();
            } else {
                DordeRex.Singleton<UI_Control>.Instance.CloseAllUI();
            }
        }
    }
}
