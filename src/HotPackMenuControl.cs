/*
 * Panel presenting one themed item set at a time. Init shows the set's icon, model and store
 * price; Next and Previous cycle through the sets, Try previews one and buy starts the purchase.
 * The model can be spun by dragging. MenuControl.indexGeartry carries the set being tried and is
 * reset to 100 when the panel goes away.
 */
using UnityEngine;
using UnityEngine.UI;

public class HotPackMenuControl : MonoBehaviour {

	public Image img;
	public Text price;
	private int index;
	public string[] listprice;
	public Sprite[] listspr;
	public GameObject[] Char;
	public Transform trs;
	private bool isDrag;
	private Vector3 LastPos;
	private bool mgame;
	public void Init(int indexType,bool moreGame=false){
		mgame = moreGame;
		index = indexType;
		img.sprite = listspr [index];
		for (int i = 0; i < Char.Length; i++) {
			if(i == index){
				Char [i].SetActive (true);
			}else {
				Char [i].SetActive (false);
			}
		}
	
		string pri = null;

		switch (index) {
		case 0:
			pri = IapControl.Instance.getPrice ("setgreenwing");
			break;
		case 1:
			pri = IapControl.Instance.getPrice ("setdestroyer1");
			break;
		case 2:
			pri = IapControl.Instance.getPrice ("setgreen1");
			break;
		case 3:
			pri = IapControl.Instance.getPrice ("setpurple1");
			break;
		case 4:
			pri = IapControl.Instance.getPrice ("setblue1");
			break;
		case 5:
			pri = IapControl.Instance.getPrice ("setpyro");
			break;
		}

		// When the store returns no price, the configured price plus a dollar sign is shown
		// instead; this also covers indexes above 5.
		if (pri == null) {
			pri = listprice [index].ToString () + "$";
		}
		price.text = pri;
	}
	public void Disable(){
		MenuControl.indexGeartry = 100;
		Destroy (gameObject);
		// Destroy is deferred to the end of the frame, so the rest of this method still runs. With
		// the more-games flag, any CheckFailApp result other than 1000 shows that panel; otherwise
		// CheckApp's result picks the daily bonus or a reward popup.
		if (mgame) {
			if (MenuControl.Instance.CheckFailApp () != 1000) {
				MenuControl.Instance.moreGameGalaxy.SetActive (true);
			} else {
				switch (MenuControl.Instance.CheckApp ()) {
				case 1000:
					MenuControl.Instance.callDailyBonus ();
					break;
				case 2:
					MenuControl.Instance.rewaredGalaxy.Init (2);
					break;
				case 0:
					MenuControl.Instance.rewaredGalaxy.Init (0);
					break;
				case 1:
					MenuControl.Instance.rewaredGalaxy.Init (1);
					break;
				}
			}
		} else {
			MenuControl.Instance.callDailyBonus ();
		}
	

	}
	public void buy(){
		switch (index) {
		case 0:
			MenuControl.Instance.CloseAllPanel ();
			IapControl.Instance.BuyProductID ("setgreenwing");
			break;
		case 1:
			MenuControl.Instance.CloseAllPanel ();
			IapControl.Instance.BuyProductID ("setdestroyer1");
			break;
		case 2:
			MenuControl.Instance.CloseAllPanel ();
			IapControl.Instance.BuyProductID ("setgreen1");
			break;
		case 3:
			MenuControl.Instance.CloseAllPanel ();
			IapControl.Instance.BuyProductID ("setpurple1");
			break;
		case 4:
			MenuControl.Instance.CloseAllPanel ();
			IapControl.Instance.BuyProductID ("setblue1");
			break;
		case 5:
			MenuControl.Instance.CloseAllPanel ();
			IapControl.Instance.BuyProductID ("setpyro");
			break;
		}
		MenuControl.indexGeartry = 100;
		Destroy (gameObject);

	}
	public void Try(){
		MenuControl.indexGeartry = index;
		
		MenuControl.Instance.Tryopen ();

	}

	public void Next(){
		index++;
		// Wraps to the first set. Passing false clears the more-games flag for later closes.
		if (index >= listspr.Length) {
			index = 0;
		}
		Init (index,false);
	}
	public void Previous(){
		index--;
		if (index < 0) {
			index = listspr.Length-1;
		}
		Init (index,false);
	}
	void Update(){
		if (isDrag) {
			// Yaw changes by the inverted horizontal pointer movement since the last frame, so
			// moving 10 pixels right turns the model by -10 degrees.
			trs.transform.eulerAngles += new Vector3(0,-Input.mousePosition.x+LastPos.x,0);
			LastPos = Input.mousePosition;
		} 
	}
	public void OnDragM(){
		isDrag = true;
		// Starting from the current pointer position keeps the first frame's delta at zero.
		LastPos = Input.mousePosition;
	}
	public void OutDragM(){
		isDrag = false;
	}
}
