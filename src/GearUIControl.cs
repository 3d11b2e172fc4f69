/*
 * Drives the character gear panel. It shows the five equipped slots from PlayerControl, lists one
 * inventory category at a time in reusable GearObjList rows, and fills a stats block from
 * PlayerControl values. Init is the entry point: it refreshes the slot images, opens either the
 * four-category gear view or the wing view, closes both info panels and redraws the stats. The
 * Open*PopUp methods set the shared curentType and stateGear, and SellAll and AutoEquid later read
 * these to pick an AddGearControl list and the tab to redraw. Start and ChangeTextInfo also walk
 * child objects, replacing English label text with fixed localized strings and logging each node
 * they visit through AndroidAgent.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Other code reaches the panel through the static Instance, and AutoEquid itself calls back
/// through GearUIControl.Instance.
/// </summary>
public class GearUIControl : MonoBehaviour
{
    /// <summary>
    /// Set in Awake with no duplicate check, so the last panel to wake replaces any earlier one.
    /// </summary>
    public static GearUIControl Instance;
    /// <summary>
    /// Row widgets reused for every category. Each Open*PopUp calls Init(rowIndex, category) on all
    /// of them and counts the rows whose Init returns true; that count drives the slot counter and
    /// the empty placeholder.
    /// </summary>
    public GearObjUI[] GearObjList;
    /// <summary>
    /// The integer codes used across this class follow this order: weapon 0, helmet 1, armor 2,
    /// ring 3, wing 4. This holds for curentType, ChangeBtTop, ChangeImge's indexGear and
    /// ChangeLvText's TypeGear.
    /// </summary>
    public enum StateGear
    {
        weapon,helmet,armor,ring,wing
    }
    /// <summary>
    /// Detail panel that this class only closes, in Init and AutoEquid.
    /// </summary>
    public InfoGearUIControl inforGear;
    /// <summary>
    /// Detail panel for an equipped item. The Show* methods open it with the item, null and true;
    /// Init and AutoEquid close it.
    /// </summary>
    public InfoGearUIControl inforInChar;
    /// <summary>
    /// Holds the same category as stateGear, as an int. SellAll uses it to choose which list to
    /// clear and which tab to reopen.
    /// </summary>
    private int curentType;
    public Text SlotText;
    /// <summary>
    /// Slot images in StateGear order. ChangeImge sets each one to its matching *Spr sprite when
    /// the slot is empty.
    /// </summary>
    [Header("Change Gear In char")]
    public Image weaponImg;
    public Image helmetImg;
    public Image armorImg;
    public Image ringImg;
    public Image wingImg;
    public Sprite weaponSpr;
    public Sprite helmetSpr, armorSpr, ringSpr, wingSpr;
    /// <summary>
    /// Level badges. Each shows "+N" only when the equipped item's levelGear is at least 1.
    /// </summary>
    public Text wpLv, hmLv, amLv, rgLv, wingLv;
    /// <summary>
    /// Running sale total, used only inside SellAll and reset to 0 at its start.
    /// </summary>
    private float PriceSellAll;
    /// <summary>
    /// Category tab buttons indexed 0..4 in StateGear order. ChangeBtTop enlarges one and dims the
    /// rest.
    /// </summary>
    public Image[] imgTopBt;
    /// <summary>
    /// Stat value texts written by ChangeTextInfo. atkText, armorText and healthText repeat the
    /// first three values in a second block.
    /// </summary>
    [Header("Text Infor Stat")]
    public Text atk;
    public Text amor, health, crits, critdam, damskill, healing, damageafskill, 
        damageafatk, damageboss, colddown, gold, exp, time;
    public Text atkText, armorText, healthText;

    public Animator animator;
    /// <summary>
    /// imgRed is the new-gear marker that Init hides. nullObj is the empty-list placeholder toggled
    /// by every Open*PopUp.
    /// </summary>
    public GameObject imgRed,nullObj;
    /// <summary>
    /// List containers, one per category. ShowGear enables the first four and hides wi; OpenCustome
    /// does the reverse.
    /// </summary>
    [Header("Content")]
    public GameObject wp;
    public GameObject hm, ar, ri,wi;
    /// <summary>
    /// Tab buttons that mirror the containers above and are toggled in the same pattern.
    /// </summary>
    [Header("Top Content")]
    public GameObject topwp;
    public GameObject tophm, topar, topri, topw;
    [Header("")]
    public Image gearImg;
    public Image custImg;
    public Sprite[] gearSpr;
    public Sprite[] custSpr;
    /// <summary>
    /// Category currently listed. SellAll chooses its price list by this value, and AutoEquid
    /// reopens this tab.
    /// </summary>
    public StateGear stateGear;
    private void Awake()
    {
        Instance = this;
    }
    /// <summary>
    /// An index of 0 opens the gear view; any other value opens the wing view. All five slot images
    /// are refreshed first either way.
    /// </summary>
    public void Init(int index)
    {
        if(!gameObject.activeInHierarchy) gameObject.SetActive(true);
        // Slot indexes 0..4 follow StateGear order. A null equipped item shows the default sprite
        // and a hidden badge.
        ChangeImge(PlayerControl.Instance.wp, 0);
        ChangeImge(PlayerControl.Instance.hm, 1);
        ChangeImge(PlayerControl.Instance.am, 2);
        ChangeImge(PlayerControl.Instance.rg, 3);
        ChangeImge(PlayerControl.Instance.wi, 4);

        // ShowGear and OpenCustome each run an Open*PopUp, which rebuilds the rows and plays a
        // sound.
        if (index == 0) ShowGear();
        else OpenCustome();
        inforGear.Close();
        inforInChar.Close();
        // Restarts "idle" from time 0 on layer 0, so the panel opens in its rest pose.
        animator.Play("idle", 0, 0);
        ChangeTextInfo();

        // The stored "newgear" flag is cleared and the red marker hidden only when the flag is 1.
        // For any other value imgRed keeps its current state.
        if (PlayerPrefs.GetInt("newgear") == 1)
        {
            PlayerPrefs.SetInt("newgear", 0);
            imgRed.SetActive(false);
        }
    }
    /// <summary>
    /// Opens the weapon tab, then shows the weapon, helmet, armor and ring containers and tabs
    /// while hiding the wing ones. Each guard checks activeInHierarchy, so an object hidden only by
    /// an inactive parent still receives SetActive(true).
    /// </summary>
    public void ShowGear()
    {
        OpenWeaponPopUp();
        if (!wp.activeInHierarchy) wp.SetActive(true);
        if (!hm.activeInHierarchy) hm.SetActive(true);
        if (!ar.activeInHierarchy) ar.SetActive(true);
        if (!ri.activeInHierarchy) ri.SetActive(true);
        if (wi.activeInHierarchy) wi.SetActive(false);

        //Button
        if (!topwp.activeInHierarchy) topwp.SetActive(true);
        if (!tophm.activeInHierarchy) tophm.SetActive(true);
        if (!topar.activeInHierarchy) topar.SetActive(true);
        if (!topri.activeInHierarchy) topri.SetActive(true);
        if (topw.activeInHierarchy) topw.SetActive(false);

        gearImg.sprite = gearSpr[0];
        custImg.sprite = custSpr[1];
    }
    /// <summary>
    /// Mirror of ShowGear for the wing view: opens the wing tab, hides the four gear containers and
    /// tabs, and shows the wing ones.
    /// </summary>
    public void OpenCustome()
    {
        OpenWingopUp();
        if (wp.activeInHierarchy) wp.SetActive(false);
        if (hm.activeInHierarchy) hm.SetActive(false);
        if (ar.activeInHierarchy) ar.SetActive(false);
        if (ri.activeInHierarchy) ri.SetActive(false);
        if (!wi.activeInHierarchy) wi.SetActive(true);

        //Button
        if (topwp.activeInHierarchy) topwp.SetActive(false);
        if (tophm.activeInHierarchy) tophm.SetActive(false);
        if (topar.activeInHierarchy) topar.SetActive(false);
        if (topri.activeInHierarchy) topri.SetActive(false);
        if (!topw.activeInHierarchy) topw.SetActive(true);

        gearImg.sprite = gearSpr[1];
        custImg.sprite = custSpr[0];
    }
    /// <summary>
    /// Highlights one tab and dims the rest. For example, index 2 leaves imgTopBt[2] at scale 1.1
    /// with full alpha and every other tab at 0.9 with alpha 0.6. An index outside the array dims
    /// them all.
    /// </summary>
    private void ChangeBtTop(int index)
    {
        for (int a = 0; a < imgTopBt.Length; a++)
        {
            if (a == index)
            {
                imgTopBt[a].transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
                imgTopBt[a].color = new Color(1, 1, 1, 1);
            }
            else
            {
                imgTopBt[a].transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
                imgTopBt[a].color = new Color(1, 1, 1,0.6f);
            }
        }
    }
    /// <summary>
    /// Plays the named animator state from its start on layer 0, with button sound 0.
    /// </summary>
    public void show(string nameAnim)
    {
        animator.Play(nameAnim, 0, 0);
        AudioControl.Instance.OnButton(0);
    }
    /// <summary>
    /// Relabels both stat blocks and then writes every stat value, formatting numbers through
    /// GetString.
    /// </summary>
    public void ChangeTextInfo()
    {
        // Runs on every call, starting from the parents of atk and atkText so that sibling label
        // texts are reached. After the first pass the localized labels no longer contain the
        // English patterns, so later passes change nothing more.
        Recursive(atk.transform.parent.gameObject);
        Recursive2(atkText.transform.parent.gameObject);
        // Without a PlayerControl every field shows zero. These fallback strings differ slightly
        // in spacing and units from the live format, and atkText, armorText and healthText are
        // left as they were.
        if (PlayerControl.Instance != null)
        {
            // Called first, so every value below is read after it has run.
            PlayerControl.Instance.GetInforPlayer();
            atk.text = GetString(PlayerControl.Instance.OriDamage);
            amor.text = GetString(PlayerControl.Instance.shield);
            health.text = GetString(PlayerControl.Instance.hp);
            atkText.text = GetString(PlayerControl.Instance.OriDamage);
            armorText.text = GetString(PlayerControl.Instance.shield);
            healthText.text = GetString(PlayerControl.Instance.hp);
            // Crit chance is PerScreat plus a flat 5; a PerScreat of 12 shows "17%".
            crits.text = GetString(PlayerControl.Instance.PerScreat + 5) + "%";
            // Crit damage is OriDamage × (2 + CreateDamageSacle) + DamageCritD. With 100, 0.5 and
            // 20 that is 100 × 2.5 + 20 = 270.
            critdam.text = GetString(PlayerControl.Instance.OriDamage*(2 + PlayerControl.Instance.CreateDamageSacle) +
                PlayerControl.Instance.rtValue.DamageCritD);
            damskill.text = GetString(PlayerControl.Instance.rtValue.DamageSkill) + "%";
            // Healing carries no unit. TimeBonus below is shown in seconds, and the remaining
            // rtValue bonuses carry a "%" suffix.
            healing.text = GetString(PlayerControl.Instance.rtValue.Healing);
            damageafskill.text = GetString(PlayerControl.Instance.rtValue.DamageAfterSkill) + "%";
            damageafatk.text = GetString(PlayerControl.Instance.rtValue.DamageCombo) + "%";
            damageboss.text = GetString(PlayerControl.Instance.rtValue.DamageBoss) + "%";
            colddown.text = GetString(PlayerControl.Instance.rtValue.CoolDown) + "%";
            gold.text = GetString(PlayerControl.Instance.rtValue.Gold) + "%";
            exp.text = GetString(PlayerControl.Instance.rtValue.Exp) + "%";
            time.text = GetString(PlayerControl.Instance.rtValue.TimeBonus) + " s";
        }
        else
        {
            atk.text = "0";
            amor.text = "0";
            health.text = "0";
            crits.text = "0";
            critdam.text = "0";
            damskill.text = "0%";
            healing.text = "0";
            damageafskill.text = " 0%";
            damageafatk.text = "0% ";
            damageboss.text = "0%";
            colddown.text = "0%";
            gold.text = "0%";
            exp.text = "0%";
            time.text = "0s";
        }
    }
    /// <summary>
    /// Opens inforInChar for the equipped weapon. With an empty slot it shows notiEndless message 2
    /// instead, and fx sound 1 plays in both cases. The other four Show* methods follow the same
    /// pattern for their own slots.
    /// </summary>
    public void ShowWeapon()
    {
        if (PlayerControl.Instance.wp != null)
        {
            inforInChar.Init(PlayerControl.Instance.wp, null, true);
        }
        else
        {
            MenuControl.Instance.notiEndless.Init(2);
        }
        AudioControl.Instance.OnFxSound(1);
    }
    /// <summary>
    /// Same pattern as ShowWeapon, for the helmet slot.
    /// </summary>
    public void ShowHelmet()
    {
        if (PlayerControl.Instance.hm != null)
        {
            inforInChar.Init(PlayerControl.Instance.hm, null, true);
        }
        else
        {
            MenuControl.Instance.notiEndless.Init(2);
        }
        AudioControl.Instance.OnFxSound(1);
    }
    /// <summary>
    /// Same pattern as ShowWeapon, for the armor slot held in PlayerControl.am.
    /// </summary>
    public void ShowBody()
    {
        if (PlayerControl.Instance.am!= null)
        {
            inforInChar.Init(PlayerControl.Instance.am, null, true);
        }
        else
        {
            MenuControl.Instance.notiEndless.Init(2);
        }
        AudioControl.Instance.OnFxSound(1);
    }
    /// <summary>
    /// Same pattern as ShowWeapon, for the ring slot.
    /// </summary>
    public void ShowRing()
    {
        if (PlayerControl.Instance.rg!= null)
        {
            inforInChar.Init(PlayerControl.Instance.rg, null, true);
        }
        else
        {
            MenuControl.Instance.notiEndless.Init(2);
        }
        AudioControl.Instance.OnFxSound(1);
    }
    /// <summary>
    /// Same pattern as ShowWeapon, for the wing slot.
    /// </summary>
    public void ShowWing()
    {
        if (PlayerControl.Instance.wi != null)
        {
            inforInChar.Init(PlayerControl.Instance.wi, null, true);
        }
        else
        {
            MenuControl.Instance.notiEndless.Init(2);
        }
        AudioControl.Instance.OnFxSound(1);
    }

    /// <summary>
    /// Chooses the badge by gbase.TypeGear in StateGear order, not by a slot index. It shows
    /// "+level" when levelGear is 1 or more (a level of 3 gives "+3") and hides the badge
    /// otherwise. A TypeGear outside 0..4 changes nothing. ChangeImge calls it only with a non-null
    /// item.
    /// </summary>
    public void ChangeLvText(GearBase gbase)
    {
        switch (gbase.TypeGear)
        {
            case 0:
                if (gbase == null)
                    wpLv.transform.gameObject.SetActive(false);
                else if (gbase.levelGear >= 1)
                {
                    wpLv.transform.gameObject.SetActive(true);
                    wpLv.text = "+" + gbase.levelGear;
                }
                else
                    wpLv.transform.gameObject.SetActive(false);
                break;
            case 1:
                if (gbase == null)
                    hmLv.transform.gameObject.SetActive(false);
                else if (gbase.levelGear >= 1)
                {
                    hmLv.transform.gameObject.SetActive(true);
                    hmLv.text = "+" + gbase.levelGear;
                }
                else
                    hmLv.transform.gameObject.SetActive(false);
                break;
            case 2:
                if (gbase == null)
                    amLv.transform.gameObject.SetActive(false);
                else if (gbase.levelGear >= 1)
                {
                    amLv.transform.gameObject.SetActive(true);
                    amLv.text = "+" + gbase.levelGear;
                }
                else
                    amLv.transform.gameObject.SetActive(false);
                break;
            case 3:
                if (gbase == null)
                    rgLv.transform.gameObject.SetActive(false);
                else if (gbase.levelGear >= 1)
                {
                    rgLv.transform.gameObject.SetActive(true);
                    rgLv.text = "+" + gbase.levelGear;
                }
                else
                    rgLv.transform.gameObject.SetActive(false);
                break;
            case 4:
                if (gbase == null)
                    wingLv.transform.gameObject.SetActive(false);
                else if (gbase.levelGear >= 1)
                {
                    wingLv.transform.gameObject.SetActive(true);
                    wingLv.text = "+" + gbase.levelGear;
                }
                else
                    wingLv.transform.gameObject.SetActive(false);
                break;
        }
        
    }
    /// <summary>
    /// Returns control to the character menu, then deactivates this panel and plays the click
    /// sound.
    /// </summary>
    public void Close()
    {
        MenuControl.Instance.ShowCharMenu();
        gameObject.SetActive(false);
        AudioControl.Instance.OnButton(0);
    }
    /// <summary>
    /// indexGear chooses which slot image to set. The badge is chosen inside ChangeLvText from
    /// g.TypeGear, so the two should agree. For a null item the default sprite is shown and the
    /// badge hidden. Otherwise g.indexImage picks a sprite from that slot's CreateGearControl list
    /// and must be a valid index into it.
    /// </summary>
    public void ChangeImge(GearBase g,int indexGear)
    {
        if (g != null)
        {
            ChangeLvText(g);
        }
        // For null gear this switch also hides the badge, because ChangeLvText is skipped above.
        switch (indexGear)
        {
            case 0:
                if (g == null)
                {
                    weaponImg.sprite = weaponSpr;
                    wpLv.transform.gameObject.SetActive(false);
                }
                else
                    weaponImg.sprite = CreateGearControl.Instance.ListImgWeapon[g.indexImage];
                break;
            case 1:
                if (g == null)
                {
                    helmetImg.sprite = helmetSpr;
                    hmLv.transform.gameObject.SetActive(false);
                }
                else
                    helmetImg.sprite = CreateGearControl.Instance.ListImgHelmet[g.indexImage];
                break;
            case 2:
                if (g == null)
                {
                    armorImg.sprite = armorSpr;
                    amLv.transform.gameObject.SetActive(false);
                }
                else
                    armorImg.sprite = CreateGearControl.Instance.ListImgBody[g.indexImage];
                break;
            case 3:
                if (g == null)
                {
                    ringImg.sprite = ringSpr;
                    rgLv.transform.gameObject.SetActive(false);
                }
                else
                    ringImg.sprite = CreateGearControl.Instance.ListImgRing[g.indexImage];
                break;
            case 4:
                if (g == null)
                {
                    wingImg.sprite = wingSpr;
                    wingLv.transform.gameObject.SetActive(false);
                }
                else
                    wingImg.sprite = CreateGearControl.Instance.ListImgWing[g.indexImage];
                break;

        }
    }
    /// <summary>
    /// Writes the count against a fixed 15 using green rich-text markup. The value is not clamped;
    /// 7 shows as "7/15".
    /// </summary>
    public void ChangeTextSlots(int value)
    {
        SlotText.text = "库存: <color=green>" + value + "/15 </color>";
    }
    /// <summary>
    /// Sets curentType and stateGear to weapon and re-initializes every row for category 0,
    /// counting the rows that report an item. It then highlights tab 0, plays fx sound 1, updates
    /// the counter, and shows nullObj only when the count is 0. The helmet, armor, ring and wing
    /// versions below differ only in their category number.
    /// </summary>
    public void OpenWeaponPopUp()
    {
        curentType = 0;
        stateGear = StateGear.weapon;
        int count = 0;
        for (int a = 0; a < GearObjList.Length; a++)
        {
            if(GearObjList[a].Init(a,0)) count++;
        }
        ChangeBtTop(0);
        AudioControl.Instance.OnFxSound(1);
        ChangeTextSlots(count);
        if (count == 0)
        {
            if(!nullObj.activeInHierarchy) 
                nullObj.SetActive(true);
        }
        else
        {
            if (nullObj.activeInHierarchy)
                nullObj.SetActive(false);
        }
    }
    /// <summary>
    /// Same steps as OpenWeaponPopUp, for category 1.
    /// </summary>
    public void OpenHelmetPopUp()
    {
        curentType = 1;
        int count = 0;
        stateGear = StateGear.helmet;
        for (int a = 0; a < GearObjList.Length; a++)
        {
            if (GearObjList[a].Init(a, 1)) count++;
        }
        ChangeBtTop(1);
        AudioControl.Instance.OnFxSound(1);
        ChangeTextSlots(count);
        if (count == 0)
        {
            if (!nullObj.activeInHierarchy)
                nullObj.SetActive(true);
        }
        else
        {
            if (nullObj.activeInHierarchy)
                nullObj.SetActive(false);
        }
    }
    /// <summary>
    /// Same steps as OpenWeaponPopUp, for category 2.
    /// </summary>
    public void OpenArmorPopUp()
    {
        curentType = 2;
        int count = 0;
        stateGear = StateGear.armor;
        for (int a = 0; a < GearObjList.Length; a++)
        {
            if (GearObjList[a].Init(a, 2)) count++;
        }
        ChangeBtTop(2);
        AudioControl.Instance.OnFxSound(1);
        ChangeTextSlots(count);
        if (count == 0)
        {
            if (!nullObj.activeInHierarchy)
                nullObj.SetActive(true);
        }
        else
        {
            if (nullObj.activeInHierarchy)
                nullObj.SetActive(false);
        }
    }
    /// <summary>
    /// Same steps as OpenWeaponPopUp, for category 3.
    /// </summary>
    public void OpenRingopUp()
    {
        curentType = 3;
        int count = 0;
        stateGear = StateGear.ring;
        for (int a = 0; a < GearObjList.Length; a++)
        {
            if (GearObjList[a].Init(a, 3)) count++;
        }
        ChangeBtTop(3);
        AudioControl.Instance.OnFxSound(1);
        ChangeTextSlots(count);
        if (count == 0)
        {
            if (!nullObj.activeInHierarchy)
                nullObj.SetActive(true);
        }
        else
        {
            if (nullObj.activeInHierarchy)
                nullObj.SetActive(false);
        }
    }
    /// <summary>
    /// Same steps as OpenWeaponPopUp, for category 4. OpenCustome also reaches the wing list
    /// through this method.
    /// </summary>
    public void OpenWingopUp()
    {
        curentType = 4;
        int count = 0;
        stateGear = StateGear.wing;
        for (int a = 0; a < GearObjList.Length; a++)
        {
            if (GearObjList[a].Init(a, 4)) count++;
        }
        ChangeBtTop(4);
        AudioControl.Instance.OnFxSound(1);
        ChangeTextSlots(count);
        if (count == 0)
        {
            if (!nullObj.activeInHierarchy)
                nullObj.SetActive(true);
        }
        else
        {
            if (nullObj.activeInHierarchy)
                nullObj.SetActive(false);
        }
    }
    /// <summary>
    /// Totals the sale price of the listed category and credits it as gems. It then passes entries
    /// of that category to RemoveGear and rebuilds the tab.
    /// </summary>
    public void SellAll()
    {
        PriceSellAll = 0;
        // Entries with isSelect or isLock set add nothing to the total. The price comes from
        // ReturnPriceSell.
        switch (stateGear)
        {
            case StateGear.weapon:
                for (int a = 0; a < AddGearControl.listweapon.listweapon.Count; a++)
                {
                    if (!AddGearControl.listweapon.listweapon[a].isSelect && !AddGearControl.listweapon.listweapon[a].isLock)
                    PriceSellAll += ReturnPriceSell(4, AddGearControl.listweapon.listweapon[a]);
                }
                break;
            case StateGear.helmet:
                for (int a = 0; a < AddGearControl.listhelmet.listhelmet.Count; a++)
                {
                    if (!AddGearControl.listhelmet.listhelmet[a].isSelect && !AddGearControl.listhelmet.listhelmet[a].isLock)
                    PriceSellAll += ReturnPriceSell(3.2f, AddGearControl.listhelmet.listhelmet[a]);
                }
                break;
            case StateGear.armor:
                for (int a = 0; a < AddGearControl.listbody.listbody.Count; a++)
                {
                    if (!AddGearControl.listbody.listbody[a].isSelect && !AddGearControl.listbody.listbody[a].isLock)
                    PriceSellAll += ReturnPriceSell(3.2f, AddGearControl.listbody.listbody[a]);
                }
                break;
            case StateGear.ring:
                for (int a = 0; a < AddGearControl.listring.listring.Count; a++)
                {
                    if (!AddGearControl.listring.listring[a].isSelect && !AddGearControl.listring.listring[a].isLock)
                    PriceSellAll += ReturnPriceSell(3.2f, AddGearControl.listring.listring[a]);
                }
                break;
            case StateGear.wing:
                for (int a = 0; a < AddGearControl.listwing.listwing.Count; a++)
                {
                    if (!AddGearControl.listwing.listwing[a].isSelect && !AddGearControl.listwing.listwing[a].isLock)
                    PriceSellAll += ReturnPriceSell(3.2f, AddGearControl.listwing.listwing[a]);
                }
                break;
        }

        // When the total is 0 nothing else happens, including no sound. This covers an empty list
        // and a list where every entry is selected or locked.
        if (PriceSellAll > 0)
        {
            // The new gem value is built from the stored "gem" preference plus the sale and
            // assigned through MenuControl.Gem. The shop popup then shows the amount.
            MenuControl.Instance.Gem = PlayerPrefs.GetFloat("gem") + PriceSellAll;
            MenuControl.Instance.ShowNormalItemShop(1, PriceSellAll);
            // Every Open*PopUp sets curentType and stateGear to the same category, so after one of
            // them runs this switch picks the same list as the pricing switch above.
            switch (curentType)
            {
                case 0:
                    // Walks from the last index down, so indices not yet visited stay valid if
                    // RemoveGear shrinks this list. The Open call that follows rebuilds the rows
                    // and the counter.
                    for (int a = AddGearControl.listweapon.listweapon.Count - 1; a >= 0; a--)
                        AddGearControl.RemoveGear(AddGearControl.listweapon.listweapon[a]);
                    OpenWeaponPopUp();
                    break;
                case 1:
                    for (int a = AddGearControl.listhelmet.listhelmet.Count - 1; a >= 0; a--)
                        AddGearControl.RemoveGear(AddGearControl.listhelmet.listhelmet[a]);
                    OpenHelmetPopUp();
                    break;
                case 2:
                    for (int a = AddGearControl.listbody.listbody.Count - 1; a >= 0; a--)
                        AddGearControl.RemoveGear(AddGearControl.listbody.listbody[a]);
                    OpenArmorPopUp();
                    break;
                case 3:
                    for (int a = AddGearControl.listring.listring.Count - 1; a >= 0; a--)
                        AddGearControl.RemoveGear(AddGearControl.listring.listring[a]);
                    OpenRingopUp();
                    break;
                case 4:
                    for (int a = AddGearControl.listwing.listwing.Count - 1; a >= 0; a--)
                        AddGearControl.RemoveGear(AddGearControl.listwing.listwing[a]);
                    OpenWingopUp();
                    break;
            }
            AudioControl.Instance.OnButton(0);
        }
    }
    /// <summary>
    /// Depends only on indexImage, using integer division: indexImage 0 to 3 gives 1, and 9 gives 9
    /// / 4 + 1 = 3.
    /// </summary>
    private float ReturnPriceSell(float basev, GearBase _g)
    {
        return _g.indexImage / 4 + 1;
    }
    /// <summary>
    /// Handles each slot in StateGear order. If the slot is empty and its list has items, entry 0
    /// is equipped. Otherwise entry 0 replaces the equipped item when its OriValue + valueUpgrade
    /// is larger; 50 + 10 against 40 + 15 gives 60 − 55 = 5 &gt; 0, so the swap happens. Only entry
    /// 0 of each list is compared.
    /// </summary>
    public void AutoEquid()
    {
        if (PlayerControl.Instance.wp == null)
        {
            if (AddGearControl.listweapon.listweapon.Count > 0)
            {
                // The item still equipped is passed before PlayerControl's field is overwritten;
                // for an empty slot that argument is null. ChangeImge then updates the slot image
                // and badge.
                AddGearControl.EquidWeapon(AddGearControl.listweapon.listweapon[0], PlayerControl.Instance.wp);
                PlayerControl.Instance.wp = AddGearControl.listweapon.listweapon[0];
                GearUIControl.Instance.ChangeImge(AddGearControl.listweapon.listweapon[0],0);
            }
        }
        else if (AddGearControl.listweapon.listweapon[0].OriValue + AddGearControl.listweapon.listweapon[0].valueUpgrade
            - PlayerControl.Instance.wp.OriValue- PlayerControl.Instance.wp.valueUpgrade > 0)
        {
            AddGearControl.EquidWeapon(AddGearControl.listweapon.listweapon[0], PlayerControl.Instance.wp);
            PlayerControl.Instance.wp = AddGearControl.listweapon.listweapon[0];
            GearUIControl.Instance.ChangeImge(AddGearControl.listweapon.listweapon[0],0);
        }

        if (PlayerControl.Instance.hm == null)
        {
            if (AddGearControl.listhelmet.listhelmet.Count > 0)
            {
                AddGearControl.EquidHelmet(AddGearControl.listhelmet.listhelmet[0], PlayerControl.Instance.hm);
                PlayerControl.Instance.hm = AddGearControl.listhelmet.listhelmet[0];
                GearUIControl.Instance.ChangeImge(AddGearControl.listhelmet.listhelmet[0],1);
            }
        }
        else if (AddGearControl.listhelmet.listhelmet[0].OriValue + AddGearControl.listhelmet.listhelmet[0].valueUpgrade
            - PlayerControl.Instance.hm.OriValue - PlayerControl.Instance.hm.valueUpgrade > 0)
        {
            AddGearControl.EquidHelmet(AddGearControl.listhelmet.listhelmet[0], PlayerControl.Instance.hm);
            PlayerControl.Instance.hm = AddGearControl.listhelmet.listhelmet[0];
            GearUIControl.Instance.ChangeImge(AddGearControl.listhelmet.listhelmet[0],1);
        }

        if (PlayerControl.Instance.am == null)
        {
            if (AddGearControl.listbody.listbody.Count > 0)
            {
                AddGearControl.EquidBody(AddGearControl.listbody.listbody[0], PlayerControl.Instance.am);
                PlayerControl.Instance.am = AddGearControl.listbody.listbody[0];
                GearUIControl.Instance.ChangeImge(AddGearControl.listbody.listbody[0],2);
            }
        }
        else if (AddGearControl.listbody.listbody[0].OriValue + AddGearControl.listbody.listbody[0].valueUpgrade
            - PlayerControl.Instance.am.OriValue - PlayerControl.Instance.am.valueUpgrade > 0)
        {
            AddGearControl.EquidBody(AddGearControl.listbody.listbody[0], PlayerControl.Instance.am);
            PlayerControl.Instance.am = AddGearControl.listbody.listbody[0];
            GearUIControl.Instance.ChangeImge(AddGearControl.listbody.listbody[0],2);
        }

        if (PlayerControl.Instance.rg == null)
        {
            if (AddGearControl.listring.listring.Count > 0)
            {
                AddGearControl.EquidRing(AddGearControl.listring.listring[0], PlayerControl.Instance.rg);
                PlayerControl.Instance.rg = AddGearControl.listring.listring[0];
                GearUIControl.Instance.ChangeImge(AddGearControl.listring.listring[0],3);
            }
        }
        else if (AddGearControl.listring.listring[0].OriValue + AddGearControl.listring.listring[0].valueUpgrade
            - PlayerControl.Instance.rg.OriValue - PlayerControl.Instance.rg.valueUpgrade > 0)
        {
            AddGearControl.EquidRing(AddGearControl.listring.listring[0], PlayerControl.Instance.rg);
            PlayerControl.Instance.rg = AddGearControl.listring.listring[0];
            GearUIControl.Instance.ChangeImge(AddGearControl.listring.listring[0],3);
        }
        if (PlayerControl.Instance.wi == null)
        {
            // The wing slot also needs a stored "levelnv" of at least 15, in both the empty-slot
            // and the upgrade branch.
            if (AddGearControl.listwing.listwing.Count > 0 && PlayerPrefs.GetInt("levelnv") >= 15)
            {
                AddGearControl.EquidWing(AddGearControl.listwing.listwing[0], PlayerControl.Instance.wi);
                PlayerControl.Instance.wi = AddGearControl.listwing.listwing[0];
                GearUIControl.Instance.ChangeImge(AddGearControl.listwing.listwing[0],4);
            }
        }
        else if (AddGearControl.listwing.listwing[0].OriValue + AddGearControl.listwing.listwing[0].valueUpgrade
            - PlayerControl.Instance.wi.OriValue - PlayerControl.Instance.wi.valueUpgrade > 0 && PlayerPrefs.GetInt("levelnv") >= 15)
        {
            AddGearControl.EquidWing(AddGearControl.listwing.listwing[0], PlayerControl.Instance.wi);
            PlayerControl.Instance.wi = AddGearControl.listwing.listwing[0];
            GearUIControl.Instance.ChangeImge(AddGearControl.listwing.listwing[0],4);
        }
        // Equipped items may have changed, so both info panels are closed and the current tab is
        // reopened to rebuild its rows. ChangeTextInfo at the end recomputes the stats.
        inforGear.Close();
        inforInChar.Close();
        switch (stateGear)
        {
            case StateGear.weapon:
                OpenWeaponPopUp();
                break;
            case StateGear.helmet:
                OpenHelmetPopUp();
                break;
            case StateGear.armor:
                OpenArmorPopUp();
                break;
            case StateGear.ring:
                OpenRingopUp();
                break;
            case StateGear.wing:
                OpenWingopUp();
                break;
        }

        AudioControl.Instance.OnButton(0);
        ChangeTextInfo();
    }
    /// <summary>
    /// Values below 10000 are rounded to two decimals (9999.456 gives "9999.46"). Larger values are
    /// scaled to one decimal with a suffix: 12345 gives "12.3K", 2500000 gives "2.5M" and 3e12
    /// gives "3.0T". No culture is passed to ToString, so the decimal separator follows the current
    /// culture.
    /// </summary>
    private string GetString(float value)
    {
        string kq = "";
        if (value < 10000)
        {
            kq = System.Math.Round(value, 2).ToString();
        }
        else
        {
            if (value < 1000000)
            {
                value = value / 1000;
                kq = value.ToString("F1") + "K";
                return kq;
            }
            if (value < 1000000000)
            {
                value = value / 1000000;
                kq = value.ToString("F1") + "M";
                return kq;
            }
            if (value < 1000000000000)
            {
                value = value / 1000000000;
                kq = value.ToString("F1") + "B";
                return kq;
            }
            value = value / 1000000000000;
            kq = value.ToString("F1") + "T";
        }
        return kq;
    }
    
    /// <summary>
    /// Runs once when the panel starts. It blanks "Empty." texts under the placeholder and relabels
    /// the tab names across the whole panel.
    /// </summary>
    private void Start()
    {
        RecursiveBackground(nullObj);
        RecursiveAll(gameObject);
    }
    
    /// <summary>
    /// Depth-first walk over the object and every descendant; foreach over a Transform includes
    /// inactive children. Each test reads the original text _s, so when more than one pattern
    /// matches, the last matching assignment wins.
    /// </summary>
    private void Recursive(GameObject parentGameObject)
    {
        if (parentGameObject.transform.parent != null)
        {
            // Logs every visited node under its parent's name, and logs each Text together with
            // its current content.
            AndroidAgent.log("unity::gameObject::recrsive::" + parentGameObject.transform.parent.gameObject.name + "==>" + parentGameObject.name);
        }
        if (parentGameObject.GetComponent<Text>() != null)
        {
            AndroidAgent.log("unity::gameObjectName::" + parentGameObject.name + "::" + parentGameObject.GetComponent<Text>().text);
            string _s = parentGameObject.GetComponent<Text>().text;
            if (_s.Contains("Damage :"))
            {
                parentGameObject.GetComponent<Text>().text = "伤害";
            }
            if (_s.Contains("Armor:"))
            {
                parentGameObject.GetComponent<Text>().text = "防御";
            }
            if (_s.Contains("Health :"))
            {
                parentGameObject.GetComponent<Text>().text = "生命";
            }
            if (_s.Contains("Crits :"))
            {
                parentGameObject.GetComponent<Text>().text = "暴击率";
            }
            if (_s.Contains("Crits Damage:"))
            {
                parentGameObject.GetComponent<Text>().text = "暴击伤害";
            }
            if (_s.Contains("Skill Damage:"))
            {
                parentGameObject.GetComponent<Text>().text = "技能伤害";
            }
            if (_s.Contains("Life on hit :"))
            {
                parentGameObject.GetComponent<Text>().text = "生命偷取";
            }
            if (_s.Contains("Damage after skill :"))
            {
                parentGameObject.GetComponent<Text>().text = "技能附加伤害";
            }
            if (_s.Contains("Damge affter ATK :"))
            {
                parentGameObject.GetComponent<Text>().text = "普攻附加伤害";
            }
            if (_s.Contains("Damage boss :"))
            {
                parentGameObject.GetComponent<Text>().text = "领主伤害";
            }
            if (_s.Contains("Colddown :"))
            {
                parentGameObject.GetComponent<Text>().text = "冷却缩减";
            }
            if (_s.Contains("Gold :"))
            {
                parentGameObject.GetComponent<Text>().text = "金币加成";
            }
            if (_s.Contains("EXP :"))
            {
                parentGameObject.GetComponent<Text>().text = "经验加成";
            }
            if (_s.Contains("Time :"))
            {
                parentGameObject.GetComponent<Text>().text = "游戏时间";
            }

        }
        
        
        foreach (Transform child in parentGameObject.transform)
        {
            Recursive(child.gameObject);
        }
    }
    /// <summary>
    /// Uses looser patterns than Recursive, for the second stat block. Any text containing "Damage"
    /// becomes the damage label, and "Health " must include its trailing space to match. Each test
    /// reads the original text, so a later match overrides an earlier one.
    /// </summary>
    private void Recursive2(GameObject parentGameObject)
    {
        if (parentGameObject.transform.parent != null)
        {
            AndroidAgent.log("unity::gameObject::recrsive::" + parentGameObject.transform.parent.gameObject.name + "==>" + parentGameObject.name);
        }
        if (parentGameObject.GetComponent<Text>() != null)
        {
            AndroidAgent.log("unity::gameObjectName::" + parentGameObject.name + "::" + parentGameObject.GetComponent<Text>().text);
            string _s = parentGameObject.GetComponent<Text>().text;
            if (_s.Contains("Damage"))
            {
                parentGameObject.GetComponent<Text>().text = "伤害";
            }
            if (_s.Contains("Armor"))
            {
                parentGameObject.GetComponent<Text>().text = "防御";
            }
            if (_s.Contains("Health "))
            {
                parentGameObject.GetComponent<Text>().text = "生命";
            }
        }
        foreach (Transform child in parentGameObject.transform)
        {
            Recursive2(child.gameObject);
        }
    }
    /// <summary>
    /// Any Text containing "Empty." is set to an empty string. The walk continues through every
    /// descendant.
    /// </summary>
    private void RecursiveBackground(GameObject parentGameObject)
    {
        if (parentGameObject.transform.parent != null)
        {
            AndroidAgent.log("unity::gameObject::recrsive::" + parentGameObject.transform.parent.gameObject.name + "==>" + parentGameObject.name);
        }
        if (parentGameObject.GetComponent<Text>() != null)
        {
            AndroidAgent.log("unity::gameObjectName::" + parentGameObject.name + "::" + parentGameObject.GetComponent<Text>().text);
            if (parentGameObject.GetComponent<Text>().text.Contains("Empty."))
            {
                parentGameObject.GetComponent<Text>().text = "";
            }

        }
        foreach (Transform child in parentGameObject.transform)
        {
            RecursiveBackground(child.gameObject);
        }
    }
    /// <summary>
    /// WEAPON, ARMOR and HELMET must match the whole text exactly, case included. RING and WING
    /// match as substrings, so any label containing either word is replaced too.
    /// </summary>
    private void RecursiveAll(GameObject parentGameObject)
    {
        if (parentGameObject.transform.parent != null)
        {
            AndroidAgent.log("unity::gameObject::recrsive::" + parentGameObject.transform.parent.gameObject.name + "==>" + parentGameObject.name);
        }
        if (parentGameObject.GetComponent<Text>() != null)
        {
            AndroidAgent.log("unity::gameObjectName::" + parentGameObject.name + "::" + parentGameObject.GetComponent<Text>().text);
            string name = parentGameObject.GetComponent<Text>().name;
            string _s = parentGameObject.GetComponent<Text>().text;
            if (_s == "WEAPON")
            {
                parentGameObject.GetComponent<Text>().text = "武器";
            }
            if (_s == "ARMOR")
            {
                parentGameObject.GetComponent<Text>().text = "盔甲";
                // Logs an extra marker whenever an ARMOR label is found.
                AndroidAgent.log("Label::find!!!2");
            }
            if (_s == "HELMET")
            {
                parentGameObject.GetComponent<Text>().text = "头盔";
            }
            if (_s.Contains("RING"))
            {
                parentGameObject.GetComponent<Text>().text = "戒指";
            }
            if (_s.Contains("WING"))
            {
                parentGameObject.GetComponent<Text>().text = "翅膀";
            }
        }
        
        foreach (Transform child in parentGameObject.transform)
        {
            RecursiveAll(child.gameObject);
        }
    }
}
