/*
 * The tower panel of the menu (MenuControl.EndLessMode opens it). Each time it opens it lists the
 * floors, one UILevelTower a floor, with the stars TowerBase keeps for it; floors above indexTower
 * show locked. ClickFloor is a floor button: an unlocked floor costs 20 stamina, sets the tower game
 * type and the chosen floor (selecttower) and loads the battle scene through the loading screen;
 * without the stamina it opens the menu's out-of-stamina prompt instead.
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
        if (StaminaControl.Instance.CheckStamina(20))
        {
            GameStatesControl.Instance.gameType = GameStatesControl.GameType.tower;
            PlayerPrefs.SetInt("selecttower", level);
            PlayerPrefs.SetString("nextscenes", "GamePlay");
            StaminaControl.Instance.changeStamina(-20);
            LoadingControl.Instance.CallNext();
            AudioControl.Instance.OnButton(0);
        }
        else
        {
            MenuControl.Instance.outOff.InitGameObj(3);
        }
    }
}
