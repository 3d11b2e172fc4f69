/*
 * A gem purchase popup. Buy requests the gemmenu product and closes the popup at once without
 * waiting for the result, and Escape also closes it.
 */
using UnityEngine;

public class notigemControl : MonoBehaviour
{

    public void Buy()
    {
        IapControl.Instance.BuyProductID("gemmenu");
        destroythis();
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
            destroythis();
    }

    public void destroythis()
    {
        Destroy(gameObject);
    }
}
