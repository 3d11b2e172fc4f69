/*
 * Sets up one spin-wheel slot and grants its prize. `Start` takes the icon from
 * `spn.Itemspr[idItem]` and shows `"+" + count` for ids 0 to 5; other ids leave the text as it is.
 * `HitMe` shows the reward popup first, then adds `count` to gems, stamina, or one of the
 * PlayerPrefs counters `powerupAttack`, `powerupDefense`, `powerupHealths` or `autoplay`.
 */
using UnityEngine;
using UnityEngine.UI;

public class itemSpin : MonoBehaviour
{
    public Image img;
    public Text t;
    public int count, idItem;
    public SpinControl spn;
    // Start is called before the first frame update
    void Start()
    {
        img.sprite = spn.Itemspr[idItem];
        switch (idItem) {
            case 0:
                t.text = "+" + count;
                break;
            case 1:
                t.text = "+" + count;
                break;
            case 2:
                t.text = "+" + count;
                break;
            case 3:
                t.text = "+" + count;
                break;
            case 4:
                t.text = "+" + count;
                break;
            case 5:
                t.text = "+" + count;
                break;
        }
    }

    public void HitMe() {
        // Passing `idItem + 1` lines up slot ids with the popup kinds used in the daily bonus,
        // where 0 is gold and 1 is gem. Spin id 0, which grants gems, shows kind 1. An id above 5
        // still shows a popup but grants nothing.
        MenuControl.Instance.ShowNormalItemShop(idItem+1,count);
        switch (idItem) {
            case 0:
                MenuControl.Instance.Gem = PlayerPrefs.GetFloat("gem") + count;
                break;
            case 1:
                StaminaControl.Instance.changeStamina(count, true);
                break;
            case 2:
                PlayerPrefs.SetInt("powerupAttack", (PlayerPrefs.GetInt("powerupAttack") + count));
                break;
            case 3:
                PlayerPrefs.SetInt("powerupDefense", (PlayerPrefs.GetInt("powerupDefense") + count));
                break;
            case 4:
                PlayerPrefs.SetInt("powerupHealths", (PlayerPrefs.GetInt("powerupHealths") + count));
                break;
            case 5:
                PlayerPrefs.SetInt("autoplay", (PlayerPrefs.GetInt("autoplay") + count));
                break;
        }
    }
}
