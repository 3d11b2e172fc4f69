/*
 * The boss's health bar on the battle HUD (GameManager.bosHp): shown by Init when a boss spawns, it
 * follows the boss's hp and hides again when the boss dies or is gone.
 */
using UnityEngine;
using UnityEngine.UI;

public class BossHp : MonoBehaviour
{
    public Image bar;
    public Text t;
    EnemyBase boss;

    public void Init(EnemyBase b)
    {
        boss = b;
        gameObject.SetActive(true);
        Update();
    }

    void Update()
    {
        if (boss == null || !boss.gameObject.activeInHierarchy || boss.enemyState == EnemyBase.EnemyState.die)
        {
            gameObject.SetActive(false);
            return;
        }
        bar.fillAmount = Mathf.Max(0, boss.hp) / boss.OriHp;
        t.text = (int)Mathf.Max(0, boss.hp) + "/" + (int)boss.OriHp;
    }
}
