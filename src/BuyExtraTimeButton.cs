using UnityEngine;

public class BuyExtraTimeButton : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnClick(){
		Debug.Log("Clicked Buy ExtraTime");
		
		// Only one extra-time purchase is allowed while the timer reports one in progress.
		if(!GameObject.Find("Board").GetComponent<GameTimer>().isBuyTime){
			GameObject.Find("Board").GetComponent<GameTimer>().BuyExtraTime();
		}
	}
}
