/*
 * Fills a level-up panel with the new level, progress percentage and bar, old and new attack,
 * defence and health, and the skill points stored in PlayerPrefs. Init sets the values. ActiveThis
 * shows the panel and reveals its contents after a delay. ActiveNow plays a sound and reveals them
 * at once. deActive clears the GameManager level-up flag and hides the panel. On Start it walks
 * its own hierarchy, logging each Text and swapping English label words for Chinese ones.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelUpControl : MonoBehaviour
{
    public Text LvText, PerText, oldAtk, atk, oldDef, def, oldHp, hp,skillpoint;
    public Image bar;
    public GameObject obj, bg;
    public Animator anim;
    public void Init(float lv, float per, float oldatk, float atkn, float olddef, float defn, float oldhp, float hpn)
    {
        LvText.text = "Lv." + lv;
        // per is a 0–1 fraction: 0.456 becomes 45.60% here and fills the bar to 45.6%.
        PerText.text = (per * 100).ToString("F") + "%";
        bar.fillAmount = per;
        oldAtk.text = oldatk + "";
        atk.text = atkn + "";
        oldDef.text = olddef + "";
        def.text = defn + "";
        oldHp.text = oldhp + "";
        hp.text = hpn + "";
        // Reads the saved count rather than a parameter, so it shows whatever was stored before
        // Init ran.
        skillpoint.text = PlayerPrefs.GetInt("skillpoint") + "";
    }
    public void ActiveThis()
    {
        gameObject.SetActive(true);
        bg.SetActive(false);
        obj.SetActive(false);
        // obj and bg stay hidden for 1.8 seconds. The method is found by its string name, so
        // renaming CallActive breaks this call.
        Invoke("CallActive",1.8f);
    }
    public void ActiveNow()
    {
        AudioControl.Instance.OnFxSound(0);
        gameObject.SetActive(true);
        CallActive();
    }
    void CallActive()
    {
        obj.SetActive(true);
        bg.SetActive(true);
        // Starting at normalized time 0 replays the animation from the beginning even if it was
        // already playing.
        anim.Play("levelUp",0,0);
    }
    public void deActive()
    {
        GameManager.Instance.LevelUp = false;
        gameObject.SetActive(false);
    }

    void Recursive(GameObject parentGameObject)
    {

        if (parentGameObject.transform.parent != null)
        {
            AndroidAgent.log("unity::gameObject::recrsive::" + parentGameObject.transform.parent.gameObject.name + "==>" + parentGameObject.name);
        }

        if (parentGameObject.GetComponent<Text>() != null)
        {
            AndroidAgent.log("unity::gameObjectName::" + parentGameObject.name + "::" + parentGameObject.GetComponent<Text>().text);//displays list parent name  and children names even inside subchildren also
            string str = parentGameObject.GetComponent<Text>().text;
            if (str.Contains("Attack"))
            {
                parentGameObject.GetComponent<Text>().text = str
                    .Replace("Attack", "攻击");
            }
            if (str.Contains("Defend"))
            {
                parentGameObject.GetComponent<Text>().text = str
                    .Replace("Defend", "防御");
            }
            if (str.Contains("Health"))
            {
                parentGameObject.GetComponent<Text>().text = str
       .Replace("Health", "生命");
            }
            if (str.Contains("Skill point"))
            {
                parentGameObject.GetComponent<Text>().text = str.Replace("Skill point", "技能点");
            }
            if (str.Contains("CHARACTER sTATS"))
            {
                // Replaces the whole text, not just the matched words.
                parentGameObject.GetComponent<Text>().text = "属性";
            }
        }
        foreach (Transform childTransform in parentGameObject.transform)
        {
            Recursive(childTransform.gameObject);
        }
    }


    void Start()
    {
        Recursive(this.gameObject);//this call recursive function from start,pass the param as game object of this script inside which recursive function is written
    }

}
