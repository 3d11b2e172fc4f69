/*
 * Shows one tower floor row: the label number is level+1, the background marks floors up to
 * indexTower, and one sprite tag is added for each nonzero star. OnChose forwards the stored level
 * to TowerControl.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UILevelTower : MonoBehaviour
{
    public Image bg;
    public Sprite[] sprBg;
    public TextMeshProUGUI levelText;
    int levl;
    public void Init(ItemTower itemTower, int level)
    {
        levl = level;
        levelText.text = "Level " + (level + 1);
        // Floors at or below indexTower use sprBg[0]. With indexTower 2, levels 0 to 2 get
        // sprBg[0] and level 3 gets sprBg[1].
        if (level <= TowerBase.Instance.listItemTower.indexTower)
        {
            bg.sprite = sprBg[0];
        }
        else
        {
            bg.sprite = sprBg[1];
        }
        if (itemTower != null)
        {
            for (int j = 0; j < itemTower.star.Length; j++)
            {
                // Adds one <sprite=8> tag for each nonzero star entry; a null itemTower adds none.
                if (itemTower.star[j] != 0)
                {
                    levelText.text += "<sprite=8>";
                }
            }
        }
    }
    public void OnChose()
    {
        TowerControl.Instance.ClickFloor(levl);
    }
}
