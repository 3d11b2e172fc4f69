/*
 * Shows progress toward 30 (count 15 gives slider 0.5 and "15/30") and passes mode, map index and
 * whole count to every box.
 */
using UnityEngine;
using UnityEngine.UI;

public class StartUiControl : MonoBehaviour
{
    public Slider bar;
    int countStart;
    string modemap;
    public BoxStartControl[] boxStar;
    public Text t;
    public void Change(string mode, int indexm, float count)
    {
        bar.value = count/30;
        t.text = count + "/30";
        for(int i = 0; i < boxStar.Length; i ++)
        {
            boxStar[i].ChangeMap(mode, indexm, (int)count);
        }
    }
}
