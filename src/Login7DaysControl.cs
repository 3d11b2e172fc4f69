/*
 * Runs a seven-day login reward sequence kept in PlayerPrefs, where "count7day" counts claimed
 * days (0 to 7) and "get7day" marks whether today's reward is already taken. Start clears the
 * daily flag when a new day has begun, shows a marker for each claimed day, and parks the objXoay
 * highlight on the next claimable slot or the last claimed one. Each GetDaysN button pays out only
 * when the flag is clear and exactly N−1 days are claimed, then marks the slot, bumps the count
 * and sets the flag. x2Reward plays a rewarded ad whose callback, EndAds, pays a doubled reward
 * for the same day and advances the same state. OnEnable swaps the panel content for an offline
 * notice when there is no network.
 */
using System;
using UnityEngine;

public class Login7DaysControl : MonoBehaviour
{
	/// <summary>
	/// One marker per day, indexed by day minus one; each marker's parent is the slot that objXoay
	/// is moved onto.
	/// </summary>
	public GameObject[] objCollect;

	public Transform objXoay;

	public GameObject ibj;

	public GameObject objnotnetwork;

	public void Start()
	{
		// With all seven days claimed, every marker is shown, the highlight is hidden and no date
		// check runs.
		if (PlayerPrefs.GetInt("count7day") >= 7)
		{
			for (int i = 0; i < objCollect.Length; i++)
			{
				objCollect[i].SetActive(true);
			}
			objXoay.gameObject.SetActive(false);
		}
		else
		{
			// On first run, or with a blank stored time, the flag is cleared and the current UTC
			// time is stored as the day's start.
			if (!PlayerPrefs.HasKey("timelogin7days") || PlayerPrefs.GetString("timelogin7days") == string.Empty)
			{
				PlayerPrefs.SetInt("get7day", 0);
				PlayerPrefs.SetString("timelogin7days", DateTime.UtcNow.ToString());
			}
			else
			{
				// A new day means the stored time is earlier and its date differs, e.g.
				// stored 23:50 on the 3rd and now 00:10 on the 4th resets the flag.
				DateTime d = Convert.ToDateTime(PlayerPrefs.GetString("timelogin7days"));
				if (DateTime.Compare(d, DateTime.UtcNow) < 0 && d.Date != DateTime.UtcNow.Date)
				{
					PlayerPrefs.SetInt("get7day", 0);
					PlayerPrefs.SetString("timelogin7days", DateTime.UtcNow.ToString());
				}
			}
			// Markers below the count are shown and the rest hidden, so a count of 3 shows markers
			// 0 to 2.
			for (int i = 0; i < objCollect.Length; i++)
			{
				if (i < PlayerPrefs.GetInt("count7day"))
				{
					objCollect[i].SetActive(true);
				}
				else
				{
					objCollect[i].SetActive(false);
				}
			}
			// Unclaimed today puts the highlight on index count, the next day (count 2 → third
			// slot); claimed puts it on count−1, the day just taken.
			if (PlayerPrefs.GetInt("get7day") == 0)
			{
				objXoay.parent = objCollect[PlayerPrefs.GetInt("count7day")].transform.parent;
				objXoay.localPosition = Vector3.zero;
			}
			else
			{
				objXoay.parent = objCollect[PlayerPrefs.GetInt("count7day") - 1].transform.parent;
				objXoay.localPosition = Vector3.zero;
			}
		}
	}

	/// <summary>
	/// Runs every time the panel is shown, so reachability is checked again on each opening, unlike
	/// Start.
	/// </summary>
	private void OnEnable()
	{
		if (Application.internetReachability != NetworkReachability.NotReachable)
		{
			objnotnetwork.SetActive(false);
			ibj.SetActive(true);
		}
		else
		{
			objnotnetwork.SetActive(true);
			ibj.SetActive(false);
		}
	}

	/// <summary>
	/// Unlike days 2 to 7, a tap that fails the check shows no notice here.
	/// </summary>
	public void GetDays1()
	{
		// This guard makes days claimable only in order and only one per calendar day.
		if (PlayerPrefs.GetInt("get7day") == 0 && PlayerPrefs.GetInt("count7day") == 0)
		{
			// The marker index is the count before the increment, i.e. the day being claimed.
			objCollect[PlayerPrefs.GetInt("count7day")].SetActive(true);
			PlayerPrefs.SetInt("count7day", PlayerPrefs.GetInt("count7day") + 1);
			// Setting the flag blocks further claims and x2Reward until Start sees a later day.
			PlayerPrefs.SetInt("get7day", 1);
			MenuControl.Instance.Gold += 50000f;
			MenuControl.Instance.ShowNormalItemShop(0, 50000f);
		}
	}

	public void GetDays2()
	{
		if (PlayerPrefs.GetInt("get7day") == 0 && PlayerPrefs.GetInt("count7day") == 1)
		{
			objCollect[PlayerPrefs.GetInt("count7day")].SetActive(true);
			PlayerPrefs.SetInt("count7day", PlayerPrefs.GetInt("count7day") + 1);
			PlayerPrefs.SetInt("get7day", 1);
			GearBase gb = CreateGearControl.Instance.CreateGear(2, 4, 101, 0);
			AddGearControl.AddGear(gb);
			MenuControl.Instance.showInventory(gb, 1f);
		}
		else
		{
			// Any out-of-order or repeated tap shows this same notice.
			MenuControl.Instance.notiEndless.Init(8);
		}
	}

	public void GetDays3()
	{
		if (PlayerPrefs.GetInt("get7day") == 0 && PlayerPrefs.GetInt("count7day") == 2)
		{
			objCollect[PlayerPrefs.GetInt("count7day")].SetActive(true);
			PlayerPrefs.SetInt("count7day", PlayerPrefs.GetInt("count7day") + 1);
			PlayerPrefs.SetInt("get7day", 1);
			MenuControl.Instance.Gem += 200f;
			MenuControl.Instance.ShowNormalItemShop(1, 200f);
		}
		else
		{
			MenuControl.Instance.notiEndless.Init(8);
		}
	}

	public void GetDays4()
	{
		if (PlayerPrefs.GetInt("get7day") == 0 && PlayerPrefs.GetInt("count7day") == 3)
		{
			objCollect[PlayerPrefs.GetInt("count7day")].SetActive(true);
			PlayerPrefs.SetInt("count7day", PlayerPrefs.GetInt("count7day") + 1);
			PlayerPrefs.SetInt("get7day", 1);
			GearBase gb = CreateGearControl.Instance.CreateGear(9, 0, 101, 0);
			AddGearControl.AddGear(gb);
			MenuControl.Instance.showInventory(gb, 1f);
		}
		else
		{
			MenuControl.Instance.notiEndless.Init(8);
		}
	}

	public void GetDays5()
	{
		if (PlayerPrefs.GetInt("get7day") == 0 && PlayerPrefs.GetInt("count7day") == 4)
		{
			objCollect[PlayerPrefs.GetInt("count7day")].SetActive(true);
			PlayerPrefs.SetInt("count7day", PlayerPrefs.GetInt("count7day") + 1);
			PlayerPrefs.SetInt("get7day", 1);
			// These four counters are raised directly in PlayerPrefs; the display call gets
			// parallel arrays with one entry per counter.
			PlayerPrefs.SetInt("powerupAttack", PlayerPrefs.GetInt("powerupAttack") + 5);
			PlayerPrefs.SetInt("powerupDefense", PlayerPrefs.GetInt("powerupDefense") + 5);
			PlayerPrefs.SetInt("powerupHealths", PlayerPrefs.GetInt("powerupHealths") + 5);
			PlayerPrefs.SetInt("autoplay", PlayerPrefs.GetInt("autoplay") + 5);
			MenuControl.Instance.ShowAllNormalItem(new int[4] { 3, 4, 5, 6 }, new float[4] { 5f, 5f, 5f, 5f });
		}
		else
		{
			MenuControl.Instance.notiEndless.Init(8);
		}
	}

	public void GetDays6()
	{
		if (PlayerPrefs.GetInt("get7day") == 0 && PlayerPrefs.GetInt("count7day") == 5)
		{
			objCollect[PlayerPrefs.GetInt("count7day")].SetActive(true);
			PlayerPrefs.SetInt("count7day", PlayerPrefs.GetInt("count7day") + 1);
			PlayerPrefs.SetInt("get7day", 1);
			MenuControl.Instance.Gold += 4000000f;
			MenuControl.Instance.ShowNormalItemShop(0, 4000000f);
		}
		else
		{
			MenuControl.Instance.notiEndless.Init(8);
		}
	}

	public void GetDays7()
	{
		if (PlayerPrefs.GetInt("get7day") == 0 && PlayerPrefs.GetInt("count7day") == 6)
		{
			objCollect[PlayerPrefs.GetInt("count7day")].SetActive(true);
			PlayerPrefs.SetInt("count7day", PlayerPrefs.GetInt("count7day") + 1);
			PlayerPrefs.SetInt("get7day", 1);
			// Four gears are created and added, differing only in the second argument, 0 to 3.
			GearBase[] gb = new GearBase[4];
			for (int i = 0; i < 4; i++)
			{
				gb[i] = CreateGearControl.Instance.CreateGear(12, i, 101, 0);
				AddGearControl.AddGear(gb[i]);
			}
			MenuControl.Instance.ShowAllInventory(gb, new float[4] { 1f, 1f, 1f, 1f });
		}
		else
		{
			MenuControl.Instance.notiEndless.Init(8);
		}
	}

	/// <summary>
	/// Hiding the panel means the next showing runs OnEnable again but not Start.
	/// </summary>
	public void Close()
	{
		base.gameObject.SetActive(false);
	}

	/// <summary>
	/// Offered only before today's claim; it takes the place of the normal claim, since EndAds
	/// advances the state itself.
	/// </summary>
	public void x2Reward()
	{
		if (PlayerPrefs.GetInt("get7day") == 0)
		{
			PlatformAction.DoAction("herofight.reward.7dayx2");
			// EndAds is handed over as the completion callback.
			AdsControl.Instance.ShowReward(EndAds, null);
		}
		else
		{
			MenuControl.Instance.notiEndless.Init(8);
		}
	}

	/// <summary>
	/// Keyed on the index of the unclaimed day, each case doubles that day's normal reward, e.g.
	/// case 0 pays 100000 gold against 50000.
	/// </summary>
	private void EndAds()
	{
		// The flag is not checked again here; the check in x2Reward before the ad is relied on.
		switch (PlayerPrefs.GetInt("count7day"))
		{
		case 0:
			MenuControl.Instance.Gold += 100000f;
			MenuControl.Instance.ShowNormalItemShop(0, 100000f);
			break;
		case 1:
		{
			GearBase[] gb = new GearBase[2];
			gb[0] = CreateGearControl.Instance.CreateGear(2, 4, 101, 0);
			AddGearControl.AddGear(gb[0]);
			gb[1] = CreateGearControl.Instance.CreateGear(2, 4, 101, 0);
			AddGearControl.AddGear(gb[1]);
			MenuControl.Instance.ShowAllInventory(gb, new float[2] { 1f, 1f });
			break;
		}
		case 2:
			MenuControl.Instance.Gem += 400f;
			MenuControl.Instance.ShowNormalItemShop(1, 400f);
			break;
		case 3:
		{
			GearBase[] gb = new GearBase[2];
			gb[0] = CreateGearControl.Instance.CreateGear(9, 0, 101, 0);
			AddGearControl.AddGear(gb[0]);
			gb[1] = CreateGearControl.Instance.CreateGear(9, 0, 101, 0);
			AddGearControl.AddGear(gb[1]);
			MenuControl.Instance.ShowAllInventory(gb, new float[2] { 1f, 1f });
			break;
		}
		case 4:
			PlayerPrefs.SetInt("powerupAttack", PlayerPrefs.GetInt("powerupAttack") + 10);
			PlayerPrefs.SetInt("powerupDefense", PlayerPrefs.GetInt("powerupDefense") + 10);
			PlayerPrefs.SetInt("powerupHealths", PlayerPrefs.GetInt("powerupHealths") + 10);
			PlayerPrefs.SetInt("autoplay", PlayerPrefs.GetInt("autoplay") + 10);
			MenuControl.Instance.ShowAllNormalItem(new int[4] { 3, 4, 5, 6 }, new float[4] { 10f, 10f, 10f, 10f });
			break;
		case 5:
			MenuControl.Instance.Gold += 8000000f;
			MenuControl.Instance.ShowNormalItemShop(0, 8000000f);
			break;
		case 6:
		{
			// Eight gears are created and added in two batches of four, and the first batch is
			// shown with amount 2 each.
			GearBase[] gb = new GearBase[4];
			for (int j = 0; j < 4; j++)
			{
				gb[j] = CreateGearControl.Instance.CreateGear(12, j, 101, 0);
				AddGearControl.AddGear(gb[j]);
			}
			GearBase[] gb2 = new GearBase[4];
			for (int i = 0; i < 4; i++)
			{
				gb2[i] = CreateGearControl.Instance.CreateGear(12, i, 101, 0);
				AddGearControl.AddGear(gb2[i]);
			}
			MenuControl.Instance.ShowAllInventory(gb, new float[4] { 2f, 2f, 2f, 2f });
			break;
		}
		}
		// Same bookkeeping as the GetDaysN methods: mark the slot at the old count, increment it,
		// then set the flag.
		objCollect[PlayerPrefs.GetInt("count7day")].SetActive(true);
		PlayerPrefs.SetInt("count7day", PlayerPrefs.GetInt("count7day") + 1);
		PlayerPrefs.SetInt("get7day", 1);
	}
}
