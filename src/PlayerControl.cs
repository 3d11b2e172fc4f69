/*
 * Builds the player character's combat stats and equipment and tracks its life state as a Unity
 * component. GetInforPlayer combines level, upgrade counts read from PlayerPrefs, equipped gear
 * and the VIP boost into OriDamage, shield, hp and crit values. Init then applies one-shot
 * power-ups, fills current hp and attaches pooled weapon, helmet and wing models. The MathfDame
 * methods turn OriDamage into CurrentDame for each attack or skill. Unity lifecycle, collision and
 * trigger callbacks are forwarded to protected virtual Do methods, and the button hooks are empty
 * virtuals for derived classes. The static Instance is shared by every caller that reaches the
 * player.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class PlayerControl : MonoBehaviour {

    /// <summary>
    /// States assigned in this class are spawm (Init, ChangePush), idle (OutPush, OutInit) and die
    /// (DieCall).
    /// </summary>
    public enum PlayerState
    {
        spawm,
		idle,
		run,
		jump,
		jump_down,
		hit,
		dash,
		attack,
		skill,
        stun,
		die
    };

	/// <summary>
	/// Set by the constructor, DoAwake and Init, so the most recent of these wins; Des clears it
	/// only while the object is active.
	/// </summary>
	public static PlayerControl Instance;
    public Rigidbody rbody;
	public Animator anim;
    public Transform Hand;
    public Transform HandR;
	public Transform Sword;
    public Transform rootPos;
    public Transform headPos;
	public Transform center;
    public Transform shadow;
    public Transform WingPos;

    private Transform wpon, helmet, wing;
    /// <summary>
    /// hp is the maximum and _hp the current value. CreateDamageSacle is a fraction because
    /// GetInforPlayer divides it by 100. PerScreat adds a passive value and a gear crit value.
    /// critalBonus is reset to 0 in DoStart.
    /// </summary>
    public float OriDamage, CurrentDame, hp, _hp, shield, PerScreat, critalBonus, CreateDamageSacle;    
    protected float TimeSkill1, TimeSkill2, TimeSkill3, TimeDash;
    protected float countDownSkill1, countDownSkill2, countDownSkill3;
    protected bool unlockSk1, unlockSk2, unlockSk3;
    protected bool ScaleDamageAfterSkill;
    /// <summary>
    /// currentComboDamage feeds every MathfDame formula and is capped at 15 by
    /// ChangeCountComboDamage.
    /// </summary>
    public int indexKiem, indexMu, level, oldLevel, currentComboDamage = 0;
    public BaseGame[] baseGame;
    public BasePlayer basePlayer;
    /// <summary>
    /// Fixed shares of maximum hp (15% and 5%), recomputed whenever GetInforPlayer runs.
    /// </summary>
    public float DamageTaken, DamageTaken2;
    public int countDash=0;
    public ReturnValueGearChar rtValue;
    public GearBase wp, hm, am, rg, wi;  

    public bool AutoPlay, isLeft, isRight;

    /// <summary>
    /// Assigns Instance at construction, before Awake and Init assign it again.
    /// </summary>
    public PlayerControl()
    {
        Instance = this;   
    }

    protected EnemyBase ETarget;
    protected float DistanceAttack, timeDashCooldown;
    public PlayerState playerState;
    
    /// <summary>
    /// CurrentDame = OriDamage * move scale * (1 + bonus/100). The bonus is the stored attack value
    /// plus DamageCombo times the combo count, plus DamageAfterSkill while the post-skill flag is
    /// on. Example: OriDamage 100, scale 1.2, attack1value 10, DamageCombo 2, combo 5, flag off
    /// gives a bonus of 20, so 100 * 1.2 * 1.2 = 144. A2, A3, JA1, JA2 and DA1 differ only in the
    /// scale and also read attack1value.
    /// </summary>
    public void MathfDameA1()  {
        CurrentDame = OriDamage * basePlayer.ScaleDA1 * (1+((PlayerPrefs.GetFloat("attack1value") + rtValue.DamageCombo * currentComboDamage + (ScaleDamageAfterSkill ? rtValue.DamageAfterSkill : 0))/100f));
    }
    public void MathfDameA2() {
        CurrentDame = OriDamage * basePlayer.ScaleDA2 * (1+((PlayerPrefs.GetFloat("attack1value") + rtValue.DamageCombo * currentComboDamage + (ScaleDamageAfterSkill ? rtValue.DamageAfterSkill : 0) )/100f));
    }
    public void MathfDameA3() {
        CurrentDame = OriDamage * basePlayer.ScaleDA3 * (1+((PlayerPrefs.GetFloat("attack1value") + rtValue.DamageCombo * currentComboDamage + (ScaleDamageAfterSkill ? rtValue.DamageAfterSkill : 0) )/100f));
    }
    public void MathfDameJA1() {
        CurrentDame = OriDamage * basePlayer.ScaleDJA1 * (1+((PlayerPrefs.GetFloat("attack1value") + rtValue.DamageCombo * currentComboDamage + (ScaleDamageAfterSkill ? rtValue.DamageAfterSkill : 0) )/100f));
    }
    public void MathfDameJA2() {
        CurrentDame = OriDamage * basePlayer.ScaleDJA2 * (1+((PlayerPrefs.GetFloat("attack1value") + rtValue.DamageCombo * currentComboDamage + (ScaleDamageAfterSkill ? rtValue.DamageAfterSkill : 0) )/100f));
    }
    public void MathfDameDA1() {
        CurrentDame = OriDamage * basePlayer.ScaleDDA1 * (1+((PlayerPrefs.GetFloat("attack1value") + rtValue.DamageCombo * currentComboDamage + (ScaleDamageAfterSkill ? rtValue.DamageAfterSkill : 0) )/100f));
    }
    /// <summary>
    /// Skill formulas read their own skillN value key and add rtValue.DamageSkill to the percent
    /// bonus, unlike the attack formulas.
    /// </summary>
    public void MathfDameS1() {        
        CurrentDame = OriDamage * basePlayer.ScaleDS1 * (1+((PlayerPrefs.GetFloat("skill1value") + rtValue.DamageCombo * currentComboDamage + rtValue.DamageSkill + (ScaleDamageAfterSkill ? rtValue.DamageAfterSkill : 0) )/100f));
    }
    public void MathfDameS2() {        
        CurrentDame = OriDamage * basePlayer.ScaleDS2 * (1+((PlayerPrefs.GetFloat("skill2value") + rtValue.DamageCombo * currentComboDamage + rtValue.DamageSkill + (ScaleDamageAfterSkill ? rtValue.DamageAfterSkill : 0) )/100f));
    }
    public void MathfDameS3() {        
        CurrentDame = OriDamage * basePlayer.ScaleDS3 * (1+((PlayerPrefs.GetFloat("skill3value") + rtValue.DamageCombo * currentComboDamage + rtValue.DamageSkill + (ScaleDamageAfterSkill ? rtValue.DamageAfterSkill : 0) )/100f));
    }

    private void Awake() {
        DoAwake();
    }
    private void Start() {
        DoStart();
    }

    private void Update() {
        DoUpdate();        
    }
    private void OnEnable() {
        
        DoEnable();
    }
    private void OnDisable() {
        DoDisable();
    }
    /// <summary>
    /// round(base * (1 + v * l^scale - v)). At l = 1 the v terms cancel and the result is base.
    /// Example: base 50, v 0.1, scale 2, l 3 gives 50 * (1 + 0.9 - 0.1) = 90. The Def and Hp
    /// variants use the same curve with their own fields.
    /// </summary>
    public float CalculatorBaseDamage(int l) {
        return Mathf.Round(basePlayer.baseA * ( 1 + basePlayer.vA * Mathf.Pow(l ,basePlayer.scaleA) - basePlayer.vA));
    }
    public float CalculatorBaseDef(int l) {
        return Mathf.Round(basePlayer.baseD * ( 1 + basePlayer.vD * Mathf.Pow(l ,basePlayer.scaleD) - basePlayer.vD));
    }
    public float CalculatorBaseHp(int l) {
        return Mathf.Round(basePlayer.baseH * ( 1 + basePlayer.vH * Mathf.Pow(l ,basePlayer.scaleH) - basePlayer.vH));
    }

    /// <summary>
    /// Expects anim, rbody, basePlayer, baseGame and the pool and game-state singletons to be
    /// ready. Stats are computed first, power-ups scale the result, and _hp is filled last.
    /// </summary>
    public virtual void Init(int indexW, int indexH, int indexWing, Vector3 Pos, bool isLock = false) {        
        Instance = this;
        countDash = 0;
        // The dash cooldown defaults to 3 when the key has never been saved.
        timeDashCooldown = PlayerPrefs.GetFloat("Passiveskill5value", 3);
        if (GameManager.Instance != null) GameManager.Instance.CreateTextGold(0, new Vector3(-100 , 100 , 100) );
        anim.Play("Spawn",0,0);
        playerState = PlayerState.spawm;
		transform.position = Pos;
        // A locked player can neither rotate nor move under physics.
        if (isLock) {
            rbody.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePosition | RigidbodyConstraints.FreezePositionZ;
        }

        // level must be read before GetInforPlayer, because every stat curve raises level to a
        // power.
        level = PlayerPrefs.GetInt("levelnv");
        oldLevel = level;
        GetInforPlayer();

        // Each power-up is consumed once: the static flag is cleared and the stored count is
        // decremented, so a later Init without a new purchase does not apply it again.
        if (PowerUpControl.AutoPlay) {
            AutoPlay = true;
            if (InitUIPlayerControl.Instance != null) InitUIPlayerControl.Instance.AutoPlayBt.SetActive(true);
            PowerUpControl.AutoPlay = false;
            PlayerPrefs.SetInt("autoplay", PlayerPrefs.GetInt("autoplay") - 1);
        }

        // Applied after GetInforPlayer, so the multiplier also scales the gear and VIP bonuses
        // already in OriDamage.
        if (PowerUpControl.powerUpAttack)  
        {
            OriDamage = OriDamage*1.2f; 
            PowerUpControl.powerUpAttack = false;                 
            PlayerPrefs.SetInt("powerupAttack", PlayerPrefs.GetInt("powerupAttack") - 1);
        }
        
        if (PowerUpControl.powerUpDefense) 
        {
            shield = shield*1.3f;
            PowerUpControl.powerUpDefense = false;                 
            PlayerPrefs.SetInt("powerupDefense", PlayerPrefs.GetInt("powerupDefense") - 1);
        }
        
        if (PowerUpControl.powerUpHealths) 
        {
            hp = hp*1.3f;
            PowerUpControl.powerUpHealths = false;                 
            PlayerPrefs.SetInt("powerupHealths", PlayerPrefs.GetInt("powerupHealths") - 1);
        }
        // Current hp starts full after the health power-up, so the bar is sent a ratio of 1.
        _hp = hp;
        if (hpPlayerControl.Instance != null) hpPlayerControl.Instance.change(_hp/hp, (int) _hp, (int) hp);

        // Each pooled model is parented to its anchor and its local transform is reset. The helmet
        // uses a fixed offset and rotation instead of zero.
        Transform KiemNV = PoolPlayer.Instance.CreateWeapon("weapon"+ indexW);
        KiemNV.parent = Sword;
        KiemNV.localPosition = Vector3.zero;
        KiemNV.localRotation = Quaternion.identity;
        wpon = KiemNV;

        Transform MuNV = PoolPlayer.Instance.CreateHelmet("helmet"+ indexH);
        MuNV.parent = headPos;
        MuNV.localPosition = new Vector3(0.01738725f, 0.005064867f, 0);
        MuNV.localEulerAngles = new Vector3( -107.927f,  89.99999f,  0);
        helmet = MuNV;

        Transform Wing = PoolPlayer.Instance.ChangeWing("wing"+ indexWing);
        Wing.parent = WingPos;
        Wing.localPosition = Vector3.zero;
        Wing.localRotation = Quaternion.identity;
        wing = Wing;

        countDownSkill1 = PlayerPrefs.GetFloat("skill1countdown");
        countDownSkill2 = PlayerPrefs.GetFloat("skill2countdown");
        countDownSkill3 = PlayerPrefs.GetFloat("skill3countdown");

        // In endless, campaign and tower modes each skill needs its saved unlock flag. Every other
        // game type unlocks all three.
        if (GameStatesControl.Instance.gameType == GameStatesControl.GameType.endless || GameStatesControl.Instance.gameType == GameStatesControl.GameType.campaign || GameStatesControl.Instance.gameType == GameStatesControl.GameType.tower) {
            if (PlayerPrefs.GetInt("ulskill1") > 0 ) {
                unlockSk1 = true;
            }
            if (PlayerPrefs.GetInt("ulskill2") > 0 ) {
                unlockSk2 = true;
            }
            if (PlayerPrefs.GetInt("ulskill3") > 0 ) {
                unlockSk3 = true;
            }
        } else {
            unlockSk1 = true;
            unlockSk2 = true;
            unlockSk3 = true;
        }
    }

    /// <summary>
    /// Multiplies the current stats by 1.5 and refills hp. Repeated calls compound, so two calls
    /// give 2.25 times.
    /// </summary>
    public void BootPowerup() {
        OriDamage = OriDamage*1.5f; 
        shield = shield*1.5f;
        hp = hp*1.5f;
        _hp = hp;
        if (hpPlayerControl.Instance != null) hpPlayerControl.Instance.change(_hp/hp, (int) _hp, (int) hp);        
    }

    public void GetInforPlayer() {
        // In trymode wp is not fetched, so any weapon already assigned stays in the gear
        // calculation.
        if (GameStatesControl.Instance.gameType != GameStatesControl.GameType.trymode) wp = CreateGearControl.Instance.GetWeaponChar();
        hm = CreateGearControl.Instance.GetHelmetChar();
        am = CreateGearControl.Instance.GetBodyChar();
        rg = CreateGearControl.Instance.GetRingChar();
        wi = CreateGearControl.Instance.GetWingChar();
        rtValue = CreateGearControl.Instance.getValueGear(wp, hm, am, rg, wi);

        // Upgrade bonus for n purchased levels is n*baseUp + n(n+1)/2*valueUp, an arithmetic
        // series. Example: n 3, baseUp 5, valueUp 2 gives 15 + 12 = 27, added to the level curve
        // before rounding.
        OriDamage = Mathf.Round(basePlayer.baseA * ( 1 + basePlayer.vA * Mathf.Pow(  level,basePlayer.scaleA) - basePlayer.vA) + PlayerPrefs.GetFloat("attacks") * baseGame[0].baseUp+ PlayerPrefs.GetFloat("attacks")*(PlayerPrefs.GetFloat("attacks") + 1) *baseGame[0].valueUp / 2);
        // Flat gear damage is added, then a percentage of the pre-gear value, (PerDamage + VIP
        // boostPower)%, is added on top. Shield and hp follow the same pattern.
        OriDamage = OriDamage + rtValue.Damage +  OriDamage*(rtValue.PerDamage + GameStatesControl.Instance.vipCur.boostPower)/100;
        shield = Mathf.Round(basePlayer.baseD * ( 1 + basePlayer.vD *  Mathf.Pow(level,basePlayer.scaleD) - basePlayer.vD) + PlayerPrefs.GetFloat("shields") * baseGame[1].baseUp+ PlayerPrefs.GetFloat("shields") *(PlayerPrefs.GetFloat("shields") + 1)*baseGame[1].valueUp / 2);
        shield = shield + rtValue.Amor + shield*(rtValue.PerAmor + GameStatesControl.Instance.vipCur.boostPower)/100;

        // The passive percent multiplies only the level and upgrade part. Gear health is added
        // afterwards and is not scaled by it.
        hp = Mathf.Round((basePlayer.baseH * ( 1 + basePlayer.vH * Mathf.Pow(level,basePlayer.scaleH) - basePlayer.vH) + PlayerPrefs.GetFloat("healths") * baseGame[2].baseUp + PlayerPrefs.GetFloat("healths")*(PlayerPrefs.GetFloat("healths") + 1)*baseGame[2].valueUp / 2) * (1 + PlayerPrefs.GetFloat("Passiveskill2value") / 100));
        hp = hp + rtValue.Heal + hp*(rtValue.PerHealth + GameStatesControl.Instance.vipCur.boostPower)/100;

        // Crit damage uses the same series as the upgrades, plus the gear crit value, and is
        // divided by 100 to give a fraction.
        CreateDamageSacle = (PlayerPrefs.GetFloat("critdamage") * baseGame[3].baseUp + rtValue.DamageCrit + PlayerPrefs.GetFloat("critdamage")*(PlayerPrefs.GetFloat("critdamage") + 1)*baseGame[3].valueUp / 2)/100;
        DamageTaken = hp * 15 / 100;
        DamageTaken2 = hp * 5 / 100;
        PerScreat = PlayerPrefs.GetFloat("Passiveskill3value") + rtValue.PerCrit;

    }

    /// <summary>
    /// Does nothing for non-positive amounts or when hp is already full. Otherwise it clamps _hp to
    /// the maximum, but the floating text shows the requested amount v.
    /// </summary>
    public void Healing(float v) {
        if (v <= 0 || _hp >= hp) return;
        _hp += v;
        if (_hp > hp) _hp = hp; 
        GameManager.Instance.CreateTextBonusHp(v, center.position);      
        hpPlayerControl.Instance.change(_hp/hp, (int) _hp, (int) hp); 
    }
    
    /// <summary>
    /// Each call raises the combo count by one until it reaches 15.
    /// </summary>
    public void ChangeCountComboDamage() {
        currentComboDamage++;
        if (currentComboDamage > 15) {
            currentComboDamage = 15;
        }
    }

    /// <summary>
    /// WaitForSeconds uses scaled time, so the 10-second bonus window stretches when Time.timeScale
    /// is below 1.
    /// </summary>
    protected IEnumerator ChangeBoolAfterSkill() {
        ScaleDamageAfterSkill = true;
        yield return new WaitForSeconds(10);
        ScaleDamageAfterSkill = false;
    }

    /// <summary>
    /// The new pooled weapon copies the old one's parent and local transform before the old one is
    /// returned to the pool. An inactive old object is not returned again. changeMu follows the
    /// same steps for the helmet.
    /// </summary>
    public void changeKiem(int index) {
        Transform KiemNV = PoolPlayer.Instance.CreateWeapon("weapon" + index);
        KiemNV.parent = wpon.parent;
        KiemNV.localPosition = wpon.localPosition;
        KiemNV.localScale = wpon.localScale;
        KiemNV.localRotation = wpon.localRotation;
        if (wpon.gameObject.activeInHierarchy) {
            PoolPlayer.Instance.DesObj(wpon);
        }
        wpon = KiemNV;
    }
    public void changeMu(int index) {
        Transform MuNV = PoolPlayer.Instance.CreateHelmet("helmet"+ index);
        MuNV.parent = helmet.parent;
        MuNV.localPosition = helmet.localPosition;
        MuNV.localScale = helmet.localScale;
        MuNV.localRotation = helmet.localRotation;
        if (helmet.gameObject.activeInHierarchy) {
            PoolPlayer.Instance.DesObj(helmet);
        }
        helmet = MuNV;

    }
    /// <summary>
    /// Unlike the weapon and helmet, the wing is reset to the WingPos anchor with unit scale
    /// instead of copying the old transform.
    /// </summary>
    public void ChangeWing(int index) {
        Transform Wing = PoolPlayer.Instance.ChangeWing("wing"+ index);
        Wing.parent = WingPos;
        Wing.localPosition = Vector3.zero;
        Wing.localScale = Vector3.one;
        Wing.localRotation = Quaternion.identity;
        if (wing.gameObject.activeInHierarchy) {
            PoolPlayer.Instance.DesObj(wing);
        }
        wing = Wing;
    }
    /// <summary>
    /// Plays the victory animation only from idle, and only while the game is in the win or menu
    /// state.
    /// </summary>
    public void ChangePush() {
        if (playerState == PlayerState.idle) {
            if (GameStatesControl.Instance.gameState == GameStatesControl.GameState.win || GameStatesControl.Instance.gameState == GameStatesControl.GameState.menu) {
                playerState = PlayerState.spawm;
			    anim.Play("Victory",0,0);
            }
        }
    }
    /// <summary>
    /// Ends dash and boss-hold effects first, then zeroes velocity with gravity on, moves the
    /// object to the "edie" layer and sets the global state to gameover.
    /// </summary>
    public void DieCall(int index = 1) {
        WaveManager.Instance.StopCoroutine("CountDownTimme");
        OutDash();
        OutHitBoss3();
        InitUIPlayerControl.Instance.textAnim.init(index);
        rbody.useGravity = true;
        rbody.velocity = Vector3.zero;
		playerState = PlayerState.die;
		_hp = 0;
		anim.Play("Die",0,0);
        this.gameObject.layer = LayerMask.NameToLayer("edie");
        GameStatesControl.Instance.gameState = GameStatesControl.GameState.gameover;
    }
    /// <summary>
    /// Outside the tutorial this opens the lose screen. In the tutorial it advances the tutorial
    /// step instead.
    /// </summary>
    public void OutDie() {
        if (GameStatesControl.Instance.gameType != GameStatesControl.GameType.tutorial) InitUIPlayerControl.Instance.LoseCall();
        else TutorialControl.Instance.Skip19();
    }
    /// <summary>
    /// Shows the win screen only if the game is in the win state, then returns to idle in every
    /// case.
    /// </summary>
    public void OutPush() {
        if (GameStatesControl.Instance.gameState == GameStatesControl.GameState.win) {
            InitUIPlayerControl.Instance.WinCall();
        }
        anim.Play("Idle",0,0);
		playerState = PlayerState.idle;
    }
    /// <summary>
    /// Restores normal time. The text animation is reset only outside the menu.
    /// </summary>
    public void TimeScale1()
    {
        Time.timeScale = 1;
        if (GameStatesControl.Instance.gameState != GameStatesControl.GameState.menu) InitUIPlayerControl.Instance.textAnim.init(0);
    }

    /// <summary>
    /// Skips inactive objects, so a second call does not return the same object to the pool twice.
    /// </summary>
    public virtual void Des() {
        if (this.gameObject.activeInHierarchy) { 
            Instance = null;
            PoolPlayer.Instance.DesObj(transform);
        }
    }
    public virtual void OutInit() {
        anim.Play("Idle",0,0);
		playerState = PlayerState.idle;
    }   
    protected virtual void DoAwake() {
        Instance = this;
    }
    protected virtual void DoStart() {       
        critalBonus = 0;        
    }
    /// <summary>
    /// Casts 20 units down against layer 17 only and puts the shadow at the hit height under the
    /// player. With no hit, the shadow sits at the player's own position.
    /// </summary>
    protected virtual void DoUpdate() {
        if(shadow != null) {
            RaycastHit hit;
            if (Physics.Raycast(transform.position, Vector3.down, out hit, 20, 1 << 17)) {
                shadow.position = new Vector3(transform.position.x, hit.point.y, transform.position.z);
            } else {
                shadow.position = new Vector3(transform.position.x, transform.position.y, transform.position.z);
            }
        }
    }
    /// <summary>
    /// The shadow is hidden whenever the player is enabled while the game is in the menu state.
    /// </summary>
    protected virtual void DoEnable() {
        if (GameStatesControl.Instance.gameState == GameStatesControl.GameState.menu && shadow != null) {
            shadow.gameObject.SetActive(false);
        }
    }
    protected virtual void DoDisable() {
    }
    /// <summary>
    /// The base hit overloads only play the screen flash: "mau" when enableEff is 0, "mauidle"
    /// otherwise. hp is not changed here.
    /// </summary>
    public virtual void hit(float _hpD , bool isFall, Vector3 posAttack){
        if (PlayerPrefs.GetInt("enableEff") == 0)
            InitUIPlayerControl.Instance.mauAnimator.Play("mau",0,0);
        else 
            InitUIPlayerControl.Instance.mauAnimator.Play("mauidle", 0, 0);
    }
    public virtual void hit(float _hpD) {
        if (PlayerPrefs.GetInt("enableEff") == 0)
            InitUIPlayerControl.Instance.mauAnimator.Play("mau",0,0);
        else 
            InitUIPlayerControl.Instance.mauAnimator.Play("mauidle", 0, 0);
	}
    public virtual void hit(float _hpD, bool isStun) {
        if (PlayerPrefs.GetInt("enableEff") == 0)
            InitUIPlayerControl.Instance.mauAnimator.Play("mau",0,0);
        else 
            InitUIPlayerControl.Instance.mauAnimator.Play("mauidle", 0, 0);
    }
    
    public virtual void OnLeftBt(bool isTrue = false) {}
    public virtual void OutLeftBt(bool isTrue = false) {}
    public virtual void OnRightBt(bool isTrue = false) {}
    public virtual void OutRightBt(bool isTrue = false) {}
    public virtual void OnJumpBt(bool isTrue = false) {}    
    public virtual void OnSkill1(bool isTrue = false) {}
    public virtual void OutSkill1(bool isTrue = false) {}
    public virtual void OnSkill2(bool isTrue = false) {}
    public virtual void OutSkill2(bool isTrue = false) {}
    public virtual void OnSkill3(bool isTrue = false) {}
    public virtual void OutSkill3(bool isTrue = false) {}
    public virtual void OnAttackBt(bool isTrue = false) {}
    public virtual void OutAttackBt(bool isTrue = false) {}
    public virtual void DashBt(bool isTrue = false) {}
    public virtual void OutDash() {}
    public virtual void OnHitBoss3(Transform pos) {}
    public virtual void OutHitBoss3() {}

    /// <summary>
    /// Creates a shadow only when none is active and the VIP id is nonzero. The object is named
    /// after its pool key.
    /// </summary>
    public void createshadow() {
        if(shadow == null || !shadow.gameObject.activeInHierarchy) {
            if (GameStatesControl.Instance.vipCur.idVip != 0) {
                shadow = PoolPlayer.Instance.CreatePlayer("Shadow" + GameStatesControl.Instance.vipCur.idVip);
                shadow.name = "Shadow" + GameStatesControl.Instance.vipCur.idVip;
                shadow.position = transform.position;
            }
        }
    }

    private void OnCollisionEnter(Collision col) {
        DoCollisionEnter(col);
    }
    private void OnCollisionStay(Collision col) {
        DoCollisionStay(col);
    }
    private void OnTriggerEnter(Collider col) {
        DoTriggerEnter(col);
    }

    protected virtual void DoCollisionEnter(Collision col) {
    }
    protected virtual void DoCollisionStay(Collision col) {
    }
    /// <summary>
    /// gold and "do" objects are collected through their own Des. A moveTur trigger stops both move
    /// buttons and advances the tutorial.
    /// </summary>
    protected virtual void DoTriggerEnter(Collider col) {
        if (col.gameObject.tag == "gold") {
            col.gameObject.GetComponent<goldControl>().Des();
        }
        else if (col.gameObject.tag == "do") {
            col.gameObject.GetComponent<GearInGameControl>().Des();
        }
        else if (col.gameObject.tag == "moveTur") {
            col.gameObject.SetActive(false);
            OutLeftBt(false);
            OutRightBt(false);
            TutorialControl.Instance.Skip8();
        }
    }

    /// <summary>
    /// Each equipped item's indexImage divided by 4 gives its set number, and 100 marks an empty
    /// slot. When exactly two of the three items share a set, it returns {set, missing slot}, where
    /// 2 is armor, 1 is helmet and 0 is weapon, unless the Check call for that set returns true.
    /// Example: weapon 9, helmet 10, armor 20 gives sets 2, 2, 5, so the first branch applies and
    /// returns {2, 2} when CheckArmor(2) is false.
    /// </summary>
    public int[] CheckDo() {
        int indexWpon = 100;
        int indexHelmet = 100;
        int indexArmor = 100;
        if (wp != null) {
            indexWpon = wp.indexImage;
        }
        if (hm != null) {
            indexHelmet = hm.indexImage;
        }
        if (am != null) {
            indexArmor = am.indexImage;
        }
        if (indexWpon != 100 && indexWpon/4 == indexHelmet/4 && indexWpon/4 != indexArmor/4) {
            if (CreateGearControl.Instance.CheckArmor(indexWpon/4)) return null;
            return new int[]{indexWpon/4, 2};
        }
        else if (indexWpon != 100 && indexWpon/4 == indexArmor/4 && indexWpon/4 != indexHelmet/4) {
            if (CreateGearControl.Instance.CheckHelmet(indexWpon/4)) return null;
            return new int[]{indexWpon/4, 1};
        } 
        else if (indexHelmet != 100 && indexHelmet/4 == indexArmor/4 && indexHelmet/4 != indexWpon/4) {
            if (CreateGearControl.Instance.CheckWeapon(indexHelmet/4)) return null;
            // indexArmor/4 equals indexHelmet/4 in this branch, so either gives the shared set.
            return new int[]{indexArmor/4, 0};
        } 
        else {
            // Null when all three sets match, all differ, or the matching slots are empty.
            return null;
        }
    }
}
