using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class PanelPopupSound : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	    
	}
	
	/// <summary>
	/// Plays each time the panel is enabled, and only while effect sound is on.
	/// </summary>
	void OnEnable(){
		if(GemStatic.soundController.isEFXOn){
			gameObject.GetComponent<AudioSource>().Play ();
		}else{
		}
	}
}
