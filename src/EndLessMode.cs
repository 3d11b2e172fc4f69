/*
 * The endless run (game type endless). GameManager.Start calls CreateGame once the hero exists: it
 * lays out the run's arena (the map prefab: WaveInfo, and a WaveManager whose only stage holds no
 * enemies, so it gives the camera bounds and the battle timer) and starts the waves. Each wave
 * spawns its enemies from the enemy pool, addEnemy more than the wave before and one level higher,
 * each picked at random from the first kinds of listEnemy (one kind more each wave, up to all);
 * when all of a wave are dead the next one comes, without end.
 * EnemyBase.die reports each death to RemoveEnemy, which counts the kill and shows the count.
 */
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;

public class EndLessMode : MonoBehaviour
{
    public static EndLessMode Instance;
    public GameObject map;
    public string[] listEnemy;
    public int countEnemy;
    public int addEnemy;
    public float delayTime;
    public float timeRate;
    public int wave;
    public int countKill;
    List<GameObject> listE = new List<GameObject>();
    int toSpawn;

    void Awake()
    {
        Instance = this;
    }

    public void CreateGame()
    {
        GameObject go = (GameObject)Instantiate(map);
        go.transform.parent = GameManager.Instance.transform;
        go.transform.localPosition = new Vector3(0, 0, -100);
        wave = 0;
        countKill = 0;
        listE.Clear();
        StartCoroutine(CreateWave());
    }

    IEnumerator CreateWave()
    {
        wave++;
        toSpawn = countEnemy + addEnemy * (wave - 1);
        yield return new WaitForSeconds(delayTime);
        while (toSpawn > 0 && GameStatesControl.Instance.gameState == GameStatesControl.GameState.playing)
        {
            Transform t = PoolManager.Pools["enemy"].Spawn(listEnemy[Random.Range(0, wave < listEnemy.Length ? wave : listEnemy.Length)]);
            EnemyBase e = t.GetComponent<EnemyBase>();
            e.Init(Random.Range(CameraControl.Instance.minX + GameManager.Instance.ScreenWidth + 1f, CameraControl.Instance.MaxX - GameManager.Instance.ScreenWidth - 1f),
                WaveManager.Instance.level + wave - 1);
            WaveManager.Instance.ListEBase.Add(e);
            listE.Add(t.gameObject);
            toSpawn--;
            yield return new WaitForSeconds(timeRate);
        }
    }

    public void RemoveEnemy(GameObject enemy)
    {
        if (!listE.Remove(enemy))
        {
            return;
        }
        countKill++;
        WaveManager.Instance.ListEBase.Remove(enemy.GetComponent<EnemyBase>());
        InitUIPlayerControl.Instance.ChangeTextMission(countKill);
        if (listE.Count == 0 && toSpawn == 0)
        {
            StartCoroutine(CreateWave());
        }
    }
}
