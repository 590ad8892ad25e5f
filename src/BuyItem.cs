using UnityEngine;

public class BuyItem : MonoBehaviour {
	public GameObject shop;
	
	public string itemName = "diamond_10";
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnClick(){
		Debug.Log("Clicked Buy "+itemName);
		// The shop object must have a Buy method taking a string; SendMessage reports an error if
		// none exists.
		shop.SendMessage("Buy", itemName);
	}
}
