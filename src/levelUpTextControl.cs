/*
 * Destroys its own object two seconds after it first starts.
 */
using UnityEngine;

public class levelUpTextControl : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        Destroy(gameObject, 2);
    }
}
