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
		Sqr = base.gameObject.GetComponent<Light>().intensity * base.gameObject.GetComponent<Light>().intensity * ((base.gameObject.GetComponent<Light>().intensity < 0f) ? (-1) : 1);
	}

	private void Update()
	{
		if (Impact)
		{
			// Sqr × 0.18 a second, 25 × 0.18 = 4.5, so it fades from 5 to 0 in about 1.1 s at any
			// frame rate (about 67 frames at 60 fps).
			base.gameObject.GetComponent<Light>().intensity -= Time.deltaTime * Sqr * 0.18f;
			if (base.gameObject.GetComponent<Light>().intensity <= 0f)
			{
				UnityEngine.Object.Destroy(base.gameObject);
			}
		}
	}
}
