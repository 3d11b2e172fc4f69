/*
 * Fills a gear detail panel from one GearBase and carries out the sell, unequip, equip, upgrade
 * and lock actions on that piece. Init must run first: it caches the piece in _g and stores the
 * upgrade and sell prices that the action methods and the two text helpers read later. TypeGear 0
 * to 4 (weapon, helmet, body, ring, wing) picks the sprite list, name list, property formatter and
 * price base value, while the rarity label comes from the rounded TypeRate and the image index.
 * Actions record the change through AddGearControl, update the matching PlayerControl slot,
 * refresh the lists through GearUIControl and then close the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System;

public class InfoGearUIControl : MonoBehaviour
{
    public Image imgAva;
    public Image lockImg;
    public Text TypeText;
    public Text typeProperties;
    public Text NameGearText;
    public Text levelGearText;
    /// <summary>
    /// One entry per property row. Each Text's parent object is shown or hidden as a whole, so
    /// hiding a row also hides anything else under that parent.
    /// </summary>
    public Text[] propertiesText;
    public TextMeshProUGUI valueText;
    /// <summary>
    /// Shows either the next upgrade cost or, at the level cap, a fixed marker. ShowUpgradeText
    /// picks between the two.
    /// </summary>
    public TextMeshProUGUI priceUpgradeText;
    /// <summary>
    /// This label may be left unassigned, because Init checks it for null before writing the sell
    /// price.
    /// </summary>
    public TextMeshProUGUI priceSellText;

    /// <summary>
    /// Init caches this from ReturnPriceUpgrade. Upgrade and UpgradeInchar compare it against the
    /// saved gold, so it is only correct for the _g set by the last Init.
    /// </summary>
    private float priceUpgrade;
    /// <summary>
    /// Init caches this. Sell still reads it after clearing _g, which is why the value lives in a
    /// field.
    /// </summary>
    private float priceSell;
    /// <summary>
    /// Index 0 is the locked sprite and index 1 the unlocked one, in both Init and LockG.
    /// </summary>
    public Sprite[] lockSpr;
    /// <summary>
    /// The piece currently shown. Every action method dereferences it, so calling one before Init
    /// fails with a null reference.
    /// </summary>
    GearBase _g;
    /// <summary>
    /// g is the piece to show and gChar the piece to compare against. isInChar true means the panel
    /// opens from the character view, where only the piece's own total is printed and gChar is
    /// never read. Upgrade calls this again after each level-up so every label and price reflects
    /// the new level.
    /// </summary>
    public void Init(GearBase g, GearBase gChar, bool isInChar = false)
    {
        this.gameObject.SetActive(true);
        _g = g;
        // The lock icon is set from the saved flag on every call, so a reused panel never keeps
        // the previous piece's icon.
        if (g.isLock)
        {
            lockImg.sprite = lockSpr[0];
        }
        else
        {
            lockImg.sprite = lockSpr[1];
        }
        // The comparison text is built only outside the character view.
        if (!isInChar)
        {
            if (gChar != null)
            {
                // f is the equipped total minus the shown total, each being OriValue plus
                // valueUpgrade. Example: equipped 10 and shown 12 gives f = -2, and the green
                // branch prints "12.00 (+2.00)". Equipped 15 and shown 12 gives f = 3, and the red
                // branch prints "12.00 (-3.00)".
                float f = gChar.OriValue + gChar.valueUpgrade - g.OriValue - g.valueUpgrade;
                // A tie (f = 0) counts as no loss and takes the green branch with "+0.00".
                if (f <= 0)
                {
                    valueText.text = string.Format("{0}   <color=green> (+{1})<sprite=6></color>", (g.OriValue + g.valueUpgrade).ToString("F"), Mathf.Abs(f).ToString("F"));
                }
                else
                {
                    // Sprite 7 marks a loss, while sprite 6 in the branches above marks a gain.
                    valueText.text = string.Format("{0}   <color=red> (-{1})<sprite=7></color>", (g.OriValue + g.valueUpgrade).ToString("F"), f.ToString("F"));
                }
            }
            else
            {
                // With nothing equipped, the whole value of the shown piece is presented as the
                // gain.
                valueText.text = string.Format("{0}   <color=green> (+{1})<sprite=6></color>", (g.OriValue + g.valueUpgrade).ToString("F"), g.OriValue + g.valueUpgrade);
            }
        }
        else
        {
            // Character view shows just the total with two decimals, for example 12.5 becomes
            // "12.50".
            valueText.text = (g.OriValue + g.valueUpgrade).ToString("F");
        }
        // A TypeGear outside 0 to 4 matches no case. The sprite, name, properties, TypeText and
        // cached prices then keep whatever the previous Init set.
        switch (g.TypeGear)
        {
            case 0:
                {
                    // indexImage indexes both the sprite list and the name list of the type, so
                    // both lists must be at least as long as the largest index in use.
                    imgAva.sprite = CreateGearControl.Instance.ListImgWeapon[g.indexImage];
                    // The raw name passes through rewaredSelectMapUI.replaceWord before display.
                    NameGearText.text = rewaredSelectMapUI.replaceWord(CreateGearControl.Instance.ListNameWeapon[g.indexImage]);
                    // Header for the main stat of this gear type. Each case writes its own label.
                    typeProperties.text = "攻击";
                    // Row i is shown and filled when the piece has more than i properties,
                    // otherwise its parent is hidden. With three rows and two properties, rows 0
                    // and 1 show and row 2 hides. The activeInHierarchy checks only skip SetActive
                    // when the state already matches.
                    for (int i = 0; i < propertiesText.Length; i++)
                    {
                        if (i < g.indexProperties.Count)
                        {
                            if (!propertiesText[i].transform.parent.gameObject.activeInHierarchy)
                            {
                                propertiesText[i].transform.parent.gameObject.SetActive(true);
                            }
                            propertiesText[i].text = CreateGearControl.Instance.ShowInfoWeaponProperties(g, i);
                        }
                        else
                        {
                            if (propertiesText[i].transform.parent.gameObject.activeInHierarchy)
                            {
                                propertiesText[i].transform.parent.gameObject.SetActive(false);
                            }
                        }
                    }
                    // Weapons use base value 4 for both prices. Helmets and body use 3.2, and
                    // rings and wings use 2.8.
                    priceUpgrade = ReturnPriceUpgrade(4f);

                    priceSell = ReturnPriceSell(4f);
                    // Rounded TypeRate picks the rarity: 4 is legend, 20 is epic and 76 is rare.
                    // Any other value leaves TypeText as it was. Within a rarity, indexImage 0–3
                    // gives tier I, 4–7 tier II and 8 or more tier III, each with its own color
                    // tag. The English rarity word is swapped for a localized one after the outer
                    // switch.
                    switch (Mathf.RoundToInt(g.TypeRate))
                    {
                        case 4:
                            if (g.indexImage < 4)
                            {
                                this.TypeText.text = "<color=#64bc50>Legend I</color>";
                            }
                            else if (g.indexImage < 8)
                            {
                                this.TypeText.text = "<color=#b7b144>Legend II</color>";
                            }
                            else
                            {
                                this.TypeText.text = "<color=#b74444>Legend III</color>";
                            }
                            break;
                        case 20:
                            if (g.indexImage < 4)
                            {
                                this.TypeText.text = "<color=#64bc50>Epic I</color>";
                            }
                            else if (g.indexImage < 8)
                            {
                                this.TypeText.text = "<color=#b7b144>Epic II</color>";
                            }
                            else
                            {
                                this.TypeText.text = "<color=#b74444>Epic III</color>";
                            }
                            break;
                        case 76:
                            if (g.indexImage < 4)
                            {
                                this.TypeText.text = "<color=#64bc50>Rare I</color>";
                            }
                            else if (g.indexImage < 8)
                            {
                                this.TypeText.text = "<color=#b7b144>Rare II</color>";
                            }
                            else
                            {
                                this.TypeText.text = "<color=#b74444>Rare III</color>";
                            }
                            break;

                    }
                    break;
                }
            // Helmet case, using the same layout as the weapon case with the helmet lists and
            // formatter.
            case 1:
                {
                    imgAva.sprite = CreateGearControl.Instance.ListImgHelmet[g.indexImage];
                    NameGearText.text = rewaredSelectMapUI.replaceWord(CreateGearControl.Instance.ListNameHelmet[g.indexImage]);
                    typeProperties.text = "生命";
                    for (int i = 0; i < propertiesText.Length; i++)
                    {
                        if (i < g.indexProperties.Count)
                        {
                            if (!propertiesText[i].transform.parent.gameObject.activeInHierarchy)
                            {
                                propertiesText[i].transform.parent.gameObject.SetActive(true);
                            }
                            propertiesText[i].text = CreateGearControl.Instance.ShowInfoHelmetProperties(g, i);
                        }
                        else
                        {
                            if (propertiesText[i].transform.parent.gameObject.activeInHierarchy)
                            {
                                propertiesText[i].transform.parent.gameObject.SetActive(false);
                            }
                        }
                    }
                    // Helmet prices use base 3.2, the same as body.
                    priceUpgrade = ReturnPriceUpgrade(3.2f);

                    priceSell = ReturnPriceSell(3.2f);


                    // Same rarity and tier mapping as the weapon case.
                    switch (Mathf.RoundToInt(g.TypeRate))
                    {
                        case 4:
                            if (g.indexImage < 4)
                            {
                                this.TypeText.text = "<color=#64bc50>Legend I</color>";
                            }
                            else if (g.indexImage < 8)
                            {
                                this.TypeText.text = "<color=#b7b144>Legend II</color>";
                            }
                            else
                            {
                                this.TypeText.text = "<color=#b74444>Legend III</color>";
                            }
                            break;
                        case 20:
                            if (g.indexImage < 4)
                            {
                                this.TypeText.text = "<color=#64bc50>Epic I</color>";
                            }
                            else if (g.indexImage < 8)
                            {
                                this.TypeText.text = "<color=#b7b144>Epic II</color>";
                            }
                            else
                            {
                                this.TypeText.text = "<color=#b74444>Epic III</color>";
                            }
                            break;
                        case 76:
                            if (g.indexImage < 4)
                            {
                                this.TypeText.text = "<color=#64bc50>Rare I</color>";
                            }
                            else if (g.indexImage < 8)
                            {
                                this.TypeText.text = "<color=#b7b144>Rare II</color>";
                            }
                            else
                            {
                                this.TypeText.text = "<color=#b74444>Rare III</color>";
                            }
                            break;

                    }
                    break;
                }
            // Body case. Sell, Remove and Equid reopen the armor list for this type.
            case 2:
                {
                    imgAva.sprite = CreateGearControl.Instance.ListImgBody[g.indexImage];
                    NameGearText.text = rewaredSelectMapUI.replaceWord(CreateGearControl.Instance.ListNameBody[g.indexImage]);
                    typeProperties.text = "护甲";
                    for (int i = 0; i < propertiesText.Length; i++)
                    {
                        if (i < g.indexProperties.Count)
                        {
                            if (!propertiesText[i].transform.parent.gameObject.activeInHierarchy)
                            {
                                propertiesText[i].transform.parent.gameObject.SetActive(true);
                            }
                            propertiesText[i].text = CreateGearControl.Instance.ShowInfoBodyProperties(g, i);
                        }
                        else
                        {
                            if (propertiesText[i].transform.parent.gameObject.activeInHierarchy)
                            {
                                propertiesText[i].transform.parent.gameObject.SetActive(false);
                            }
                        }
                    }
                    // Body prices use base 3.2.
                    priceUpgrade = ReturnPriceUpgrade(3.2f);
                    priceSell = ReturnPriceSell(3.2f);

                    switch (Mathf.RoundToInt(g.TypeRate))
                    {
                        case 4:
                            if (g.indexImage < 4)
                            {
                                this.TypeText.text = "<color=#64bc50>Legend I</color>";
                            }
                            else if (g.indexImage < 8)
                            {
                                this.TypeText.text = "<color=#b7b144>Legend II</color>";
                            }
                            else
                            {
                                this.TypeText.text = "<color=#b74444>Legend III</color>";
                            }
                            break;
                        case 20:
                            if (g.indexImage < 4)
                            {
                                this.TypeText.text = "<color=#64bc50>Epic I</color>";
                            }
                            else if (g.indexImage < 8)
                            {
                                this.TypeText.text = "<color=#b7b144>Epic II</color>";
                            }
                            else
                            {
                                this.TypeText.text = "<color=#b74444>Epic III</color>";
                            }
                            break;
                        case 76:
                            if (g.indexImage < 4)
                            {
                                this.TypeText.text = "<color=#64bc50>Rare I</color>";
                            }
                            else if (g.indexImage < 8)
                            {
                                this.TypeText.text = "<color=#b7b144>Rare II</color>";
                            }
                            else
                            {
                                this.TypeText.text = "<color=#b74444>Rare III</color>";
                            }
                            break;

                    }
                    break;
                }
            // Ring case, with its own lists and formatter.
            case 3:
                {
                    imgAva.sprite = CreateGearControl.Instance.ListImgRing[g.indexImage];
                    NameGearText.text = rewaredSelectMapUI.replaceWord(CreateGearControl.Instance.ListNameRing[g.indexImage]);
                    typeProperties.text = "暴击伤害";
                    for (int i = 0; i < propertiesText.Length; i++)
                    {
                        if (i < g.indexProperties.Count)
                        {
                            if (!propertiesText[i].transform.parent.gameObject.activeInHierarchy)
                            {
                                propertiesText[i].transform.parent.gameObject.SetActive(true);
                            }
                            propertiesText[i].text = CreateGearControl.Instance.ShowInfoRingProperties(g, i);
                        }
                        else
                        {
                            if (propertiesText[i].transform.parent.gameObject.activeInHierarchy)
                            {
                                propertiesText[i].transform.parent.gameObject.SetActive(false);
                            }
                        }
                    }
                    // Ring prices use base 2.8, the same as wings.
                    priceUpgrade = ReturnPriceUpgrade(2.8f);
                    priceSell = ReturnPriceSell(2.8f);

                    switch (Mathf.RoundToInt(g.TypeRate))
                    {
                        case 4:
                            if (g.indexImage < 4)
                            {
                                this.TypeText.text = "<color=#64bc50>Legend I</color>";
                            }
                            else if (g.indexImage < 8)
                            {
                                this.TypeText.text = "<color=#b7b144>Legend II</color>";
                            }
                            else
                            {
                                this.TypeText.text = "<color=#b74444>Legend III</color>";
                            }
                            break;
                        case 20:
                            if (g.indexImage < 4)
                            {
                                this.TypeText.text = "<color=#64bc50>Epic I</color>";
                            }
                            else if (g.indexImage < 8)
                            {
                                this.TypeText.text = "<color=#b7b144>Epic II</color>";
                            }
                            else
                            {
                                this.TypeText.text = "<color=#b74444>Epic III</color>";
                            }
                            break;
                        case 76:
                            if (g.indexImage < 4)
                            {
                                this.TypeText.text = "<color=#64bc50>Rare I</color>";
                            }
                            else if (g.indexImage < 8)
                            {
                                this.TypeText.text = "<color=#b7b144>Rare II</color>";
                            }
                            else
                            {
                                this.TypeText.text = "<color=#b74444>Rare III</color>";
                            }
                            break;

                    }
                    break;
                }
            // Wing case. Equid adds a player-level requirement for this type.
            case 4:
                {
                    imgAva.sprite = CreateGearControl.Instance.ListImgWing[g.indexImage];
                    NameGearText.text = rewaredSelectMapUI.replaceWord(CreateGearControl.Instance.ListNameWing[g.indexImage]);
                    typeProperties.text = "伤害";
                    for (int i = 0; i < propertiesText.Length; i++)
                    {
                        if (i < g.indexProperties.Count)
                        {
                            if (!propertiesText[i].transform.parent.gameObject.activeInHierarchy)
                            {
                                propertiesText[i].transform.parent.gameObject.SetActive(true);
                            }
                            propertiesText[i].text = CreateGearControl.Instance.ShowInfoWingProperties(g, i);
                        }
                        else
                        {
                            if (propertiesText[i].transform.parent.gameObject.activeInHierarchy)
                            {
                                propertiesText[i].transform.parent.gameObject.SetActive(false);
                            }
                        }
                    }
                    // Wing prices use base 2.8.
                    priceUpgrade = ReturnPriceUpgrade(2.8f);
                    priceSell = ReturnPriceSell(2.8f);
                    switch (Mathf.RoundToInt(g.TypeRate))
                    {
                        case 4:
                            if (g.indexImage < 4)
                            {
                                this.TypeText.text = "<color=#64bc50>Legend I</color>";
                            }
                            else if (g.indexImage < 8)
                            {
                                this.TypeText.text = "<color=#b7b144>Legend II</color>";
                            }
                            else
                            {
                                this.TypeText.text = "<color=#b74444>Legend III</color>";
                            }
                            break;
                        case 20:
                            if (g.indexImage < 4)
                            {
                                this.TypeText.text = "<color=#64bc50>Epic I</color>";
                            }
                            else if (g.indexImage < 8)
                            {
                                this.TypeText.text = "<color=#b7b144>Epic II</color>";
                            }
                            else
                            {
                                this.TypeText.text = "<color=#b74444>Epic III</color>";
                            }
                            break;
                        case 76:
                            if (g.indexImage < 4)
                            {
                                this.TypeText.text = "<color=#64bc50>Rare I</color>";
                            }
                            else if (g.indexImage < 8)
                            {
                                this.TypeText.text = "<color=#b7b144>Rare II</color>";
                            }
                            else
                            {
                                this.TypeText.text = "<color=#b74444>Rare III</color>";
                            }
                            break;

                    }
                    break;
                }

        }
        // Both helpers read _g and the priceUpgrade cached in the switch, so they must run after
        // it.
        ShowTextLevel();
        ShowUpgradeText();
        // The tier strings are written in English above. These checks swap only the rarity word
        // and keep the color tag and tier numeral, so "Epic II" keeps its II.
        if (TypeText.text.Contains("Rare"))
        {
            TypeText.text = TypeText.text.Replace("Rare", "稀有");
        }
        if (TypeText.text.Contains("Epic"))
        {
            TypeText.text = TypeText.text.Replace("Epic", "史诗");
        }
        if (TypeText.text.Contains("Legend"))
        {
            TypeText.text = TypeText.text.Replace("Legend", "传说");
        }
        // The sell price is shown as a gain. For example, priceSell 2 gives "(+2<sprite=1>)".
        if (priceSellText != null)
        {
            priceSellText.text = "(+" + GetString(priceSell) + "<sprite=1>)";
        }
    }
    /// <summary>
    /// At level 0 or below, the badge's parent is hidden. Otherwise it shows "+N", so level 5 gives
    /// "+5".
    /// </summary>
    void ShowTextLevel()
    {
        if (_g.levelGear <= 0)
        {
            levelGearText.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            levelGearText.transform.parent.gameObject.SetActive(true);
            levelGearText.text = "+" + _g.levelGear;
        }
    }
    /// <summary>
    /// Level 20 is the cap, which Upgrade and UpgradeInchar also check. Below it the cost is shown
    /// as a deduction, so a price of 19 gives "(-19&lt;sprite=0&gt;)".
    /// </summary>
    void ShowUpgradeText()
    {
        if (_g.levelGear >= 20)
        {
            priceUpgradeText.text = "(满)";
        }
        else
        {
            priceUpgradeText.text = "(-" + GetString(priceUpgrade) + "<sprite=0>)";
        }
    }
    /// <summary>
    /// Hides the panel and plays button sound 0. Sell, Remove and Equid finish here when they
    /// complete.
    /// </summary>
    public void Close()
    {
        this.gameObject.SetActive(false);
        AudioControl.Instance.OnButton(0);
    }
    /// <summary>
    /// A locked piece cannot be sold: the method returns before anything changes. Otherwise the
    /// piece is removed, its type's list is reopened and gems are credited.
    /// </summary>
    public void Sell()
    {
        if (_g.isLock)
        {
            return;
        }
        AddGearControl.RemoveGear(_g);
        // TypeGear is read after RemoveGear, so the type of the removed piece still decides which
        // list reopens.
        switch (_g.TypeGear)
        {
            case 0:
                // _g is cleared in each known-type branch. Nothing after the switch reads it,
                // because the credit below uses the cached priceSell.
                _g = null;
                GearUIControl.Instance.OpenWeaponPopUp();
                break;
            case 1:
                _g = null;
                GearUIControl.Instance.OpenHelmetPopUp();
                break;
            case 2:
                _g = null;
                GearUIControl.Instance.OpenArmorPopUp();
                break;
            case 3:
                _g = null;
                GearUIControl.Instance.OpenRingopUp();
                break;
            case 4:
                _g = null;
                GearUIControl.Instance.OpenWingopUp();
                break;

        }

        // The credit adds the cached sell price to the gem amount saved under "gem". For example,
        // a saved 10 and priceSell 2 give 12. ShowNormalItemShop receives the same amount.
        MenuControl.Instance.Gem = PlayerPrefs.GetFloat("gem") + priceSell;
        MenuControl.Instance.ShowNormalItemShop(1, priceSell);
        AudioControl.Instance.OnFxSound(2);
        Close();

    }
    /// <summary>
    /// Unequips whatever sits in the PlayerControl slot for _g's type. Each branch passes null as
    /// the new piece and the current slot piece as the old one, then clears the slot, its image and
    /// reopens the type's list.
    /// </summary>
    public void Remove()
    {
        switch (_g.TypeGear)
        {
            case 0:
                AddGearControl.EquidWeapon(null, PlayerControl.Instance.wp);
                PlayerControl.Instance.wp = null;
                GearUIControl.Instance.ChangeImge(null, 0);
                GearUIControl.Instance.OpenWeaponPopUp();
                break;
            case 1:
                AddGearControl.EquidHelmet(null, PlayerControl.Instance.hm);
                PlayerControl.Instance.hm = null;
                GearUIControl.Instance.ChangeImge(null, 1);
                GearUIControl.Instance.OpenHelmetPopUp();
                break;
            case 2:
                AddGearControl.EquidBody(null, PlayerControl.Instance.am);
                PlayerControl.Instance.am = null;
                GearUIControl.Instance.ChangeImge(null, 2);
                GearUIControl.Instance.OpenArmorPopUp();
                break;
            case 3:
                AddGearControl.EquidRing(null, PlayerControl.Instance.rg);
                PlayerControl.Instance.rg = null;
                GearUIControl.Instance.ChangeImge(null, 3);
                GearUIControl.Instance.OpenRingopUp();
                break;
            case 4:
                AddGearControl.EquidWing(null, PlayerControl.Instance.wi);
                PlayerControl.Instance.wi = null;
                GearUIControl.Instance.ChangeImge(null, 4);
                GearUIControl.Instance.OpenWingopUp();
                break;
        }
        // Runs for every type after the switch. Besides this panel, it also closes the inforGear
        // panel held by GearUIControl.
        GearUIControl.Instance.ChangeTextInfo();
        GearUIControl.Instance.inforGear.Close();
        AudioControl.Instance.OnFxSound(2);
        Close();
    }
    /// <summary>
    /// Equips _g into the slot for its type. Each branch hands AddGearControl the new piece and the
    /// piece currently in the slot before the PlayerControl slot is overwritten, because after the
    /// assignment the old reference is gone.
    /// </summary>
    public void Equid()
    {
        switch (_g.TypeGear)
        {
            case 0:
                AddGearControl.EquidWeapon(_g, PlayerControl.Instance.wp);
                PlayerControl.Instance.wp = _g;
                GearUIControl.Instance.ChangeImge(_g, 0);
                GearUIControl.Instance.OpenWeaponPopUp();
                break;
            case 1:
                AddGearControl.EquidHelmet(_g, PlayerControl.Instance.hm);
                PlayerControl.Instance.hm = _g;
                GearUIControl.Instance.ChangeImge(_g, 1);
                GearUIControl.Instance.OpenHelmetPopUp();
                break;
            case 2:
                AddGearControl.EquidBody(_g, PlayerControl.Instance.am);
                PlayerControl.Instance.am = _g;
                GearUIControl.Instance.ChangeImge(_g, 2);
                GearUIControl.Instance.OpenArmorPopUp();
                break;
            case 3:
                AddGearControl.EquidRing(_g, PlayerControl.Instance.rg);
                PlayerControl.Instance.rg = _g;
                GearUIControl.Instance.ChangeImge(_g, 3);
                GearUIControl.Instance.OpenRingopUp();
                break;
            case 4:
                // Wings need a saved "levelnv" of at least 15. Below that, a notice is shown with
                // 15 and the method returns, leaving this panel and inforInChar open with no
                // sound.
                if (PlayerPrefs.GetInt("levelnv") < 15)
                {
                    MenuControl.Instance.notiEndless.Init(15);
                    return;
                }
                AddGearControl.EquidWing(_g, PlayerControl.Instance.wi);
                PlayerControl.Instance.wi = _g;
                GearUIControl.Instance.ChangeImge(_g, 4);
                GearUIControl.Instance.OpenWingopUp();
                break;
        }
        // Reached for types 0 to 3, and for wings that pass the level check.
        GearUIControl.Instance.inforInChar.Close();
        GearUIControl.Instance.ChangeTextInfo();
        AudioControl.Instance.OnFxSound(2);
        Close();
    }
    /// <summary>
    /// Cost grows with the 3.3 power of an offset (rare 1, epic 2, legend 3) plus indexImage times
    /// three plus the level. Example: rare, index 0, level 0, base 4 gives 4*4*((1+5)/5) = 19.2,
    /// rounded to 19. The same epic piece gives 2^3.3 ≈ 9.85, so 16*(14.85/5) ≈ 47.5, rounded to
    /// 48. An unknown rarity returns 0.
    /// </summary>
    float ReturnPriceUpgrade(float basev)
    {
        switch (Mathf.RoundToInt(_g.TypeRate))
        {
            case 76:
                return Mathf.Round(basev * 4 * ((Mathf.Pow((_g.indexImage * 3 + 1) + _g.levelGear, 3.3f) + 5) / 5));
            case 20:
                return Mathf.Round(basev * 4 * ((Mathf.Pow((_g.indexImage * 3 + 2) + _g.levelGear, 3.3f) + 5) / 5));
            case 4:
                return Mathf.Round(basev * 4 * ((Mathf.Pow((_g.indexImage * 3 + 3) + _g.levelGear, 3.3f) + 5) / 5));

        }
        return 0;
    }
    /// <summary>
    /// Integer division groups indexImage in blocks of four: index 0–3 gives 1, 4–7 gives 2 and
    /// 8–11 gives 3.
    /// </summary>
    float ReturnPriceSell(float basev)
    {
        return (_g.indexImage / 4) + 1;
    }
    /// <summary>
    /// Upgrade from the list view. It does nothing at level 20 or above. When the cached price fits
    /// the saved gold, it pays, raises the level, records it and rebuilds the panel against the
    /// equipped piece. Otherwise it calls outOff.InitGameObj(1).
    /// </summary>
    public void Upgrade()
    {
        if (_g.levelGear < 20)
        {
            if (priceUpgrade <= PlayerPrefs.GetFloat("gold"))
            {
                // Gold is computed from the PlayerPrefs value minus the cached price.
                MenuControl.Instance.Gold = PlayerPrefs.GetFloat("gold") - priceUpgrade;
                // The level is raised before UpgradeGear and Init so both see the new level. Init
                // therefore computes the price of the next step.
                _g.levelGear++;
                AddGearControl.UpgradeGear(_g);
                switch (_g.TypeGear)
                {
                    case 0:
                        // Comparing against the currently equipped weapon keeps the green or red
                        // delta up to date after the upgrade.
                        Init(_g, PlayerControl.Instance.wp);
                        priceUpgrade = ReturnPriceUpgrade(4f);
                        GearUIControl.Instance.OpenWeaponPopUp();
                        break;
                    case 1:
                        Init(_g, PlayerControl.Instance.hm);
                        priceUpgrade = ReturnPriceUpgrade(3.2f);
                        GearUIControl.Instance.OpenHelmetPopUp();
                        break;
                    case 2:
                        Init(_g, PlayerControl.Instance.am);
                        priceUpgrade = ReturnPriceUpgrade(3.2f);
                        GearUIControl.Instance.OpenArmorPopUp();
                        break;
                    case 3:
                        Init(_g, PlayerControl.Instance.rg);
                        priceUpgrade = ReturnPriceUpgrade(2.8f);
                        GearUIControl.Instance.OpenRingopUp();
                        break;
                    case 4:
                        Init(_g, PlayerControl.Instance.wi);
                        priceUpgrade = ReturnPriceUpgrade(2.8f);
                        GearUIControl.Instance.OpenWingopUp();
                        break;
                }
                // The character-view panel is closed only after a successful purchase.
                AudioControl.Instance.OnButton(1);
                GearUIControl.Instance.inforInChar.Close();
            }
            else
            {
                MenuControl.Instance.outOff.InitGameObj(1);
            }
        }
    }
    /// <summary>
    /// Upgrade for a piece opened from the character view. It uses the same cap and gold check,
    /// rebuilds the panel without a comparison, writes _g back into its slot and updates the level
    /// text elsewhere. Below the cap, the button sound and ChangeTextInfo run whether or not the
    /// gold was enough.
    /// </summary>
    public void UpgradeInchar()
    {
        if (_g.levelGear < 20)
        {
            if (priceUpgrade <= PlayerPrefs.GetFloat("gold"))
            {
                MenuControl.Instance.Gold = PlayerPrefs.GetFloat("gold") - priceUpgrade;
                _g.levelGear++;
                AddGearControl.UpgradeGear(_g);
                // Passing isInChar true means the null comparison piece is never read.
                Init(_g, null, true);
                switch (_g.TypeGear)
                {
                    case 0:
                        priceUpgrade = ReturnPriceUpgrade(4f);
                        // Writes the upgraded piece back into the equipped weapon slot. The other
                        // branches do the same for their slots.
                        PlayerControl.Instance.wp = _g;
                        GearUIControl.Instance.OpenWeaponPopUp();
                        break;
                    case 1:
                        priceUpgrade = ReturnPriceUpgrade(3.2f);
                        PlayerControl.Instance.hm = _g;
                        GearUIControl.Instance.OpenHelmetPopUp();
                        break;
                    case 2:
                        priceUpgrade = ReturnPriceUpgrade(3.2f);
                        PlayerControl.Instance.am = _g;
                        GearUIControl.Instance.OpenArmorPopUp();
                        break;
                    case 3:
                        priceUpgrade = ReturnPriceUpgrade(2.8f);
                        PlayerControl.Instance.rg = _g;
                        GearUIControl.Instance.OpenRingopUp();
                        break;
                    case 4:
                        priceUpgrade = ReturnPriceUpgrade(2.8f);
                        PlayerControl.Instance.wi = _g;
                        GearUIControl.Instance.OpenWingopUp();
                        break;
                }
                // Refreshes the level badge and the cost label from the current _g and
                // priceUpgrade.
                ShowTextLevel();
                ShowUpgradeText();
                GearUIControl.Instance.ChangeLvText(_g);
                // The list-view panel is closed here, the mirror of Upgrade closing inforInChar.
                GearUIControl.Instance.inforGear.Close();
            }
            else
            {
                MenuControl.Instance.outOff.InitGameObj(1);
            }
            AudioControl.Instance.OnButton(1);
            GearUIControl.Instance.ChangeTextInfo();
        }
    }
    /// <summary>
    /// Flips the lock flag, updates the icon and records it through LockGear. Sell checks this flag
    /// before removing anything.
    /// </summary>
    public void LockG()
    {
        _g.isLock = !_g.isLock;
        if (_g.isLock)
        {
            lockImg.sprite = lockSpr[0];
        }
        else
        {
            lockImg.sprite = lockSpr[1];
        }
        AddGearControl.LockGear(_g);
        AudioControl.Instance.OnButton(0);
    }
    /// <summary>
    /// Below 10,000 the value is truncated to an integer, so 9999.7 gives "9999". Above that it is
    /// scaled to one decimal with a suffix: 12,345 gives "12.3K" and 2,500,000 gives "2.5M". Values
    /// from 1e12 up use "T".
    /// </summary>
    private string GetString(float value)
    {
        if (value < 10000)
        {
            return ((int)value).ToString();
        }
        else if (value < 1000000)
        {
            value /= 1000;
            return value.ToString("F1") + "K";
        }
        else if (value < 1000000000)
        {
            value /= 1000000;
            return value.ToString("F1") + "M";
        }
        else if (value < 1000000000000)
        {
            value /= 1000000000;
            return value.ToString("F1") + "B";
        }
        value /= 1000000000000;
        return value.ToString("F1") + "T";

    }
}
