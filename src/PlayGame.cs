using UnityEngine;

public class PlayGame : MonoBehaviour {
	
	private GameController gc;
	
	// Use this for initialization
	void Start () {
		gc = GameObject.Find("GameController").GetComponent<GameController>();
	}
	
	// Update is called once per frame
	void Update () {
	    
	}
	
	/// <summary>
	/// Re-enables the UIButton on this object.
	/// </summary>
	public void ResetButton(){
		gameObject.GetComponent<UIButton>().isEnabled = true;
	}
	
	/// <summary>
	/// gc is set in Start, so it must have run before a click arrives.
	/// </summary>
	void OnClick(){
		gc.StartPrePlay();
	}
}
