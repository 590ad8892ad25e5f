using UnityEngine;

public class CloseLevelUp : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Hides the level-up panel via GameController.
	/// </summary>
	public void OnClick() {
		GameObject.Find("GameController").GetComponent<GameController>().HideLevelUp();
	}
}
