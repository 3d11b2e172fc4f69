/*
 * Shop pack that sells stamina for gems. Start writes the price and amount labels in short form.
 * BuyThis either deducts the price, adds stamina and shows the purchase popup, or passes 2 to
 * outOff when gems are short; in both cases it plays the button sound.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class StaminaPackInShop : MonoBehaviour
{
	private void Start()
	{
		this.priceText.text = this.GetString(this.price) + "<sprite=1>";
		this.ValueText.text = this.GetString(this.value) + " 体力";
	}

	public void BuyThis()
	{
		if (MenuControl.Instance.Gem >= this.price)
		{
			MenuControl.Instance.Gem = PlayerPrefs.GetFloat("gem") - this.price;
			// The int cast drops any fractional part of value.
			StaminaControl.Instance.changeStamina((int)this.value, true);
			MenuControl.Instance.ShowNormalItemShop(2, this.value);
		}
		else
		{
			MenuControl.Instance.outOff.InitGameObj(2);
		}
		AudioControl.Instance.OnButton(0);
	}

	/// <summary>
	/// Divides by the matching power of a thousand and adds K, M, B or T with one decimal, so 25000
	/// gives 25.0K and 2500000 gives 2.5M. Values under 10000 are only rounded to two places, so
	/// 1234.567 gives 1234.57.
	/// </summary>
	private string GetString(float value)
	{
		if (value < 10000f)
		{
			return Math.Round(value, 2).ToString();
		}
		if (value < 1000000f)
		{
			value /= 1000f;
			return value.ToString("F1") + "K";
		}
		if (value < 1E+09f)
		{
			value /= 1000000f;
			return value.ToString("F1") + "M";
		}
		if (value < 1E+12f)
		{
			value /= 1E+09f;
			return value.ToString("F1") + "B";
		}
		value /= 1E+12f;
		return value.ToString("F1") + "T";
	}

	public TextMeshProUGUI priceText;

	public Text ValueText;

	public float price;

	public float value;
}
