/*
 * Drives the level-select screen: it keeps the current difficulty mode and a world page from 0 to
 * 2, and each page holds ten levels. OnEnable reads the last chosen map key from PlayerPrefs to
 * restore both, then ChangeAll fills every level button. Next, Previous and openWorld change only
 * the page through ChangeWorld, and OpenMode changes only the mode through ChangeMode. Each
 * refresh path hides the shared spinning marker on MenuControl, moves it onto the button whose map
 * key matches the saved selection, redraws the background, totals the page's stars and highlights
 * the mode tab. Play spends stamina and hands off to the loading screen.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SelectLevelControl : MonoBehaviour
{
	public static SelectLevelControl Instance;
	public Sprite[] icSpr;
	public string[] nameString;
	public GameObject ListMode;
	public GameObject next, previous;
	public bgUiSlmapControl bgimg;
	/// <summary>
	/// Mode name used to build map keys of the form "map" + mode + level number, such as
	/// "maphard12".
	/// </summary>
	private string modemap;
	/// <summary>
	/// Current world page, kept in 0..2 by OnEnable, Next and Previous; page p covers levels p*10+1
	/// to p*10+10.
	/// </summary>
	private int indexSlmap;
	public StartUiControl startStarUi;
	public GameObject popUp;
	public Image[] ListModeObj;
	public levelControl[] lvControl;
	void Awake()
	{
		Instance = this;
	}

	void OnEnable()
	{
		// The stored key is "map" plus the mode plus the level number; each branch strips that
		// prefix by its length (7 for mapeasy, 9 for mapnormal, and so on) and parses the rest. If
		// no mode matches, as with an empty key, both fields keep their previous values.
		string mapSelected = PlayerPrefs.GetString("selectmap");
		if (mapSelected.Contains("easy"))
		{
			indexSlmap = System.Convert.ToInt32(mapSelected.Remove(0, 7));
			modemap = "easy";
		}
		else if (mapSelected.Contains("normal"))
		{
			indexSlmap = System.Convert.ToInt32(mapSelected.Remove(0, 9));
			modemap = "normal";
		}
		else if (mapSelected.Contains("hard"))
		{
			indexSlmap = System.Convert.ToInt32(mapSelected.Remove(0, 7));
			modemap = "hard";
		}
		else if (mapSelected.Contains("god"))
		{
			indexSlmap = System.Convert.ToInt32(mapSelected.Remove(0, 6));
			modemap = "god";
		}
		else if (mapSelected.Contains("hellgate"))
		{
			indexSlmap = System.Convert.ToInt32(mapSelected.Remove(0, 11));
			modemap = "hellgate";
		}

		// Turns a level number into its page: level 23 gives (23-1)/10 = 2, level 10 gives 0, and
		// level 11 gives 1.
		indexSlmap = (indexSlmap - 1) / 10;

		// Clamp to the three pages and show only the arrows that lead to another page.
		if (indexSlmap <= 0)
		{
			indexSlmap = 0;
			previous.SetActive(false);
			next.SetActive(true);
		}
		else if (indexSlmap >= 2)
		{
			indexSlmap = 2;
			next.SetActive(false);
			previous.SetActive(true);
		}
		else
		{
			previous.SetActive(true);
			next.SetActive(true);
		}

		ChangeAll(modemap, indexSlmap);
	}

	public void Next()
	{
		// Steps one page forward and clamps at 2; each branch toggles only its own arrows, so an
		// arrow it does not touch keeps its earlier state.
		indexSlmap += 1;
		if (indexSlmap <= 0)
		{
			indexSlmap = 0;
			previous.SetActive(false);
		}
		else if (indexSlmap >= 2)
		{
			indexSlmap = 2;
			next.SetActive(false);
		}
		else
		{
			previous.SetActive(true);
			next.SetActive(true);
		}
		AudioControl.Instance.OnButton(0);
		ChangeWorld(indexSlmap);
	}

	public void Previous()
	{
		// Mirror of Next: steps one page back and clamps at 0.
		indexSlmap -= 1;
		if (indexSlmap <= 0)
		{
			indexSlmap = 0;
			previous.SetActive(false);
		}
		else if (indexSlmap >= 2)
		{
			indexSlmap = 2;
			next.SetActive(false);
		}
		else
		{
			previous.SetActive(true);
			next.SetActive(true);
		}
		AudioControl.Instance.OnButton(0);
		ChangeWorld(indexSlmap);
	}

	public void openWorld(int index, bool isPlayAnim = false)
	{
		// ChangeWorld already redraws the background without animation; this second call passes
		// isPlayAnim.
		ChangeWorld(index);
		bgimg.Change(index, isPlayAnim);
		AudioControl.Instance.OnButton(0);
	}

	/// <summary>
	/// Opens a mode tab: easy and normal switch at once, while hard, god and hellgate switch only
	/// when their unlock flag is at least 1 and otherwise show locked-mode notice 0, 1 or 2; an
	/// unknown name shows notice 3.
	/// </summary>
	public void OpenMode(string _modemap)
	{
		PlayerPrefs.SetInt("unlocklevelhellgate", 1);
		PlayerPrefs.SetInt("unlocklevelgod", 1);
		PlayerPrefs.SetInt("unlocklevelhard", 1);
		switch (_modemap)
		{
			case "easy":
			case "normal":
				ChangeMode(_modemap);
				AudioControl.Instance.OnButton(0);
				break;
			case "hard":
				if (PlayerPrefs.GetInt("unlocklevelhard") < 1)
				{
					MenuControl.Instance.notiMode.Init(0);
				}
				else
				{
					ChangeMode(_modemap);
					AudioControl.Instance.OnButton(0);
				}
				break;
			case "god":
				if (PlayerPrefs.GetInt("unlocklevelgod") < 1)
				{
					MenuControl.Instance.notiMode.Init(1);
				}
				else
				{
					ChangeMode(_modemap);
					AudioControl.Instance.OnButton(0);
				}
				break;
			case "hellgate":
				if (PlayerPrefs.GetInt("unlocklevelhellgate") < 1)
				{
					MenuControl.Instance.notiMode.Init(2);
				}
				else
				{
					ChangeMode(_modemap);
					AudioControl.Instance.OnButton(0);
				}
				break;
			default:
				MenuControl.Instance.notiMode.Init(3);
				break;
		}

	}

	/// <summary>
	/// Sums the stored stars for the ten levels of a page: mode "hard" on page 1 reads
	/// countStarhard11 to countStarhard20, and missing keys count as 0.
	/// </summary>
	void ChangeUiStart(string mode, int index)
	{
		int count = 0;
		for (int i = 0; i < 10; i++)
		{
			count += PlayerPrefs.GetInt("countStar" + mode + (index * 10 + (i + 1)));
		}
		startStarUi.Change(mode, index, count);
	}

	/// <summary>
	/// Entering a map other than the last recorded one resets the loss counter and records the new
	/// map. In both cases starting costs 10 stamina, and without enough stamina the outOff panel
	/// opens with index 3 instead of loading.
	/// </summary>
	public void Play(bool isStamima)
	{
		if (PlayerPrefs.GetString("lose3times") != PlayerPrefs.GetString("selectmap"))
		{
			PlayerPrefs.SetInt("countlose", 0);
			PlayerPrefs.SetString("lose3times", PlayerPrefs.GetString("selectmap"));
			if (StaminaControl.Instance.CheckStamina(10))
			{
				StaminaControl.Instance.changeStamina(-10, false);
				LoadingControl.Instance.CallNext();
				AudioControl.Instance.OnButton(0);
			}
			else
			{
				MenuControl.Instance.outOff.InitGameObj(3);
			}
		}
		else
		{
			if (StaminaControl.Instance.CheckStamina(10))
			{
				StaminaControl.Instance.changeStamina(-10, false);
				LoadingControl.Instance.CallNext();
				AudioControl.Instance.OnButton(0);
			}
			else
			{
				MenuControl.Instance.outOff.InitGameObj(3);
			}
		}
	}

	/// <summary>
	/// Switches the mode and keeps the current page; the level buttons are re-initialised with the
	/// mode only.
	/// </summary>
	void ChangeMode(string _modemap)
	{
		// Hides the shared marker first, so it stays hidden when no button on this page matches
		// the saved selection.
		if (MenuControl.Instance.EffXoay.activeInHierarchy)
		{
			MenuControl.Instance.EffXoay.SetActive(false);
		}
		modemap = _modemap;
		for (int i = 0; i < lvControl.Length; i++)
		{
			lvControl[i].Init(_modemap);

			// Button i on page p stands for level p*10+i+1. The marker is attached to the button
			// whose key equals the saved selection, reset to its centre, scaled for that button,
			// and its particles are restarted.
			if (PlayerPrefs.GetString("selectmap") == ("map" + _modemap + (indexSlmap * 10 + i + 1)))
			{
				MenuControl.Instance.EffXoay.SetActive(true);
				MenuControl.Instance.EffXoay.transform.parent = lvControl[i].transform;
				MenuControl.Instance.particleXoay.Stop();
				MenuControl.Instance.EffXoay.transform.localPosition = Vector2.zero;
				MenuControl.Instance.EffXoay.transform.localScale = lvControl[i].scaleEff;
				MenuControl.Instance.particleXoay.Play();
			}
		}

		bgimg.Change(indexSlmap);
		ChangeUiStart(modemap, indexSlmap);

		int index = 0;

		// The tab index is the mode order minus one, so i == index + 1 puts easy on tab 0 and
		// normal on tab 1, up to hellgate on tab 4; an unrecognised mode leaves index 0 and
		// highlights tab 1.
		if (modemap.Contains("easy"))
		{
			index = -1;
		}
		else if (modemap.Contains("normal"))
		{
			index = 0;
		}
		else if (modemap.Contains("hard"))
		{
			index = 1;
		}
		else if (modemap.Contains("god"))
		{
			index = 2;
		}
		else if (modemap.Contains("hellgate"))
		{
			index = 3;
		}
		// The selected tab grows to 1.1 and is fully opaque; the others are drawn at normal size
		// with 0.8 alpha.
		for (int i = 0; i < ListModeObj.Length; i++)
		{
			if (i == index + 1)
			{
				ListModeObj[i].transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
				ListModeObj[i].color = new Color(1, 1, 1, 1);
			}
			else
			{
				ListModeObj[i].transform.localScale = new Vector3(1f, 1f, 1f);
				ListModeObj[i].color = new Color(1, 1, 1, 0.8f);
			}
		}
	}

	/// <summary>
	/// Switches the page and keeps the mode; the buttons are re-initialised with the level number
	/// only.
	/// </summary>
	void ChangeWorld(int _index)
	{
		if (MenuControl.Instance.EffXoay.activeInHierarchy)
		{
			MenuControl.Instance.EffXoay.SetActive(false);
		}
		indexSlmap = _index;
		for (int i = 0; i < lvControl.Length; i++)
		{
			lvControl[i].Init(_index * 10 + i + 1);

			if (PlayerPrefs.GetString("selectmap") == ("map" + modemap + (_index * 10 + i + 1)))
			{
				MenuControl.Instance.EffXoay.SetActive(true);
				MenuControl.Instance.EffXoay.transform.parent = lvControl[i].transform;
				MenuControl.Instance.particleXoay.Stop();
				MenuControl.Instance.EffXoay.transform.localPosition = Vector2.zero;
				MenuControl.Instance.EffXoay.transform.localScale = lvControl[i].scaleEff;
				MenuControl.Instance.particleXoay.Play();
			}
		}
		bgimg.Change(_index);
		ChangeUiStart(modemap, indexSlmap);
		int index = 0;

		if (modemap.Contains("easy"))
		{
			index = -1;
		}
		else if (modemap.Contains("normal"))
		{
			index = 0;
		}
		else if (modemap.Contains("hard"))
		{
			index = 1;
		}
		else if (modemap.Contains("god"))
		{
			index = 2;
		}
		else if (modemap.Contains("hellgate"))
		{
			index = 3;
		}
		for (int i = 0; i < ListModeObj.Length; i++)
		{
			if (i == index + 1)
			{
				ListModeObj[i].transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
				ListModeObj[i].color = new Color(1, 1, 1, 1);
			}
			else
			{
				ListModeObj[i].transform.localScale = new Vector3(1f, 1f, 1f);
				ListModeObj[i].color = new Color(1, 1, 1, 0.8f);
			}
		}
	}

	/// <summary>
	/// Sets the mode and the page together and gives each button both values; OnEnable calls it
	/// when the screen opens.
	/// </summary>
	void ChangeAll(string _modemap, int _index)
	{
		if (MenuControl.Instance.EffXoay.activeInHierarchy)
		{
			MenuControl.Instance.EffXoay.SetActive(false);
		}
		modemap = _modemap;
		indexSlmap = _index;
		for (int i = 0; i < lvControl.Length; i++)
		{
			lvControl[i].Init(_modemap, _index * 10 + i + 1);

			if (PlayerPrefs.GetString("selectmap") == ("map" + modemap + (_index * 10 + i + 1)))
			{
				MenuControl.Instance.EffXoay.SetActive(true);
				MenuControl.Instance.EffXoay.transform.parent = lvControl[i].transform;
				MenuControl.Instance.particleXoay.Stop();
				MenuControl.Instance.EffXoay.transform.localPosition = Vector2.zero;
				MenuControl.Instance.EffXoay.transform.localScale = lvControl[i].scaleEff;
				MenuControl.Instance.particleXoay.Play();
			}
		}
		bgimg.Change(_index);
		ChangeUiStart(modemap, indexSlmap);

		int index = 0;

		if (modemap.Contains("easy"))
		{
			index = -1;
		}
		else if (modemap.Contains("normal"))
		{
			index = 0;
		}
		else if (modemap.Contains("hard"))
		{
			index = 1;
		}
		else if (modemap.Contains("god"))
		{
			index = 2;
		}
		else if (modemap.Contains("hellgate"))
		{
			index = 3;
		}
		for (int i = 0; i < ListModeObj.Length; i++)
		{
			if (i == index + 1)
			{
				ListModeObj[i].transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
				ListModeObj[i].color = new Color(1, 1, 1, 1);
			}
			else
			{
				ListModeObj[i].transform.localScale = new Vector3(1f, 1f, 1f);
				ListModeObj[i].color = new Color(1, 1, 1, 0.8f);
			}
		}
	}
	/// <summary>
	/// Closes the screen and returns the game state to the menu; the ad unit is shown only if the
	/// screen was still active.
	/// </summary>
	public void deActive()
	{
		if (gameObject.activeInHierarchy)
		{
			AdsControl.Instance.ShowAdUnit(1);
		}
		AudioControl.Instance.OnButton(0);
		GameStatesControl.Instance.gameState = GameStatesControl.GameState.menu;
		gameObject.SetActive(false);
	}
	/// <summary>
	/// Shows the shared marker again, under whichever button it was last attached to.
	/// </summary>
	public void ClosePopUp()
	{
		popUp.SetActive(false);
		MenuControl.Instance.popup.CanClePopUp();
		MenuControl.Instance.EffXoay.SetActive(true);
	}

}
