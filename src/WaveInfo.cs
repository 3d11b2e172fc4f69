/*
 * Holds a map name, index and mode behind a static Instace set in Awake, plus a helper that swaps
 * a difficulty word for Chinese text.
 */
using UnityEngine;
using UnityEngine.UI;
public class WaveInfo : MonoBehaviour
{
    public static WaveInfo Instace;
    public string mapName;
    public int indexMap;
    public string modeMap;
    private void Awake()
    {
        Instace = this;
    }

    public static string replaceWaveInfo(string src)
    {
        if (src.Contains("Easy"))
        {
            return src.Replace("Easy", "入门");
        }
        if (src.Contains("Normal"))
        {
            return src.Replace("Normal", "普通");
        }
        if (src.Contains("Extreme"))
        {
            return src.Replace("Extreme", "终极");
        }
        if (src.Contains("Nightmare"))
        {
            return src.Replace("Nightmare", "噩梦");
        }
        if (src.Contains("Hellgate"))
        {
            return src.Replace("Hellgate", "地狱");
        }
        return "";
    }
}
