/*
 * The "not enough" prompt: InitGameObj opens it for gold (1), gems (2) or stamina (3) with that
 * text. GetMore closes it and leads to the shop: for gold and gems through the get-to-shop prompt,
 * for stamina to the stamina tab; in battle, back to the menu with that shop tab open. NotNow
 * closes it.
 */
using UnityEngine;
using UnityEngine.UI;

public class OutOffGoldControl : MonoBehaviour
{
    public Text t;
    int index;

    public void InitGameObj(int index)
    {
        this.index = index;
        gameObject.SetActive(true);
        switch (index)
        {
            case 1:
                t.text = "金币不足";
                break;
            case 2:
                t.text = "钻石不足";
                break;
            case 3:
                t.text = "体力不足";
                break;
        }
    }

    public void GetMore()
    {
        NotNow();
        int tab = index == 1 ? 5 : index == 2 ? 2 : 3;
        if (MenuControl.Instance == null)
        {
            MenuControl.openShop = tab;
            GameManager.Instance.HomeNotSL();
        }
        else if (index == 3)
        {
            MenuControl.Instance.OpenShop(tab);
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
