/*
 * Base behaviour for pooled enemies. Init places the enemy, scales hp, damage and exp from the
 * BaseEnemy stats, level and map mode, and starts ChangeColor. ChangeColor fades the shader
 * colours from white toward the inspector targets, and when the spawn fade ends it switches the
 * enemy to Run facing the player. Update keeps the ObjHiden marker near the screen edge while the
 * renderer is off-screen, then hands off to the DoUpdate hook. hit subtracts shield-adjusted
 * damage and replays the white flash; die and DieCall mark the enemy dead once, move it to the
 * "edie" layer and hand out rewards by game type.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;
public class EnemyBase : MonoBehaviour {
    /// <summary>
    /// Of these states, this class only sets spawn (in Init), run (when the spawn fade ends) and
    /// die.
    /// </summary>
    public enum EnemyState {
        spawn,
        idle,
        run,
        moveback,
        attack,
        hit,
        fall,
        die
    }
    public Animator animator;
    public bool isBoss;
    public EnemyState enemyState;
    /// <summary>
    /// PosHp anchors damage text and reward drops; ObjHiden is the marker shown while the enemy is
    /// off-screen.
    /// </summary>
    public Transform PosHp, ObjHiden;
    /// <summary>
    /// OriHp is the scaled maximum and hp the current value. shield is used in hit as both a
    /// percent reduction and the width of a random spread.
    /// </summary>
    public float OriHp, hp, shield, damage;
    protected Renderer _mat;
    protected MaterialPropertyBlock block;
    /// <summary>
    /// fillPhase and _color hold shader property IDs cached in Awake; level comes from Init.
    /// </summary>
    protected int fillPhase, _color, level;
    public int idE;
    /// <summary>
    /// Current animated colours; ChangeColor moves them toward the public _FillPhaseColor and
    /// _tintColor targets below.
    /// </summary>
    protected Color FillPhaseColor, tintColor;
    public Color _FillPhaseColor, _tintColor;
    /// <summary>
    /// True after Init(float,int) and false after Init(Vector3,Vector3,int). die hands out the
    /// soul, exp and gold only when it is true.
    /// </summary>
    protected bool isE;
    protected bool isAttack;
    public Rigidbody rbody;
    public float expValue;
    public BaseEnemy baseEnemy;
    public Vector3 ScaleInit;
    /// <summary>
    /// Caches the renderer, property block and IDs that every Init, hit and ChangeColor call writes
    /// through.
    /// </summary>
    private void Awake() {
        _mat = GetComponent<Renderer>();
        block = new MaterialPropertyBlock();
        fillPhase = Shader.PropertyToID("_Black");
        _color = Shader.PropertyToID("_Color");

    }
    void OnEnable() {
        DoEnable();
    }
    /// <summary>
    /// Ground spawn at x = Pos, y = -1.7, starting white and fading in through ChangeColor.
    /// </summary>
    public virtual void Init(float Pos, int l) {
        transform.position = new Vector3(Pos, -1.7f, 0f);
        animator.Play("Spawn", 0, 0f);
        enemyState = EnemyBase.EnemyState.spawn;
        level = l;
        FillPhaseColor = Color.white;
        block.SetColor(fillPhase, FillPhaseColor);
        tintColor = Color.white;
        block.SetColor(_color, tintColor);
        _mat.SetPropertyBlock(block);
        // Cancels any Invoke still pending on this component, for example from an earlier life of
        // this pooled object.
        CancelInvoke();
        StartCoroutine("ChangeColor");
        isE = true;
        // Faces the player: rotation 0 when to the player's right, 180 when to the left; at equal
        // x the old rotation stays.
        if (transform.position.x > PlayerControl.Instance.transform.position.x) {
            transform.eulerAngles = Vector3.zero;
        }
        else if (transform.position.x < PlayerControl.Instance.transform.position.x) {
            transform.eulerAngles = new Vector3(0, 180f, 0);
        }
        isAttack = false;
        // die moves the object to "edie", so a reused instance must be put back on "enemy" here.
        gameObject.layer = LayerMask.NameToLayer("enemy");
        if (baseEnemy != null) {
            // The factor is 1 + v·(level^scale − 1), which is exactly 1 at level 1. Example: hp
            // 100, vH 0.1, scaleH 2, level 3 gives 1 + 0.9 − 0.1 = 1.8, so OriHp = 180.
            OriHp = Mathf.Round(baseEnemy.hp * (1 + baseEnemy.vH * Mathf.Pow(level, baseEnemy.scaleH) - baseEnemy.vH));
            damage = Mathf.Round(baseEnemy.damage * (1 + baseEnemy.vA * Mathf.Pow(level, baseEnemy.scaleA) - baseEnemy.vA));
            // Offset added to the exp base: easy and normal 0, hard 30, god 60, hellgate and tower
            // 90, any other string 30.
            int mode = 0;
            switch (WaveInfo.Instace.modeMap) {
                case "easy":
                    mode = 0;
                    break;
                case "normal":
                    mode = 0;
                    break;
                case "hard":
                    mode = 30;
                    break;
                case "god":
                    mode = 60;
                    break;
                case "hellgate":
                    mode = 90;
                    break;
                case "tower":
                    mode = 90;
                    break;
                default:
                    mode = 30;
                    break;
            }
            // Example: hard (30), indexMap 0, scaleE 1 gives (32 + 3) / 5 = 7, so expValue = exp ×
            // 7, rounded.
            expValue = Mathf.Round(baseEnemy.exp * ((Mathf.Pow(mode + WaveInfo.Instace.indexMap + 2, baseEnemy.scaleE) + 3) / 5));
        }
        // If baseEnemy is null, OriHp keeps whatever value it already had.
        hp = OriHp;
    }
    /// <summary>
    /// Launched spawn: starts at Pos with velocity Force and gives no isE rewards on die.
    /// </summary>
    public virtual void Init(Vector3 Pos, Vector3 Force, int l) {
        transform.position = Pos;
        animator.Play("Spawn", 0, 0f);
        enemyState = EnemyBase.EnemyState.spawn;
        level = l;
        // Hidden at launch; Update shows it again if the enemy is off-screen.
        if (ObjHiden != null) {
            ObjHiden.gameObject.SetActive(false);
        }
        FillPhaseColor = Color.white;
        block.SetColor(fillPhase, FillPhaseColor);
        tintColor = Color.white;
        block.SetColor(_color, tintColor);
        _mat.SetPropertyBlock(block);
        CancelInvoke();
        StartCoroutine("ChangeColor");
        isE = false;
        if (rbody != null) {
            rbody.velocity = Force;
        }
        // Faces against the launch direction. Force.x = 5 sets right to (-1, 0); Mathf.Sign(0) is
        // 1, so a zero x also faces that way.
        transform.right = new Vector2(-Mathf.Sign(Force.x), 0);
        gameObject.layer = LayerMask.NameToLayer("enemy");
        if (baseEnemy != null) {
            OriHp = Mathf.Round(baseEnemy.hp * (1 + baseEnemy.vH * Mathf.Pow(level, baseEnemy.scaleH) - baseEnemy.vH));
            damage = Mathf.Round(baseEnemy.damage * (1 + baseEnemy.vA * Mathf.Pow(level, baseEnemy.scaleA) - baseEnemy.vA));
            int mode = 0;
            switch (WaveInfo.Instace.modeMap) {
                case "easy":
                    mode = 0;
                    break;
                case "normal":
                    mode = 0;
                    break;
                case "hard":
                    mode = 30;
                    break;
                case "god":
                    mode = 60;
                    break;
                case "hellgate":
                    mode = 90;
                    break;
                case "tower":
                    mode = 90;
                    break;
                default:
                    mode = 30;
                    break;
            }
            // Unlike the other overload, this uses level in place of indexMap.
            expValue = Mathf.Round(baseEnemy.exp * ((Mathf.Pow(mode + level + 2, baseEnemy.scaleE) + 3) / 5));

        }
        hp = OriHp;
    }
    /// <summary>
    /// isAttack is reset to false only by Init(float,int).
    /// </summary>
    protected void ChangeIsAttack() {
        isAttack = true;
    }
    /// <summary>
    /// Each pass moves every rgb channel up to 0.06 toward the target, waits 0.02 s, then starts a
    /// new copy of itself. Example: red from 1 to 0.4 takes 10 passes, about 0.2 s. Fill alpha is
    /// forced to 0 and tint alpha to 1.
    /// </summary>
    protected virtual IEnumerator ChangeColor() {
        FillPhaseColor = new Color(Mathf.MoveTowards(FillPhaseColor.r, _FillPhaseColor.r, 0.06f), Mathf.MoveTowards(FillPhaseColor.g, _FillPhaseColor.g, 0.06f), Mathf.MoveTowards(FillPhaseColor.b, _FillPhaseColor.b, 0.06f), 0);
        block.SetColor(fillPhase, FillPhaseColor);
        tintColor = new Color(Mathf.MoveTowards(tintColor.r, _tintColor.r, 0.06f), Mathf.MoveTowards(tintColor.g, _tintColor.g, 0.06f), Mathf.MoveTowards(tintColor.b, _tintColor.b, 0.06f), 1);
        block.SetColor(_color, tintColor);
        _mat.SetPropertyBlock(block);
        yield return new WaitForSeconds(0.02f);
        // MoveTowards returns the target exactly once within 0.06, so this equality test ends the
        // fade. Only red is compared, and the snap below sets g and b as well.
        if (FillPhaseColor.r == _FillPhaseColor.r) {
            FillPhaseColor = _FillPhaseColor;
            tintColor = _tintColor;
            block.SetColor(fillPhase, FillPhaseColor);
            block.SetColor(_color, tintColor);
            _mat.SetPropertyBlock(block);
            // The end of the spawn fade is what moves the enemy into Run; hit does not restart the
            // fade during spawn, so this step is reached.
            if (enemyState == EnemyState.spawn) {
                animator.Play("Run", 0, 0f);
                enemyState = EnemyState.run;
                if (transform.position.x < PlayerControl.Instance.transform.position.x) {
                    transform.eulerAngles = new Vector2(0, 180);
                }
                else if (transform.position.x > PlayerControl.Instance.transform.position.x) {
                    transform.eulerAngles = new Vector2(0, 0);
                }
            }

        }
        else {
            // Restarted by name so that StopCoroutine("ChangeColor") in hit and die can stop the
            // chain.
            StartCoroutine("ChangeColor");
        }
    }
    #region  Monobehaviour

    void Start() {
        DoStart();
    }
    /// <summary>
    /// A dead enemy only hides its marker and skips DoUpdate.
    /// </summary>
    void Update() {
        if (enemyState == EnemyState.die) {
            if (ObjHiden != null) {
                if (_mat.isVisible && ObjHiden.gameObject.activeInHierarchy) {
                    ObjHiden.gameObject.SetActive(false);
                }
            }
            return;
        }
        if (ObjHiden != null) {
            if (_mat.isVisible && ObjHiden.gameObject.activeInHierarchy) {
                ObjHiden.gameObject.SetActive(false);
            }
            else if (!_mat.isVisible) {
                if (!ObjHiden.gameObject.activeInHierarchy) {
                    ObjHiden.gameObject.SetActive(true);
                }
                // x is camera x − sign(enemy − camera) × ScreenWidth. y rises with distance and is
                // clamped to [-1.41, 2.8]. Example: distance 6, ScreenWidth 6 gives -1.41 + 12/12
                // × 4.2, which clamps to 2.8.
                ObjHiden.position = new Vector3(Camera.main.transform.position.x + Mathf.Sign(transform.position.x - Camera.main.transform.position.x) * (-GameManager.Instance.ScreenWidth), Mathf.Clamp(-1.41f + (Mathf.Abs(transform.position.x - Camera.main.transform.position.x) + GameManager.Instance.ScreenWidth) / 12f * 4.2f, -1.41f, 2.8f), 0);
            }

        }

        DoUpdate();
    }
    /// <summary>
    /// Hooks for subclasses, called from OnEnable, Start and Update (Update only while not dead).
    /// </summary>
    protected virtual void DoEnable() {

    }

    protected virtual void DoStart() {

    }
    protected virtual void DoUpdate() {

    }
    #endregion
    /// <summary>
    /// Damage is trunc(value × (100 − shield)/100 + Random(−shield, shield)). Example: 50 with
    /// shield 10 gives 45 ± up to 10. A result of zero or less leaves hp unchanged but is still
    /// shown. hit never calls die, so hp may reach zero here.
    /// </summary>
    public virtual void hit(float value, Vector3 PosAttack, bool isCreat) {
        if (enemyState == EnemyState.die) return;
        value = (int)((value * (100 - shield) / 100) + Random.Range(-shield, shield));
        if (value > 0) {
            hp -= value;
        }

        AudioControl.Instance.OpenEnemyHit();
        GameManager.Instance.CreateTextHp(PosHp, value, isCreat);
        // White flash, then a fresh fade back; skipped during spawn so the spawn fade can finish.
        if (enemyState != EnemyState.spawn) {
            FillPhaseColor = Color.white;
            block.SetColor(fillPhase, FillPhaseColor);
            tintColor = Color.white;
            block.SetColor(_color, tintColor);
            _mat.SetPropertyBlock(block);
            StopCoroutine("ChangeColor");
            StartCoroutine("ChangeColor");

        }

    }
    /// <summary>
    /// isFall is not read here. The flash is also skipped once hp is 0 or below.
    /// </summary>
    public virtual void hit(float value, bool isFall, bool isCreat) {
        if (enemyState == EnemyState.die) return;
        value = (int)((value * (100 - shield) / 100) + Random.Range(-shield, shield));
        if (value > 0) {
            hp -= value;
        }
        AudioControl.Instance.OpenEnemyHit();
        GameManager.Instance.CreateTextHp(PosHp, value, isCreat);
        if (enemyState != EnemyState.spawn && hp > 0)
        {
            FillPhaseColor = Color.white;
            block.SetColor(fillPhase, FillPhaseColor);
            tintColor = Color.white;
            block.SetColor(_color, tintColor);
            _mat.SetPropertyBlock(block);
            StopCoroutine("ChangeColor");
            StartCoroutine("ChangeColor");
        }

    }
    /// <summary>
    /// The state guard means a kill is reported and rewarded at most once, and only while the game
    /// is playing.
    /// </summary>
    public virtual void die() {
        if (enemyState == EnemyState.die || GameStatesControl.Instance.gameState != GameStatesControl.GameState.playing) {
            return;
        }
        enemyState = EnemyState.die;
        FillPhaseColor = Color.white;
        block.SetColor(fillPhase, FillPhaseColor);
        AudioControl.Instance.OpenEnemyDie();
        tintColor = Color.white;
        block.SetColor(_color, tintColor);
        _mat.SetPropertyBlock(block);
        gameObject.layer = LayerMask.NameToLayer("edie");
        StopCoroutine("ChangeColor");
        // Starting a coroutine on an inactive object fails, so the fade runs only when the object
        // is active.
        if (gameObject.activeInHierarchy) {
            StartCoroutine("ChangeColor");
        }
        switch (GameStatesControl.Instance.gameType) {
            case GameStatesControl.GameType.trymode:
                WaveManager.Instance.CheckEnemyTry();
                break;
            case GameStatesControl.GameType.tutorial:
                WaveManager.Instance.CheckEnemyTuTorial((int)baseEnemy.exp);
                break;
            case GameStatesControl.GameType.campaign:
                WaveManager.Instance.CheckEnemy(idE, isE, this, (int)baseEnemy.exp);
                // The very first kill, with no "enemykilled" key and a zero kill count, drops a
                // starting gear. The key is not set in this class.
                if (!PlayerPrefs.HasKey("enemykilled") && GameManager.Instance.countEDie == 0) {
                    Transform select = PoolManager.Pools["item"].Spawn("do");
                    select.GetComponent<GearInGameControl>().Init(PosHp.position, CreateGearControl.Instance.CreateFirstGear());

                }
                GameManager.Instance.countEDie++;
                if (isE) {
                    Transform soule = PoolManager.Pools["effect"].Spawn("soul");
                    soule.GetComponent<soulControl>().Init(transform);
                    GameManager.Instance.ChangeExp(expValue);
                    if (WaveManager.Instance != null) {
                        WaveManager.Instance.delEnemy(PosHp.position);
                    }

                    // gold = expValue × 0.05, times both reward scales when rewaredNormal exists.
                    // Example: expValue 100 with no rewards gives 5.
                    float gold;
                    if (WaveManager.Instance.rewaredNormal != null) {
                        gold = expValue * 0.05f * WaveManager.Instance.rewaredNormal.scalegold * WaveManager.Instance.rewaredNormal.scaleExp;
                    }
                    else {
                        gold = expValue * 0.05f;
                    }
                    // Above 3, gold is split evenly into 1–3 drops (the int Random.Range excludes
                    // 4). Otherwise it falls as one drop.
                    if (gold > 3) {
                        int count = Random.Range(1, 4);
                        for (int i = 0; i < count; i++) {
                            Transform gams = PoolManager.Pools["item"].Spawn("gold");
                            gams.GetComponent<goldControl>().Init(gold / count, PosHp.position);
                        }
                    }
                    else {
                        Transform gams = PoolManager.Pools["item"].Spawn("gold");
                        gams.GetComponent<goldControl>().Init(gold, PosHp.position);
                    }

                }
                break;

            case GameStatesControl.GameType.endless:
                EndLessMode.Instance.RemoveEnemy(gameObject);
                GameManager.Instance.countEDie++;
                if (isE) {
                    Transform soule = PoolManager.Pools["effect"].Spawn("soul");
                    soule.GetComponent<soulControl>().Init(transform);
                    GameManager.Instance.ChangeExp(expValue);
                    if (WaveManager.Instance != null) {
                        WaveManager.Instance.delEnemy(PosHp.position);
                    }

                    float gold;
                    if (WaveManager.Instance.rewaredNormal != null) {
                        gold = expValue * 0.05f * WaveManager.Instance.rewaredNormal.scalegold * WaveManager.Instance.rewaredNormal.scaleExp;
                    }
                    else {
                        gold = expValue * 0.05f;
                    }
                    if (gold > 3) {
                        int count = Random.Range(1, 4);
                        for (int i = 0; i < count; i++) {
                            Transform gams = PoolManager.Pools["item"].Spawn("gold");
                            gams.GetComponent<goldControl>().Init(gold / count, PosHp.position);
                        }
                    }
                    else {
                        Transform gams = PoolManager.Pools["item"].Spawn("gold");
                        gams.GetComponent<goldControl>().Init(gold, PosHp.position);
                    }

                }
                break;

            // Tower kills give the soul and exp but no gold.
            case GameStatesControl.GameType.tower:
                WaveManager.Instance.CheckEnemy(idE, isE, this, (int)baseEnemy.exp);
                GameManager.Instance.countEDie++;
                if (isE) {
                    Transform soule = PoolManager.Pools["effect"].Spawn("soul");
                    soule.GetComponent<soulControl>().Init(transform);
                    GameManager.Instance.ChangeExp(expValue);

                }
                break;
        }
    }
    /// <summary>
    /// Runs the same death start as die but does not notify WaveManager or EndLessMode and does not
    /// count the kill. Exp is granted even when isE is false; the soul and gold need isE. Trymode
    /// and tutorial get nothing.
    /// </summary>
    public virtual void DieCall() {
        if (enemyState == EnemyState.die || GameStatesControl.Instance.gameState != GameStatesControl.GameState.playing) {
            return;
        }
        AudioControl.Instance.OpenEnemyDie();
        enemyState = EnemyState.die;
        FillPhaseColor = Color.white;
        block.SetColor(fillPhase, FillPhaseColor);
        tintColor = Color.white;
        block.SetColor(_color, tintColor);
        _mat.SetPropertyBlock(block);
        gameObject.layer = LayerMask.NameToLayer("edie");
        StopCoroutine("ChangeColor");
        if (gameObject.activeInHierarchy) {
            StartCoroutine("ChangeColor");
        }

        if (GameStatesControl.Instance.gameType == GameStatesControl.GameType.campaign || GameStatesControl.Instance.gameType == GameStatesControl.GameType.endless || GameStatesControl.Instance.gameType == GameStatesControl.GameType.tower) {
            GameManager.Instance.ChangeExp(expValue);
            if (isE) {
                Transform soule = PoolManager.Pools["effect"].Spawn("soul");
                soule.GetComponent<soulControl>().Init(transform);

                float gold;
                if (WaveManager.Instance.rewaredNormal != null) {
                    gold = expValue * 0.05f * WaveManager.Instance.rewaredNormal.scalegold * WaveManager.Instance.rewaredNormal.scaleExp;
                }
                else {
                    gold = expValue * 0.05f;
                }
                if (gold > 3) {
                    int count = Random.Range(1, 4);
                    for (int i = 0; i < count; i++) {
                        Transform gams = PoolManager.Pools["item"].Spawn("gold");
                        gams.GetComponent<goldControl>().Init(gold / count, PosHp.position);
                    }
                }
                else {
                    Transform gams = PoolManager.Pools["item"].Spawn("gold");
                    gams.GetComponent<goldControl>().Init(gold, PosHp.position);
                }

            }

        }
    }
    /// <summary>
    /// Returns the enemy to the "enemy" pool only while it is active.
    /// </summary>
    protected virtual void Des() {
        if (gameObject.activeInHierarchy)
            PoolManager.Pools["enemy"].Despawn(transform);
    }
}
