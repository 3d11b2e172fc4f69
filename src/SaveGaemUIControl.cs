/*
 * Asks the player to confirm a save or a load, showing the current and server level, name, gems
 * and gold side by side. Init stores the mode and the server record. Oke then either saves the
 * current data or loads that record, and closes the dialog by destroying it.
 */
using UnityEngine;
using UnityEngine.UI;

public class SaveGaemUIControl : MonoBehaviour
{
    public GameObject sev, nu;
    public Image img;
    public Sprite[] spr;

    private bool isSave;

    public Text levelCur, levelSer, nameCur, nameServer, gemCur, goldCur, gemSer, goldSer;
    public Text textInfo;

    

    private PlayerInfoSave serverInfo;

    public void Init(PlayerInfoSave cur,PlayerInfoSave server, bool issave)
    {
        isSave = issave;

        if (issave)
        {
            img.sprite = spr[0];
            textInfo.text = "Would you like to orverwrite it with you current data?\n<color=red> (Saved data on server will be deleted)</color> ";
        }
        else
        {
            img.sprite = spr[1];
            textInfo.text = "Do you want to load data from server?\n<color=red> (Current device data will be deleted)</color> ";
        }
        this.gameObject.SetActive(true);
        levelCur.text = "Lv " + cur.levelnv;
        nameCur.text = cur.name;
        gemCur.text =GetString((int)cur.gem);
        goldCur.text = GetString((int)cur.gold);

        // Without a server record, the nu object replaces the sev comparison and serverInfo becomes null.
        if (server != null)
        {
            levelSer.text = "Lv " + server.levelnv;
            nameServer.text = server.name;
            gemSer.text = GetString((int)server.gem);
            goldSer.text = GetString((int)server.gold);

            sev.SetActive(true); nu.SetActive(false);
        }
        else { sev.SetActive(false); nu.SetActive(true); }

        serverInfo = server;
    }

    public void cancle()
    {
        Destroy(this.gameObject);
    }

    /// <summary>
    /// Runs the chosen action and then destroys the dialog, whichever path ran.
    /// </summary>
    public void Oke()
    {
        if (isSave)
        {
            SaveGame.Instance.SaveGameCall();
        }
        else
        {
            SaveGame.Instance.LoadGame(serverInfo);
        }
        cancle();
    }

    /// <summary>
    /// Values are cast to int before they arrive, so fractions are already dropped. Below 10000 the
    /// number prints as is. Larger values are scaled and shown with one decimal: 1234567 / 1000000
    /// = 1.23..., printed as "1.2M".
    /// </summary>
    private string GetString(float value)
    {
        // value will display like it is
        if (value < 10000)
            return System.Math.Round(value,2).ToString();

        if (value < 1000000) // 1,000,000
        {
            value /= 1000;
            return value.ToString("F1") + "K";
        }
        if (value < 1000000000) // 1,000,000,000
        {
            value /= 1000000;
            return value.ToString("F1") + "M";
        }
        if (value < 1000000000000) // 1,000,000,000,000
        {
            value /= 1000000000;
            return value.ToString("F1") + "B";
        }

        value /= 1000000000000;
        return value.ToString("F1") + "T";
    }
}
