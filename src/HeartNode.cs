/*
 * Shows one heart slot as full or empty by activating one of two child objects, heart_on or
 * heart_off, and deactivating the other.
 */
using UnityEngine;


public class HeartNode: MonoBehaviour {
    public GameObject heart_on;
    public GameObject heart_off;

    // Use this for initialization
    private void Start () {
	
    }
	
    // Update is called once per frame
    private void Update () {
	
    }

    public void SetHeart(bool isOn) {
        if (isOn) {
            NGUITools.SetActive (heart_on, true);
            NGUITools.SetActive (heart_off, false);
        } else {
            NGUITools.SetActive (heart_on, false);
            NGUITools.SetActive (heart_off, true);
        }
    }
}
