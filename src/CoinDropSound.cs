using UnityEngine;

public class CoinDropSound : MonoBehaviour {

	// Use this for initialization
	void Start ()
	{	
		// Plays only if effects are on at creation; later toggles have no effect on this coin.
		if(GemStatic.soundController.isEFXOn)
			this.gameObject.GetComponent<AudioSource>().Play();
	}

	// Update is called once per frame
	void Update () 
	{	
	}
}
