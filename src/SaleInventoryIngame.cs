/*
 * Offers one discounted gear item for in-app purchase and shows a reward slot after a gear is
 * granted. Init picks the sprite, prompt text and product id from a gear type and tier, then asks
 * IapControl for a store price. Buy later passes the stored idProduct to IapControl, so Init must
 * run first. showInventory fills the first itemRewardShop slot from a GearBase and hides the rest.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class SaleInventoryIngame : MonoBehaviour
{
    /// <summary>
    /// Set in Awake with no check, so when two exist the later one overwrites the earlier.
    /// </summary>
    public static SaleInventoryIngame Instance;

    /// <summary>
    /// imgDo, tms and priceText show the offer's sprite, prompt and price.
    /// </summary>
    public Image imgDo;
    public TextMeshProUGUI tms;
    public Text priceText;
    /// <summary>
    /// Product id chosen by Init and read by Buy; it keeps its previous value until Init overwrites
    /// it.
    /// </summary>
    public string idProduct;

    /// <summary>
    /// Only element 0 is filled by showInventory; elements from 1 on are hidden.
    /// </summary>
    public itemRewardShop[] itemrewarded;

    /// <summary>
    /// Reward panel root; showInventory activates it, but nothing here hides it again.
    /// </summary>
    public GameObject rewardedObj;

    private void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Typegear 0, 1 or 2 selects the weapon, helmet or body list. indexGear 0, 1 or 2 maps to
    /// sprite index 0, 4 or 8, so tier 2 needs at least nine sprites in the list. Values outside
    /// these ranges change nothing.
    /// </summary>
    public void Init(int Typegear, int indexGear)
    {
        switch (Typegear)
        {
            case 0:
                switch (indexGear)
                {
                    case 0:
                        imgDo.sprite = CreateGearControl.Instance.ListImgWeapon[0];
                        tms.text = "您想要蓝色套装的武器吗";
                        idProduct = "saleweapon1";
                        // A null from getPrice makes the label fall back to a fixed price string;
                        // the three tiers fall back to 0.99, 1.99 and 3.99.
                        var priceStr = IapControl.Instance.getPrice(idProduct);
                        if (priceStr != null)
                        {
                            priceText.text = priceStr;
                        }
                        else
                        {
                            priceText.text = "0.99 $";
                        }
                        break;
                    case 1:
                        imgDo.sprite = CreateGearControl.Instance.ListImgWeapon[4];
                        tms.text = "您想要黄色套装的武器吗";
                        idProduct = "saleweapon2";
                        var priceStr2 = IapControl.Instance.getPrice(idProduct);
                        if (priceStr2 != null)
                        {
                            priceText.text = priceStr2;
                        }
                        else
                        {
                            priceText.text = "1.99 $";
                        }
                        break;
                    case 2:
                        imgDo.sprite = CreateGearControl.Instance.ListImgWeapon[8];
                        tms.text = "您想要红色套装的武器吗";
                        idProduct = "saleweapon3";
                        var priceStr3 = IapControl.Instance.getPrice(idProduct);
                        if (priceStr3 != null)
                        {
                            priceText.text = priceStr3;
                        }
                        else
                        {
                            priceText.text = "3.99 $";
                        }
                        break;
                }
                break;
            // Helmet offers follow the weapon pattern, with salehelmet ids and the same fallback
            // prices.
            case 1:
                switch (indexGear)
                {
                    case 0:
                        imgDo.sprite = CreateGearControl.Instance.ListImgHelmet[0];
                        tms.text = "您想要蓝色套装的头盔吗";
                        idProduct = "salehelmet1";
                        var priceStr = IapControl.Instance.getPrice(idProduct);
                        if (priceStr != null)
                        {
                            priceText.text = priceStr;
                        }
                        else
                        {
                            priceText.text = "0.99 $";
                        }
                        break;
                    case 1:
                        imgDo.sprite = CreateGearControl.Instance.ListImgHelmet[4];
                        tms.text = "您想要黄色套装的头盔吗";
                        idProduct = "salehelmet2";
                        var priceStr2 = IapControl.Instance.getPrice(idProduct);
                        if (priceStr2 != null)
                        {
                            priceText.text = priceStr2;
                        }
                        else
                        {
                            priceText.text = "1.99 $";
                        }
                        break;
                    case 2:
                        imgDo.sprite = CreateGearControl.Instance.ListImgHelmet[8];
                        tms.text = "您想要红色套装的头盔吗";
                        idProduct = "salehelmet3";
                        var priceStr3 = IapControl.Instance.getPrice(idProduct);
                        if (priceStr3 != null)
                        {
                            priceText.text = priceStr3;
                        }
                        else
                        {
                            priceText.text = "3.99 $";
                        }
                        break;
                }
                break;
            // Body armor offers use the ListImgBody sprites with the same tier-to-index mapping
            // and fallback prices.
            case 2:
                switch (indexGear)
                {
                    case 0:
                        imgDo.sprite = CreateGearControl.Instance.ListImgBody[0];
                        tms.text = "您想要蓝色套装的盔甲吗";
                        idProduct = "salearmor1";
                        var priceStr = IapControl.Instance.getPrice(idProduct);
                        if (priceStr != null)
                        {
                            priceText.text = priceStr;
                        }
                        else
                        {
                            priceText.text = "0.99 $";
                        }
                        break;
                    case 1:
                        imgDo.sprite = CreateGearControl.Instance.ListImgBody[4];
                        tms.text = "您想要黄色套装的盔甲吗";
                        idProduct = "salearmor2";
                        var priceStr2 = IapControl.Instance.getPrice(idProduct);
                        if (priceStr2 != null)
                        {
                            priceText.text = priceStr2;
                        }
                        else
                        {
                            priceText.text = "1.99 $";
                        }
                        break;
                    case 2:
                        imgDo.sprite = CreateGearControl.Instance.ListImgBody[8];
                        tms.text = "您想要红色套装的盔甲吗";
                        idProduct = "salearmor3";
                        var priceStr3 = IapControl.Instance.getPrice(idProduct);
                        if (priceStr3 != null)
                        {
                            priceText.text = priceStr3;
                        }
                        else
                        {
                            priceText.text = "3.99 $";
                        }
                        break;
                }
                break;
        }
    }

    /// <summary>
    /// Sends the current idProduct to IapControl; nothing here checks the result.
    /// </summary>
    public void Buy()
    {
        IapControl.Instance.BuyProductID(idProduct);
    }

    /// <summary>
    /// g.TypeGear 0 to 3 selects the weapon, helmet, body or ring sprite and name at g.indexImage,
    /// which are passed with count to slot 0. Any other type activates the panel without refilling
    /// slot 0. The loop then hides every later slot that is active in the hierarchy.
    /// </summary>
    public void showInventory(GearBase g, float count)
    {
        rewardedObj.SetActive(true);
        switch (g.TypeGear)
        {
            case 0:
                // The raw list name is passed on, without the replaceWord rewriting that
                // rewaredSelectMapUI applies.
                itemrewarded[0].Init(CreateGearControl.Instance.ListImgWeapon[g.indexImage],CreateGearControl.Instance.ListNameWeapon[g.indexImage],count);
                break;
            case 1:
                itemrewarded[0].Init(CreateGearControl.Instance.ListImgHelmet[g.indexImage], CreateGearControl.Instance.ListNameHelmet[g.indexImage], count);
                break;
            case 2:
                itemrewarded[0].Init(CreateGearControl.Instance.ListImgBody[g.indexImage], CreateGearControl.Instance.ListNameBody[g.indexImage], count);
                break;
            case 3:
                itemrewarded[0].Init(CreateGearControl.Instance.ListImgRing[g.indexImage], CreateGearControl.Instance.ListNameRing[g.indexImage], count);
                break;
        }

        // Starts at 1 so the slot just filled stays visible.
        for (int i = 1; i < itemrewarded.Length; i++)
        {
            if (itemrewarded[i].gameObject.activeInHierarchy)
            {
                itemrewarded[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Destroys the whole GameObject this component sits on, children included, at the end of the
    /// frame.
    /// </summary>
    public void Destroythis()
    {
        Destroy(this.gameObject);
    }
}
