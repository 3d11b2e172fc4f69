/*
 * The "not enough" prompt: InitGameObj opens it for gold (1), gems (2) or stamina (3) with that
 * index's text. GetMore closes it and leads to the shop: for gold and gems through the get-to-shop
 * prompt, for stamina to its shop tab; in battle, back to the menu with that shop tab open.
 * NotNow closes it.
 */
using UnityEngine;
using UnityEngine.UI;

public class OutOffGoldControl : MonoBehaviour
{
    public Text t;
    public string[] texts;
    public int[] shopTab;
    int index;

    public void InitGameObj(int index)
    {
        this.index = index;
        gameObject.SetActive(true);
        t.text = texts[index];
    }

    public void GetMore()
    {
        NotNow();
        if (MenuControl.Instance == null)
        {
            MenuControl.openShop = shopTab[index];
            GameManager.Instance.HomeNotSL();
        }
        else if (index == 3)
        {
            MenuControl.Instance.OpenShop(shopTab[index]);
        }
        else
        {
            MenuControl.Instance.getToShop.Init(index - 1);
        }
    }

    public void NotNow()
    {
        gameObject.SetActive(false);
    }
}
