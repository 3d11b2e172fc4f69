/*
 * Shows a notice panel whose title and body depend on index. Indices 0 to 2 name the mode that
 * must be cleared first, and 3 explains the limits on gold and gem upgrades. Any other index shows
 * the panel with its previous text.
 */
using UnityEngine;
using UnityEngine.UI;
public class NotiModeControl : MonoBehaviour
{
    public Text t, tTitle;

    public void Init(int index)
    {
        gameObject.SetActive(true);
        switch (index)
        {
            case 0:
                tTitle.text = "前置任务";
                t.text = "通关普通模式后解锁.";
                break;
            case 1:
                tTitle.text = "前置任务";
                t.text = "通关终极模式后解锁.";
                break;
            case 2:
                tTitle.text = "前置任务";
                t.text = "通关噩梦模式后解锁.";
                break;
            case 3:
                tTitle.text = "说明";
                t.text = "金币升级无法超过玩家等级.\n但是，钻石没有限制.";
                break;
        }
    }

    public void Deactive()
    {
        gameObject.SetActive(false);
    }
}
