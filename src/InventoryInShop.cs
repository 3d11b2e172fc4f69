/*
 * Sells gear packs from a shop screen. The gem-priced buy methods share one pattern: check the gem
 * balance held by MenuControl, subtract the price, roll a tier band in two stages, create one
 * item, add it to the inventory and show it. When gems fall short, they open the out-of-gems
 * prompt instead. The real-money buy methods only pass a product ID to IapControl. Start picks
 * which price label is visible, based on isIAP. Every buy method plays the same button sound,
 * whether or not the purchase went through.
 */
using UnityEngine;
using TMPro;
using System;
using UnityEngine.UI;

public class InventoryInShop : MonoBehaviour
{
    /// <summary>
    /// Used both as the gem threshold and as the amount subtracted, and shown in the label for gem
    /// packs.
    /// </summary>
    public float price;
    public TextMeshProUGUI tPrice;
    public infoPackInventoryInShop info;

    /// <summary>
    /// Selects the price label in Start. When true, t must be assigned, because it is dereferenced
    /// without a null check whenever a store price comes back.
    /// </summary>
    public bool isIAP;
    public Text t;
    // Start is called before the first frame update
    void Start()
    {
        if (!isIAP)
        {
            // Appends TextMeshPro's inline sprite tag, so a price of 50 renders as "50" followed
            // by sprite index 1.
            tPrice.text = price + "<sprite=1>";
            if (t != null)
            {
                t.gameObject.SetActive(false);
            }
        }
        else
        {
            // Always asks for the "setdestroyer1" price. If getPrice returns null, the TextMeshPro
            // label stays visible and t keeps its existing text.
            string p = IapControl.Instance.getPrice("setdestroyer1");
            if (p != null)
            {
                tPrice.gameObject.SetActive(false);
                t.text = p;
            }
        }
    }
    public void BuyFirstPack()
    {
        if (MenuControl.Instance.Gem >= price)
        {
            // The new balance is computed from the value stored under the "gem" PlayerPrefs key,
            // not from the Gem value just compared. The check and the deduction rely on the two
            // being equal.
            MenuControl.Instance.Gem = PlayerPrefs.GetFloat("gem") - price;
            GearBase gear = null;
            // Integer Random.Range excludes its max, so this is 0–99 and the branch has an 85%
            // chance. Otherwise, Range(0, 7) < 6 wins 6 times in 7. The overall odds are 85% for
            // band 0–1, about 12.9% for band 2–3, and about 2.1% for band 4–5.
            if (UnityEngine.Random.Range(0, 100) <85)
            {
                gear=CreateGearControl.Instance.CreateGear(UnityEngine.Random.Range(0, 2),UnityEngine.Random.Range(0,4),101, 0);
            }
            else
            {
                if (UnityEngine.Random.Range(0, 7) < 6)
                {
                    gear=CreateGearControl.Instance.CreateGear(UnityEngine.Random.Range(2, 4), UnityEngine.Random.Range(0, 4), 101, 0);
                }
                else
                {
                    gear=CreateGearControl.Instance.CreateGear(UnityEngine.Random.Range(4, 6), UnityEngine.Random.Range(0, 4), 101, 0);

                }
            }
            AddGearControl.AddGear(gear);
            MenuControl.Instance.showInventory(gear, 1f);
        }
        else
        {
            MenuControl.Instance.outOff.InitGameObj(2);
        }
        AudioControl.Instance.OnButton(0);
    }
    public void BuySecondPack()
    {
        if (MenuControl.Instance.Gem >= price)
        {
            MenuControl.Instance.Gem = PlayerPrefs.GetFloat("gem") - price;
            GearBase gear = null;
            // Same two-stage roll as the first pack, with every band shifted up by two: 2–3, 4–5
            // and 6–7.
            if (UnityEngine.Random.Range(0, 100) < 85)
            {
                gear=CreateGearControl.Instance.CreateGear(UnityEngine.Random.Range(2, 4), UnityEngine.Random.Range(0, 4), 101, 0);
            }
            else
            {
                if (UnityEngine.Random.Range(0, 7) < 6)
                {
                    gear=CreateGearControl.Instance.CreateGear(UnityEngine.Random.Range(4, 6), UnityEngine.Random.Range(0, 4), 101, 0);
                }
                else
                {
                    gear=CreateGearControl.Instance.CreateGear(UnityEngine.Random.Range(6, 8), UnityEngine.Random.Range(0, 4), 101, 0);

                }
            }
            AddGearControl.AddGear(gear);
            MenuControl.Instance.showInventory(gear, 1f);
        }
        else
        {
            MenuControl.Instance.outOff.InitGameObj(2);
        }
        AudioControl.Instance.OnButton(0);
    }
    public void BuyThirdPack()
    {
        if (MenuControl.Instance.Gem >= price)
        {
            MenuControl.Instance.Gem = PlayerPrefs.GetFloat("gem") - price;
            GearBase gear = null;
            // Bands are shifted up by two again, to 4–5, 6–7 and 8–9, with the same 85% / 12.9% /
            // 2.1% split.
            if (UnityEngine.Random.Range(0, 100) < 85)
            {
                gear=CreateGearControl.Instance.CreateGear(UnityEngine.Random.Range(4, 6), UnityEngine.Random.Range(0, 4), 101, 0);
            }
            else
            {
                if (UnityEngine.Random.Range(0, 7) < 6)
                {
                    gear=CreateGearControl.Instance.CreateGear(UnityEngine.Random.Range(6, 8), UnityEngine.Random.Range(0, 4), 101, 0);
                }
                else
                {
                    gear=CreateGearControl.Instance.CreateGear(UnityEngine.Random.Range(8, 10), UnityEngine.Random.Range(0, 4), 101, 0);

                }
            }
            AddGearControl.AddGear(gear);
            MenuControl.Instance.showInventory(gear, 1f);
        }
        else
        {
            MenuControl.Instance.outOff.InitGameObj(2);
        }
        AudioControl.Instance.OnButton(0);
    }
    public void BuyFourPack()
    {
        if (MenuControl.Instance.Gem >= price)
        {
            MenuControl.Instance.Gem = PlayerPrefs.GetFloat("gem") - price;
            GearBase gear = null;
            // This pack uses different odds. There is a 70% chance of band 5–6; otherwise 5 in 7
            // gives band 7–8 (about 21.4% overall) and the remaining 2 in 7 gives band 9–10 (about
            // 8.6%).
            if (UnityEngine.Random.Range(0, 100) < 70)
            {
                gear=CreateGearControl.Instance.CreateGear(UnityEngine.Random.Range(5, 7), UnityEngine.Random.Range(0, 4), 101, 0);
            }
            else
            {
                if (UnityEngine.Random.Range(0, 7) < 5)
                {
                    gear=CreateGearControl.Instance.CreateGear(UnityEngine.Random.Range(7, 9), UnityEngine.Random.Range(0, 4), 101, 0);
                }
                else
                {
                    gear=CreateGearControl.Instance.CreateGear(UnityEngine.Random.Range(9, 11), UnityEngine.Random.Range(0, 4), 101, 0);

                }
            }
            AddGearControl.AddGear(gear);
            MenuControl.Instance.showInventory(gear, 1f);
        }
        else
        {
            // Nothing is deducted or created on this path; only the prompt opens.
            MenuControl.Instance.outOff.InitGameObj(2);
        }
        AudioControl.Instance.OnButton(0);
    }
    public void BuyFivePack()
    {
        // No gem check or item grant happens here; whatever follows the purchase is left to
        // IapControl.
        IapControl.Instance.BuyProductID("setdestroyer1");
        AudioControl.Instance.OnButton(0);
    }
    public void BuyPurplePack()
    {
        IapControl.Instance.BuyProductID("setpurple");
        AudioControl.Instance.OnButton(0);
    }
    public void BuyGreenack()
    {
        IapControl.Instance.BuyProductID("setgreen");
        AudioControl.Instance.OnButton(0);
    }
    public void BuyPackack()
    {
        IapControl.Instance.BuyProductID("setblue");
        AudioControl.Instance.OnButton(0);
    }
    public void ShowInfoPack1()
    {
        // Passes a literal string, with embedded line breaks, to the info panel. The percentages
        // are fixed text, not computed from the rolls in the buy methods.
        info.Init(" * 80% get  items Rare. \n * 20% get items Epic.");
    }
    public void ShowInfoPack2()
    {
        info.Init(" * 50% get  items Rare. \n * 50% get items Epic.");
    }
    public void ShowInfoPack3()
    {
        info.Init(" * 80% get  items Epic. \n * 20% get items Legend.");
    }
    public void ShowInfoPack4()
    {
        info.Init(" * 50% get  items Epic. \n * 50% get items Legend.");
    }
}
