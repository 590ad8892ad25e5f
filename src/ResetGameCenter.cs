using UnityEngine;

public class ResetGameCenter : MonoBehaviour {
	
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	    
	}
	
	/// <summary>
	/// The click handler is empty, so this button has no effect from here.
	/// </summary>
	void OnClick(){
	}
	
}
