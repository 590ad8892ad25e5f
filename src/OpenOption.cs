using UnityEngine;

public class OpenOption : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Opens the options panel through the GameController object found by name.
	/// </summary>
	void OnClick(){
		
		GameObject.Find("GameController").GetComponent<GameController>().ShowOption();

	}
	
}
