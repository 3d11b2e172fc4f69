/*
 * Sets up one level button in a level-select menu from saved progress and a reward table, and
 * starts level selection when the button is clicked. Each Init overload can first assign modeMap
 * and/or index. It then reads PlayerPrefs to choose between a locked and an unlocked look, builds
 * the label and star sprites, and always ends with ChangeRewared. ChangeRewared picks the
 * background, the reward icon and scaleEff from index and the TowerBase reward arrays. ClickMe
 * later reads scaleEff, modeMap and index to move a shared menu effect, write selection keys to
 * PlayerPrefs and open a popup, so an Init call must run before ClickMe.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One instance per level button; every referenced field is assigned from outside this class, and
/// only lineImg is checked for null before use.
/// </summary>
public class levelControl: MonoBehaviour {
	public Text t;
	public GameObject star;
	public GameObject lockImg;
	public Image bgImg;
	public Image rewaredImg;
	public Image lineImg;

	/// <summary>
	/// Init writes elements 0 to 2, so this array needs at least three images.
	/// </summary>
	public Image[] StarImg;

	/// <summary>
	/// Element 0 is the earned-star sprite and element 1 the unearned one.
	/// </summary>
	public Sprite[] StarSpr;
	/// <summary>
	/// Element 0 is used for locked levels and element 1 for unlocked ones, only when lineImg is
	/// set.
	/// </summary>
	public Sprite[] lineSpr;
	/// <summary>
	/// Indexed 0 to 4 by reward type: gold and exp share 0, and weapon, helmet, armor and ring use
	/// 1 to 4.
	/// </summary>
	public Sprite[] bgSprNormal;
	/// <summary>
	/// Element 0 serves multiples of 5 that are not multiples of 10; a multiple of 10 uses index/10
	/// (index 30 uses element 3), so the array must reach the largest index/10 in use.
	/// </summary>
	public Sprite[] bgSprBoss;
	/// <summary>
	/// Indexed 0 to 5 in the order gold, exp, weapon, helmet, armor, ring.
	/// </summary>
	public Sprite[] rewardedSpr;

	/// <summary>
	/// 1-based level number; ChangeRewared reads reward arrays at index - 1, so it must be at least
	/// 1 and within the chosen array.
	/// </summary>
	public int index;
	/// <summary>
	/// Part of the PlayerPrefs keys and matched in ChangeRewared against "easy", "normal", "hard",
	/// "god" and "hellgate"; any other value skips the reward switch.
	/// </summary>
	public string modeMap;
	/// <summary>
	/// Written by ChangeRewared and applied by ClickMe as the local scale of the shared effect.
	/// </summary>
	public Vector3 scaleEff;

	/// <summary>
	/// Runs in two phases. First, multiples of 5 get a boss background and a larger scale. Second,
	/// the per-mode reward switch sets the icon and, only when index % 5 != 0, the normal
	/// background, so boss backgrounds are never overwritten. Example: index 15 gives bgSprBoss[0]
	/// at 1.15, index 20 gives bgSprBoss[2] at 1.3, and index 7 skips phase one and takes its
	/// background from the reward.
	/// </summary>
	public void ChangeRewared(){
		if (index % 5 == 0 && index % 10 != 0) {
			bgImg.sprite = bgSprBoss[0];
			bgImg.SetNativeSize ();
			scaleEff = new Vector3 (1.15f, 1.15f, 1f);
		} else {
			// Inside the else this test is the same as index being a multiple of 10, since
			// multiples of 5 that are not multiples of 10 were handled above.
			if (index % 10 == 0) {
				bgImg.sprite = bgSprBoss[index/10];
				bgImg.SetNativeSize ();
				scaleEff = new Vector3 (1.3f, 1.3f, 1f);
			}
		}

		// All five mode cases have the same inner switch and differ only in which TowerBase reward
		// array they read.
		switch (modeMap) {
		case "easy":
				// index - 1 turns the 1-based level into an array position; index 0 would fall
				// outside the array.
				switch (TowerBase.Instance.easyReward [index - 1].rewaredType) {
				// A level with no reward hides the icon; the activeSelf checks call SetActive only
				// when the state actually changes.
				case BaseRewardedEndGame.Rewared.none:
					if (rewaredImg.gameObject.activeSelf) {
						rewaredImg.gameObject.SetActive (false);
					}
					// Non-boss levels get bgSprNormal[0] at 0.9 scale; boss levels keep the sprite
					// and scale from phase one.
					if (index % 5 != 0) {
						bgImg.sprite = bgSprNormal [0];
						bgImg.SetNativeSize ();
						scaleEff = new Vector3 (0.9f, 0.9f, 1f);
					}
					break;
				// From here each reward case shows the icon, picks its rewardedSpr slot and, for
				// non-boss levels, its bgSprNormal slot as listed on those fields.
				case BaseRewardedEndGame.Rewared.gold:
					if (!rewaredImg.gameObject.activeSelf) {
						rewaredImg.gameObject.SetActive (true);
					}
					rewaredImg.sprite = rewardedSpr [0];
					if (index % 5 != 0) {
						bgImg.sprite = bgSprNormal [0];
						scaleEff = new Vector3 (0.9f, 0.9f, 1f);
						bgImg.SetNativeSize ();
					}
					break;
				case BaseRewardedEndGame.Rewared.exp:
					if (!rewaredImg.gameObject.activeSelf) {
						rewaredImg.gameObject.SetActive (true);
					}
					rewaredImg.sprite = rewardedSpr [1];
					if (index % 5 != 0) {
						bgImg.sprite = bgSprNormal [0];
						scaleEff = new Vector3 (0.9f, 0.9f, 1f);
						bgImg.SetNativeSize ();
					}
					break;
				case BaseRewardedEndGame.Rewared.weapon:
					if (!rewaredImg.gameObject.activeSelf) {
						rewaredImg.gameObject.SetActive (true);
					}
					rewaredImg.sprite = rewardedSpr [2];
					if (index % 5 != 0) {
						bgImg.sprite = bgSprNormal [1];
						scaleEff = new Vector3 (0.9f, 0.9f, 1f);
						bgImg.SetNativeSize ();
					}
					break;
				case BaseRewardedEndGame.Rewared.helmet:
					if (!rewaredImg.gameObject.activeSelf) {
						rewaredImg.gameObject.SetActive (true);
					}
					rewaredImg.sprite = rewardedSpr [3];
					if (index % 5 != 0) {
						bgImg.sprite = bgSprNormal [2];
						scaleEff = new Vector3 (0.9f, 0.9f, 1f);
						bgImg.SetNativeSize ();
					}
					break;
				case BaseRewardedEndGame.Rewared.armor:
					if (!rewaredImg.gameObject.activeSelf) {
						rewaredImg.gameObject.SetActive (true);
					}
					rewaredImg.sprite = rewardedSpr [4];
					if (index % 5 != 0) {
						bgImg.sprite = bgSprNormal [3];
						scaleEff = new Vector3 (0.9f, 0.9f, 1f);
						bgImg.SetNativeSize ();
					}
					break;
				case BaseRewardedEndGame.Rewared.ring:
					if (!rewaredImg.gameObject.activeSelf) {
						rewaredImg.gameObject.SetActive (true);
					}
					rewaredImg.sprite = rewardedSpr [5];
					if (index % 5 != 0) {
						bgImg.sprite = bgSprNormal [4];
						scaleEff = new Vector3 (0.9f, 0.9f, 1f);
						bgImg.SetNativeSize ();
					}
					break;
				}
			break;
		// Same mapping as the easy case, driven by normalReward.
		case "normal":
				switch (TowerBase.Instance.normalReward [index - 1].rewaredType) {
				case BaseRewardedEndGame.Rewared.none:
					if (rewaredImg.gameObject.activeSelf) {
						rewaredImg.gameObject.SetActive (false);
					}
					if (index % 5 != 0) {
						bgImg.sprite = bgSprNormal [0];
						scaleEff = new Vector3 (0.9f, 0.9f, 1f);
						bgImg.SetNativeSize ();
					}
					break;
				case BaseRewardedEndGame.Rewared.gold:
					if (!rewaredImg.gameObject.activeSelf) {
						rewaredImg.gameObject.SetActive (true);
					}
					rewaredImg.sprite = rewardedSpr [0];
					if (index % 5 != 0) {
						bgImg.sprite = bgSprNormal [0];
						scaleEff = new Vector3 (0.9f, 0.9f, 1f);
						bgImg.SetNativeSize ();
					}
					break;
				case BaseRewardedEndGame.Rewared.exp:
					if (!rewaredImg.gameObject.activeSelf) {
						rewaredImg.gameObject.SetActive (true);
					}
					rewaredImg.sprite = rewardedSpr [1];
					if (index % 5 != 0) {
						bgImg.sprite = bgSprNormal [0];
						scaleEff = new Vector3 (0.9f, 0.9f, 1f);
						bgImg.SetNativeSize ();
					}
					break;
				case BaseRewardedEndGame.Rewared.weapon:
					if (!rewaredImg.gameObject.activeSelf) {
						rewaredImg.gameObject.SetActive (true);
					}
					rewaredImg.sprite = rewardedSpr [2];
					if (index % 5 != 0) {
						bgImg.sprite = bgSprNormal [1];
						scaleEff = new Vector3 (0.9f, 0.9f, 1f);
						bgImg.SetNativeSize ();
					}
					break;
				case BaseRewardedEndGame.Rewared.helmet:
					if (!rewaredImg.gameObject.activeSelf) {
						rewaredImg.gameObject.SetActive (true);
					}
					rewaredImg.sprite = rewardedSpr [3];
					if (index % 5 != 0) {
						bgImg.sprite = bgSprNormal [2];
						scaleEff = new Vector3 (0.9f, 0.9f, 1f);
						bgImg.SetNativeSize ();
					}
					break;
				case BaseRewardedEndGame.Rewared.armor:
					if (!rewaredImg.gameObject.activeSelf) {
						rewaredImg.gameObject.SetActive (true);
					}
					rewaredImg.sprite = rewardedSpr [4];
					if (index % 5 != 0) {
						bgImg.sprite = bgSprNormal [3];
						scaleEff = new Vector3 (0.9f, 0.9f, 1f);
						bgImg.SetNativeSize ();
					}
					break;
				case BaseRewardedEndGame.Rewared.ring:
					if (!rewaredImg.gameObject.activeSelf) {
						rewaredImg.gameObject.SetActive (true);
					}
					rewaredImg.sprite = rewardedSpr [5];
					if (index % 5 != 0) {
						bgImg.sprite = bgSprNormal [4];
						scaleEff = new Vector3 (0.9f, 0.9f, 1f);
						bgImg.SetNativeSize ();
					}
					break;
				}
			break;
		// Same mapping, driven by hadReward.
		case "hard":
				switch (TowerBase.Instance.hadReward [index - 1].rewaredType) {
				case BaseRewardedEndGame.Rewared.none:
					if (rewaredImg.gameObject.activeSelf) {
						rewaredImg.gameObject.SetActive (false);
					}
					if (index % 5 != 0) {
						bgImg.sprite = bgSprNormal [0];
						scaleEff = new Vector3 (0.9f, 0.9f, 1f);
						bgImg.SetNativeSize ();
					}
					break;
				case BaseRewardedEndGame.Rewared.gold:
					if (!rewaredImg.gameObject.activeSelf) {
						rewaredImg.gameObject.SetActive (true);
					}
					rewaredImg.sprite = rewardedSpr [0];
					if (index % 5 != 0) {
						bgImg.sprite = bgSprNormal [0];
						scaleEff = new Vector3 (0.9f, 0.9f, 1f);
						bgImg.SetNativeSize ();
					}
					break;
				case BaseRewardedEndGame.Rewared.exp:
					if (!rewaredImg.gameObject.activeSelf) {
						rewaredImg.gameObject.SetActive (true);
					}
					rewaredImg.sprite = rewardedSpr [1];
					if (index % 5 != 0) {
						bgImg.sprite = bgSprNormal [0];
						scaleEff = new Vector3 (0.9f, 0.9f, 1f);
						bgImg.SetNativeSize ();
					}
					break;
				case BaseRewardedEndGame.Rewared.weapon:
					if (!rewaredImg.gameObject.activeSelf) {
						rewaredImg.gameObject.SetActive (true);
					}
					rewaredImg.sprite = rewardedSpr [2];
					if (index % 5 != 0) {
						bgImg.sprite = bgSprNormal [1];
						scaleEff = new Vector3 (0.9f, 0.9f, 1f);
						bgImg.SetNativeSize ();
					}
					break;
				case BaseRewardedEndGame.Rewared.helmet:
					if (!rewaredImg.gameObject.activeSelf) {
						rewaredImg.gameObject.SetActive (true);
					}
					rewaredImg.sprite = rewardedSpr [3];
					if (index % 5 != 0) {
						bgImg.sprite = bgSprNormal [2];
						scaleEff = new Vector3 (0.9f, 0.9f, 1f);
						bgImg.SetNativeSize ();
					}
					break;
				case BaseRewardedEndGame.Rewared.armor:
					if (!rewaredImg.gameObject.activeSelf) {
						rewaredImg.gameObject.SetActive (true);
					}
					rewaredImg.sprite = rewardedSpr [4];
					if (index % 5 != 0) {
						bgImg.sprite = bgSprNormal [3];
						scaleEff = new Vector3 (0.9f, 0.9f, 1f);
						bgImg.SetNativeSize ();
					}
					break;
				case BaseRewardedEndGame.Rewared.ring:
					if (!rewaredImg.gameObject.activeSelf) {
						rewaredImg.gameObject.SetActive (true);
					}
					rewaredImg.sprite = rewardedSpr [5];
					if (index % 5 != 0) {
						bgImg.sprite = bgSprNormal [4];
						scaleEff = new Vector3 (0.9f, 0.9f, 1f);
						bgImg.SetNativeSize ();
					}
					break;
				}
			break;
		// Same mapping, driven by godReward.
		case "god":
				switch (TowerBase.Instance.godReward [index - 1].rewaredType) {
				case BaseRewardedEndGame.Rewared.none:
					if (rewaredImg.gameObject.activeSelf) {
						rewaredImg.gameObject.SetActive (false);
					}
					if (index % 5 != 0) {
						bgImg.sprite = bgSprNormal [0];
						scaleEff = new Vector3 (0.9f, 0.9f, 1f);
						bgImg.SetNativeSize ();
					}
					break;
				case BaseRewardedEndGame.Rewared.gold:
					if (!rewaredImg.gameObject.activeSelf) {
						rewaredImg.gameObject.SetActive (true);
					}
					rewaredImg.sprite = rewardedSpr [0];
					if (index % 5 != 0) {
						bgImg.sprite = bgSprNormal [0];
						scaleEff = new Vector3 (0.9f, 0.9f, 1f);
						bgImg.SetNativeSize ();
					}
					break;
				case BaseRewardedEndGame.Rewared.exp:
					if (!rewaredImg.gameObject.activeSelf) {
						rewaredImg.gameObject.SetActive (true);
					}
					rewaredImg.sprite = rewardedSpr [1];
					if (index % 5 != 0) {
						bgImg.sprite = bgSprNormal [0];
						scaleEff = new Vector3 (0.9f, 0.9f, 1f);
						bgImg.SetNativeSize ();
					}
					break;
				case BaseRewardedEndGame.Rewared.weapon:
					if (!rewaredImg.gameObject.activeSelf) {
						rewaredImg.gameObject.SetActive (true);
					}
					rewaredImg.sprite = rewardedSpr [2];
					if (index % 5 != 0) {
						bgImg.sprite = bgSprNormal [1];
						scaleEff = new Vector3 (0.9f, 0.9f, 1f);
						bgImg.SetNativeSize ();
					}
					break;
				case BaseRewardedEndGame.Rewared.helmet:
					if (!rewaredImg.gameObject.activeSelf) {
						rewaredImg.gameObject.SetActive (true);
					}
					rewaredImg.sprite = rewardedSpr [3];
					if (index % 5 != 0) {
						bgImg.sprite = bgSprNormal [2];
						scaleEff = new Vector3 (0.9f, 0.9f, 1f);
						bgImg.SetNativeSize ();
					}
					break;
				case BaseRewardedEndGame.Rewared.armor:
					if (!rewaredImg.gameObject.activeSelf) {
						rewaredImg.gameObject.SetActive (true);
					}
					rewaredImg.sprite = rewardedSpr [4];
					if (index % 5 != 0) {
						bgImg.sprite = bgSprNormal [3];
						scaleEff = new Vector3 (0.9f, 0.9f, 1f);
						bgImg.SetNativeSize ();
					}
					break;
				case BaseRewardedEndGame.Rewared.ring:
					if (!rewaredImg.gameObject.activeSelf) {
						rewaredImg.gameObject.SetActive (true);
					}
					rewaredImg.sprite = rewardedSpr [5];
					if (index % 5 != 0) {
						bgImg.sprite = bgSprNormal [4];
						scaleEff = new Vector3 (0.9f, 0.9f, 1f);
						bgImg.SetNativeSize ();
					}
					break;
				}
			break;
		// Same mapping, driven by hellgateReward.
		case "hellgate":
				switch (TowerBase.Instance.hellgateReward [index - 1].rewaredType) {
				case BaseRewardedEndGame.Rewared.none:
					if (rewaredImg.gameObject.activeSelf) {
						rewaredImg.gameObject.SetActive (false);
					}
					if (index % 5 != 0) {
						bgImg.sprite = bgSprNormal [0];
						scaleEff = new Vector3 (0.9f, 0.9f, 1f);
						bgImg.SetNativeSize ();
					}
					break;
				case BaseRewardedEndGame.Rewared.gold:
					if (!rewaredImg.gameObject.activeSelf) {
						rewaredImg.gameObject.SetActive (true);
					}
					rewaredImg.sprite = rewardedSpr [0];
					if (index % 5 != 0) {
						bgImg.sprite = bgSprNormal [0];
						scaleEff = new Vector3 (0.9f, 0.9f, 1f);
						bgImg.SetNativeSize ();
					}
					break;
				case BaseRewardedEndGame.Rewared.exp:
					if (!rewaredImg.gameObject.activeSelf) {
						rewaredImg.gameObject.SetActive (true);
					}
					rewaredImg.sprite = rewardedSpr [1];
					if (index % 5 != 0) {
						bgImg.sprite = bgSprNormal [0];
						scaleEff = new Vector3 (0.9f, 0.9f, 1f);
						bgImg.SetNativeSize ();
					}
					break;
				case BaseRewardedEndGame.Rewared.weapon:
					if (!rewaredImg.gameObject.activeSelf) {
						rewaredImg.gameObject.SetActive (true);
					}
					rewaredImg.sprite = rewardedSpr [2];
					if (index % 5 != 0) {
						bgImg.sprite = bgSprNormal [1];
						scaleEff = new Vector3 (0.9f, 0.9f, 1f);
						bgImg.SetNativeSize ();
					}
					break;
				case BaseRewardedEndGame.Rewared.helmet:
					if (!rewaredImg.gameObject.activeSelf) {
						rewaredImg.gameObject.SetActive (true);
					}
					rewaredImg.sprite = rewardedSpr [3];
					if (index % 5 != 0) {
						bgImg.sprite = bgSprNormal [2];
						scaleEff = new Vector3 (0.9f, 0.9f, 1f);
						bgImg.SetNativeSize ();
					}
					break;
				case BaseRewardedEndGame.Rewared.armor:
					if (!rewaredImg.gameObject.activeSelf) {
						rewaredImg.gameObject.SetActive (true);
					}
					rewaredImg.sprite = rewardedSpr [4];
					if (index % 5 != 0) {
						bgImg.sprite = bgSprNormal [3];
						scaleEff = new Vector3 (0.9f, 0.9f, 1f);
						bgImg.SetNativeSize ();
					}
					break;
				case BaseRewardedEndGame.Rewared.ring:
					if (!rewaredImg.gameObject.activeSelf) {
						rewaredImg.gameObject.SetActive (true);
					}
					rewaredImg.sprite = rewardedSpr [5];
					if (index % 5 != 0) {
						bgImg.sprite = bgSprNormal [4];
						scaleEff = new Vector3 (0.9f, 0.9f, 1f);
						bgImg.SetNativeSize ();
					}
					break;
				}
			break;
		}
	}

	/// <summary>
	/// Uses the current modeMap and index fields unchanged. A level is locked when the saved
	/// unlocked level for this mode is below index; PlayerPrefs.GetInt returns 0 for a missing key,
	/// so with nothing saved every level from 1 upward shows as locked.
	/// </summary>
	public void Init(){
		if(PlayerPrefs.GetInt("unlocklevel"+modeMap) < index){
			t.gameObject.SetActive(false);
			star.SetActive(false);
			lockImg.SetActive(true);
			if(lineImg!=null){
				lineImg.sprite = lineSpr[0];
			}
		}else{
			t.gameObject.SetActive(true);
			star.SetActive(true);
			lockImg.SetActive(false);
			if(lineImg!=null){
				lineImg.sprite = lineSpr[1];
			}
			// Labels cycle a group number 1, 2, 3 every ten levels. Multiples of 10 are handled
			// separately because index % 10 would be 0 and (index/10)+1 would point to the next
			// group. Examples: 10 gives "1-10", 30 gives "3-10" because 3 % 3 is 0, 23 gives
			// "3-3", and 41 gives "2-1".
			if(index%10 ==0){
				t.text = ((index/10%3)==0?"3":(index/10%3).ToString())+"-10";
			}else{
				t.text = ((((index/10)+1)%3)==0?"3":(((index/10)+1)%3).ToString())+"-"+(index%10);
			}

			// Each of the three stars has its own key, "countStarmap" + modeMap + index + "-" + i
			// for i from 1 to 3, and a value of 1 counts as earned. Only the total is kept, not
			// which star was earned.
			int countStar = 0;
			for(int i=1;i<4;i++){
				if(PlayerPrefs.GetInt("countStarmap"+modeMap+index+"-"+i)==1){
					countStar +=1;
				}
			}

			// Earned stars fill from the left: with countStar 2, images 0 and 1 get StarSpr[0] and
			// image 2 gets StarSpr[1].
			for(int i=0;i<3;i++){
				if(i<countStar){
					StarImg[i].sprite = StarSpr[0];
				}else{
					StarImg[i].sprite = StarSpr[1];
				}
			}
		}

		// Runs on both branches, so locked levels still show their background and reward icon.
		ChangeRewared ();
	}

	/// <summary>
	/// Assigns modeMap before the same body as Init(); index must already hold the level number.
	/// </summary>
	public void Init(string _modemap){
		modeMap = _modemap;
		if(PlayerPrefs.GetInt("unlocklevel"+modeMap) < index){
			t.gameObject.SetActive(false);
			star.SetActive(false);
			lockImg.SetActive(true);
			if(lineImg!=null){
				lineImg.sprite = lineSpr[0];
			}
		}else{
			t.gameObject.SetActive(true);
			star.SetActive(true);
			lockImg.SetActive(false);
			if(lineImg!=null){
				lineImg.sprite = lineSpr[1];
			}
			if(index%10 ==0){
				t.text = ((index/10%3)==0?"3":(index/10%3).ToString())+"-10";
			}else{
				t.text = ((((index/10)+1)%3)==0?"3":(((index/10)+1)%3).ToString())+"-"+(index%10);
			}

			int countStar = 0;
			for(int i=1;i<4;i++){
				if(PlayerPrefs.GetInt("countStarmap"+modeMap+index+"-"+i)==1){
					countStar +=1;
				}
			}

			for(int i=0;i<3;i++){
				if(i<countStar){
					StarImg[i].sprite = StarSpr[0];
				}else{
					StarImg[i].sprite = StarSpr[1];
				}
			}
		}

		ChangeRewared ();
	}

	/// <summary>
	/// Assigns index before the same body as Init(); modeMap keeps whatever value it already had.
	/// </summary>
	public void Init(int _index){
		index = _index;
		if(PlayerPrefs.GetInt("unlocklevel"+modeMap) < index){
			t.gameObject.SetActive(false);
			star.SetActive(false);
			lockImg.SetActive(true);
			if(lineImg!=null){
				lineImg.sprite = lineSpr[0];
			}
		}else{
			t.gameObject.SetActive(true);
			star.SetActive(true);
			lockImg.SetActive(false);
			if(lineImg!=null){
				lineImg.sprite = lineSpr[1];
			}
			if(index%10 ==0){
				t.text = ((index/10%3)==0?"3":(index/10%3).ToString())+"-10";
			}else{
				t.text = ((((index/10)+1)%3)==0?"3":(((index/10)+1)%3).ToString())+"-"+(index%10);
			}

			int countStar = 0;
			for(int i=1;i<4;i++){
				if(PlayerPrefs.GetInt("countStarmap"+modeMap+index+"-"+i)==1){
					countStar +=1;
				}
			}

			for(int i=0;i<3;i++){
				if(i<countStar){
					StarImg[i].sprite = StarSpr[0];
				}else{
					StarImg[i].sprite = StarSpr[1];
				}
			}
		}

		ChangeRewared ();
	}

	/// <summary>
	/// Assigns both modeMap and index, then runs the same body as Init().
	/// </summary>
	public void Init(string _modemap,int _index){
		modeMap = _modemap;
		index = _index;
		if(PlayerPrefs.GetInt("unlocklevel"+modeMap) < index){
			t.gameObject.SetActive(false);
			star.SetActive(false);
			lockImg.SetActive(true);
			if(lineImg!=null){
				lineImg.sprite = lineSpr[0];
			}
		}else{
			t.gameObject.SetActive(true);
			star.SetActive(true);
			lockImg.SetActive(false);
			if(lineImg!=null){
				lineImg.sprite = lineSpr[1];
			}
			if(index%10 ==0){
				t.text = ((index/10%3)==0?"3":(index/10%3).ToString())+"-10";
			}else{
				t.text = ((((index/10)+1)%3)==0?"3":(((index/10)+1)%3).ToString())+"-"+(index%10);
			}

			int countStar = 0;
			for(int i=1;i<4;i++){
				if(PlayerPrefs.GetInt("countStarmap"+modeMap+index+"-"+i)==1){
					countStar +=1;
				}
			}

			for(int i=0;i<3;i++){
				if(i<countStar){
					StarImg[i].sprite = StarSpr[0];
				}else{
					StarImg[i].sprite = StarSpr[1];
				}
			}
		}

		ChangeRewared ();
	}

	/// <summary>
	/// Acts only for index up to 99; clicks on higher levels do nothing.
	/// </summary>
	public void ClickMe(){
		if(index<=99){
			AudioControl.Instance.OnButton(0);
			GameStatesControl.Instance.gameState = GameStatesControl.GameState.playing;
			// Stores a selection key such as "mapeasy12" built from modeMap and index.
			PlayerPrefs.SetString("selectmap","map"+modeMap+index);
			// Moves the shared effect onto this button and centres it. scaleEff from ChangeRewared
			// sizes it, so ChangeRewared must have run for this index first. The particles are
			// stopped before the move and played after it.
			MenuControl.Instance.EffXoay.transform.parent = transform;
			MenuControl.Instance.particleXoay.Stop();
			MenuControl.Instance.EffXoay.transform.localPosition = Vector2.zero;
			MenuControl.Instance.EffXoay.transform.localScale = scaleEff;
			MenuControl.Instance.particleXoay.Play();
			// The popup receives this button's index and modeMap; the effect object is deactivated
			// right after the popup call.
			MenuControl.Instance.popup.activeObj(index,modeMap);
			MenuControl.Instance.EffXoay.SetActive(false);

			// Picks the scene name by range: 1–10 is "GamePlay", 11–20 is "GamePlay 1", 21–30 is
			// "GamePlay 2", and every other index up to 99 falls back to "GamePlay". The name is
			// stored under "nextscenes".
			if(index>=1&&index<=10){
				PlayerPrefs.SetString("nextscenes","GamePlay");
			}else{
				if(index>=11&&index<=20){
					PlayerPrefs.SetString("nextscenes","GamePlay 1");
				}else{
					if(index>=21&&index<=30){
						PlayerPrefs.SetString("nextscenes","GamePlay 2");
					}else{
						PlayerPrefs.SetString("nextscenes","GamePlay");
					}
				}
			}
		}
	}
}
