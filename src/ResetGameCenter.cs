using UnityEngine;

public class ResetGameCenter : MonoBehaviour {
	
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	    
	}
	
	/// <summary>
	/// Resets every achievement on the Game Center.
	/// </summary>
	void OnClick(){
		Dravetia.GameCenter.ResetAchievements();
	}
	
}
