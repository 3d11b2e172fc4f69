/*
 * Sword-skill visual. Each CallGround spawns a pooled ground effect at the chosen sword's x,
 * shakes the camera, plays a sound and counts one hit, and DeActive returns the visual to the
 * pool.
 */
using UnityEngine;

public class Skill1RenderControl : MonoBehaviour
{
	public Transform[] ListSword;
	private void DeActive()
	{
		if (gameObject.activeInHierarchy)
		{
			PoolPlayer.Instance.DesObj(transform);
		}
	}
	void CallGround(int index)
	{
		Transform eff = PoolPlayer.Instance.CreatePlayer("EffSwordSkill1");
		eff.position = new Vector3(ListSword[index].position.x, transform.position.y, transform.position.z);
		CameraControl.Instance.Shake(.3f);
		AudioControl.Instance.OpenPlayerAttack(8);
		InitUIPlayerControl.Instance.hitTextControl.Hit(1);
	}
}
