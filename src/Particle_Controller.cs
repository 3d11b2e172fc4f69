/*
 * Optionally moves the particle renderer onto a named sorting layer at start, and when
 * destoryAfterEndPlay is set, destroys the object once no audio and no particle system in it or
 * its children is playing.
 */
using System;
using UnityEngine;

public class Particle_Controller : MonoBehaviour
{
	public string sortingLayerName;

	public bool destoryAfterEndPlay;

	private void Start()
	{
		// An empty name leaves the renderer's layer unchanged.
		if (sortingLayerName.Length <= 0)
		{
			return;
		}
		if (base.GetComponent<ParticleSystem>())
		{
			base.GetComponent<ParticleSystem>().GetComponent<Renderer>().sortingLayerName = sortingLayerName;
		}
		else if (base.GetComponent<ParticleEmitter>())
		{
			base.GetComponent<ParticleEmitter>().GetComponent<Renderer>().sortingLayerName = sortingLayerName;
		}
	}

	private void Update()
	{
		if ((!base.GetComponent<AudioSource>() || !base.GetComponent<AudioSource>().isPlaying) && destoryAfterEndPlay && !ParticlePlaying(base.transform))
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}

	/// <summary>
	/// Searches depth-first through the hierarchy and stops at the first playing system.
	/// </summary>
	private bool ParticlePlaying(Transform p_Transform)
	{
		if (p_Transform.GetComponent<ParticleSystem>() && p_Transform.GetComponent<ParticleSystem>().isPlaying)
		{
			return true;
		}
		for (int i = 0; i < p_Transform.childCount; i++)
		{
			if (ParticlePlaying(p_Transform.GetChild(i)))
			{
				return true;
			}
		}
		return false;
	}
}
