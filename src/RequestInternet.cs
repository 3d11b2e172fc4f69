/*
 * Stores 1 or 2 at random under requestnetwork when the key is 0 or missing (int Random.Range
 * excludes 3), logs it, and destroys the popup on ClosePopUp.
 */
using UnityEngine;

public class RequestInternet : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        if (PlayerPrefs.GetInt("requestnetwork") == 0)
        {
            PlayerPrefs.SetInt("requestnetwork", Random.Range(1, 3));
        }
        Debug.Log(PlayerPrefs.GetInt("requestnetwork"));
    }

    public void ClosePopUp()
    {
        Destroy(gameObject);
    }
}
