/*
 * The boss of the boss levels: an enemy (it walks and attacks as EnemyControl does) with a health
 * bar (GameManager.bosHp) and an intro banner (uiBoss, whose UIBossnimator restores the time scale).
 * Every skillRate seconds, near the hero, it casts skill 3: its "Skill3" animation shows the grab
 * (skill3, whose Skill3BossControl reports a touch to AttackPlayerSkill3), which hurts the hero by
 * skillScale times its damage and holds it until the skill ends.
 */
using UnityEngine;

public class Boss3Control : EnemyControl
{
    public GameObject skill3;
    public GameObject uiBoss;
    public float skillRate = 6f, skillReach = 3f, skillScale = 2f;
    float skillTimer;
    bool holding;

    public override void Init(float Pos, int l)
    {
        base.Init(Pos, l);
        isBoss = true;
        skill3.SetActive(false);
        holding = false;
        skillTimer = skillRate;
        GameManager.Instance.bosHp.Init(this);
        Instantiate(uiBoss, GameManager.Instance.CV2);
        Time.timeScale = 0;
    }

    protected override void DoUpdate()
    {
        base.DoUpdate();
        skillTimer -= Time.deltaTime;
        if (enemyState != EnemyState.run && enemyState != EnemyState.idle) return;
        if (skillTimer > 0 || Mathf.Abs(PlayerControl.Instance.transform.position.x - transform.position.x) > skillReach) return;
        skillTimer = skillRate;
        enemyState = EnemyState.attack;
        animator.Play("Skill3", 0, 0);
    }

    /// <summary>The grab frame of "Skill3" (an animation event).</summary>
    void OnSkill3()
    {
        if (enemyState == EnemyState.attack) skill3.SetActive(true);
    }

    /// <summary>The end of "Skill3" (an animation event): lets the hero go.</summary>
    void OutSkill3()
    {
        skill3.SetActive(false);
        if (holding && PlayerControl.Instance != null) PlayerControl.Instance.OutHitBoss3();
        holding = false;
        if (enemyState == EnemyState.attack) SetState(EnemyState.run, "Run");
    }

    public void AttackPlayerSkill3(Transform t)
    {
        if (holding || enemyState == EnemyState.die) return;
        holding = true;
        PlayerControl.Instance.hit(damage * skillScale, false, t.position);
        PlayerControl.Instance.OnHitBoss3(t);
    }

    public override void die()
    {
        OutSkill3();
        base.die();
    }

    public override void DieCall()
    {
        OutSkill3();
        base.DieCall();
    }
}
