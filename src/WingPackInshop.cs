/*
 * Shop entry for one wing. Start shows the price with a gem sprite tag and translates fixed
 * English labels anywhere in its hierarchy. Buy first checks AddGearControl.CheckCount(4), then
 * the gem balance, and only then creates the wing, adds it to the inventory and deducts the price.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class WingPackInshop : MonoBehaviour
{
    public TextMeshProUGUI t;
    public float price;
    public int indexWing;
    void Start()
    {
        // Price is a float, so it appears in the float's default string form.
        t.text = price + "<sprite=1>";
        Recursive(gameObject);
    }
    public void Buy()
    {
        // When CheckCount(4) returns true, the purchase is refused and notice 14 is shown.
        if (!AddGearControl.CheckCount(4))
        {
            // Equal balance is enough: a price of 50 with 50 gems succeeds and leaves 0.
            if (price <= MenuControl.Instance.Gem)
            {
                // The gear is created, added and shown before Gem is reduced.
                GearBase g = CreateGearControl.Instance.CreateGear(indexWing, 4, 101, 0);
                AddGearControl.AddGear(g);
                MenuControl.Instance.showInventory(g, 1);
                MenuControl.Instance.Gem -= price;
            }
            else
            {
                // Too few gems opens the outOff panel with argument 2.
                MenuControl.Instance.outOff.InitGameObj(2);
            }
        }
        else
        {
            MenuControl.Instance.notiEndless.Init(14);
        }
    }
    /// <summary>
    /// Replaces only exact English matches with Chinese. Each check reads the current text, and no
    /// replacement equals a later key, so at most one replacement applies per label.
    /// </summary>
    private void Recursive(GameObject parentGameObject)
    {
        if (parentGameObject.transform.parent != null)
        {
            AndroidAgent.log("unity::gameObject::recrsive::" + parentGameObject.transform.parent.gameObject.name + "==>" + parentGameObject.name);
        }
        if (parentGameObject.GetComponent<Text>() != null)
        {
            AndroidAgent.log("unity::gameObjectName::" + parentGameObject.name + "::" + parentGameObject.GetComponent<Text>().text);
            if (parentGameObject.GetComponent<Text>().text.Equals("Phantom Wing"))
            {
                parentGameObject.GetComponent<Text>().text = "幻影双翼";
            }
            if (parentGameObject.GetComponent<Text>().text.Equals("Lighting Wing"))
            {
                parentGameObject.GetComponent<Text>().text = "天使之翼";
            }
            if (parentGameObject.GetComponent<Text>().text.Equals("Demon Wing"))
            {
                parentGameObject.GetComponent<Text>().text = "恶魔之翼";
            }
            if (parentGameObject.GetComponent<Text>().text.Equals("Soul Wing"))
            {
                parentGameObject.GetComponent<Text>().text = "灵魂之翼";
            }
            if (parentGameObject.GetComponent<Text>().text.Equals("Lethal Wing"))
            {
                parentGameObject.GetComponent<Text>().text = "恐怖之翼";
            }
            if (parentGameObject.GetComponent<Text>().text.Equals("Require level 15"))
            {
                parentGameObject.GetComponent<Text>().text = "要求等级15";
            }
        }
        foreach (Transform child in parentGameObject.transform)
        {
            Recursive(child.gameObject);
        }
    }
}
