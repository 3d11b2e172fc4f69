/*
 * The hero of a battle, on the Resources/Player/Player{n} prefabs. The HUD's buttons (through
 * InitUIPlayerControl) move it left and right, jump, attack while held (a three-hit combo on the
 * ground, two hits in the air), dash (again after timeDashCooldown) and cast skills 1..3 when
 * unlocked and cooled down. Each hit deals the matching MathfDame value to the enemies in reach; a
 * crit (PerScreat + critalBonus percent) multiplies it by 2 + CreateDamageSacle. An enemy's hit
 * takes HP less the shield and at 0 HP the hero dies (DieCall). With AutoPlay set it fights on its
 * own. When the level is won it stops and plays "Win", whose events lead to the victory pose and the
 * win panel. In the menu (no GameManager) it only stands there.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Each frame DoUpdate runs a fixed order of checks (win, not playing or spawning, grabbed, timed
/// stun/hit/skill, dash) and stops at the first that applies; only then does it read the movement
/// and attack flags and move, attack or pick a locomotion animation. The button handlers and
/// AutoControl only set the flags isLeft, isRight and attackHeld, so movement always happens in
/// DoUpdate. stateTimer is shared by the stun/hit/skill wait and by the dash, so whichever state
/// sets it last owns it. CanAct gates jump, skills and dash, and Hurt gates the three hit overloads
/// before the base class is called.
/// </summary>
public class HeroControl : PlayerControl
{
    public float speed = 5f, jumpForce = 9f, reach = 2f, attackRate = 0.35f;
    public float dashSpeed = 15f, dashTime = 0.2f, skillTime = 0.6f;
    public float skill1Reach = 4f, skill2Reach = 3f;

    /// <summary>
    /// combo is the next ground hit, 0 to 2; airHits counts hits since the hero last touched the
    /// ground.
    /// </summary>
    int combo, airHits;
    bool attackHeld, won;
    /// <summary>
    /// comboShown is the seconds left before the hit counter text ends; every landed DealDamage
    /// resets it to 3.
    /// </summary>
    float attackTimer, stateTimer, comboShown;
    Transform grab;

    float Facing
    {
        get
        {
            // Face only sets a yaw of 0 or 180, so transform.right.x is 1 or -1 and this is its
            // sign.
            return transform.right.x < 0 ? -1 : 1;
        }
    }

    protected override void DoAwake()
    {
        base.DoAwake();
        // AutoControl, basic attacks and the dash all read DistanceAttack, so it takes the
        // inspector's reach.
        DistanceAttack = reach;
    }

    protected override void DoEnable()
    {
        base.DoEnable();
        // Runs each time the hero is enabled, so it starts with no held input and all cooldowns
        // ready.
        attackHeld = false;
        isLeft = false;
        isRight = false;
        won = false;
        grab = null;
        TimeSkill1 = 0;
        TimeSkill2 = 0;
        TimeSkill3 = 0;
        TimeDash = 0;
    }

    protected override void DoUpdate()
    {
        base.DoUpdate();
        // In the menu, or once dead, only the base update runs and the cooldowns freeze.
        if (GameManager.Instance == null || playerState == PlayerState.die) return;
        float dt = Time.deltaTime;
        // Timers go negative and stay there. The checks use > 0 or <= 0, and Attack reads how far
        // below zero attackTimer has gone.
        TimeSkill1 -= dt;
        TimeSkill2 -= dt;
        TimeSkill3 -= dt;
        TimeDash -= dt;
        attackTimer -= dt;
        if (comboShown > 0)
        {
            comboShown -= dt;
            if (comboShown <= 0) InitUIPlayerControl.Instance.hitTextControl.EndHit();
        }

        if (GameStatesControl.Instance.gameState == GameStatesControl.GameState.win)
        {
            // won makes "Win" start once; every later frame of the win state returns here.
            if (!won)
            {
                won = true;
                Halt();
                playerState = PlayerState.idle;
                anim.Play("Win", 0, 0);
            }
            return;
        }
        if (GameStatesControl.Instance.gameState != GameStatesControl.GameState.playing || playerState == PlayerState.spawm)
        {
            Halt();
            return;
        }
        if (grab != null)
        {
            // While held by boss 3, x follows the grab point and y and z stay put.
            transform.position = new Vector3(grab.position.x, transform.position.y, transform.position.z);
            Halt();
            return;
        }
        if (playerState == PlayerState.stun || playerState == PlayerState.hit || playerState == PlayerState.skill)
        {
            stateTimer -= dt;
            // When the wait ends, the hero becomes idle and carries on through the rest of this
            // frame.
            if (stateTimer > 0) return;
            playerState = PlayerState.idle;
        }
        if (playerState == PlayerState.dash)
        {
            // Dash velocity is constant and horizontal. With the defaults the hero covers about 15
            // × 0.2 = 3 units.
            rbody.velocity = new Vector3(Facing * dashSpeed, 0, 0);
            Clamp();
            stateTimer -= dt;
            if (stateTimer <= 0) OutDash();
            return;
        }
        // AutoControl clears and rewrites the input flags each frame, so buttons have no lasting
        // effect while AutoPlay is on.
        if (AutoPlay) AutoControl();

        // If both flags are set, right wins.
        float dir = isRight ? 1 : isLeft ? -1 : 0;
        if (dir != 0) Face(dir);
        rbody.velocity = new Vector3(dir * speed, rbody.velocity.y, 0);
        Clamp();
        bool ground = Grounded();
        if (ground) airHits = 0;
        // The else branch needs attackTimer <= 0 too, so an attack animation plays for attackRate
        // before a locomotion animation can replace it.
        if (attackHeld && attackTimer <= 0 && (ground || airHits < 2))
        {
            Attack(ground);
        }
        else if (attackTimer <= 0)
        {
            PlayerState s = !ground ? (rbody.velocity.y > 0 ? PlayerState.jump : PlayerState.jump_down) : dir != 0 ? PlayerState.run : PlayerState.idle;
            if (s != playerState)
            {
                playerState = s;
                anim.Play(s == PlayerState.run ? "Run" : s == PlayerState.idle ? "Idle" : s == PlayerState.jump ? "Jump" : "JumpDown", 0, 0);
            }
        }
    }

    void Halt()
    {
        rbody.velocity = new Vector3(0, rbody.velocity.y, 0);
    }

    void Face(float dir)
    {
        transform.eulerAngles = new Vector3(0, dir > 0 ? 0 : 180, 0);
    }

    /// <summary>Keeps the hero inside what the camera can show of the current stage.</summary>
    void Clamp()
    {
        var cam = Camera.main;
        if (cam == null || CameraControl.Instance == null) return;
        // half is the camera's half-width less 0.5. With the camera at x=10 and the left edge at
        // 2, half is 7.5, and x is kept within minX−7.5 and MaxX+7.5.
        float half = cam.transform.position.x - cam.ViewportToWorldPoint(Vector3.zero).x - 0.5f;
        var p = transform.position;
        transform.position = new Vector3(Mathf.Clamp(p.x, CameraControl.Instance.minX - half, CameraControl.Instance.MaxX + half), p.y, p.z);
    }

    bool Grounded()
    {
        RaycastHit h;
        // The ray starts 0.1 above the feet, reaches 0.3 down and hits only layer 17. The velocity
        // test keeps a rising hero from counting as grounded.
        return rbody.velocity.y <= 0.01f && Physics.Raycast(transform.position + Vector3.up * 0.1f, Vector3.down, out h, 0.3f, 1 << 17);
    }

    bool CanAct()
    {
        return GameManager.Instance != null && GameStatesControl.Instance.gameState == GameStatesControl.GameState.playing && grab == null
            && playerState != PlayerState.spawm && playerState != PlayerState.die && playerState != PlayerState.stun && playerState != PlayerState.hit
            && playerState != PlayerState.dash && playerState != PlayerState.skill;
    }

    void Attack(bool ground)
    {
        // A pause longer than attackRate+0.5 (0.85 s with the defaults) restarts the chain at
        // Attack1.
        if (attackTimer < -0.5f) combo = 0;
        string state;
        if (ground)
        {
            if (combo == 0) MathfDameA1();
            else if (combo == 1) MathfDameA2();
            else MathfDameA3();
            // The name is built before combo advances: combo 2 gives "Attack3", then combo wraps
            // to 0.
            state = "Attack" + (combo + 1);
            combo = (combo + 1) % 3;
        }
        else
        {
            if (airHits == 0) MathfDameJA1();
            else MathfDameJA2();
            airHits++;
            state = "JumpAttack" + airHits;
        }
        playerState = PlayerState.attack;
        anim.Play(state, 0, 0);
        attackTimer = attackRate;
        // This passes the advanced combo value, or 3 for an air hit.
        AudioControl.Instance.OpenPlayerAttack(ground ? combo : 3);
        // Only Attack3 uses the knock-down hit overload.
        DealDamage(DistanceAttack, state == "Attack3", false);
    }

    /// <summary>Hits every live enemy in range (ahead, or all round) with CurrentDame.</summary>
    int DealDamage(float range, bool fall, bool around)
    {
        if (WaveManager.Instance == null) return 0;
        int count = 0;
        // The loop runs over a copy, so changes to ListEBase during it do not break the
        // enumeration, and an enemy listed twice is hit once.
        foreach (var e in new HashSet<EnemyBase>(WaveManager.Instance.ListEBase))
        {
            if (!Hittable(e)) continue;
            float dx = e.transform.position.x - transform.position.x;
            // An enemy counts only within range in x and 2.5 in y. Unless around is set, it may be
            // at most 0.5 behind: facing right, dx=−0.4 passes and dx=−0.6 is skipped.
            if (Mathf.Abs(dx) > range || Mathf.Abs(e.transform.position.y - transform.position.y) > 2.5f || (!around && dx * Facing < -0.5f)) continue;
            // DamageBoss is a percent: 20 gives 1.2× against bosses.
            float d = e.isBoss ? CurrentDame * (1 + rtValue.DamageBoss / 100) : CurrentDame;
            // Range(0,100) yields 0..99 and the test is <=, so a total of 10 crits on 11 of 100
            // rolls.
            bool crit = Random.Range(0, 100) <= PerScreat + critalBonus;
            // CreateDamageSacle 0.5 makes a crit 2.5×.
            if (crit) d *= 2f + CreateDamageSacle;
            if (fall) e.hit(d, true, crit);
            else e.hit(d, transform.position, crit);
            InitUIPlayerControl.Instance.hitTextControl.Hit(1);
            // Healing happens once per enemy struck.
            Healing(rtValue.Healing);
            count++;
        }
        if (count > 0)
        {
            // The combo counter advances once per call that lands, however many enemies it hits.
            ChangeCountComboDamage();
            comboShown = 3f;
        }
        return count;
    }

    /// <summary>An enemy on the field that is alive and still on the enemy layer.</summary>
    static bool Hittable(EnemyBase e)
    {
        return e != null && e.gameObject.activeInHierarchy && e.enemyState != EnemyBase.EnemyState.die
            && e.gameObject.layer == LayerMask.NameToLayer("enemy");
    }

    void Cast(string state, ref float timer, float countDown)
    {
        playerState = PlayerState.skill;
        // skillTime counts down in DoUpdate's stun/hit/skill wait.
        stateTimer = skillTime;
        Halt();
        anim.Play(state, 0, 0);
        // CoolDown is a percent: a 10 s skill with CoolDown 20 waits 8 s.
        timer = countDown * (1 - rtValue.CoolDown / 100);
        StartCoroutine(ChangeBoolAfterSkill());
    }

    EnemyBase Nearest()
    {
        EnemyBase best = null;
        foreach (var e in WaveManager.Instance.ListEBase)
        {
            // Nearest is measured along x only.
            if (Hittable(e) && (best == null || Mathf.Abs(e.transform.position.x - transform.position.x) < Mathf.Abs(best.transform.position.x - transform.position.x)))
            {
                best = e;
            }
        }
        return best;
    }

    /// <summary>Auto-play: walks to the nearest enemy, attacks it with the skills that are ready,
    /// and walks on to the next stage when none is left.</summary>
    void AutoControl()
    {
        // A new target is picked when the old one is gone, inactive or dead.
        if (ETarget == null || !ETarget.gameObject.activeInHierarchy || ETarget.enemyState == EnemyBase.EnemyState.die) ETarget = Nearest();
        attackHeld = false;
        isLeft = false;
        isRight = false;
        if (ETarget == null)
        {
            // With no enemy left, the hero walks right only while GameManager's go object is
            // active.
            isRight = GameManager.Instance.go.activeInHierarchy;
            return;
        }
        float dx = ETarget.transform.position.x - transform.position.x;
        // The hero closes to 80% of its reach before it stops and attacks.
        if (Mathf.Abs(dx) > DistanceAttack * 0.8f)
        {
            isRight = dx > 0;
            isLeft = dx < 0;
            return;
        }
        Face(dx);
        attackHeld = true;
        // Each skill checks its own unlock, cooldown and CanAct. The first one cast enters the
        // skill state, so CanAct fails for the others this frame.
        OnSkill1();
        OnSkill2();
        OnSkill3();
    }

    public override void OnLeftBt(bool isTrue = false)
    {
        // A press clears the opposite direction; a release clears only its own.
        isLeft = true;
        isRight = false;
    }

    public override void OutLeftBt(bool isTrue = false)
    {
        isLeft = false;
    }

    public override void OnRightBt(bool isTrue = false)
    {
        isRight = true;
        isLeft = false;
    }

    public override void OutRightBt(bool isTrue = false)
    {
        isRight = false;
    }

    public override void OnAttackBt(bool isTrue = false)
    {
        attackHeld = true;
    }

    public override void OutAttackBt(bool isTrue = false)
    {
        attackHeld = false;
    }

    public override void OnJumpBt(bool isTrue = false)
    {
        if (!CanAct() || !Grounded()) return;
        rbody.velocity = new Vector3(rbody.velocity.x, jumpForce, 0);
        playerState = PlayerState.jump;
        anim.Play("Jump", 0, 0);
    }

    public override void OnSkill1(bool isTrue = false)
    {
        if (!unlockSk1 || TimeSkill1 > 0 || !CanAct()) return;
        MathfDameS1();
        Cast("Skill1", ref TimeSkill1, countDownSkill1);
        Transform eff = PoolPlayer.Instance.CreatePlayer("Skill1Render");
        eff.position = transform.position;
        eff.eulerAngles = transform.eulerAngles;
        // Skill1 hits forward with knock-down; Skill2 hits all round; Skill3 deals no damage here
        // and only starts its effect.
        DealDamage(skill1Reach, true, false);
    }

    public override void OnSkill2(bool isTrue = false)
    {
        if (!unlockSk2 || TimeSkill2 > 0 || !CanAct()) return;
        MathfDameS2();
        Cast("Skill2", ref TimeSkill2, countDownSkill2);
        DealDamage(skill2Reach, false, true);
    }

    public override void OnSkill3(bool isTrue = false)
    {
        if (!unlockSk3 || TimeSkill3 > 0 || !CanAct()) return;
        MathfDameS3();
        Cast("Skill3", ref TimeSkill3, countDownSkill3);
        PoolPlayer.Instance.CreatePlayer("Skill3Render").GetComponent<Skill3RenderControl>().Init(transform);
    }

    public override void DashBt(bool isTrue = false)
    {
        if (TimeDash > 0 || !CanAct()) return;
        countDash++;
        // The cooldown starts when the dash starts.
        TimeDash = timeDashCooldown;
        MathfDameDA1();
        playerState = PlayerState.dash;
        stateTimer = dashTime;
        anim.Play("Dash", 0, 0);
        // Damage is dealt once, at the start, over the dash distance plus reach: 15 × 0.2 + 2 = 5
        // with the defaults.
        DealDamage(dashSpeed * dashTime + DistanceAttack, false, false);
    }

    public override void OutDash()
    {
        // A stray OutDash in another state leaves that state alone.
        if (playerState != PlayerState.dash) return;
        playerState = PlayerState.idle;
        Halt();
    }

    public override void OnHitBoss3(Transform pos)
    {
        // A dashing or dead hero cannot be grabbed.
        if (playerState == PlayerState.die || playerState == PlayerState.dash) return;
        grab = pos;
        playerState = PlayerState.stun;
        anim.Play("Stun", 0, 0);
    }

    public override void OutHitBoss3()
    {
        if (grab == null) return;
        grab = null;
        // Only a stun returns to idle, so a death during the grab stays a death.
        if (playerState == PlayerState.stun) playerState = PlayerState.idle;
    }

    /// <summary>Takes a hit less the shield, unless dashing, spawning, dead or the battle is over;
    /// false when the hit did nothing.</summary>
    bool Hurt(float value)
    {
        // Dashing makes the hero immune to hits.
        if (playerState == PlayerState.die || playerState == PlayerState.dash || playerState == PlayerState.spawm
            || GameStatesControl.Instance.gameState != GameStatesControl.GameState.playing) return false;
        // Damage is rounded and at least 1. A value of 10 against shield 12 takes 1; 20.4 against
        // shield 5 takes 15.
        float d = Mathf.Max(1, Mathf.Round(value - shield));
        _hp -= d;
        // WinCall's missions check that these counters are still above 0.
        DamageTaken -= d;
        DamageTaken2 -= d;
        GameManager.Instance.CreateTextHp(center, d, false, true);
        hpPlayerControl.Instance.change(_hp / hp, (int)_hp, (int)hp);
        if (_hp <= 0) DieCall();
        return true;
    }

    void Stagger(float time, string state)
    {
        // A grabbed hero keeps its stun and ignores staggers.
        if (playerState == PlayerState.die || grab != null) return;
        playerState = state == "Stun" ? PlayerState.stun : PlayerState.hit;
        stateTimer = time;
        anim.Play(state, 0, 0);
    }

    public override void hit(float _hpD, bool isFall, Vector3 posAttack)
    {
        if (!Hurt(_hpD)) return;
        base.hit(_hpD, isFall, posAttack);
        if (isFall && playerState != PlayerState.die)
        {
            Stagger(0.5f, "Hit");
            // The knock-back goes away from the attacker: an attacker on the right pushes the hero
            // 4 left and 3 up.
            rbody.velocity = new Vector3(transform.position.x < posAttack.x ? -4 : 4, 3, 0);
        }
    }

    public override void hit(float _hpD)
    {
        if (Hurt(_hpD)) base.hit(_hpD);
    }

    public override void hit(float _hpD, bool isStun)
    {
        if (!Hurt(_hpD)) return;
        base.hit(_hpD, isStun);
        // A stunning hit locks the hero for 1 s.
        if (isStun) Stagger(1f, "Stun");
    }
}
