/*
 * On start, shows the red dot and plays the button sound when checkVip passes for the current VIP.
 */
using UnityEngine;

public class VipButton : MonoBehaviour
{
    public VipUIControl v;
    public GameObject redDot;
    void Start()
    {
        if (v.checkVip(GameStatesControl.Instance.vipCur))
        {
            redDot.SetActive(true);
            AudioControl.Instance.OnButton(0);
        }
    }
}
