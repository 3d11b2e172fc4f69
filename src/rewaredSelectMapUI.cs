/*
 * Shows a reward panel with an item's sprite and a name rewritten by replaceWord, looked up by
 * gear type and index in CreateGearControl's lists. The five-argument Init always makes the panel
 * visible, while the parameterless Init hides it. replaceWord is static, so other code can use the
 * same name rewriting without an instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class rewaredSelectMapUI : MonoBehaviour
{
    public Image img;
    public Text txt;

    /// <summary>
    /// detalItem is never read here. When isInventory is false the panel is still shown, but img
    /// and txt keep whatever they held before.
    /// </summary>
    public void Init(bool isInventory, int typeItem, int idItem,string detalItem="")
    {
        if (!this.gameObject.activeSelf)
        {
            this.gameObject.SetActive(true);
        }

        if (!isInventory)
        {
            return;
        }

        // typeItem 0 to 4 picks the weapon, helmet, body, ring or wing lists, and any other value
        // leaves img and txt unchanged. idItem must be a valid index into the chosen lists.
        switch (typeItem)
        {
            case 0:
                img.sprite = CreateGearControl.Instance.ListImgWeapon[idItem];
                txt.text = replaceWord(CreateGearControl.Instance.ListNameWeapon[idItem]);
                break;
            case 1:
                img.sprite = CreateGearControl.Instance.ListImgHelmet[idItem];
                txt.text = replaceWord(CreateGearControl.Instance.ListNameHelmet[idItem]);
                break;
            case 2:
                img.sprite = CreateGearControl.Instance.ListImgBody[idItem];
                txt.text = replaceWord(CreateGearControl.Instance.ListNameBody[idItem]);
                break;
            case 3:
                img.sprite = CreateGearControl.Instance.ListImgRing[idItem];
                txt.text = replaceWord(CreateGearControl.Instance.ListNameRing[idItem]);
                break;
            case 4:
                img.sprite = CreateGearControl.Instance.ListImgWing[idItem];
                txt.text = replaceWord(CreateGearControl.Instance.ListNameWing[idItem]);
                break;
        }

    }

    public void Init()
    {
        if (this.gameObject.activeSelf)
        {
            this.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Each check tests the original src but replaces inside res. Matching is case-sensitive, so
    /// "Blade" is left as is while "blade" is replaced. Spaces are dropped last: "Demon Edge"
    /// becomes "恶魔 之刃" and then "恶魔之刃". A null src throws on the first Contains.
    /// </summary>
    public static string replaceWord(string src)
    {
        string res = src;
        if (src.Contains("Gems"))
        {
            res = res.Replace("Gems", "宝石");
        }

        if (src.Contains("Coins"))
        {
            res = res.Replace("Coins", "金币");
        }

        if (src.Contains("Phantom"))
        {
            res = res.Replace("Phantom", "幻影");
        }


        if (src.Contains("Lightning"))
        {
            res = res.Replace("Lightning", "闪耀");
        }

        if (src.Contains("Demon"))
        {
            res = res.Replace("Demon", "恶魔");
        }

        if (src.Contains("God"))
        {
            res = res.Replace("God", "神之");
        }

        if (src.Contains("Lethal"))
        {
            res = res.Replace("Lethal", "致命");
        }

        if (src.Contains("Edge"))
        {
            res = res.Replace("Edge", "之刃");
        }


        if (src.Contains("blade"))
        {
            res = res.Replace("blade", "大剑");
        }

        if (src.Contains("sword"))
        {
            res = res.Replace("sword", "之剑");
        }

        if (src.Contains("Tunic"))
        {
            res = res.Replace("Tunic", "长袍");
        }

        if (src.Contains("armor"))
        {
            res = res.Replace("armor", "盔甲");
        }

        if (src.Contains("Hood"))
        {
            res = res.Replace("Hood", "帽");
        }

        if (src.Contains("Mask"))
        {
            res = res.Replace("Mask", "面具");
        }

        // Both casings are replaced, so "Helm" and "helm" give the same text.
        if (src.Contains("helm") || src.Contains("Helm"))
        {
            res = res.Replace("helm", "头盔");
            res = res.Replace("Helm", "头盔");
        }

        if (src.Contains("Plate"))
        {
            res = res.Replace("Plate", "胸甲");
        }

        if (src.Contains("Ring"))
        {
            res = res.Replace("Ring", "戒指");
        }

        if (src.Contains("Crown"))
        {
            res = res.Replace("Crown", "王冠");
        }

        if (src.Contains(" "))
        {
            res = res.Replace(" ", "");
        }

        return res;
    }
}
