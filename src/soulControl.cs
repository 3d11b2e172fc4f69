/*
 * Pooled soul pickup that drifts upward at first, then after a random 0.4 to 0.7 seconds homes in
 * on the player's centre. On touching the Player it stops its particles and despawns into the
 * "effect" pool one second later, so the particles can finish.
 */
using UnityEngine;
using PathologicalGames;

public class soulControl : MonoBehaviour {
    bool movetoPlayer;
    public float speed;
    public ParticleSystem _pa;
    public void Init(Transform trs) {
        transform.position = trs.position;
        movetoPlayer = false;
        _pa.Play();
        // Clears timers left from an earlier use of this pooled object before scheduling the
        // switch to homing.
        CancelInvoke();
        Invoke("ChangeMove", Random.Range(.4f, .7f));
    }
    void Update() {
        if (movetoPlayer) {
            if (PlayerControl.Instance != null) {
                transform.position = Vector3.MoveTowards(transform.position, PlayerControl.Instance.center.position, speed * Time.smoothDeltaTime);
            }
        } else {
            transform.position += new Vector3(0, 1, 0) * speed * Time.smoothDeltaTime;
        }
    }
    void ChangeMove() {
        movetoPlayer = true;
    }
    public void sTop() {
        _pa.Stop();
        Invoke("Des", 1f);
    }
    void Des() {
        // Skips the despawn if the object is already inactive.
        if (gameObject.activeInHierarchy) {
            PoolManager.Pools["effect"].Despawn(transform);
        }
    }
    void OnTriggerEnter(Collider col) {
        if (col.gameObject.tag == "Player") {
            sTop();
        }
    }
}
