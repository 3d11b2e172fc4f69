/*
 * Runs the shop screen. On enable it closes the panels, fills the remove-ads price from IapControl
 * unless ads were removed, and opens panel 2. OpenPanel shows one panel, moves the highlight
 * effect under that panel's button and walks the panel's objects. The recursive walk logs each
 * object, rewrites known English Text labels to fixed Chinese strings and hides some entries.
 * Start runs the same walk over the first seven panels.
 */
using UnityEngine;
using UnityEngine.UI;
public class StoreControl : MonoBehaviour
{
    /// <summary>
    /// Indexed in step with ButtonList; Start assumes at least seven entries.
    /// </summary>
    public GameObject[] panelList;
    public Transform[] ButtonList;
    public Transform Efff;
    public GameObject InfoInShop;
    public static StoreControl Instance;
    public GameObject ImgRed;

    public GameObject removeads; 
    public Text textPriceRemoveAds;
    private void Awake()
    {
        Instance = this;
    }

    void OnEnable()
    {
        CloseAll();
        removeads.SetActive(false);
        if (PlayerPrefs.GetInt("remove_ads") ==1)
        {
            removeads.SetActive(false);
        }
        else
        {
            // A null price leaves the label's existing text.
            var getPrice = IapControl.Instance.getPrice("remove_ads1");
            if(getPrice != null)
            {
                textPriceRemoveAds.text = getPrice;
            }
        }
        OpenPanel(2);
    }

    void CloseAll()
    {
        for(int i = 0; i < panelList.Length; i ++)
        {
            if(panelList[i].activeInHierarchy)
            {
                panelList[i].SetActive(false);
            }
        }
        MenuControl.Instance.Collect();
       
        InfoInShop.SetActive(false);
    }

    public void RemoveAds()
    {
        IapControl.Instance.BuyProductID("remove_ads1");
    }

    public void OpenPanel(int index)
    {
        AndroidAgent.log("unity:ui:storecontrol:index"+index);
        // Panels 0 and 1 are never opened here: the request is reported through PlatformAction and
        // panel 2 is shown instead.
        if(index == 1 || index == 0)
        {
            PlatformAction.DoAction("herofight.store.notopen");
            index = 2;
        }
        CloseAll();
        MenuControl.Instance.Collect();

        panelList[index].SetActive(true);
        // Setting the parent keeps the world position, so the local position is zeroed to center
        // the effect on the button.
        Efff.parent = ButtonList[index];
        Efff.localPosition = Vector3.zero;
        AudioControl.Instance.OnButton(0);
        // Opening panel 5 clears the red marker.
        if(index == 5)
        {
            if(ImgRed.activeInHierarchy)
            {
                ImgRed.SetActive(false);
            }
        }
        Recursive(panelList[index].gameObject, index);
    }

    void Start()
    {
        for(int i = 0; i < 7; i++)
        {
            Recursive(panelList[i].gameObject, i);
        }
    }

    /// <summary>
    /// Depth-first over the object and every descendant, with index passed down unchanged so the
    /// pack check applies at any depth.
    /// </summary>
    void Recursive(GameObject parentGameObject, int index)
    {

        if(parentGameObject.transform.parent != null)
        {
            AndroidAgent.log("unity::gameObject::recrsive::"+parentGameObject.transform.parent.gameObject.name + "==>" + parentGameObject.name);
        }
        if(parentGameObject.GetComponent<Text>() != null)
        {
            
            AndroidAgent.log("unity::gameObjectName::"+parentGameObject.name + "::"+parentGameObject.GetComponent<Text>().text);
            // Exact match, including the double space, hides the label's parent.
            if(parentGameObject.GetComponent<Text>().text.Equals("Destroyer  Set"))
            {
                parentGameObject.transform.parent.gameObject.SetActive(false);
            }
            // textOb carries the text after each substring replacement so later checks see it; the
            // exact-match rewrites below do not update it.
            var textOb = parentGameObject.GetComponent<Text>().text;
            if(textOb.Contains("Gem")){
                parentGameObject.GetComponent<Text>().text = textOb = textOb.Replace("Gem","宝石");
            }
            if(textOb.Contains("Item"))
            {
                parentGameObject.GetComponent<Text>().text = textOb = textOb.Replace("Item", "道具");
            }
            if (textOb.Equals("Full"))
            {
                parentGameObject.GetComponent<Text>().text = "满体力";
            }

            if (textOb.Equals("Collect"))
            {
                parentGameObject.GetComponent<Text>().text = "领取";
            }
            if (textOb.Contains("Stamina"))
            {
                parentGameObject.GetComponent<Text>().text = textOb = textOb.Replace("Stamina", "体力");
            }
            if (textOb.Equals("FREE"))
            {
                parentGameObject.GetComponent<Text>().text = "免费";
            }
            if (textOb.Equals("5 of each item"))
            {
                parentGameObject.GetComponent<Text>().text = "每种5个";
            }

            if (textOb.Equals("Common Box"))
            {
                parentGameObject.GetComponent<Text>().text = "普通盒子";
            }

            if (textOb.Equals("Rare Box"))
            {
                parentGameObject.GetComponent<Text>().text = "稀有盒子";
            }

            if (textOb.Equals("Epic Box"))
            {
                parentGameObject.GetComponent<Text>().text = "史诗盒子";
            }

            if (textOb.Equals("Legend Box"))
            {
                parentGameObject.GetComponent<Text>().text = "传说盒子";
            }

            if (textOb.Contains("3600"))
            {
                // Built from textOb, so it overwrites any exact-match rewrite made above.
                parentGameObject.GetComponent<Text>().text = textOb.Replace("3600","1700");
            }
        }


        if(parentGameObject != null)
        {
            // For index 0 only, objects named pack are hidden; the walk still descends into them.
            if(index == 0 && parentGameObject.name.Equals("pack"))
            {
                parentGameObject.SetActive(false);
            }
        }
        foreach (Transform child in parentGameObject.transform)
        {
            Recursive(child.gameObject,index);
        }
    }
}
