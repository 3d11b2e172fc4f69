/*
 * Runs a name-entry panel. Start walks the panel's hierarchy and swaps two known English labels
 * for Chinese text, then puts a placeholder prompt in the input. RandomName fills the input from a
 * preset list. Oke saves a valid name to PlayerPrefs and hides the panel, and the field change
 * picks what happens next.
 */
using UnityEngine;
using UnityEngine.UI;

public class NameTTSTControl : MonoBehaviour
{
    public InputField inp;
    public string[] nameString;
    public bool change;

    public void RandomName()
    {
        // Random.Range with int bounds excludes the upper bound, so any index of nameString can
        // come out. The array must not be empty: an empty one yields index 0 and throws.
        inp.text = nameString[Random.Range(0, nameString.Length)];
        AudioControl.Instance.OnButton(0);
    }

    public void Oke()
    {
        if (change)
        {
            // Input is valid only when it no longer holds the placeholder set in Start and is not
            // blank after trimming. Invalid input only plays the click sound.
            if (!inp.text.Contains("输入名称") && inp.text.Trim() != string.Empty)
            {
                PlayerPrefs.SetString("name", inp.text);
                gameObject.SetActive(false);
                PlayerPrefs.SetInt("nameNv", 1);
                // When the device reports no network, a requestMang prefab from Resources is
                // created under this panel's parent.
                if (Application.internetReachability == NetworkReachability.NotReachable)
                    Instantiate(Resources.Load("requestMang"), transform.parent);
            }
        }
        else if (!inp.text.Contains("输入名称") && inp.text.Trim() != string.Empty)
        {
            PlayerPrefs.SetString("name", inp.text);
            MenuControl.Instance.profil.NAME.text = PlayerPrefs.GetString("name");
            gameObject.SetActive(false);
            // Gem is set from the stored gem value minus 30, so a rename on this path costs 30
            // gems.
            MenuControl.Instance.Gem = PlayerPrefs.GetFloat("gem") - 30;
        }
        AudioControl.Instance.OnButton(0);
    }
    void Recursive(GameObject parentGameObject)
    {
        AndroidAgent.log("unity::profile::enter");
        if (parentGameObject.transform.parent != null)
            AndroidAgent.log("unity::gameObject::recrsive::" + parentGameObject.transform.parent.gameObject.name + "==>" + parentGameObject.name);
        if (parentGameObject.GetComponent<Text>() != null)
        {
            AndroidAgent.log("unity::gameObject::" + parentGameObject.name + "::" + parentGameObject.GetComponent<Text>().text);
            string text = parentGameObject.GetComponent<Text>().text;
            if (text.StartsWith("Welcom to Shadow"))
            {
                parentGameObject.GetComponent<Text>().text = "欢迎来到热血英雄大乱斗!\n请输入您的角色名称。";
            }
            else if (text == "Include  6-15 characters")
            {
                parentGameObject.GetComponent<Text>().text = "名称长度 6-15 个字符";
            }
        }
        // Depth-first: each child is handled after its parent, so every object below the start is
        // logged and checked.
        foreach (Transform child in parentGameObject.transform)
        {
            Recursive(child.gameObject);
        }
    }
    // Use this for initialization
    void Start()
    {
        Recursive(this.gameObject);
        inp.text = "输入名称";
    }
}
