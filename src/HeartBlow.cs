/*
 * Plays the attached sound once if sound effects are on, then destroys its own GameObject after
 * time seconds (0.75 by default).
 */
using UnityEngine;

public class HeartBlow : MonoBehaviour {
    public float time = 0.75f;

	void Start () {
        if(GemStatic.soundController.isEFXOn){
			gameObject.GetComponent<AudioSource>().Play();
		}
		Destroy(gameObject, time);
	}
	
	void Update () {
	
	}
}
