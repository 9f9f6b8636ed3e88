/*
 * Hides this guide icon at Start once the FirstGacha preference key exists.
 */
using UnityEngine;

public class FirstGachaGuideIcon : MonoBehaviour
{
	void Start ()
    {
        if(PlayerPrefs.HasKey("FirstGacha"))
        {
            Off();
        }
	}

    public void Off()
    {
        gameObject.SetActive(false);
    }
}
