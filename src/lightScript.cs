/*
 * Fades the attached Light from intensity 7 and destroys its object once the intensity reaches
 * zero.
 */
using System;
using UnityEngine;

public class lightScript : MonoBehaviour
{
	private bool Impact;

	public float Sqr;

	private void Start()
	{
		Impact = true;
		base.gameObject.GetComponent<Light>().intensity = 7f;
		Sqr = base.gameObject.GetComponent<Light>().intensity * base.gameObject.GetComponent<Light>().intensity * (float)((base.gameObject.GetComponent<Light>().intensity < 0f) ? (-1) : 1);
	}

	private void Update()
	{
		if (Impact)
		{
			// The step is Sqr × 0.0001 ÷ deltaTime, so at 60 fps 49 × 0.0001 ÷ 0.0167 ≈ 0.29 per
			// frame, gone in about 24 frames.
			base.gameObject.GetComponent<Light>().intensity -= 1f / Time.deltaTime * Sqr * 0.0001f;
			if (base.gameObject.GetComponent<Light>().intensity <= 0f)
			{
				UnityEngine.Object.Destroy(base.gameObject);
			}
		}
	}
}
