/*
 * Shows an end-of-game tip chosen by index and acts on it. Init stores the index and sets the
 * text. OnGo sends the player to the upgrade menu for tip 1, or to a shop tab for tips 2 and 5
 * through MenuControl.openShop and GameManager.Home. For any other tip it just destroys the popup,
 * as Skip does.
 */
using TMPro;
using UnityEngine;

public class notiEndgame : MonoBehaviour
{
    public TextMeshProUGUI t;
    private int index;
    public void Init(int indexNoti)
    {
        index = indexNoti;
        transform.localPosition = new Vector3(0f, 0f, -463);
        switch (indexNoti)
        {
            case 0:
                t.text = "您好像不喜欢使用冲刺.冲刺可以躲避伤害,请多多使用.";
                break;
            case 1:
                t.text = "好久没看到您升级了.您应该进入升级菜单提升能力.";
                break;
            case 2:
                t.text = "您的战力似乎不够了,倒商店买点东西提升吧.";
                break;
            case 3:
                t.text = "你可以同时使用提升力量的物品和1.5倍Buff.";
                break;
            case 4:
                t.text = "似乎您需要额外的10s加速.";
                break;
            case 5:
                t.text = "您的战力略低，请多打金币多升级.";
                break;
        }
    }

    public void Skip()
    {
        Destroy(gameObject);
    }

    public void OnGo()
    {
        switch (index)
        {
            case 1:
                // openUpgrade is static, so it stays set through the scene change that follows.
                MenuControl.openUpgrade = true;
                LoadingControl.Instance.CallNext();
                PlayerPrefs.SetString("nextscenes", "Menu");
                AudioControl.Instance.OnButton(0);
                break;
            case 2:
                MenuControl.openShop = 6;
                GameManager.Instance.Home();
                break;
            case 5:
                MenuControl.openShop = 5;
                GameManager.Instance.Home();
                break;

            default:
                Skip();
                break;
        }
    }

}
