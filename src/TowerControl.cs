/*
 * The tower panel of the menu (MenuControl.EndLessMode opens it). Each time it opens it lists the
 * floors, one UILevelTower a floor, with the stars TowerBase keeps for it; floors above indexTower
 * show locked. ClickFloor is a floor button: an unlocked floor sets the tower game type, the chosen
 * floor (selecttower) and the battle scene, and opens the menu's level popup on it, whose Fight
 * (SelectLevelControl.Play) pays the stamina and starts the floor, as for a campaign level.
 */
using UnityEngine;

public class TowerControl : MonoBehaviour
{
    public static TowerControl Instance;
    public UILevelTower[] floors;

    void Awake()
    {
        Instance = this;
    }

    void OnEnable()
    {
        for (int i = 0; i < floors.Length; i++)
        {
            floors[i].Init(TowerBase.Instance.listItemTower.itemTowers[i], i);
        }
    }

    public void ClickFloor(int level)
    {
        if (level > TowerBase.Instance.listItemTower.indexTower)
        {
            return;
        }
        GameStatesControl.Instance.gameType = GameStatesControl.GameType.tower;
        PlayerPrefs.SetInt("selecttower", level);
        PlayerPrefs.SetString("nextscenes", "GamePlay");
        MenuControl.Instance.popup.activeObj(level, "tower");
        AudioControl.Instance.OnButton(0);
    }
}
