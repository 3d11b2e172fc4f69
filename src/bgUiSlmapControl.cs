/*
 * The level select's background: one picture per world of ten levels. Change shows the world's
 * picture and, when asked, plays the change animation.
 */
using UnityEngine;
using UnityEngine.UI;

public class bgUiSlmapControl : MonoBehaviour
{
    public Image img;
    public Sprite[] spr;
    public Animator anim;

    public void Change(int index, bool isPlayAnim = false)
    {
        img.sprite = spr[index];
        if (isPlayAnim)
        {
            anim.Play("change", 0, 0);
        }
    }
}
