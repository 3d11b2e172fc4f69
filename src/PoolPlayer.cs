/*
 * Keeps five object pools of character parts and hit-point text loaded from Resources, reached
 * through the static Instance set in Awake. Each Create method reuses an inactive pooled object
 * whose name matches the requested prefab name. Otherwise it instantiates a new object and adds it
 * to its list. DesObj returns an object to its pool by deactivating it, and the lists only grow.
 */
using System.Collections.Generic;
using UnityEngine;

public class PoolPlayer : MonoBehaviour
{
    public static PoolPlayer Instance;
    /// <summary>
    /// Each list holds every object ever created for its kind, active or not, and entries are
    /// matched by GameObject name.
    /// </summary>
    private List<Transform> player;
    private List<Transform> helmet;
    private List<Transform> weapon;
    private List<Transform> texthp;
    private List<Transform> wing;

    private void Awake()
    {
        Instance = this;
        player = new List<Transform>();
        helmet = new List<Transform>();
        weapon = new List<Transform>();
        texthp = new List<Transform>();
        wing = new List<Transform>();
    }

    #region CreatPlayer
    public Transform CreatePlayer(string name)
    {
        // This branch does the same as the fall-through at the end, so the first request for any
        // pool always instantiates.
        if (player.Count <= 0)
        {
            GameObject go = Instantiate(Resources.Load("Player/" + name)) as GameObject;
            // Renaming removes the "(Clone)" suffix that Instantiate adds, so the name check in
            // the loop can match this object later.
            go.name = name;
            player.Add(go.transform);
            return go.transform;
        }
        for (int i = 0; i < player.Count; i++)
        {
            // activeInHierarchy is also false for an object whose own flag is on but whose parent
            // is inactive, so such an object can be handed out again here.
            if (player[i].name == name && !player[i].gameObject.activeInHierarchy)
            {
                player[i].gameObject.SetActive(true);
                return player[i];
            }
        }
        GameObject go1 = Instantiate(Resources.Load("Player/" + name)) as GameObject;
        go1.name = name;
        player.Add(go1.transform);
        return go1.transform;
    }

    public Transform CreateHelmet(string name)
    {
        if (helmet.Count <= 0)
        {
            GameObject go = Instantiate(Resources.Load("helmet/" + name)) as GameObject;
            go.name = name;
            helmet.Add(go.transform);
            return go.transform;
        }
        for (int i = 0; i < helmet.Count; i++)
        {
            if (helmet[i].name == name && !helmet[i].gameObject.activeInHierarchy)
            {
                helmet[i].gameObject.SetActive(true);
                return helmet[i];
            }
        }
        GameObject go1 = Instantiate(Resources.Load("helmet/" + name)) as GameObject;
        go1.name = name;
        helmet.Add(go1.transform);
        return go1.transform;
    }

    public Transform ChangeWing(string name)
    {
        if (wing.Count <= 0)
        {
            GameObject go = Instantiate(Resources.Load("wing/" + name)) as GameObject;
            go.name = name;
            wing.Add(go.transform);
            return go.transform;
        }
        for (int i = 0; i < wing.Count; i++)
        {
            if (wing[i].name == name && !wing[i].gameObject.activeInHierarchy)
            {
                wing[i].gameObject.SetActive(true);
                return wing[i];
            }
        }
        GameObject go1 = Instantiate(Resources.Load("wing/" + name)) as GameObject;
        go1.name = name;
        wing.Add(go1.transform);
        return go1.transform;
    }

    public Transform CreateWeapon(string name)
    {
        if (weapon.Count <= 0)
        {
            GameObject go = Instantiate(Resources.Load("weapon/" + name)) as GameObject;
            go.name = name;
            weapon.Add(go.transform);
            return go.transform;
        }
        for (int i = 0; i < weapon.Count; i++)
        {
            if (weapon[i].name == name && !weapon[i].gameObject.activeInHierarchy)
            {
                weapon[i].gameObject.SetActive(true);
                return weapon[i];
            }
        }
        GameObject go1 = Instantiate(Resources.Load("weapon/" + name)) as GameObject;
        go1.name = name;
        weapon.Add(go1.transform);
        return go1.transform;
    }

    public Transform CreatTxt(string name, Transform Par)
    {
        if (texthp.Count <= 0)
        {
            // Unlike the other pools, text prefabs load from the Resources root and are created
            // under Par, keeping the prefab's local offsets relative to it.
            GameObject go = Instantiate(Resources.Load(name), Par) as GameObject;
            go.name = name;
            texthp.Add(go.transform);
            return go.transform;
        }
        for (int i = 0; i < texthp.Count; i++)
        {
            if (texthp[i].name == name && !texthp[i].gameObject.activeInHierarchy)
            {
                // Setting parent directly keeps the reused object's world position. A freshly
                // instantiated one instead takes the prefab's local placement under Par.
                texthp[i].parent = Par;
                texthp[i].gameObject.SetActive(true);
                return texthp[i];
            }
        }
        GameObject go1 = Instantiate(Resources.Load(name), Par) as GameObject;
        go1.name = name;
        texthp.Add(go1.transform);
        return go1.transform;
    }
    #endregion
    #region DesObj
    /// <summary>
    /// Only deactivates, leaving the object in its list for the next Create call with a matching
    /// name.
    /// </summary>
    public void DesObj(Transform trs)
    {
        trs.gameObject.SetActive(false);
    }
    #endregion
}
