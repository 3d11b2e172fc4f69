/*
 * Pooled projectile that copies the player's current damage at launch, slides horizontally each
 * frame and damages every enemy it enters until a 5-second timer returns it to the pool.
 */
using UnityEngine;

public class Skill3RenderControl : MonoBehaviour
{
	public float speed;
	float damage;

	public void Init(Transform trs)
	{
		transform.position = trs.position + new Vector3(0, 0, -1f);
		transform.right = trs.right;
		damage = PlayerControl.Instance.CurrentDame;
		Invoke("Deactive", 5);
	}

	void Update()
	{
		// Only the x of the facing direction is used, so the shot never changes height or depth.
		transform.position += new Vector3(transform.right.x, 0, 0) * speed * Time.smoothDeltaTime;
	}
	void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.tag == "enemy")
		{
			// Random.Range with ints returns 0 to 99. With a crit chance of 25, rolls 0 to 25 (26
			// values) deal damage times 2 plus the bonus scale.
			if (Random.Range(0, 100) <= PlayerControl.Instance.PerScreat + PlayerControl.Instance.critalBonus)
			{
				col.GetComponent<EnemyBase>().hit(damage * (2f + PlayerControl.Instance.CreateDamageSacle), true, true);
			}
			else
			{
				col.GetComponent<EnemyBase>().hit(damage, true, false);
			}
			InitUIPlayerControl.Instance.hitTextControl.Hit(1);
		}
	}
	void Deactive()
	{
		if (gameObject.activeInHierarchy)
		{
			PoolPlayer.Instance.DesObj(transform);
		}
	}
}
