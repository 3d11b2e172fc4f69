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
		Sqr = base.gameObject.GetComponent<Light>().intensity * base.gameObject.GetComponent<Light>().intensity * ((base.gameObject.GetComponent<Light>().intensity < 0f) ? (-1) : 1);
	}

	private void Update()
	{
		if (Impact)
		{
			// The step is Sqr × 0.36 a second, 49 × 0.36 ≈ 17.6, so the light is gone in about 0.4 s
			// at any frame rate (about 24 frames at 60 fps).
			base.gameObject.GetComponent<Light>().intensity -= Time.deltaTime * Sqr * 0.36f;
			if (base.gameObject.GetComponent<Light>().intensity <= 0f)
			{
				UnityEngine.Object.Destroy(base.gameObject);
			}
		}
	}
}
