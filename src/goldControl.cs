/*
 * A gold coin dropped by a killed enemy (the "gold" item of the item pool). Init places it on the
 * ground below where the enemy fell; the hero picks it up by touching it (PlayerControl's trigger
 * calls Des), which adds its amount, raised by the gold bonuses of the gear (rtValue.Gold), the
 * GoldGain passive (Passiveskill1value) and the VIP tier (increaseGold), all in percent, to the
 * saved gold and to the level's takings (GameManager.goldLevel), shows it and despawns the coin.
 */
using PathologicalGames;
using UnityEngine;

public class goldControl : MonoBehaviour
{
    float value;

    public void Init(float gold, Vector3 pos)
    {
        value = gold;
        RaycastHit h;
        float y = Physics.Raycast(pos, Vector3.down, out h, 20, 1 << 17) ? h.point.y + 0.3f : pos.y;
        transform.position = new Vector3(pos.x + Random.Range(-1f, 1f), y, 0);
    }

    public void Des()
    {
        if (!gameObject.activeInHierarchy) return;
        float bonus = PlayerControl.Instance.rtValue.Gold + PlayerPrefs.GetFloat("Passiveskill1value") + GameStatesControl.Instance.vipCur.increaseGold;
        float gold = value * (1 + bonus / 100);
        PlayerPrefs.SetFloat("gold", PlayerPrefs.GetFloat("gold") + gold);
        GameManager.Instance.goldLevel += gold;
        GameManager.Instance.CreateTextGold(gold, transform.position);
        PoolManager.Pools["item"].Despawn(transform);
    }
}
