/*
 * End-of-level banner. init shows the object, sets the sprite at index at its native size, and
 * plays clear for index 0 or defeat for any other index. Deavtive hides it.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextEndControl : MonoBehaviour
{
	public void init(int index)
	{
		base.gameObject.SetActive(true);
		this.anh.sprite = this.spr[index];
		this.anh.SetNativeSize();
		if (index == 0)
		{
			this.animator.Play("clear", 0, 0f);
		}
		else
		{
			this.animator.Play("defeat", 0, 0f);
		}
	}

	private void Deavtive()
	{
		base.gameObject.SetActive(false);
	}

	public Image anh;

	public Sprite[] spr;

	public Animator animator;
}
