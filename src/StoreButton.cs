/*
 * Store icon that shows its red dot and a second image when freecin.checkGet() returns true;
 * DisableRedDot hides only the dot.
 */
using UnityEngine;

public class StoreButton : MonoBehaviour
{
	private void Start()
	{
		if (this.freecin.checkGet())
		{
			this.img.SetActive(true);
			this.img1.SetActive(true);
		}
		else
		{
			this.img.SetActive(false);
		}
	}

	public void DisableRedDot()
	{
		this.img.SetActive(false);
	}

	public FreeCoinPack freecin;

	public GameObject img;

	public GameObject img1;
}
