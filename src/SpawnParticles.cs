/*
 * A preview tool that shows one particle prefab at a time and steps through the particles list
 * with the up and down arrow keys, wrapping at both ends. The current instance is destroyed before
 * the next one is spawned at the prefab's own position and rotation.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpawnParticles : MonoBehaviour
{
    public List<GameObject> particles = new List<GameObject>();

    private int index = 0; // default

    private GameObject currentParticle;

    void Start()
    {
        // The list must have at least one entry, because index 0 is read here. A null entry spawns
        // nothing.
        if (particles[index])
        {
            currentParticle =
                Instantiate(particles[index],
                            particles[index].transform.position,
                            particles[index].transform.rotation);

        }
    }
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.UpArrow))
        {
            index += 1;
            // Wraps forward: with 3 particles, index 2 becomes 3, which is above 2, so it resets
            // to 0.
            if (index > particles.Count - 1)
            {
                index = 0;
            }
            if (currentParticle)
            {
                Destroy(currentParticle);
                currentParticle = null;
            }
            if (particles[index])
            {
                currentParticle =
                    Instantiate(particles[index],
                                particles[index].transform.position,
                                particles[index].transform.rotation);

            }
        }
        else if (Input.GetKeyDown(KeyCode.DownArrow))
        {
            index -= 1;
            // Wraps backward: from 0, index becomes -1 and is set to Count - 1.
            if (index < 0)
            {
                index = particles.Count - 1;
            }
            if (currentParticle)
            {
                Destroy(currentParticle);
                currentParticle = null;
            }
            if (particles[index])
            {
                currentParticle =
                                   Instantiate(particles[index],
                                               particles[index].transform.position,
                                               particles[index].transform.rotation);

            }
        }
    }

}
