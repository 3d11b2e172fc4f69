/*
 * Active shows the object and restarts OnUi; DeActive plays OutUi, and EndOut hides the object.
 */
using UnityEngine;

public class UIMenuControl : MonoBehaviour
{
    public Animator animator;
    public void Active()
    {
        gameObject.SetActive(true);
        animator.Play("OnUi",0,0);
    }

    public void DeActive()
    {
        animator.Play("OutUi", 0, 0);
    }

    void EndOut()
    {

        gameObject.SetActive(false);
    }
}
