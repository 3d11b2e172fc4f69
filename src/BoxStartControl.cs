/*
 * A star chest of the level select's star bar: closed until the world's stars reach countStar,
 * then shown open.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoxStartControl : MonoBehaviour
{
    public int countStar;
    public Image img;
    public Sprite[] spr;

    public void ChangeMap(string mode, int indexm, int count)
    {
        img.sprite = spr[count >= countStar ? 1 : 0];
    }
}
