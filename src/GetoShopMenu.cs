/*
 * Popup shown when the player lacks gold (index 0) or gems (index 1). Init fills its texts and
 * icon and remembers the index, and Gotoshop closes it and opens the matching shop page. The gold
 * amount it offers is scaled to the saved player level.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class GetoShopMenu : MonoBehaviour {
	public Text titleNam;
	public Image imgValue;
	public Text Namepack;
	public TextMeshProUGUI textValue;
	public Text content;
	int index;
	public Sprite[] sprValue;
	public void Init(int _index){
		int level = PlayerPrefs.GetInt ("levelnv");
		gameObject.SetActive(true);
		this.index = _index;
		switch (this.index) {
		case 0:
			titleNam.text = ("获得更多金币?");
			imgValue.sprite= sprValue[this.index];
			content.text = ("购买金币或者等待.");
			float valueBym = 0f;
			for (int i = 0; i < 4; i++) {
				// For each of four baseGame entries this adds level×basePriceUp +
				// (level+1)×level³×valuePriceUp. At level 2 each entry adds 2×basePriceUp +
				// 24×valuePriceUp, and level 0 gives 0 before the 1.5 multiplier.
				valueBym +=level * MenuControl.Instance.baseGame [i].basePriceUp + ((level +1)*level*level*level) * MenuControl.Instance.baseGame [i].valuePriceUp;
			}
			Namepack.text = ("少量金币");
			textValue.text = "" + GetString (System.Convert.ToInt32 (valueBym * 1.5f)) + "<sprite=0>";
			break;
		case 1:
			titleNam.text = ("获得更多钻石?");
			imgValue.sprite= sprValue[this.index];
			content.text = ("购买钻石或者等待.");
			Namepack.text = ("少量钻石");
			textValue.text = "100<sprite=1>";
			break;
		}
	}
	public void Close(){
		gameObject.SetActive (false);
	}
	public void Gotoshop(){
		Close ();
		switch (this.index) {
		case 0:
			MenuControl.Instance.OpenShop(5);
			break;
		case 1:
			MenuControl.Instance.OpenShop(2);
			break;
		}
	}
	string GetString(float value)
	{
		if(value < 10000) {
			return ((int)value).ToString() ;
		}else if(value < 1000000){
			value/=1000f;
			return value.ToString("F1") + "K";
		}else if(value < 1000000000){
			value/=1000000f;
			return value.ToString("F1") + "M";
		}else if(value < 1000000000000){
			value/=1000000000f;
			return value.ToString("F1") + "B";
		}else{
			value/=1000000000000f;
			return value.ToString("F1") + "T";
		}
	}
}
