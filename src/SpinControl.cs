/*
 * The lucky wheel. Init opens it and, once a day, spins it for free: the wheel turns for timeSpin
 * seconds and stops on one of its itemSpin slots, whose HitMe grants that slot's goods, and
 * "timespin" keeps the day of that spin. Another Init on the same day only opens the wheel with
 * the come-back-tomorrow notice. close hides it; a spin it cuts short grants nothing and stays free.
 */
using System;
using System.Collections;
using UnityEngine;

public class SpinControl : MonoBehaviour
{
    public Sprite[] Itemspr;
    public itemSpin[] items;
    public Transform wheel;
    public float timeSpin = 3f;
    bool isSpin;

    public void Init()
    {
        gameObject.SetActive(true);
        if (isSpin)
        {
            return;
        }
        if (checkSpin())
        {
            StartCoroutine(Spin(UnityEngine.Random.Range(0, items.Length)));
        }
        else
        {
            MenuControl.Instance.notiEndless.Init(8);
        }
    }

    bool checkSpin()
    {
        return !PlayerPrefs.HasKey("timespin") || PlayerPrefs.GetString("timespin") == string.Empty
            || Convert.ToDateTime(PlayerPrefs.GetString("timespin")).Date < DateTime.Now.Date;
    }

    IEnumerator Spin(int index)
    {
        isSpin = true;
        // Five whole turns, then on to the slot; the wheel slows down towards the end.
        float end = 360f * 5 + 360f / items.Length * index;
        for (float t = 0; t < timeSpin; t += Time.deltaTime)
        {
            float k = t / timeSpin;
            wheel.eulerAngles = new Vector3(0, 0, -end * k * (2 - k));
            yield return null;
        }
        wheel.eulerAngles = new Vector3(0, 0, -end);
        isSpin = false;
        PlayerPrefs.SetString("timespin", DateTime.Now.ToString());
        items[index].HitMe();
    }

    public void close()
    {
        StopAllCoroutines();
        isSpin = false;
        gameObject.SetActive(false);
    }
}
