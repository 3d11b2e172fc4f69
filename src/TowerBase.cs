/*
 * The level-reward tables of the five campaign modes (30 BaseRewardedEndGame each, read as
 * [level - 1] by the level select and its popup) and the tower's progress: 30 floors of three stars
 * and indexTower, the highest floor unlocked. The progress is loaded from PlayerPrefs in Awake and
 * saved by SaveDatatower. The object lives in the menu and is kept across scene loads, so the battle
 * reaches it too; a second copy (the menu loaded again) removes itself.
 */
using UnityEngine;

public class TowerBase : MonoBehaviour
{
    public static TowerBase Instance;
    public BaseRewardedEndGame[] easyReward;
    public BaseRewardedEndGame[] normalReward;
    public BaseRewardedEndGame[] hadReward;
    public BaseRewardedEndGame[] godReward;
    public BaseRewardedEndGame[] hellgateReward;
    public ListItemTower listItemTower;

    void Awake()
    {
        if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
        DontDestroyOnLoad(gameObject);
        listItemTower = new ListItemTower();
        listItemTower.indexTower = PlayerPrefs.GetInt("indexTower");
        for (int i = 0; i < listItemTower.itemTowers.Length; i++)
        {
            for (int j = 0; j < listItemTower.itemTowers[i].star.Length; j++)
            {
                listItemTower.itemTowers[i].star[j] = PlayerPrefs.GetInt("startower" + i + "-" + j);
            }
        }
    }

    public void SaveDatatower()
    {
        PlayerPrefs.SetInt("indexTower", listItemTower.indexTower);
        for (int i = 0; i < listItemTower.itemTowers.Length; i++)
        {
            for (int j = 0; j < listItemTower.itemTowers[i].star.Length; j++)
            {
                PlayerPrefs.SetInt("startower" + i + "-" + j, listItemTower.itemTowers[i].star[j]);
            }
        }
    }
}
