/*
 * The common enemy, on the Resources/Enemy prefabs. Once its spawn fade ends (EnemyBase.ChangeColor
 * plays "Run") it walks to the hero; its Run animation lets it attack (ChangeIsAttack), and in reach
 * it plays "Attack", whose hit frame (AttackHit) hurts the hero with its damage if still in reach.
 * A falling hit knocks it back and down, unless it is a boss or attacking; at 0 hp it dies, and its
 * Die animation's event despawns it.
 */
using UnityEngine;

public class EnemyControl : EnemyBase
{
    public float speed = 2f, reach = 1.2f, attackRate = 1.5f;
    protected float attackTimer;

    protected override void DoEnable()
    {
        attackTimer = attackRate;
    }

    protected override void DoUpdate()
    {
        if (enemyState == EnemyState.spawn || enemyState == EnemyState.die || PlayerControl.Instance == null) return;
        attackTimer -= Time.deltaTime;
        if (enemyState == EnemyState.attack || enemyState == EnemyState.fall) return;
        var hero = PlayerControl.Instance;
        if (GameStatesControl.Instance.gameState != GameStatesControl.GameState.playing || hero.playerState == PlayerControl.PlayerState.die)
        {
            SetState(EnemyState.idle, "Idle");
            return;
        }
        float dx = hero.transform.position.x - transform.position.x;
        transform.eulerAngles = new Vector3(0, dx > 0 ? 180 : 0, 0);
        if (Mathf.Abs(dx) > reach)
        {
            SetState(EnemyState.run, "Run");
            transform.position += new Vector3(Mathf.Sign(dx) * speed * Time.deltaTime, 0, 0);
        }
        else if (isAttack && attackTimer <= 0)
        {
            attackTimer = attackRate;
            enemyState = EnemyState.attack;
            animator.Play("Attack", 0, 0);
        }
        else SetState(EnemyState.idle, "Idle");
    }

    protected void SetState(EnemyState state, string anim)
    {
        if (enemyState == state) return;
        enemyState = state;
        animator.Play(anim, 0, 0);
    }

    /// <summary>The hit frame of "Attack" (an animation event).</summary>
    void AttackHit()
    {
        var hero = PlayerControl.Instance;
        if (enemyState == EnemyState.attack && hero != null && Mathf.Abs(hero.transform.position.x - transform.position.x) <= reach + 0.5f)
            hero.hit(damage, false, transform.position);
    }

    /// <summary>The end of "Attack" and "Fall" (an animation event).</summary>
    void OutAttack()
    {
        if (enemyState == EnemyState.attack || enemyState == EnemyState.fall) SetState(EnemyState.run, "Run");
    }

    public override void hit(float value, Vector3 PosAttack, bool isCreat)
    {
        base.hit(value, PosAttack, isCreat);
        Hurt(false, PosAttack.x);
    }

    public override void hit(float value, bool isFall, bool isCreat)
    {
        base.hit(value, isFall, isCreat);
        Hurt(isFall, PlayerControl.Instance.transform.position.x);
    }

    void Hurt(bool isFall, float fromX)
    {
        if (enemyState == EnemyState.die) return;
        if (hp <= 0)
        {
            die();
            return;
        }
        if (!isFall || isBoss || enemyState == EnemyState.spawn || enemyState == EnemyState.attack) return;
        transform.position += new Vector3(transform.position.x < fromX ? -1 : 1, 0, 0);
        enemyState = EnemyState.fall;
        animator.Play("Fall", 0, 0);
    }

    public override void die()
    {
        base.die();
        animator.Play("Die", 0, 0);
    }

    public override void DieCall()
    {
        base.DieCall();
        animator.Play("Die", 0, 0);
    }
}
