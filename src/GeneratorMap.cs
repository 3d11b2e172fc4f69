/*
 * Builds random enemy line-ups by spending a difficulty budget. In tower mode it only draws CountE
 * names by weighted chance over three tiers, logs them and returns. Otherwise it turns levelMap
 * into an experience budget, splits it into three wave budgets and draws tier weights from a pool
 * until each budget is spent. Each draw appends a random name to that wave's tier list. The
 * results are logged and, when a WaveManager is set, they replace its wave list. GeneratiorMap
 * must be called explicitly.
 */
using System.Collections.Generic;
using UnityEngine;

public class GeneratorMap : MonoBehaviour
{
    public List<string> NameEEasy;
    public List<string> NameENormal;
    public List<string> NameEHard;
    public int levelMap;
    public int levelEnemy;
    private string Wave1Nor;
    private string Wave1Hard;
    private string Wave1God;
    private string Wave2Nor;
    private string Wave2Hard;
    private string Wave2God;
    private string Wave3Nor;
    private string Wave3Hard;
    private string Wave3God;
    private float ExpLevel;
    private float ExpWave1;
    private float ExpWave2;
    private float ExpWave3;
    private int countEWave1;
    private int countEWave2;
    private int countEWave3;
    public float ScaleExpLevel1;
    public float ScaleExpLevel2;
    public float ScaleExpLevel3;
    public GameStatesControl.GameType g;
    public WaveManager w;
    public int CountE;
    /// <summary>
    /// Tower-mode weights: index 0 picks from NameEEasy, 1 from NameENormal, 2 from NameEHard.
    /// </summary>
    public float[] spawnRate;
    public void GeneratiorMap(){
        //type = 1 normal, 2 hard, 4 god
        if(g == GameStatesControl.GameType.tower){
            string s = string.Empty;
            float total = 0;
            for (int i = 0; i < spawnRate.Length; i++)
            {
                total += spawnRate[i];
            }
            for (int i = 0; i < CountE; i++)
            {
                // The float Random.Range includes both ends. Weights are subtracted in order and
                // the first index that brings the value to 0 or below wins. With weights {5,3,2}
                // and a roll of 6.5: 6.5-5 = 1.5, then 1.5-3 = -1.5, so index 1 (normal) is
                // chosen.
                float random = Random.Range(0, total);
                for (int j = 0; j < spawnRate.Length; j++)
                {
                    random -= spawnRate[j];
                    if (random <= 0)
                    {
                        switch (j)
                        {
	                        case 0: 
                                // Every tower entry ends with a comma, so the logged string has a
                                // trailing comma.
                                s += NameEEasy[Random.Range(0, NameEEasy.Count)] + ",";
                                break;
	                        case 1: 
                                s += NameENormal[Random.Range(0, NameENormal.Count)] + ",";
                                break;
	                        case 2: 
                                s += NameEHard[Random.Range(0, NameEHard.Count)] + ",";
                                break;
                            // Weights past index 2 win a draw but add no name.
                            default:
                                break;
                        }
                        break;
                    }
                }
            }
            Debug.Log(s);
            return;
        }
        // With levelMap 0 this is 2^3.5 + 100 ≈ 111.3. With ScaleExpLevel1 at 0.5, wave 1 then
        // gets about 55.7 to spend.
        ExpLevel = Mathf.Pow(levelMap + 2, 3.5f) + 100;
        ExpWave1 = ScaleExpLevel1 * ExpLevel;
        ExpWave2 = ScaleExpLevel2 * ExpLevel;
        ExpWave3 = ScaleExpLevel3 * ExpLevel;
        // The pool is refilled only here and when it runs empty. Leftover weights therefore carry
        // over from one wave to the next within a single call.
        ResetCurrentRateEnemy();
        Wave1God = string.Empty;
        Wave1Hard = string.Empty;
        Wave1Nor = string.Empty;
        Wave2Nor = string.Empty;
        Wave2Hard = string.Empty;
        Wave2God = string.Empty;
        Wave3Nor = string.Empty;
        Wave3Hard = string.Empty;
        Wave3God = string.Empty;
        countEWave1 = 0;
        countEWave2 = 0;
        countEWave3 = 0;
        // A scale of 0 or less gives a budget that is not positive, so that wave gets no enemies.
        while (ExpWave1 > 0)
        {
            // Each weight in OriRateEnemy is drawn once before the pool refills, like a shuffled
            // bag.
            if (CurrentRateEnemy.Count <= 0)
            {
                ResetCurrentRateEnemy();
            }
            int enemytype = Random.Range(0, CurrentRateEnemy.Count);
            // The weights 1, 2 and 4 map to the easy, normal and hard name lists. Any other weight
            // adds no name but still counts as an enemy and still costs budget.
            switch (CurrentRateEnemy[enemytype])
            {
	            case 1: 
                    // A comma is added only between entries, so these lists have no trailing
                    // comma.
                    Wave1Nor += (Wave1Nor == string.Empty ? string.Empty : ",") + NameEEasy[Random.Range(0, NameEEasy.Count)];
                    break;
	            case 2: 
                    Wave1Hard += (Wave1Hard == string.Empty ? string.Empty : ",") + NameENormal[Random.Range(0, NameENormal.Count)];
                    break;
	            case 4: 
                    Wave1God += (Wave1God == string.Empty ? string.Empty : ",") + NameEHard[Random.Range(0, NameEHard.Count)];
                    break;
                default:
                    break;
            }
            countEWave1 += 1;
            // Cost is ((levelEnemy+2)^2.55 + 3)/5 times the drawn weight. With levelEnemy 0 this
            // is (5.86+3)/5 ≈ 1.77 per unit, so a weight of 4 costs about 7.08. The last draw may
            // push the budget below zero.
            ExpWave1 -= ((Mathf.Pow(levelEnemy + 2, 2.55f) + 3) / 5) * CurrentRateEnemy[enemytype];
            // The weight is removed only after it has been read for the cost above.
            CurrentRateEnemy.RemoveAt(enemytype);
        }
        while (ExpWave2 > 0)
        {
            if (CurrentRateEnemy.Count <= 0)
            {
                ResetCurrentRateEnemy();
            }
            int enemytype = Random.Range(0, CurrentRateEnemy.Count);
            switch (CurrentRateEnemy[enemytype])
            {
	            case 1: 
                    Wave2Nor += (Wave2Nor == string.Empty ? string.Empty : ",") + NameEEasy[Random.Range(0, NameEEasy.Count)];
                    break;
	            case 2: 
                    Wave2Hard += (Wave2Hard == string.Empty ? string.Empty : ",") + NameENormal[Random.Range(0, NameENormal.Count)];
                    break;
	            case 4: 
                    Wave2God += (Wave2God == string.Empty ? string.Empty : ",") + NameEHard[Random.Range(0, NameEHard.Count)];
                    break;
                default:
                    break;
            }
            countEWave2 += 1;
            ExpWave2 -= ((Mathf.Pow(levelEnemy + 2, 2.55f) + 3) / 5) * CurrentRateEnemy[enemytype];
            CurrentRateEnemy.RemoveAt(enemytype);
        }
        while (ExpWave3 > 0)
        {
            if (CurrentRateEnemy.Count <= 0)
            {
                ResetCurrentRateEnemy();
            }
            int enemytype = Random.Range(0, CurrentRateEnemy.Count);
            switch (CurrentRateEnemy[enemytype])
            {
	            case 1: 
                    Wave3Nor += (Wave3Nor == string.Empty ? string.Empty : ",") + NameEEasy[Random.Range(0, NameEEasy.Count)];
                    break;
	            case 2: 
                    Wave3Hard += (Wave3Hard == string.Empty ? string.Empty : ",") + NameENormal[Random.Range(0, NameENormal.Count)];
                    break;
	            case 4: 
                    Wave3God += (Wave3God == string.Empty ? string.Empty : ",") + NameEHard[Random.Range(0, NameEHard.Count)];
                    break;
                default:
                    break;
            }
            countEWave3 += 1;
            ExpWave3 -= ((Mathf.Pow(levelEnemy + 2, 2.55f) + 3) / 5) * CurrentRateEnemy[enemytype];
            CurrentRateEnemy.RemoveAt(enemytype);
        }
        Debug.Log(
            "Wave1: \n" + 
            " Nor: " + Wave1Nor + "\n" + 
            " Hard: " + Wave1Hard + "\n" + 
            " God: " + Wave1God + "\n" + 
            " count: " + countEWave1 + "\n" +
            "Wave2: \n" + 
            " Nor: " + Wave2Nor + "\n" + 
            " Hard: " + Wave2Hard + "\n" + 
            " God: " + Wave2God + "\n" + 
            " count: " + countEWave2 + "\n" +
            "Wave3: \n" + 
            " Nor: " + Wave3Nor + "\n" + 
            " Hard: " + Wave3Hard + "\n" + 
            " God: " + Wave3God + "\n" + 
            " count: " + countEWave3
            );
        // Without a WaveManager the line-ups are only logged.
        if (w != null)
        {
            w.level = levelEnemy;
            // Earlier waves are discarded. Waves 1 and 2 are always added, even with zero enemies,
            // while wave 3 is added only if it has enemies.
            w.listWave.Clear();
            Wave w1 = new Wave();
            w1.countMission = countEWave1;
            w1.ListE = Wave1Nor;
            w1.ListEH = Wave1Hard;
            w1.ListEG = Wave1God;
            w1.typeMission = 1000;
            w1.MinPosCam = 3f;
            w1.MaxPosCam = 4f;
            w1.delayTime = 1f;
            w1.TimeRateEnemy = 0.3f;
            w.listWave.Add(w1);
            Wave w2 = new Wave();
            w2.countMission = countEWave2;
            w2.ListE = Wave2Nor;
            w2.ListEH = Wave2Hard;
            w2.ListEG = Wave2God;
            w2.typeMission = 1000;
            w2.MinPosCam = 26f;
            w2.MaxPosCam = 27f;
            w2.delayTime = 1f;
            w2.TimeRateEnemy = 0.3f;
            w.listWave.Add(w2);
            if (countEWave3 > 0)
            {
                Wave w3 = new Wave();
                w3.countMission = countEWave3;
                w3.ListE = Wave3Nor;
                w3.ListEH = Wave3Hard;
                w3.ListEG = Wave3God;
                w3.typeMission = 1000;
                w3.MinPosCam = 49f;
                w3.MaxPosCam = 50f;
                w3.delayTime = 1f;
                w3.TimeRateEnemy = 0.3f;
                w.listWave.Add(w3);
            }
        }
    }
    /// <summary>
    /// Weights entered in the Inspector. ResetCurrentRateEnemy copies them into a fresh pool, so
    /// this list is never changed by drawing.
    /// </summary>
    public List<int> OriRateEnemy;
    private List<int> CurrentRateEnemy;
    private void ResetCurrentRateEnemy()
    {
        CurrentRateEnemy = new List<int>();
        for (int i = 0; i < OriRateEnemy.Count; i++)
        {
            CurrentRateEnemy.Add(OriRateEnemy[i]);
        }
    }
}
