/*
 * Controls a rating prompt made of two panels in gobj: the prompt and a feedback form. Reopening
 * resets to the prompt, rate stores the rate flag, and sending feedback closes the popup and shows
 * message 16.
 */
using UnityEngine;
public class RateControl : MonoBehaviour
{
    public GameObject[] gobj;
    private void OnEnable()
    {
        gobj[0].SetActive(true);
        gobj[1].SetActive(false);
    }
    public void notnow()
    {
        gameObject.SetActive(false);
    }
    public void rate()
    {
        PlayerPrefs.SetInt("rate", 1);
        gameObject.SetActive(false);
    }

    public void feedBack()
    {
        gobj[0].SetActive(false);
        gobj[1].SetActive(true);
    }

    public void SendFeedBack()
    {
        notnow();
        MenuControl.Instance.notiEndless.Init(16);
    }
}
