/*
 * Fills one end-of-game reward slot. A free slot shows a fixed sprite and label. Otherwise the
 * slot shows the gear's level badge and takes its sprite and name from the CreateGearControl lists
 * chosen by TypeGear and indexed by indexImage. ShowAds asks for a video reward only for a free
 * slot.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIGearEndGame : MonoBehaviour
{
    public Text t;
    public Image img;
    /// <summary>
    /// Set by Init so that ShowAds knows whether this slot is the free one.
    /// </summary>
    bool isfree = false;
    public GameObject levelObj;
    public Text levelTxt;
    public Sprite spr;
    public void Init(GearBase g, bool isFree = false)
    {
        isfree = isFree;
        // The free path never reads g, so g may be null here.
        if (isFree)
        {
            img.sprite = spr;
            levelObj.SetActive(false);
            t.text = "免费道具";
        }
        else
        {
            if (g == null)
            {
                // A null gear hides the whole slot.
                gameObject.SetActive(false);
            }
            else
            {
                // Level 0 hides the badge; levelGear 3 would show "+3".
                if (g.levelGear == 0)
                {
                    levelObj.SetActive(false);
                }
                else
                {
                    levelObj.SetActive(true);
                    levelTxt.text = "+" + g.levelGear;
                }
                // TypeGear 0 to 3 select the weapon, helmet, body and ring lists; any other value
                // leaves the sprite and text as they were. Names pass through replaceWord before
                // display.
                switch (g.TypeGear)
                {
                    case 0:
                        img.sprite = CreateGearControl.Instance.ListImgWeapon[g.indexImage];
                        t.text = rewaredSelectMapUI.replaceWord(CreateGearControl.Instance.ListNameWeapon[g.indexImage]);
                        break;
                    case 1:
                        img.sprite = CreateGearControl.Instance.ListImgHelmet[g.indexImage];
                        t.text = rewaredSelectMapUI.replaceWord(CreateGearControl.Instance.ListNameHelmet[g.indexImage]);
                        break;
                    case 2:
                        img.sprite = CreateGearControl.Instance.ListImgBody[g.indexImage];
                        t.text = rewaredSelectMapUI.replaceWord(CreateGearControl.Instance.ListNameBody[g.indexImage]);
                        break;
                    case 3:
                        img.sprite = CreateGearControl.Instance.ListImgRing[g.indexImage];
                        t.text = rewaredSelectMapUI.replaceWord(CreateGearControl.Instance.ListNameRing[g.indexImage]);
                        break;
                }
            }
        }
    }
    public void ShowAds()
    {
        if (isfree)
        {
            // Passes this slot to showVideoGetGear; non-free slots do nothing.
            GameManager.Instance.showVideoGetGear(this);
        }
    }
}
