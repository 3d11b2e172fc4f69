/*
 * Builds one entry of a daily bonus list and grants its reward. `Init` turns `TypeItem` and
 * `count` into a frame sprite, an item sprite and a label, then picks the collected overlay by
 * comparing the entry's day with the current day. `CollectedItem` grants the reward once, and
 * `CollectRewarded` grants a doubled reward through `EndAds` after a rewarded ad. Both claim paths
 * write the same PlayerPrefs flag, `"CollectDay" + indexTime`, so an entry can be claimed only
 * once either way. After a claim they show the collected overlay and call
 * `DailyBonusButton.Instance.Check()`.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemDailyBonusControl : MonoBehaviour {
    public Text TimeText;
    public Text CountItem;
    /// <summary>
    /// `ImgItem` shows the reward icon, `khung` gets a sprite from `khungSpr`, and `collectedImg`
    /// gets the claimed or missed marker inside `CollectItem`.
    /// </summary>
    public Image ImgItem, khung, collectedImg;
    /// <summary>
    /// Indexed directly by `TypeItem`, so it needs an entry for every type in use (0 to 19).
    /// </summary>
    public Sprite[] itemSpr;
    /// <summary>
    /// Only indexes 0 to 3 are read, so it needs at least four sprites.
    /// </summary>
    public Sprite[] khungSpr;
    /// <summary>
    /// Index 0 marks a past day left unclaimed, and index 1 marks a day that was claimed.
    /// </summary>
    public Sprite[] collectedSpr;
    //下面是实体成员变量
    public int TypeItem, count;
    /// <summary>
    /// The day number of this entry, which also forms the PlayerPrefs key `"CollectDay" +
    /// indexTime` that records the claim.
    /// </summary>
    public int indexTime;
    /// <summary>
    /// Overlay holding `collectedImg`; it is shown for past days and for a claimed current day.
    /// </summary>
    public GameObject CollectItem;

    /// <summary>
    /// `TimeCurr` is the current day number. Entries before it, equal to it and after it get three
    /// different overlay states, so the caller must pass the same day numbering used for
    /// `indexTime`.
    /// </summary>
    public void Init(int TimeCurr) {
        // Label reads "第 N天" with N taken from `indexTime`, e.g. `indexTime` 3 gives "第 3天".
        TimeText.text = "第 " + indexTime + "天";
        // Types 0 to 6 show `count` with `GetString`, and types 3 to 6 also add " 道具". Types 7 and
        // up show gear names looked up at fixed indexes in the `CreateGearControl` name lists.
        switch (TypeItem) {
            case 0:
                khung.sprite = khungSpr[0];
                CountItem.text = "x" + GetString(count);
                break;
            case 1:
                khung.sprite = khungSpr[1];
                CountItem.text = "x" + GetString(count);
                break;
            case 2:
                khung.sprite = khungSpr[2];
                CountItem.text = "x" + GetString(count);
                break;
            case 3:
                khung.sprite = khungSpr[3];
                CountItem.text = "x" + GetString(count) + " 道具";
                break;
            case 4:
                khung.sprite = khungSpr[3];
                CountItem.text = "x" + GetString(count) + " 道具";
                break;
            case 5:
                khung.sprite = khungSpr[3];
                CountItem.text = "x" + GetString(count) + " 道具";
                break;
            case 6:
                khung.sprite = khungSpr[3];
                CountItem.text = "x" + GetString(count) + " 道具";
                break;
            case 7:
                khung.sprite = khungSpr[0];
                CountItem.text = "1 "+ CreateGearControl.Instance.ListNameHelmet[5];
                break;
            case 8:
                khung.sprite = khungSpr[0];
                CountItem.text = "1 "+ rewaredSelectMapUI.replaceWord(CreateGearControl.Instance.ListNameWeapon[5]);
                break;
            case 9:
                // Types 9, 11, 14, 16 and 17 set no frame sprite, so `khung` keeps whatever sprite
                // it already had.
                CountItem.text = CreateGearControl.Instance.ListNameBody[5] + " + 10k金币 + 5 道具";
                break;
            case 10:
                khung.sprite = khungSpr[0];
                CountItem.text = "1 "+ rewaredSelectMapUI.replaceWord(CreateGearControl.Instance.ListNameRing[5]);
                break;
            case 11:
                CountItem.text = rewaredSelectMapUI.replaceWord(CreateGearControl.Instance.ListNameBody[8]) + " + 150 宝石";
                break;
            case 12:
                khung.sprite = khungSpr[3];
                CountItem.text = "1 " + rewaredSelectMapUI.replaceWord(CreateGearControl.Instance.ListNameWeapon[8]);
                break;
            case 13:
                khung.sprite = khungSpr[3];
                CountItem.text = "1 " + rewaredSelectMapUI.replaceWord(CreateGearControl.Instance.ListNameRing[8]);
                break;
            case 14:
                CountItem.text = "幻影双翼 + 100 体力 + 5自动";
                break;
            case 15:
                khung.sprite = khungSpr[3];
                CountItem.text = "1 "+ rewaredSelectMapUI.replaceWord(CreateGearControl.Instance.ListNameHelmet[8]);
                break;
            case 16:
                CountItem.text = rewaredSelectMapUI.replaceWord(CreateGearControl.Instance.ListNameHelmet[13]) + " + 100宝石";
                break;
            case 17:
                CountItem.text = rewaredSelectMapUI.replaceWord(CreateGearControl.Instance.ListNameBody[13]) + " + 5道具";
                break;
            case 18:
                khung.sprite = khungSpr[2];
                CountItem.text = rewaredSelectMapUI.replaceWord(CreateGearControl.Instance.ListNameRing[13]);
                break;
            case 19:
                khung.sprite = khungSpr[2];
                CountItem.text = rewaredSelectMapUI.replaceWord(CreateGearControl.Instance.ListNameWeapon[13]);
                break;
        }
        // Set after the switch for every type, so an index outside `itemSpr` throws here even when
        // the switch matched nothing.
        ImgItem.sprite = itemSpr[TypeItem];
        // Runs `replaceWord` over the whole finished label, including the parts built from numbers
        // and fixed text, not just the gear names.
        CountItem.text = rewaredSelectMapUI.replaceWord(CountItem.text);
        // Past day: the overlay is always shown. A missing key reads as 0 in `PlayerPrefs.GetInt`,
        // so a day never claimed gets `collectedSpr[0]` and a claimed day gets `collectedSpr[1]`.
        if (indexTime < TimeCurr) {
            CollectItem.SetActive(true);
            if (PlayerPrefs.GetInt("CollectDay" + indexTime) == 0) {
                collectedImg.sprite = collectedSpr[0];
                collectedImg.SetNativeSize();
            } else {
                collectedImg.sprite = collectedSpr[1];
                collectedImg.SetNativeSize();
            }
        } else if (indexTime == TimeCurr) {
            if (PlayerPrefs.GetInt("CollectDay" + indexTime) != 0) {
                CollectItem.SetActive(true);
                collectedImg.sprite = collectedSpr[1];
                collectedImg.SetNativeSize();
            } else {
                CollectItem.SetActive(false);
            }
        } else {
            CollectItem.SetActive(false);
        }
    }

    /// <summary>
    /// Grants the plain reward, but only for the entry whose day equals
    /// `DailyBonusControl.Instance.indextime`. Any other entry just shows the notice.
    /// </summary>
    public void CollectedItem() {
        if (indexTime == DailyBonusControl.Instance.indextime) {
            AudioControl.Instance.OnButton();
            // A day already claimed, through either path, falls through silently without sound
            // change or reward.
            if (PlayerPrefs.GetInt("CollectDay" + indexTime) == 0) {
                GearBase gear;
                switch (TypeItem) {
                    case 0:
                        // Gold and gem are added to the value read from PlayerPrefs and assigned
                        // to the `MenuControl` property, rather than added to the property's
                        // current value.
                        MenuControl.Instance.Gold = PlayerPrefs.GetFloat("gold") + count;
                        MenuControl.Instance.ShowNormalItemShop(0, count);
                        break;
                    case 1:
                        MenuControl.Instance.Gem = PlayerPrefs.GetFloat("gem") + count;
                        MenuControl.Instance.ShowNormalItemShop(1, count);
                        break;
                    case 2:
                        StaminaControl.Instance.changeStamina(count, true);
                        MenuControl.Instance.ShowNormalItemShop(2, count);
                        break;
                    case 3:
                        PlayerPrefs.SetInt("powerupAttack", (PlayerPrefs.GetInt("powerupAttack") + count));
                        MenuControl.Instance.ShowNormalItemShop(3, count);
                        break;
                    case 4:
                        PlayerPrefs.SetInt("powerupDefense", (PlayerPrefs.GetInt("powerupDefense") + count));
                        MenuControl.Instance.ShowNormalItemShop(4, count);
                        break;
                    case 5:
                        PlayerPrefs.SetInt("powerupHealths", (PlayerPrefs.GetInt("powerupHealths") + count));
                        MenuControl.Instance.ShowNormalItemShop(5, count);
                        break;
                    case 6:
                        PlayerPrefs.SetInt("autoplay", (PlayerPrefs.GetInt("autoplay") + count));
                        MenuControl.Instance.ShowNormalItemShop(6, count);
                        break;
                    case 7:
                        // `CreateGear` gets the same first argument that `Init` uses to index the
                        // name lists, so `Init`'s label and the granted gear line up. For example,
                        // type 7 creates gear with (5, 1, ...) and shows `ListNameHelmet[5]`.
                        gear = CreateGearControl.Instance.CreateGear(5, 1, 101, 0);
                        AddGearControl.AddGear(gear);
                        MenuControl.Instance.showInventory(gear, count);
                        break;
                    case 8:
                        gear = CreateGearControl.Instance.CreateGear(5, 0, 101, 0);
                        AddGearControl.AddGear(gear);
                        MenuControl.Instance.showInventory(gear, count);
                        break;
                    case 9:
                        gear = CreateGearControl.Instance.CreateGear(5, 2, 101, 0);
                        AddGearControl.AddGear(gear);
                        MenuControl.Instance.Gold = PlayerPrefs.GetFloat("gold") + 10000;
                        PlayerPrefs.SetInt("powerupAttack", (PlayerPrefs.GetInt("powerupAttack") + 5));
                        // `ShowAll` takes the reward kinds, the gears, then the amounts in the
                        // same order: one amount per kind, then one per gear. Here 10000 gold
                        // (kind 0) and 5 attack (kind 3) are followed by 1 for the single gear.
                        MenuControl.Instance.ShowAll(new int[] { 0, 3 }, new GearBase[] { gear }, new float[] { 10000, 5, 1});
                        break;
                    case 10:
                        gear = CreateGearControl.Instance.CreateGear(5, 3, 101, 0);
                        AddGearControl.AddGear(gear);
                        MenuControl.Instance.showInventory(gear, count);
                        break;
                    case 11:
                        gear = CreateGearControl.Instance.CreateGear(8, 2, 101, 0);
                        AddGearControl.AddGear(gear);
                        MenuControl.Instance.Gem = PlayerPrefs.GetFloat("gem") + 150;
                        MenuControl.Instance.ShowAll(new int[] { 1 }, new GearBase[] { gear }, new float[] { 150, 1});
                        break;
                    case 12:
                        gear = CreateGearControl.Instance.CreateGear(8, 0, 101, 0);
                        AddGearControl.AddGear(gear);
                        MenuControl.Instance.showInventory(gear, count);
                        break;
                    case 13:
                        gear = CreateGearControl.Instance.CreateGear(8, 3, 101, 0);
                        AddGearControl.AddGear(gear);
                        MenuControl.Instance.showInventory(gear, count);
                        break;
                    case 14:
                        gear = CreateGearControl.Instance.CreateGear(0, 4, 101, 0);
                        AddGearControl.AddGear(gear);
                        StaminaControl.Instance.changeStamina(100, true);
                        PlayerPrefs.SetInt("autoplay", (PlayerPrefs.GetInt("autoplay") + 5));
                        MenuControl.Instance.ShowAll(new int[] { 2, 6 }, new GearBase[] { gear }, new float[] { 100, 5, 1});
                        break;
                    case 15:
                        gear = CreateGearControl.Instance.CreateGear(8, 1, 101, 0);
                        AddGearControl.AddGear(gear);
                        MenuControl.Instance.showInventory(gear, count);
                        break;
                    case 16:
                        gear = CreateGearControl.Instance.CreateGear(13, 1, 101, 0);
                        AddGearControl.AddGear(gear);
                        MenuControl.Instance.Gem = PlayerPrefs.GetFloat("gem") + 100;
                        MenuControl.Instance.ShowAll(new int[] { 1 }, new GearBase[] { gear }, new float[] { 100, 1});
                        break;
                    case 17:
                        gear = CreateGearControl.Instance.CreateGear(13, 2, 101, 0);
                        AddGearControl.AddGear(gear);
                        PlayerPrefs.SetInt("powerupAttack", (PlayerPrefs.GetInt("powerupAttack") + 5));
                        MenuControl.Instance.ShowAll(new int[] { 3 }, new GearBase[] { gear }, new float[] { 5, 1 });
                        break;
                    case 18:
                        gear = CreateGearControl.Instance.CreateGear(13, 3, 101, 0);
                        AddGearControl.AddGear(gear);
                        MenuControl.Instance.showInventory(gear, count);
                        break;
                    case 19:
                        gear = CreateGearControl.Instance.CreateGear(13, 0, 101, 0);
                        AddGearControl.AddGear(gear);
                        MenuControl.Instance.showInventory(gear, count);
                        break;
                }
                // Marking the day claimed after the grant makes later clicks on this entry skip
                // the switch.
                PlayerPrefs.SetInt("CollectDay" + indexTime, 1);
                CollectItem.SetActive(true);
                collectedImg.sprite = collectedSpr[1];
                collectedImg.SetNativeSize();
                // Lets the daily bonus button refresh its own state now that today is claimed.
                DailyBonusButton.Instance.Check();
            }
        } else {
            // Shown for any entry that is not today's.
            MenuControl.Instance.notiEndless.Init(8);
        }
    }

    /// <summary>
    /// Starts the doubled-reward path. It checks the same day and unclaimed conditions as
    /// `CollectedItem`, then hands `EndAds` to `AdsControl.ShowReward` as its callback. This method
    /// grants nothing itself.
    /// </summary>
    public void CollectRewarded() {
        if (indexTime == DailyBonusControl.Instance.indextime) {
            if (PlayerPrefs.GetInt("CollectDay" + indexTime) == 0) {
                PlatformAction.DoAction("herofight.reward.dailyitem");
                // The claim flag is not written here, so the day stays unclaimed until `EndAds`
                // runs.
                AdsControl.Instance.ShowReward(EndAds);
                AudioControl.Instance.OnButton();
            } else {
                MenuControl.Instance.notiEndless.Init(8);
            }
        } else {
            MenuControl.Instance.notiEndless.Init(8);
        }
    }
    /// <summary>
    /// Callback that grants twice the plain reward of `CollectedItem`. It doubles the amount for
    /// types 0 to 6, creates two gears for each gear type and doubles each bundle's extras. It does
    /// not recheck the claim flag, so it relies on `CollectRewarded` having done so before the ad.
    /// </summary>
    void EndAds() {
        // Both slots are filled only by gear types 7 to 19. Types 0 to 6 never read the array.
        GearBase[] gear = new GearBase[2];
        FireBaseControl.Instance.LogEventAds("x2_daily_bonus");
        switch (TypeItem) {
            case 0:
                // Doubling happens in int before the float add; e.g. `count` 500 gives 1000 gold,
                // and the popup shows the same doubled value.
                MenuControl.Instance.Gold = PlayerPrefs.GetFloat("gold") + count * 2;
                MenuControl.Instance.ShowNormalItemShop(0, count * 2);
                break;
            case 1:
                MenuControl.Instance.Gem = PlayerPrefs.GetFloat("gem") + count * 2;
                MenuControl.Instance.ShowNormalItemShop(1, count * 2);
                break;
            case 2:
                StaminaControl.Instance.changeStamina(count * 2, true);
                MenuControl.Instance.ShowNormalItemShop(2, count * 2);
                break;
            case 3:
                PlayerPrefs.SetInt("powerupAttack", (PlayerPrefs.GetInt("powerupAttack") + count * 2));
                MenuControl.Instance.ShowNormalItemShop(3, count * 2);
                break;
            case 4:
                PlayerPrefs.SetInt("powerupDefense", (PlayerPrefs.GetInt("powerupDefense") + count * 2));
                MenuControl.Instance.ShowNormalItemShop(4, count * 2);
                break;
            case 5:
                PlayerPrefs.SetInt("powerupHealths", (PlayerPrefs.GetInt("powerupHealths") + count * 2));
                MenuControl.Instance.ShowNormalItemShop(5, count * 2);
                break;
            case 6:
                PlayerPrefs.SetInt("autoplay", (PlayerPrefs.GetInt("autoplay") + count * 2));
                MenuControl.Instance.ShowNormalItemShop(6, count * 2);
                break;
            case 7:
                // The two gears are created with identical arguments and added one at a time, so
                // the inventory gets two separate items. `ShowAllInventory` gets a quantity of 1
                // for each.
                gear[0] = CreateGearControl.Instance.CreateGear(5, 1, 101, 0);
                AddGearControl.AddGear(gear[0]);
                gear[1] = CreateGearControl.Instance.CreateGear(5, 1, 101, 0);
                AddGearControl.AddGear(gear[1]);
                MenuControl.Instance.ShowAllInventory(gear, new float[] { 1, 1 });
                break;                 
            case 8:
                gear[0] = CreateGearControl.Instance.CreateGear(5, 0, 101, 0);
                AddGearControl.AddGear(gear[0]);
                gear[1] = CreateGearControl.Instance.CreateGear(5, 0, 101, 0);
                AddGearControl.AddGear(gear[1]);
                MenuControl.Instance.ShowAllInventory(gear, new float[] { 1, 1 });
                break;
            case 9:
                gear[0] = CreateGearControl.Instance.CreateGear(5, 2, 101, 0);
                AddGearControl.AddGear(gear[0]);
                gear[1] = CreateGearControl.Instance.CreateGear(5, 2, 101, 0);
                AddGearControl.AddGear(gear[1]);
                MenuControl.Instance.Gold = PlayerPrefs.GetFloat("gold") + 20000;
                PlayerPrefs.SetInt("powerupAttack", (PlayerPrefs.GetInt("powerupAttack") + 10));
                // The amounts follow the same layout as in `CollectedItem`: 20000 gold and 10
                // attack for kinds {0, 3}, then 1 for each of the two gears.
                MenuControl.Instance.ShowAll(new int[] { 0, 3 }, gear, new float[] { 20000, 10, 1, 1 });
                break;
            case 10:
                gear[0] = CreateGearControl.Instance.CreateGear(5, 3, 101, 0);
                AddGearControl.AddGear(gear[0]);
                gear[1] = CreateGearControl.Instance.CreateGear(5, 3, 101, 0);
                AddGearControl.AddGear(gear[1]);
                MenuControl.Instance.ShowAllInventory(gear, new float[] { 1, 1 });
                break;
            case 11:
                gear[0] = CreateGearControl.Instance.CreateGear(8, 2, 101, 0);
                AddGearControl.AddGear(gear[0]);
                gear[1] = CreateGearControl.Instance.CreateGear(8, 2, 101, 0);
                AddGearControl.AddGear(gear[1]);
                MenuControl.Instance.Gem = PlayerPrefs.GetFloat("gem") + 300;
                MenuControl.Instance.ShowAll(new int[] { 1 }, gear, new float[] { 300, 1, 1 });
                break;
            case 12:
                gear[0] = CreateGearControl.Instance.CreateGear(8, 0, 101, 0);
                AddGearControl.AddGear(gear[0]);
                gear[1] = CreateGearControl.Instance.CreateGear(8, 0, 101, 0);
                AddGearControl.AddGear(gear[1]);
                MenuControl.Instance.ShowAllInventory(gear, new float[] { 1, 1 });
                break;
            case 13:
                gear[0] = CreateGearControl.Instance.CreateGear(8, 3, 101, 0);
                AddGearControl.AddGear(gear[0]);
                gear[1] = CreateGearControl.Instance.CreateGear(8, 3, 101, 0);
                AddGearControl.AddGear(gear[1]);
                MenuControl.Instance.ShowAllInventory(gear, new float[] { 1, 1 });
                break;
            case 14:
                gear[0] = CreateGearControl.Instance.CreateGear(0, 4, 101, 0);
                AddGearControl.AddGear(gear[0]);
                gear[1] = CreateGearControl.Instance.CreateGear(0, 4, 101, 0);
                AddGearControl.AddGear(gear[1]);
                StaminaControl.Instance.changeStamina(200, true);
                PlayerPrefs.SetInt("autoplay", (PlayerPrefs.GetInt("autoplay") + 10));
                MenuControl.Instance.ShowAll(new int[] { 2, 6 }, gear, new float[] { 200, 10, 1, 1 });
                break;
            case 15:
                gear[0] = CreateGearControl.Instance.CreateGear(8, 1, 101, 0);
                AddGearControl.AddGear(gear[0]);
                gear[1] = CreateGearControl.Instance.CreateGear(8, 1, 101, 0);
                AddGearControl.AddGear(gear[1]);
                MenuControl.Instance.ShowAllInventory(gear, new float[] { 1, 1 });
                break;
            case 16:
                gear[0] = CreateGearControl.Instance.CreateGear(13, 1, 101, 0);
                AddGearControl.AddGear(gear[0]);
                gear[1] = CreateGearControl.Instance.CreateGear(13, 1, 101, 0);
                AddGearControl.AddGear(gear[1]);
                MenuControl.Instance.Gem = PlayerPrefs.GetFloat("gem") + 200;
                MenuControl.Instance.ShowAll(new int[] { 1 }, gear, new float[] { 200, 1, 1 });
                break;
            case 17:
                gear[0] = CreateGearControl.Instance.CreateGear(13, 2, 101, 0);
                AddGearControl.AddGear(gear[0]);
                gear[1] = CreateGearControl.Instance.CreateGear(13, 2, 101, 0);
                AddGearControl.AddGear(gear[1]);
                PlayerPrefs.SetInt("powerupAttack", (PlayerPrefs.GetInt("powerupAttack") + 10));
                MenuControl.Instance.ShowAll(new int[] { 3 }, gear, new float[] { 10, 1, 1 });
                break;
            case 18:
                gear[0] = CreateGearControl.Instance.CreateGear(13, 3, 101, 0);
                AddGearControl.AddGear(gear[0]);
                gear[1] = CreateGearControl.Instance.CreateGear(13, 3, 101, 0);
                AddGearControl.AddGear(gear[1]);
                MenuControl.Instance.ShowAllInventory(gear, new float[] { 1, 1 });
                break;
            case 19:
                gear[0] = CreateGearControl.Instance.CreateGear(13, 0, 101, 0);
                AddGearControl.AddGear(gear[0]);
                gear[1] = CreateGearControl.Instance.CreateGear(13, 0, 101, 0);
                AddGearControl.AddGear(gear[1]);
                MenuControl.Instance.ShowAllInventory(gear, new float[] { 1, 1 });
                break;
        }
        // Uses the same claim flag as `CollectedItem`, so watching the ad also closes the plain
        // claim for this day.
        PlayerPrefs.SetInt("CollectDay" + indexTime, 1);
        CollectItem.SetActive(true);
        collectedImg.sprite = collectedSpr[1];
        collectedImg.SetNativeSize();
        DailyBonusButton.Instance.Check();
    }

    /// <summary>
    /// Short number format for counts. Values under 10000 are cut to a whole number, e.g. 9999.7
    /// gives "9999". Larger values are divided down and printed with one decimal and a suffix, e.g.
    /// 12500 gives "12.5K" and 1500000 gives "1.5M". `ToString("F1")` follows the current culture's
    /// decimal separator.
    /// </summary>
    string GetString(float value) {
        if (value < 10000) {
            return ((int)value).ToString();
        }
        if (value < 1000000) {
            // The checks run from small to large, so each branch knows the value is at least the
            // previous limit; 10000 is the smallest value to reach "K", as "10.0K".
            value /= 1000;
            return value.ToString("F1") + "K";
        }
        if (value < 1000000000) {
            value /= 1000000;
            return value.ToString("F1") + "M";
        }
        if (value < 1000000000000) {
            value /= 1000000000;
            return value.ToString("F1") + "B";
        }
        value /= 1000000000000;
        return value.ToString("F1") + "T";
    }
}
