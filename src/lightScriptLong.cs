/*
 * Fades the attached Light from intensity 5 with a smaller factor and destroys its object at zero.
 */
using System;
using UnityEngine;

public class lightScriptLong : MonoBehaviour
{
	private bool Impact;

	public float Sqr;

	private void Start()
	{
		Impact = true;
		base.gameObject.GetComponent<Light>().intensity = 5f;
		Sqr = base.gameObject.GetComponent<Light>().intensity * base.gameObject.GetComponent<Light>().intensity * (float)((base.gameObject.GetComponent<Light>().intensity < 0f) ? (-1) : 1);
	}

	private void Update()
	{
		if (Impact)
		{
			// At 60 fps 25 × 0.00005 ÷ 0.0167 ≈ 0.075 per frame, about 67 frames from 5 to 0; the
			// step grows as frame time shrinks.
			base.gameObject.GetComponent<Light>().intensity -= 1f / Time.deltaTime * Sqr * 0.00005f;
			if (base.gameObject.GetComponent<Light>().intensity <= 0f)
			{
				UnityEngine.Object.Destroy(base.gameObject);
			}
		}
	}
}
