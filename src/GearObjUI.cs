/*
 * One row of a gear list screen. Init binds the row to entry index of one of five AddGearControl
 * lists (type 0 listweapon, 1 listhelmet, 2 listbody, 3 listring, 4 listwing). It hides the row
 * when the index is past the list's end or the entry is flagged isSelect. Otherwise it fills the
 * name, sprite, level badge and a stat comparison against the player's equipped item of the same
 * type (wp, hm, am, rg, wi). ClickMe later uses the stored index and type to open GearUIControl's
 * inforGear panel, reading the list again at click time.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
public class GearObjUI : MonoBehaviour {
    /// <summary>
    /// Position in the chosen gear list, stored by Init for ClickMe to index the same list again.
    /// </summary>
    public int indexGear;
    public Image img;
    /// <summary>
    /// Filled from the name list entry at the gear's indexImage, the same index used for the
    /// sprite, so the name and image lists must line up.
    /// </summary>
    public Text Name;
    /// <summary>
    /// Its parent object is the level badge, hidden when levelGear is zero or less.
    /// </summary>
    public Text lvelText;
    /// <summary>
    /// Gear list chosen by Init, 0 to 4, using the same mapping ClickMe switches on.
    /// </summary>
    int _typeGear;
    /// <summary>
    /// Receives the comparison text, e.g. "+3.50&lt;sprite=6&gt;".
    /// </summary>
    public TextMeshProUGUI txtmesh;
    /// <summary>
    /// Shown or hidden together with the comparison text in txtmesh; it is hidden when the entry is
    /// not better than the equipped item.
    /// </summary>
    public GameObject txt;

    /// <summary>
    /// Only the upper bound of index is checked, so callers must pass a non-negative index. The
    /// five cases are identical apart from the list, the name and image lists and the equipped slot
    /// they read. A type outside 0 to 4 returns false without touching the row's visibility.
    /// </summary>
    public bool Init(int index,int typeGear)//return true thi co the duoc select
    {
        indexGear =  index;
        _typeGear = typeGear;
        switch (typeGear)
        {
            case 0:
                // Past the list's end the row is hidden (else branch below), so a caller can run
                // Init over a fixed set of rows and only the rows with entries stay visible.
                if (index < AddGearControl.listweapon.listweapon.Count)
                {
                    // An entry flagged isSelect gets no row and returns false.
                    if (AddGearControl.listweapon.listweapon[indexGear].isSelect)
                    {
                         
                        // The guard reads activeInHierarchy, so when a parent is inactive the
                        // row's own active flag is left as it was.
                        if (this.gameObject.activeInHierarchy)
                        {
                            this.gameObject.SetActive(false);
                        }
                        return false;

                    } else
                    {
                        Name.text = rewaredSelectMapUI.replaceWord(CreateGearControl.Instance.ListNameWeapon[AddGearControl.listweapon.listweapon[indexGear].indexImage]);
                        img.sprite = CreateGearControl.Instance.ListImgWeapon[AddGearControl.listweapon.listweapon[indexGear].indexImage];
                        // Example: levelGear 3 shows the badge with "+3"; levelGear 0 hides it.
                        if (AddGearControl.listweapon.listweapon[indexGear].levelGear <= 0)
                        {
                            lvelText.transform.parent.gameObject.SetActive(false);
                        } else
                        {
                            lvelText.transform.parent.gameObject.SetActive(true);
                            lvelText.text = "+" + AddGearControl.listweapon.listweapon[indexGear].levelGear;
                        }


                        // With a weapon equipped, the text shows how much this entry beats it;
                        // with none equipped, the text shows the entry's full value.
                        if (PlayerControl.Instance.wp != null)
                        {
                            // Each side's value is OriValue plus valueUpgrade. Example: entry 12.5
                            // + 3 against equipped 10 + 2 gives diff 3.5.
                            float diff = AddGearControl.listweapon.listweapon[indexGear].OriValue + AddGearControl.listweapon.listweapon[indexGear].valueUpgrade - PlayerControl.Instance.wp.OriValue - PlayerControl.Instance.wp.valueUpgrade;
                            // Only a strictly better entry shows text, so equal or lower values
                            // leave txt hidden.
                            if (diff > 0)
                            {
                                if (!txt.activeInHierarchy)
                                {
                                    txt.SetActive(true);
                                }
                                // ToString("F") uses the current culture's default number of
                                // decimals, so 3.5 usually prints as "+3.50".
                                txtmesh.text = "+" + diff.ToString("F") + "<sprite=6>";
                            } else
                            {
                                if (txt.activeSelf)
                                {
                                    txt.SetActive(false);

                                }
                            }
                        } else
                        {
                            if (!txt.activeInHierarchy)
                            {
                                txt.SetActive(true);
                            }
                            // Nothing to compare against, so the whole value is shown. Example:
                            // 12.5 + 3 prints "+15.50".
                            txtmesh.text = "+" + (AddGearControl.listweapon.listweapon[indexGear].OriValue + AddGearControl.listweapon.listweapon[indexGear].valueUpgrade).ToString("F")+"<sprite=6>";
                        }
                        // Checking activeInHierarchy here means SetActive(true) is still called
                        // when only a parent is inactive, which sets the row's own flag so it
                        // shows once the parent does.
                        if (!this.gameObject.activeInHierarchy)
                        {
                            this.gameObject.SetActive(true);
                        }
                        // True is returned only on this path: the entry exists and is not
                        // isSelect.
                        return true;
                    }
                }
                else
                {
                    if (this.gameObject.activeInHierarchy)
                    {
                        this.gameObject.SetActive(false);
                    }
                    return false;
                }
            case 1:
                // Same steps as case 0, using listhelmet, the helmet name and image lists and the
                // equipped hm.
                if (index < AddGearControl.listhelmet.listhelmet.Count)
                {
                    if (AddGearControl.listhelmet.listhelmet[indexGear].isSelect)
                    {

                        if (this.gameObject.activeInHierarchy)
                        {
                            this.gameObject.SetActive(false);
                        }
                        return false;

                    }
                    else
                    {
                        Name.text = rewaredSelectMapUI.replaceWord(CreateGearControl.Instance.ListNameHelmet[AddGearControl.listhelmet.listhelmet[indexGear].indexImage]);
                        img.sprite = CreateGearControl.Instance.ListImgHelmet[AddGearControl.listhelmet.listhelmet[indexGear].indexImage];
                        if (AddGearControl.listhelmet.listhelmet[indexGear].levelGear <= 0)
                        {
                            lvelText.transform.parent.gameObject.SetActive(false);
                        }
                        else
                        {
                            lvelText.transform.parent.gameObject.SetActive(true);
                            lvelText.text = "+" + AddGearControl.listhelmet.listhelmet[indexGear].levelGear;
                        }
                        if (PlayerControl.Instance.hm != null)
                        {
                            // Same comparison as for weapons: (OriValue + valueUpgrade) of the
                            // entry minus that of hm.
                            float diff = AddGearControl.listhelmet.listhelmet[indexGear].OriValue + AddGearControl.listhelmet.listhelmet[indexGear].valueUpgrade - PlayerControl.Instance.hm.OriValue - PlayerControl.Instance.hm.valueUpgrade;
                            if (diff > 0)
                            {
                                if (!txt.activeInHierarchy)
                                {
                                    txt.SetActive(true);
                                }
                                txtmesh.text = "+" + diff.ToString("F") + "<sprite=6>";
                            }
                            else
                            {
                                if (txt.activeSelf)
                                {
                                    txt.SetActive(false);

                                }
                            }
                            
                        }
                        else
                        {
                            if (!txt.activeInHierarchy)
                            {
                                txt.SetActive(true);
                            }
                            txtmesh.text = "+" + (AddGearControl.listhelmet.listhelmet[indexGear].OriValue + AddGearControl.listhelmet.listhelmet[indexGear].valueUpgrade).ToString("F") + "<sprite=6>";
                        }
                        if (!this.gameObject.activeInHierarchy)
                        {
                            this.gameObject.SetActive(true);
                        }
                        return true;
                    }
                }
                else
                {
                    if (this.gameObject.activeInHierarchy)
                    {
                        this.gameObject.SetActive(false);
                    }
                    return false;
                }
            case 2:
                // Same steps as case 0, using listbody, the body name and image lists and the
                // equipped am.
                if (index < AddGearControl.listbody.listbody.Count)
                {
                    if (AddGearControl.listbody.listbody[indexGear].isSelect)
                    {

                        if (this.gameObject.activeInHierarchy)
                        {
                            this.gameObject.SetActive(false);
                        }
                        return false;

                    }
                    else
                    {
                        Name.text = rewaredSelectMapUI.replaceWord(CreateGearControl.Instance.ListNameBody[AddGearControl.listbody.listbody[indexGear].indexImage]);
                        img.sprite = CreateGearControl.Instance.ListImgBody[AddGearControl.listbody.listbody[indexGear].indexImage];
                        if (AddGearControl.listbody.listbody[indexGear].levelGear <= 0)
                        {
                            lvelText.transform.parent.gameObject.SetActive(false);
                        }
                        else
                        {
                            lvelText.transform.parent.gameObject.SetActive(true);
                            lvelText.text = "+" + AddGearControl.listbody.listbody[indexGear].levelGear;
                        }

                        if (PlayerControl.Instance.am != null)
                        {
                            // A diff of zero or less hides txt, as for the other slots.
                            float diff = AddGearControl.listbody.listbody[indexGear].OriValue + AddGearControl.listbody.listbody[indexGear].valueUpgrade - PlayerControl.Instance.am.OriValue - PlayerControl.Instance.am.valueUpgrade;
                            if (diff > 0)
                            {
                                if (!txt.activeInHierarchy)
                                {
                                    txt.SetActive(true);
                                }
                                txtmesh.text = "+" + diff.ToString("F") + "<sprite=6>";
                            }
                            else
                            {
                                if (txt.activeSelf)
                                {
                                    txt.SetActive(false);

                                }
                            }

                        }
                        else
                        {
                            if (!txt.activeInHierarchy)
                            {
                                txt.SetActive(true);
                            }
                            txtmesh.text = "+" + (AddGearControl.listbody.listbody[indexGear].OriValue + AddGearControl.listbody.listbody[indexGear].valueUpgrade).ToString("F") + "<sprite=6>";
                        }
                        if (!this.gameObject.activeInHierarchy)
                        {
                            this.gameObject.SetActive(true);
                        }
                        return true;
                    }
                }
                else
                {
                    if (this.gameObject.activeInHierarchy)
                    {
                        this.gameObject.SetActive(false);
                    }
                    return false;
                }
            case 3:
                // Same steps as case 0, using listring, the ring name and image lists and the
                // equipped rg.
                if (index < AddGearControl.listring.listring.Count)
                {
                    if (AddGearControl.listring.listring[indexGear].isSelect)
                    {

                        if (this.gameObject.activeInHierarchy)
                        {
                            this.gameObject.SetActive(false);
                        }
                        return false;

                    }
                    else
                    {
                        Name.text = rewaredSelectMapUI.replaceWord(CreateGearControl.Instance.ListNameRing[AddGearControl.listring.listring[indexGear].indexImage]);
                        img.sprite = CreateGearControl.Instance.ListImgRing[AddGearControl.listring.listring[indexGear].indexImage];
                        if (AddGearControl.listring.listring[indexGear].levelGear <= 0)
                        {
                            lvelText.transform.parent.gameObject.SetActive(false);
                        }
                        else
                        {
                            lvelText.transform.parent.gameObject.SetActive(true);
                            lvelText.text = "+" + AddGearControl.listring.listring[indexGear].levelGear;
                        }
                        if (PlayerControl.Instance.rg != null)
                        {
                            float diff = AddGearControl.listring.listring[indexGear].OriValue + AddGearControl.listring.listring[indexGear].valueUpgrade - PlayerControl.Instance.rg.OriValue - PlayerControl.Instance.rg.valueUpgrade;
                            if (diff > 0)
                            {
                                if (!txt.activeInHierarchy)
                                {
                                    txt.SetActive(true);
                                }
                                txtmesh.text = "+" + diff.ToString("F") + "<sprite=6>";
                            }
                            else
                            {
                                if (txt.activeSelf)
                                {
                                    txt.SetActive(false);

                                }
                            }
                            
                        }
                        else
                        {
                            if (!txt.activeInHierarchy)
                            {
                                txt.SetActive(true);
                            }
                            txtmesh.text = "+" + (AddGearControl.listring.listring[indexGear].OriValue + AddGearControl.listring.listring[indexGear].valueUpgrade).ToString("F") + "<sprite=6>";
                        }
                        if (!this.gameObject.activeInHierarchy)
                        {
                            this.gameObject.SetActive(true);
                        }
                        return true;
                    }
                }
                else
                {
                    if (this.gameObject.activeInHierarchy)
                    {
                        this.gameObject.SetActive(false);
                    }
                    return false;
                }
            case 4:
                // Same steps as case 0, using listwing, the wing name and image lists and the
                // equipped wi.
                if (index < AddGearControl.listwing.listwing.Count)
                {
                    if (AddGearControl.listwing.listwing[indexGear].isSelect)
                    {

                        if (this.gameObject.activeInHierarchy)
                        {
                            this.gameObject.SetActive(false);
                        }
                        return false;

                    }
                    else
                    {
                        Name.text = rewaredSelectMapUI.replaceWord(CreateGearControl.Instance.ListNameWing[AddGearControl.listwing.listwing[indexGear].indexImage]);
                        img.sprite = CreateGearControl.Instance.ListImgWing[AddGearControl.listwing.listwing[indexGear].indexImage];
                        if (AddGearControl.listwing.listwing[indexGear].levelGear <= 0)
                        {
                            lvelText.transform.parent.gameObject.SetActive(false);
                        }
                        else
                        {
                            lvelText.transform.parent.gameObject.SetActive(true);
                            lvelText.text = "+" + AddGearControl.listwing.listwing[indexGear].levelGear;
                        }
                        // When no wing is equipped, the else branch shows the entry's full value
                        // instead of a difference.
                        if (PlayerControl.Instance.wi != null)
                        {
                            float diff = AddGearControl.listwing.listwing[indexGear].OriValue + AddGearControl.listwing.listwing[indexGear].valueUpgrade - PlayerControl.Instance.wi.OriValue - PlayerControl.Instance.wi.valueUpgrade;
                            if (diff > 0)
                            {
                                if (!txt.activeInHierarchy)
                                {
                                    txt.SetActive(true);
                                }
                                txtmesh.text = "+" + diff.ToString("F") + "<sprite=6>";
                            }
                            else
                            {
                                if (txt.activeSelf)
                                {
                                    txt.SetActive(false);

                                }
                            }
                            
                        }
                        else
                        {
                            if (!txt.activeInHierarchy)
                            {
                                txt.SetActive(true);
                            }
                            txtmesh.text = "+" + (AddGearControl.listwing.listwing[indexGear].OriValue + AddGearControl.listwing.listwing[indexGear].valueUpgrade).ToString("F") + "<sprite=6>";
                        }
                        if (!this.gameObject.activeInHierarchy)
                        {
                            this.gameObject.SetActive(true);
                        }
                        return true;
                    }
                }
                else
                {
                    if (this.gameObject.activeInHierarchy)
                    {
                        this.gameObject.SetActive(false);
                    }
                    return false;
                }
        }
        // Reached only when typeGear is outside 0 to 4.
        return false;

    }
    /// <summary>
    /// Opens the detail panel for the bound entry. It relies on Init having stored indexGear and
    /// _typeGear, and it reads the list at click time, so it gets whatever entry now sits at
    /// indexGear.
    /// </summary>
    public void ClickMe()
    {
        // An inactive row (hidden by Init) ignores the click, so no sound plays and no panel opens
        // for a missing or isSelect entry.
        if (this.gameObject.activeInHierarchy)
        {
            AudioControl.Instance.OnFxSound(1);
            // Each case passes the entry and the player's equipped item of the same slot, matching
            // the pairs Init compares; a type outside 0 to 4 only plays the sound.
            switch (_typeGear)
            {
                case 0:
                    GearUIControl.Instance.inforGear.Init(AddGearControl.listweapon.listweapon[indexGear], PlayerControl.Instance.wp,false);
                    break;
                case 1:
                    GearUIControl.Instance.inforGear.Init(AddGearControl.listhelmet.listhelmet[indexGear], PlayerControl.Instance.hm,false);
                    break;
                case 2:
                    GearUIControl.Instance.inforGear.Init(AddGearControl.listbody.listbody[indexGear], PlayerControl.Instance.am, false);
                    break;
                case 3:
                    GearUIControl.Instance.inforGear.Init(AddGearControl.listring.listring[indexGear], PlayerControl.Instance.rg,false);
                    break;
                case 4:
                    GearUIControl.Instance.inforGear.Init(AddGearControl.listwing.listwing[indexGear], PlayerControl.Instance.wi,false);
                    break;
            }
        }
    }




}
