/*
 * Both callbacks are empty, so this component adds no per-frame work or state.
 */
using UnityEngine;

public class Projectile : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}
}
