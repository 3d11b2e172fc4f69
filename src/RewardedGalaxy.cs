/*
 * Shows a reward panel in one of three layouts and grants its reward on Collect. Init records the
 * layout index. Collect uses that index to set the matching PlayerPrefs flag before adding gold
 * and gems through MenuControl.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewardedGalaxy : MonoBehaviour
{
    private int indexRw;
    public Image bg;
    public Sprite[] spr;
    public GameObject[] bt;
    public GameObject[] video;

    public void Init(int index)
    {
        gameObject.SetActive(true);
        indexRw = index;
        if (index != 2)
        {
            // For index 0 or 1, the matching entry gets the background and its button and video,
            // and every other entry is hidden. bt and video need at least spr.Length items.
            for (int i = 0; i < spr.Length; i++)
            {
                if (i == index)
                {
                    bg.sprite = spr[i];
                    bt[i].SetActive(true);
                    video[i].SetActive(true);
                }
                else
                {
                    bt[i].SetActive(false);
                    video[i].SetActive(false);
                }
            }
        }
        else
        {
            video[0].SetActive(false);
            video[1].SetActive(false);
            bg.sprite = spr[2];
            bt[2].SetActive(true);
        }
    }

    public void Collect()
    {
        switch (indexRw)
        {
            case 0:
                PlayerPrefs.SetInt("rategalaxy", 1);
                break;
            case 1:
                PlayerPrefs.SetInt("rateidletap", 1);
                break;
        }

        gameObject.SetActive(false);
        // Every layout grants 200000 gold and 30 gems, and index 2 sets no flag.
        MenuControl.Instance.Gold = MenuControl.Instance.Gold + 200000;
        MenuControl.Instance.Gem = MenuControl.Instance.Gem + 30;
        MenuControl.Instance.checkGalaxy();
        MenuControl.Instance.callDailyBonus();
        MenuControl.Instance.ShowAllNormalItem(new int[] { 0, 1 }, new float[] { 200000, 30 });


    }
}
