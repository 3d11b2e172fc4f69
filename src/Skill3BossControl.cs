/*
 * Reports a Player-tagged collider entering this trigger to boss.AttackPlayerSkill3.
 */
using UnityEngine;
using PathologicalGames;
public class Skill3BossControl : MonoBehaviour {
    public Boss3Control boss;
    void OnTriggerEnter(Collider col) {
        if (col.gameObject.tag == "Player") {
            boss.AttackPlayerSkill3(transform);
        }
    }
}
