/*
 * Runs a level's waves. Outside tower mode, Update starts a wave once this object's x reaches the
 * wave's MinPosCam, and three coroutines then spawn normal, hard and god enemies from the "enemy"
 * pool under per-type caps. CheckEnemy, on each enemy removal, updates those shared live counters
 * and mission progress, kills leftovers when the goal is met, and then either advances to the next
 * wave or sets the win state. Tower mode instead runs timed sub-lists and advances when totalEnemy
 * hits zero. A self-restarting CountDownTimme coroutine ticks timeCountDown and calls DieCall(2)
 * at zero.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;

public class WaveManager : MonoBehaviour {
	/// <summary>
	/// Set in Awake, so the last instance to wake is the one other code reaches.
	/// </summary>
	public static WaveManager Instance;

	/// <summary>
	/// Live spawned enemies; CheckEnemy removes each one and kills any still left when a mission
	/// completes.
	/// </summary>
	public List<EnemyBase> ListEBase;
	public List<Wave> listWave = new List<Wave> (1);
	public bool isCreate;
	/// <summary>
	/// Index into listWave; only CheckEnemy and CheckEnemyTuTorial advance it.
	/// </summary>
	int currentWave;
	/// <summary>
	/// Live counts per type: spawners increment them, and CheckEnemy decrements them for typeEnemy
	/// 1, 2 and 4.
	/// </summary>
	public int currentNorEnemy;
	public int currentHardEnemy;
	public int currentGodEnemy;
    public int countMission;

    /// <summary>
    /// Tower-mode live enemy count, which CreateMiniWaveTower caps at 40.
    /// </summary>
    public int currentEnemy;
    /// <summary>
    /// Tower-mode enemies still owed in the current wave; each sub-list adds its length, each kill
    /// subtracts one, and zero ends the wave.
    /// </summary>
    public int totalEnemy;
    public int totalKill;
    /// <summary>
    /// Seconds left on the clock; set through ChangeTime and decremented by CountDownTimme.
    /// </summary>
    public int timeCountDown;

    public int level;

    /// <summary>
    /// ccEN and ccEH count the normal and hard enemies already spawned this wave, while OcEN and
    /// OcEH hold the listed totals. Once these match, the hard and god spawners may exceed their
    /// own caps.
    /// </summary>
    public int ccEN;
    public int ccEH;
    public int OcEN;
    public int OcEH;

    public ListRewardedower rewaredTowers;
    public BaseRewardedEndGame rewaredNormal;

    /// <summary>
    /// One-based kill ordinals, counted by delEnemy, at which a drop is created; -1 marks an empty
    /// slot.
    /// </summary>
    public int[] indexdo;
    int indexE;

    void Awake() {
		Instance = this;
	}

    /// <summary>
    /// In campaign, each call counts one more death and creates a drop at t when that count matches
    /// an indexdo entry. For example, with {5,-1,12}, the 5th and 12th deaths drop, and break
    /// limits a call to one drop even if entries repeat.
    /// </summary>
    public void delEnemy(Vector3 t)
    {
        if (GameStatesControl.Instance.gameType == GameStatesControl.GameType.campaign)
        {
            indexE++;
            for (int i = 0; i < indexdo.Length; i++)
            {
                if (indexE == indexdo[i])
                {
                    GameManager.Instance.CreateDo(t);
                    break;
                }
            }
        }
    }

	// Use this for initialization
	void Start () {
        totalKill = 0;
		ListEBase = new List<EnemyBase> ();
        if (GameStatesControl.Instance.gameType == GameStatesControl.GameType.campaign)
        {
            // sum counts non-empty entries in all three lists of every wave, e.g. "a,b", "" and
            // "c" give 3.
            int sum = 0;
            indexdo = new int[3];
            indexE = 0;
            for (int j = 0; j < listWave.Count; j++)
            {
                sum += listWave[j].ListE.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Length;
                sum += listWave[j].ListEG.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Length;
                sum += listWave[j].ListEH.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Length;
            }
			
            // Each slot has a 50% chance of a kill ordinal in [1, sum), since the integer
            // Random.Range excludes its max; with sum 20 the result is 1 to 19.
            for (int j = 0; j < indexdo.Length; j++)
            {
                if (UnityEngine.Random.Range(0, 100) < 50)
                    indexdo[j] = UnityEngine.Random.Range(1, sum);
                else indexdo[j] = -1;
            }
			
            bool hasDrop = false;
            for (int m = 0; m < indexdo.Length; m++)
            {
                if (indexdo[m] != -1)
                {
                    hasDrop = true;
                    break;
                }
            }
            // When all three slots came out -1, the last slot is filled, so at least one drop is
            // planned.
            if (!hasDrop)
            {
                indexdo[2] = UnityEngine.Random.Range(1, sum);
            }
        }

		InitUIPlayerControl.Instance.ChangeTitleMap (WaveInfo.Instace.mapName);

		Application.targetFrameRate = 60;

		// Campaign-like modes get 180 s plus the player's TimeBonus. Tower mode starts its first
		// wave here and uses the inspector timeCountDown plus the bonus. Tutorial, trymode and a
		// null PlayerControl outside tower mode get 180.
		if (PlayerControl.Instance != null && 
		    GameStatesControl.Instance.gameType != GameStatesControl.GameType.tutorial && 
		    GameStatesControl.Instance.gameType != GameStatesControl.GameType.trymode && 
		    GameStatesControl.Instance.gameType != GameStatesControl.GameType.tower)
			ChangeTime (180 + PlayerControl.Instance.rtValue.TimeBonus);
		else if(GameStatesControl.Instance.gameType == GameStatesControl.GameType.tower){
			StartCoroutine (CreateWaveTower (listWave [currentWave]));
            if(PlayerControl.Instance != null)
			    ChangeTime (timeCountDown + PlayerControl.Instance.rtValue.TimeBonus);
            else ChangeTime (timeCountDown);
        }else
			ChangeTime (180);
		currentNorEnemy = 0;
		currentHardEnemy = 0;
		currentGodEnemy = 0;
		ccEH = 0;
		ccEN = 0;
		OcEH = 0;
		OcEN = 0;
		// Trymode is excluded from Update's position trigger, so its first wave spawns here.
		if(GameStatesControl.Instance.gameType == GameStatesControl.GameType.trymode){
			CreateTry ();
		}
	}

	void Update()
	{
        // isCreate blocks a restart until CheckEnemy clears it after the mission goal; tutorial
        // and trymode never start a wave from here.
        if (GameStatesControl.Instance.gameType != GameStatesControl.GameType.tower)
        {
            if (!isCreate)
            {
                if (transform.position.x >= listWave[currentWave].MinPosCam && GameStatesControl.Instance.gameType != GameStatesControl.GameType.tutorial
                    && GameStatesControl.Instance.gameType != GameStatesControl.GameType.trymode)
                {
                    // GameManager's go object stays hidden while a wave runs, and CheckEnemy shows
                    // it again between waves.
                    GameManager.Instance.go.SetActive(false);
                    isCreate = true;
                    countMission = 0;
                    currentNorEnemy = 0;
                    currentHardEnemy = 0;
                    currentGodEnemy = 0;
                    // Clamps the camera to the wave's range; the spawners read these bounds for
                    // spawn x.
                    CameraControl.Instance.MaxX = listWave[currentWave].MaxPosCam;
                    CameraControl.Instance.minX = listWave[currentWave].MinPosCam;
                    // Each non-empty list gets its own coroutine, so the three enemy types spawn
                    // in parallel.
                    if (listWave[currentWave].ListE != string.Empty)
                    {
                        StartCoroutine(CreateWaveNor(listWave[currentWave]));
                    }
                    if (listWave[currentWave].ListEH != string.Empty)
                    {
                        StartCoroutine(CreateWaveH(listWave[currentWave]));
                    }
                    if (listWave[currentWave].ListEG != string.Empty)
                    {
                        StartCoroutine(CreateWaveG(listWave[currentWave]));
                    }
                    InitUIPlayerControl.Instance.ChangeStageText(currentWave + 1, listWave.Count);
                    // Stopping by name before starting keeps a single countdown chain; the clock
                    // continues from timeCountDown and is not reset.
                    StopCoroutine("CountDownTimme");
                    StartCoroutine("CountDownTimme");
                    InitUIPlayerControl.Instance.ChangeMissionText(listWave[currentWave].typeMission, 0, listWave[currentWave].countMission);
                }
            }
        }
	}

	/// <summary>
	/// Starts the current wave without Update's position check, skipping the countdown in tutorial
	/// and trymode.
	/// </summary>
	public void CreateMap(){
		GameManager.Instance.go.SetActive(false);
		isCreate = true;
		countMission = 0;
		currentNorEnemy = 0;
		currentHardEnemy = 0;
		currentGodEnemy = 0;
		CameraControl.Instance.MaxX = listWave [currentWave].MaxPosCam;
		CameraControl.Instance.minX = listWave [currentWave].MinPosCam;
		if (listWave [currentWave].ListE != string.Empty) {
			StartCoroutine (CreateWaveNor (listWave [currentWave]));
		}
        if (listWave[currentWave].ListEH != string.Empty){
			StartCoroutine(CreateWaveH(listWave[currentWave]));
		}
        if (listWave[currentWave].ListEG != string.Empty){
			StartCoroutine(CreateWaveG(listWave[currentWave]));
		}
		InitUIPlayerControl.Instance.ChangeStageText (currentWave + 1, listWave.Count);
        if (GameStatesControl.Instance.gameType != GameStatesControl.GameType.tutorial &&
            GameStatesControl.Instance.gameType != GameStatesControl.GameType.trymode){
            StopCoroutine("CountDownTimme");
            StartCoroutine("CountDownTimme");
        }
        InitUIPlayerControl.Instance.ChangeMissionText(listWave[currentWave].typeMission, 0, listWave[currentWave].countMission);
	}

	/// <summary>
	/// Respawns the current wave's lists without touching the timer or UI; CheckEnemyTry calls it
	/// again on each kill in trymode.
	/// </summary>
	void CreateTry(){
		GameManager.Instance.go.SetActive(false);
		isCreate = true;
		countMission = 0;
		currentNorEnemy = 0;
		currentHardEnemy = 0;
		currentGodEnemy = 0;
		CameraControl.Instance.MaxX = listWave [currentWave].MaxPosCam;
		CameraControl.Instance.minX = listWave [currentWave].MinPosCam;
		if (listWave [currentWave].ListE != string.Empty) {
			StartCoroutine (CreateWaveNor (listWave [currentWave]));
		}
		if (listWave[currentWave].ListEH != string.Empty){
			StartCoroutine(CreateWaveH(listWave[currentWave]));
		}
		if (listWave[currentWave].ListEG != string.Empty){
			StartCoroutine(CreateWaveG(listWave[currentWave]));
		}
	}

	public void ChangeTime(int value){
		timeCountDown = value;
	}

	public void StartCountDown(){
		StartCoroutine ("CountDownTimme");
	}

	/// <summary>
	/// Each tick starts a fresh copy of itself after one scaled second. With 3 left it shows 2, 1
	/// and 0, and the tick that reaches 0 calls DieCall(2); StopAllCoroutines also stops the chain.
	/// </summary>
	IEnumerator CountDownTimme()
	{
		yield return new WaitForSeconds (1);
		timeCountDown--;
		InitUIPlayerControl.Instance.ChangeTextTime (timeCountDown);
		if (timeCountDown > 0)
			StartCoroutine ("CountDownTimme");
		else {
			PlayerControl.Instance.DieCall(2);
		}
	}

    /// <summary>
    /// When five or more normal enemies are alive, i-- retries the same entry after TimeRateEnemy.
    /// This keeps list order, with spawning stalled until kills free room. Spawn x is random
    /// between minX+ScreenWidth+1 and MaxX-ScreenWidth-1, e.g. 11 to 19 for bounds 0 to 30 and
    /// width 10.
    /// </summary>
    IEnumerator CreateWaveNor(Wave w) {
        yield return new WaitForSeconds(w.delayTime);
		ccEN = 0;
        string[] listE = w.ListE.Split(',');
		// The split keeps empty entries, so OcEN is the raw entry count that CreateWaveH and
		// CreateWaveG compare ccEN against.
		OcEN = listE.Length;
		for (int i = 0; i < listE.Length; i++) {
			if (currentNorEnemy <= 4) {
				Transform t = PoolManager.Pools ["enemy"].Spawn (listE [i]);
				t.GetComponent<EnemyBase> ().Init (
					UnityEngine.Random.Range (CameraControl.Instance.minX + GameManager.Instance.ScreenWidth + 1f, CameraControl.Instance.MaxX - GameManager.Instance.ScreenWidth - 1f),
					level);
				ListEBase.Add (t.GetComponent<EnemyBase> ());
				currentNorEnemy++;
				ccEN++;
			}else i--;
			yield return new WaitForSeconds (w.TimeRateEnemy);

		}
    }

	/// <summary>
	/// Starts the countdown and shows a stage label with the wave number. After delayTime it
	/// launches one coroutine per sub-list, and these run in parallel.
	/// </summary>
	IEnumerator CreateWaveTower(Wave w) {
		StartCoroutine ("CountDownTimme");
		InitUIPlayerControl.Instance.StartTower.text = "阶段 " + (currentWave + 1);
		InitUIPlayerControl.Instance.ChangeStageText (currentWave + 1, listWave.Count);
		InitUIPlayerControl.Instance.StartTower.gameObject.SetActive (true);
		totalEnemy = 0;
		CameraControl.Instance.minX = listWave [currentWave].MinPosCam;
		CameraControl.Instance.MaxX = listWave [currentWave].MaxPosCam;
		yield return new WaitForSeconds (w.delayTime);

		for (int i = 0; i < w.listEnemyInWaves.Length; i++) {
			StartCoroutine (CreateMiniWaveTower (w.listEnemyInWaves [i]));
		}
	}

    IEnumerator CreateMiniWaveTower(ListEnemyInWave listE){
        string[] l = listE.ListE.Split(',');
		// This runs before the first yield, so every sub-list's length is added to totalEnemy as
		// soon as CreateWaveTower starts it, before any spawn.
		totalEnemy += l.Length;
		yield return new WaitForSeconds(listE.startTimeDelay);
		for (int i = 0; i < l.Length; i++) {
			// The cap of 40 covers all sub-lists together; when full, i-- retries the same entry
			// after timeRateSpawn.
			if (currentEnemy < 40) {
				Transform t = PoolManager.Pools ["enemy"].Spawn (l [i]);
				t.GetComponent<EnemyBase> ().Init (
					UnityEngine.Random.Range (CameraControl.Instance.minX + GameManager.Instance.ScreenWidth + 1f, CameraControl.Instance.MaxX - GameManager.Instance.ScreenWidth - 1f),
					level);
				ListEBase.Add (t.GetComponent<EnemyBase> ());
				currentEnemy++;
			}else i--;
			yield return new WaitForSeconds (listE.timeRateSpawn);

		}
	}

    /// <summary>
    /// A hard enemy spawns while fewer than three are alive. Once every normal enemy has spawned,
    /// it also spawns while at most six of all types are alive; e.g. with 3 hard and 2 normal
    /// alive, the total is 5, which passes.
    /// </summary>
    IEnumerator CreateWaveH(Wave w) {
        yield return new WaitForSeconds(w.delayTime);
        string[] listEH = w.ListEH.Split(',');
		ccEH = 0;
		OcEH = listEH.Length;
		for (int i = 0; i < listEH.Length; i++) {
			if (currentHardEnemy <= 2 || 
				(ccEN == OcEN && currentHardEnemy+currentGodEnemy+currentNorEnemy <= 6)) {
				Transform t = PoolManager.Pools ["enemy"].Spawn (listEH [i]);
				t.GetComponent<EnemyBase> ().Init (
					UnityEngine.Random.Range (CameraControl.Instance.minX + GameManager.Instance.ScreenWidth + 1f, CameraControl.Instance.MaxX - GameManager.Instance.ScreenWidth - 1f),
					level);
				ListEBase.Add (t.GetComponent<EnemyBase> ());
				currentHardEnemy++;
				ccEH++;
			}else i--;
			yield return new WaitForSeconds (w.TimeRateEnemy);

		}
    }

    /// <summary>
    /// A god enemy spawns while fewer than two are alive. Once all normal and hard enemies have
    /// spawned, it also spawns while at most three of all types are alive.
    /// </summary>
    IEnumerator CreateWaveG(Wave w) {
        yield return new WaitForSeconds(w.delayTime);
        string[] listEG = w.ListEG.Split(',');
		for (int i = 0; i < listEG.Length; i++) {
			if (currentGodEnemy <= 1 || 
				(ccEN == OcEN && 
					ccEH == OcEH && 
					currentHardEnemy+currentGodEnemy+currentNorEnemy <= 3)) {
				Transform t = PoolManager.Pools ["enemy"].Spawn (listEG [i]);
				t.GetComponent<EnemyBase> ().Init (
					UnityEngine.Random.Range (CameraControl.Instance.minX + GameManager.Instance.ScreenWidth + 1f, CameraControl.Instance.MaxX - GameManager.Instance.ScreenWidth - 1f),
					level);
				ListEBase.Add (t.GetComponent<EnemyBase> ());
				currentGodEnemy++;
			}else i--;
			yield return new WaitForSeconds (w.TimeRateEnemy);

		}
    }

	/// <summary>
	/// Always drops b from the live list, but counts it only when isCheck is true. In tower mode,
	/// the last wave reaching zero sets win with timeScale 0.2, and any other wave starts the next
	/// one. Otherwise the typeEnemy counter is decremented and mission progress checked.
	/// </summary>
	public void CheckEnemy(int id, bool isCheck, EnemyBase b, int typeEnemy = 0) {
		ListEBase.Remove (b);
		if (isCheck) {
			if(GameStatesControl.Instance.gameType == GameStatesControl.GameType.tower){
				totalEnemy--;
				totalKill++;
				currentEnemy--;
                InitUIPlayerControl.Instance.ChangeTextMission(totalKill);
				// StopAllCoroutines also ends the countdown; CreateWaveTower restarts it for the
				// next wave.
				if (totalEnemy == 0) {
					if (currentWave == listWave.Count - 1) {
						GameStatesControl.Instance.gameState = GameStatesControl.GameState.win;
						CameraControl.Instance.cameraState = CameraControl.CameraState.move;
						Time.timeScale = 0.2f;
						StopAllCoroutines ();
					} else {
						currentWave++;
						CameraControl.Instance.cameraState = CameraControl.CameraState.move;
						StopAllCoroutines ();
						StartCoroutine (CreateWaveTower (listWave [currentWave]));
					}
				}
			}else{
				switch (typeEnemy) {
				case 1: currentNorEnemy--;
					break;
				case 2: currentHardEnemy--;
					break;
				case 4: currentGodEnemy--;
					break;
				default:
					break;
				}
				// typeMission 1000 counts every kill, while any other value counts only kills
				// whose id equals it.
				if (listWave [currentWave].typeMission == 1000) {
					countMission++;
					InitUIPlayerControl.Instance.ChangeMissionText (listWave [currentWave].typeMission, countMission, listWave [currentWave].countMission);
					// The goal must be hit by exact equality, and further kills in the same wave
					// push countMission past it.
					if (countMission == listWave [currentWave].countMission) {
						if (ListEBase.Count > 0) {
							// Iterates backward so RemoveAt leaves the remaining indices valid.
							for (int i = ListEBase.Count - 1; i >= 0; i--) {
								ListEBase [i].DieCall ();
								ListEBase.RemoveAt (i);
							}
						}
						if (currentWave == listWave.Count - 1) {
							GameStatesControl.Instance.gameState = GameStatesControl.GameState.win;
							CameraControl.Instance.cameraState = CameraControl.CameraState.move;
							Time.timeScale = 0.2f;
							StopAllCoroutines ();
						} else {
							GameManager.Instance.go.SetActive (true);
							currentWave++;
							CameraControl.Instance.cameraState = CameraControl.CameraState.move;
							countMission = 0;
							// Only MaxX is widened, so the camera can move on; clearing isCreate
							// lets Update start the next wave at its MinPosCam.
							CameraControl.Instance.MaxX = listWave [currentWave].MaxPosCam;
							isCreate = false;
							StopAllCoroutines ();
							// The countdown is restarted because StopAllCoroutines just ended it.
							StartCoroutine ("CountDownTimme");
						}
					}
				} else if (id == listWave [currentWave].typeMission) {
					countMission++;
					InitUIPlayerControl.Instance.ChangeMissionText (listWave [currentWave].typeMission, countMission, listWave [currentWave].countMission);
					if (countMission == listWave [currentWave].countMission) {
						if (ListEBase.Count > 0) {
							for (int i = ListEBase.Count - 1; i >= 0; i--) {
								ListEBase [i].DieCall ();
								ListEBase.RemoveAt (i);
							}
						}
						if (currentWave == listWave.Count - 1) {
							Time.timeScale = 0.2f;
							GameStatesControl.Instance.gameState = GameStatesControl.GameState.win;
							CameraControl.Instance.cameraState = CameraControl.CameraState.move;
							StopAllCoroutines ();
						} else {
							currentWave++;
							CameraControl.Instance.cameraState = CameraControl.CameraState.move;
							GameManager.Instance.go.SetActive (true);
							countMission = 0;
							CameraControl.Instance.MaxX = listWave [currentWave].MaxPosCam;
							isCreate = false;
							StopAllCoroutines ();
							StartCoroutine ("CountDownTimme");
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Counts the kill and updates the type counter. Waves 0 and 1 then advance immediately to the
	/// matching tutorial step, and later waves only update counters.
	/// </summary>
	public void CheckEnemyTuTorial(int typeEnemy = 0){
        countMission++;
        switch (typeEnemy)
        {
            case 1:
                currentNorEnemy--;
                break;
            case 2:
                currentHardEnemy--;
                break;
            case 4:
                currentGodEnemy--;
                break;
            default:
                break;
        }
        switch (currentWave)
        {
		case 0:
			currentWave++;
			countMission = 0;
			isCreate = false;
			TutorialControl.Instance.Skip14();
			break;
		case 1:
			currentWave++;
			countMission = 0;
			isCreate = false;
			TutorialControl.Instance.Skip16();
			break;
        default:
            break;
        }
    }

	public void CheckEnemyTry(){
		CreateTry ();
	}

	/// <summary>
	/// Saves "map" followed by modeMap and indexMap, e.g. modes 1 and 3 give "map13".
	/// </summary>
	public void ResetSelectMap(){
		PlayerPrefs.SetString ("selectmap", "map" + WaveInfo.Instace.modeMap.ToString () + WaveInfo.Instace.indexMap.ToString ());
	}
}
