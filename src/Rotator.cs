/*
 * Each frame adds curve(time) × speed degrees to the Y angle and sets X and Z to zero; time never
 * resets.
 */
using UnityEngine;

public class Rotator : MonoBehaviour
{
	public AnimationCurve curve;

	public float speed;

	private float time;

	private void Update()
	{
		time += Time.deltaTime;
		base.transform.rotation = Quaternion.Euler(new Vector3(0f, base.transform.rotation.eulerAngles.y + curve.Evaluate(time) * speed, 0f));
	}
}
