/*
 * Cloud save for the whole run. SaveGameCall stores the current player (level, name, gems, gold
 * from PlayerPrefs) in the cloud; LoadGame writes a saved player back to PlayerPrefs.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class SaveGame : MonoBehaviour
{
    public static SaveGame Instance;

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void SaveGameCall()
    {
        PlayerInfoSave p = new PlayerInfoSave();
        p.levelnv = PlayerPrefs.GetInt("levelnv");
        p.name = PlayerPrefs.GetString("name");
        p.gem = PlayerPrefs.GetFloat("gem");
        p.gold = PlayerPrefs.GetFloat("gold");
        CloudSave.Cloud.Save(new Dictionary<string, string> {
            { "levelnv", p.levelnv.ToString(CultureInfo.InvariantCulture) }, { "name", p.name },
            { "gem", p.gem.ToString(CultureInfo.InvariantCulture) }, { "gold", p.gold.ToString(CultureInfo.InvariantCulture) } });
        MenuControl.Instance.notiEndless.Init(17);
    }

    public void LoadGame(PlayerInfoSave p)
    {
        if (p == null)
        {
            MenuControl.Instance.notiEndless.Init(11);
            return;
        }
        PlayerPrefs.SetInt("levelnv", p.levelnv);
        PlayerPrefs.SetString("name", p.name);
        MenuControl.Instance.Gem = p.gem;
        MenuControl.Instance.Gold = p.gold;
    }
}
