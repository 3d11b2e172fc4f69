/*
 * Drives a falling rock enemy. Either Init pins it kinematic at height 5.4 above the given x,
 * spawns a warning effect at the bottom of the screen and shakes the camera, then hands it to
 * physics after 1.5 seconds. A trigger with the ground or the player ends it through die, and hits
 * the player first.
 */
using PathologicalGames;
using UnityEngine;

public class RockControl : EnemyBase {
    public override void Init(float Pos, int l) {
        base.Init(Pos, l);
        rbody.velocity = Vector3.zero;
        rbody.isKinematic = true;
        gameObject.layer = LayerMask.NameToLayer("attackPlDash");
        transform.position = new Vector3(Pos, 5.4f, transform.position.z);

        PoolManager.Pools["effect"].Spawn("EffRockInit").position = new Vector3(Pos, -GameManager.Instance.ScreenHeight, 0);
        
        // Cancels any Invoke still pending on this component, so a repeated Init restarts the 1.5
        // s delay instead of an earlier Startroi releasing the rock early.
        CancelInvoke ();
		Invoke("Startroi",1.5f);
        CameraControl.Instance.Shake(1f);
    }
    public override void Init(Vector3 Pos, Vector3 Force, int l) {
        base.Init(Pos, Force, l);
        rbody.velocity = Vector3.zero;
        rbody.isKinematic = true;
        gameObject.layer = LayerMask.NameToLayer("attackPlDash");
        transform.position = new Vector3(Pos.x, 5.4f, transform.position.z);
        PoolManager.Pools["effect"].Spawn("EffRockInit").position = new Vector3(Pos.x, -GameManager.Instance.ScreenHeight, 0);
        CancelInvoke ();
        Invoke("Startroi",1.5f);
        CameraControl.Instance.Shake(1f);
    }

    void Startroi() {
        rbody.isKinematic = false;		
    }

    void OnTriggerEnter(Collider col) {

		if (col.gameObject.tag == "ground") {
			die();
		}
		if (col.gameObject.tag == "Player") {
			// Damage is applied before die runs.
			col.GetComponent<PlayerControl>().hit(damage,true);
			die();
		}
	}

    public override void die() {
        base.die();
        Des();
        CameraControl.Instance.Shake(0.3f);
        PoolManager.Pools["effect"].Spawn("EffRock").position = transform.position;
        
    }

    /// <summary>
    /// Same cleanup and effect as die, but without the camera shake.
    /// </summary>
    public override void DieCall() {
        base.DieCall();
        Des();
        PoolManager.Pools["effect"].Spawn("EffRock").position = transform.position;
    }
}
