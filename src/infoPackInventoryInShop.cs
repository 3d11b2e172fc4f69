/*
 * Localizes a shop pack description panel. Init replaces known English descriptions with localized
 * text. Start walks the object's hierarchy once, logging each node and retitling any Text
 * containing "PACKCAGE".
 */
using UnityEngine;
using UnityEngine.UI;
public class infoPackInventoryInShop : MonoBehaviour
{
    public Text t;
    public void Init(string text)
    {
        this.gameObject.SetActive(true);
        // The checks run in order and each match overwrites text, so when several phrases match,
        // the last one wins. Text that matches none is shown unchanged.
        if (text.Contains("80% get  items Rare"))
        {
            text = " * 80%获得稀有道具. \n * 20%获得史诗道具.";
        }
        if (text.Contains("50% get  items Rare"))
        {
            text = " * 50%获得稀有道具. \n * 50%获得史诗道具.";
        }
        if (text.Contains("80% get  items Epic"))
        {
            text = " * 80%获得史诗道具. \n * 20%获得传说道具.";
        }
        if (text.Contains("50% get  items Epic"))
        {
            text = " * 50%获得史诗道具. \n * 50%获得传说道具.";
        }
        if (text.Contains("Boost 1.2 power attack"))
        {
            text = " * 1.2倍攻击.";
        }
        if (text.Contains("Boost 1.3 power defense"))
        {
            text = " * 1.3倍防御.";
        }
        if (text.Contains("Boost 1.3 power health"))
        {
            text = " * 1.3倍生命.";
        }
        if (text.Contains("Auto attack, skill and dash ingame"))
        {
            text = " * 自动攻击释放技能.";
        }
        
        t.text = text;
    }
    public void des()
    {
        this.gameObject.SetActive(false);
    }
    // Start is called before the first frame update
    void Start()
    {
        Recursive(gameObject);
    }
    /// <summary>
    /// Depth-first: logs the parent and child names and any Text content, then recurses into every
    /// child, so all descendants are visited.
    /// </summary>
    void Recursive(GameObject parentGameObject)
    {
        if(parentGameObject.transform.parent != null)
        {
            AndroidAgent.log("unity::gameObject::recrsive::"+ parentGameObject.transform.parent.gameObject.name +"==>" +parentGameObject.name);
        }
        if (parentGameObject.GetComponent<Text> ()!= null )
        {
            AndroidAgent.log("unity::gameObjectName::" + parentGameObject.name+"::"+ parentGameObject.GetComponent<Text>().text);
            if (parentGameObject.GetComponent<Text>().text.Contains("PACKCAGE"))
            {
                parentGameObject.GetComponent<Text>().text = "道具信息";
            }
        }
        
        foreach (Transform child in parentGameObject.transform)
        {
            Recursive (child.gameObject);
        }
    }
}
