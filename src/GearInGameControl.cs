/*
 * A gear drop in the world. Either Init picks or receives a GearBase, shows its sprite and lets
 * the object fall under physics. On hitting a "ground"-tagged collider it stops as a kinematic
 * trigger on layer "gold". Des then hands the gear to GameManager's gbase list and to
 * AddGearControl, and despawns the object to the "item" pool.
 */
using UnityEngine;
using UnityEngine.UI;
using PathologicalGames;

public class GearInGameControl : MonoBehaviour {
    /// <summary>
    /// The gear this drop carries. It is set by either Init and handed over by Des, so Des must
    /// come after an Init.
    /// </summary>
    GearBase _g;

    public Rigidbody rbody;
    public BoxCollider b;
    public SpriteRenderer spr;
    public void Init(Vector3 trs)
    {

        // Random.Range with int bounds excludes the upper bound, so indOrigin is 0 to 3, each kind
        // equally likely, and the empty else is never reached.
        int indOrigin = Random.Range(0, 4);
        if (indOrigin == 0)//wp
        {
            _g = CreateGearControl.Instance.CreateNewWeapon(WaveInfo.Instace.modeMap,WaveInfo.Instace.indexMap);
            spr.sprite=CreateGearControl.Instance.ListImgWeapon[_g.indexImage];
        }
        else if (indOrigin == 1)//hel
        {
            _g = CreateGearControl.Instance.CreateNewHelmet(WaveInfo.Instace.modeMap, WaveInfo.Instace.indexMap);
            spr.sprite = CreateGearControl.Instance.ListImgHelmet[_g.indexImage];
        }
        else if (indOrigin == 2)//body
        {
            _g = CreateGearControl.Instance.CreateNewBody(WaveInfo.Instace.modeMap, WaveInfo.Instace.indexMap);
            spr.sprite = CreateGearControl.Instance.ListImgBody[_g.indexImage];
        }
        else if (indOrigin == 3)//ring
        {
            _g = CreateGearControl.Instance.CreateNewRing(WaveInfo.Instace.modeMap, WaveInfo.Instace.indexMap);
            spr.sprite = CreateGearControl.Instance.ListImgRing[_g.indexImage];
        }
        else
        {

        }
        transform.position = trs;
        // A dynamic body, a solid collider and layer gold1 let the drop fall and land;
        // OnCollisionEnter reverses all three.
        rbody.isKinematic = false;
        b.isTrigger = false;
        this.gameObject.layer = LayerMask.NameToLayer("gold1");
    }
    public void Init(Vector3 trs,GearBase g)
    {
        _g = g;
        // Only TypeGear 0 to 3 sets a sprite; any other value keeps whatever sprite the pooled
        // object showed last.
        switch (g.TypeGear)
        {
            case 0:
                spr.sprite = CreateGearControl.Instance.ListImgWeapon[_g.indexImage];
                break;
            case 1:
                spr.sprite = CreateGearControl.Instance.ListImgHelmet[_g.indexImage];
                break;
            case 2:
                spr.sprite = CreateGearControl.Instance.ListImgBody[_g.indexImage];
                break;
            case 3:
                spr.sprite = CreateGearControl.Instance.ListImgRing[_g.indexImage];
                break;


        }
        transform.position = trs;
        rbody.isKinematic = false;
        b.isTrigger = false;
        this.gameObject.layer = LayerMask.NameToLayer("gold1");
    }
    private void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == "ground")
        {
            b.isTrigger = true;
            this.gameObject.layer = LayerMask.NameToLayer("gold");
            // Velocity is cleared before the body goes kinematic, so the drop stays where it
            // landed.
            rbody.velocity = Vector3.zero;
            rbody.isKinematic = true;

        }

    }
    public void Des()
    {

        // An inactive object adds nothing, so the gear is not added a second time once the pool
        // has despawned it.
        if (this.gameObject.activeInHierarchy)
        {

            GameManager.Instance.gbase.Add(_g);
            AddGearControl.AddGear(_g);
            PoolManager.Pools["item"].Despawn(this.transform);
        }
    }
}
