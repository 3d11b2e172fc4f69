/*
 * Labels one real-money gem pack in the shop with a price and a gem count. When clicked, it starts
 * the store purchase for its product id and plays a button sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class GemPackInShop : MonoBehaviour
{
	public Text priceText;
	public Text ValueText;

	public float price;
	public string idPack;
	public float value;

	private void Start(){
		string _price = IapControl.Instance.getPrice (idPack);
		if (_price != null) {
			priceText.text = _price;
			priceText.text = ("暂未开通计费1");
		} else {
			priceText.text = GetString(price) + "$";
			priceText.text = ("暂未开通计费");
		}
		ValueText.text = GetString(value) + " 宝石";
	}
	
	public void BuyThis(){
		IapControl.Instance.BuyProductID(idPack);
		AudioControl.Instance.OnButton(0);
	}
	/// <summary>
	/// Shortens a number for display. Below 10000 it is rounded to two decimals; larger values are
	/// divided down, shown with one decimal and given a suffix, so 2500000 gives 2.5M.
	/// </summary>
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
