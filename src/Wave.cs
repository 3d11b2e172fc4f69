/*
 * Serializable data holders for level waves: a Wave carries mission settings, camera bounds,
 * delays, spawn rate and three comma-separated enemy pool-name lists, plus timed sub-lists that
 * tower mode spawns in parallel.
 */
using System;

[System.Serializable]
public class Wave
{
    public bool expand;
    public int countMission;
    public int typeMission;
    public float MinPosCam;
    public float MaxPosCam;
    public float delayTime;
    public float TimeRateEnemy;
    /// <summary>
    /// Each comma-separated entry is a pool name that spawns one enemy.
    /// </summary>
    public string ListE;
    public string ListEH;
    public string ListEG;

	public ListEnemyInWave[] listEnemyInWaves;
}

[System.Serializable]
public class ListEnemyInWave{
	public float startTimeDelay;
	public float timeRateSpawn;
	public string ListE;
}

[System.Serializable]
public class MiniWave
{
    public bool expand;
    public float delayTime;
}

[System.Serializable]
public class Slot
{
    public bool expand;
    public int IDEnemy;
    public int CountE;
    public int level;
    public float PosX;
    public float XRange;
    public float TimeRate;
}
