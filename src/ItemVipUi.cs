/*
 * Drives one VIP card. If the stored `"currentvip"` matches this card's `idVip`, the card offers a
 * daily gem claim, or shows "Collected" when `VipUIControl.checkVip` returns false. Otherwise it
 * offers a purchase that goes through `IapControl`. `Clickme` uses the `VipUIControl` saved by
 * `Init`, so `Init` must run first.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ItemVipUi : MonoBehaviour
{
    public Image img;
    public TextMeshProUGUI TextPrice;
    public VipInfo vipinfo;
    public float price;
    VipUIControl vip;
    public void Init(Sprite spr,VipUIControl v ) {
        img.sprite = spr;
        vip = v;
        // Only the card for the active VIP calls `v.img.init` with its own transform; other cards
        // skip it.
        if (PlayerPrefs.GetInt("currentvip") == vipinfo.idVip) {
            v.img.init(transform);
            if (v.checkVip(vipinfo)) {
                TextPrice.text = "<size=25>Collect</size>\n" + vipinfo.countGemDaily + "<sprite=1>";
            } else {
                TextPrice.text = "Collected";
            }
        }else
            TextPrice.text = "<size=25>Purchase</size>\n" + price + "$ <size=20>/month</size>";
    }

    public void Clickme() {
        AudioControl.Instance.OnButton();
        if(PlayerPrefs.GetInt("currentvip") == vipinfo.idVip) {
            if (vip.checkVip(vipinfo)) {
                // Gems are added to the value stored under `"gem"`, and the claim time is saved
                // under `"getvipdaily"` with `DateTime.Now.ToString()`.
                MenuControl.Instance.Gem = PlayerPrefs.GetFloat("gem") + vipinfo.countGemDaily;
                MenuControl.Instance.ShowNormalItemShop(1, vipinfo.countGemDaily);
                PlayerPrefs.SetString("getvipdaily",System.DateTime.Now.ToString());
                // Re-running `Init` with the same sprite refreshes the label from the new state.
                Init(img.sprite, vip);
            }
        } else {
            // Product id is `"vippack"` + `idVip` + `"1"`, e.g. `idVip` 2 gives `"vippack21"`.
            // Clicking the active VIP card when `checkVip` is false only plays the button sound.
            IapControl.Instance.BuyProductID("vippack" + vipinfo.idVip + "1");
        }
    }
}
