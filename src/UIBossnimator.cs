/*
 * des resets timeScale to 1 before destroying this object.
 */
using UnityEngine;

public class UIBossnimator : MonoBehaviour
{
	void des()
	{
		Time.timeScale = 1f;
		Destroy(gameObject);
	}
}
