/*
 * Sets the main texture offset to Time.time times scrollSpeed each frame, so speed (0.5, 0) at 3
 * seconds gives (1.5, 0).
 */
using UnityEngine;

public class TextureAnim : MonoBehaviour
{
    public Vector2 scrollSpeed;
    public Renderer rend;

    void Start()
    {
        rend = GetComponent<Renderer>();
    }

    // Update is called once per frame
    void Update()
    {
        Vector2 offset = Time.time * scrollSpeed;
        rend.material.SetTextureOffset("_MainTex", new Vector2(offset.x, offset.y));
    }
}
