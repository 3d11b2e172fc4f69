/*
 * Gold pack bought with gems. On Start it sizes the gold amount to the saved level, using the same
 * per-entry formula as the out-of-gold popup multiplied by this pack's scale. BuyThis spends the
 * gems and adds that gold, or opens the out-of-currency popup when gems are short.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class GoldPackInShop : MonoBehaviour
{
	public TextMeshProUGUI priceText;
	public Text ValueText;

	public float price;
	public float value;
	public float scale;
	private int index;
	private void Start(){
		index = PlayerPrefs.GetInt ("levelnv");
		priceText.text = GetString(price)+ "<sprite=1>";
		// The inspector value is discarded and rebuilt here, so scale is the only per-pack setting
		// that changes the amount.
		value = 0;
		for (int i = 0; i < 4; i++) {
			value +=index * MenuControl.Instance.baseGame [i].basePriceUp + ((index +1)*index*index*index) * MenuControl.Instance.baseGame [i].valuePriceUp;
		}
		ValueText.text = GetString (System.Convert.ToInt32 (value*scale)) + " 金币";

		AndroidAgent.log ("unity::ui:GoldPackInShop:" + ValueText.text);
	}
	
	public void BuyThis(){
		if (MenuControl.Instance.Gem >= price) {
			// The new totals are computed from the saved gem and gold values, not from the
			// MenuControl amount checked above.
			MenuControl.Instance.Gem = PlayerPrefs.GetFloat ("gem") - price;
			MenuControl.Instance.Gold = PlayerPrefs.GetFloat ("gold") + System.Convert.ToInt32 (value*scale);
			MenuControl.Instance.ShowNormalItemShop (0, System.Convert.ToInt32 (value*scale));
		} else {
			MenuControl.Instance.outOff.InitGameObj(2);
		}
		
		AudioControl.Instance.OnButton(0);
	}
	private string GetString(float value)
	{
		if(value < 10000) {
			return System.Math.Round(value,2).ToString();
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
