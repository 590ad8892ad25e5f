/*
 * Shows five diamond packs and runs the server purchase of a pack. Start and Update copy the
 * inspector-set name, amount, price and bonus text of each pack onto the PriceNode of its diamond
 * object. Buy sets the pending flag, shows the small loading indicator on the GameController
 * object, and sends a payment request to Socket with ServerRequest.OnPayment as the callback. The
 * complete, fail and cancel handlers each clear the flag and hide the indicator, and the complete
 * handler also credits the diamonds in the server's result and closes the panel.
 */
using UnityEngine;
using System.Collections;
using MiniJSON;
using System.Collections.Generic;

public class DiamondShopController : MonoBehaviour {

	/// <summary>
	/// True from a Buy call until one of the three result handlers runs; read from outside through
	/// isBuyDiamond.
	/// </summary>
	private bool _isBuyDiamond = false;
	public bool isBuyDiamond{
		get{
			return _isBuyDiamond;
		}
	}

	public GameObject closeButton;

	/// <summary>
	/// Each numbered group of five fields describes one pack and is copied by UpdatePrice onto the
	/// PriceNode of the matching diamond object.
	/// </summary>
	public GameObject diamond1;
	public string itemName1;
	public int amount1;
	public float price1;
	public string bonusLabel1;

	public GameObject diamond2;
	public string itemName2;
	public int amount2;
	public float price2;
	public string bonusLabel2;

	public GameObject diamond3;
	public string itemName3;
	public int amount3;
	public float price3;
	public string bonusLabel3;

	public GameObject diamond4;
	public string itemName4;
	public int amount4;
	public float price4;
	public string bonusLabel4;

	public GameObject diamond5;
	public string itemName5;
	public int amount5;
	public float price5;
	public string bonusLabel5;

	void Start () {
		UpdatePrice();
	}

	void Awake () {
		Start ();
	}

	/// <summary>
	/// Rewrites all five nodes every frame, so run-time changes to the pack fields reach the nodes
	/// on the next frame.
	/// </summary>
	void Update () {
		UpdatePrice ();
	}

	/// <summary>
	/// Every diamondN must have a PriceNode; if one is missing, GetComponent gives null and the
	/// assignment after it throws.
	/// </summary>
	void UpdatePrice () {

		var node1 = diamond1.GetComponent<PriceNode> ();
		node1.itemName = itemName1;
		node1.amount = amount1;
		node1.price = price1;
		node1.description = bonusLabel1;

		var node2 = diamond2.GetComponent<PriceNode> ();
		node2.itemName = itemName2;
		node2.amount = amount2;
		node2.price = price2;
		node2.description = bonusLabel2;

		var node3 = diamond3.GetComponent<PriceNode> ();
		node3.itemName = itemName3;
		node3.amount = amount3;
		node3.price = price3;
		node3.description = bonusLabel3;

		var node4 = diamond4.GetComponent<PriceNode> ();
		node4.itemName = itemName4;
		node4.amount = amount4;
		node4.price = price4;
		node4.description = bonusLabel4;

		var node5 = diamond5.GetComponent<PriceNode> ();
		node5.itemName = itemName5;
		node5.amount = amount5;
		node5.price = price5;
		node5.description = bonusLabel5;
	}

	public void Buy(string itemName){
		_isBuyDiamond = true;
		Debug.Log("buy Diamond");
		GameObject.Find("GameController").GetComponent<GameController>().ShowLoadingMini();
		Socket.RequestPayment(itemName, 1, new Socket.SocketCallback(GameObject.Find("GameController").GetComponent<ServerRequest>().OnPayment));
	}

	/// <summary>
	/// Same as the one-argument Buy except that q is sent as the quantity instead of 1.
	/// </summary>
	public void Buy(string itemName, int q){
		_isBuyDiamond = true;
		Debug.Log("buy Diamond");
		GameObject.Find("GameController").GetComponent<GameController>().ShowLoadingMini();
		Socket.RequestPayment(itemName, q, new Socket.SocketCallback(GameObject.Find("GameController").GetComponent<ServerRequest>().OnPayment));
	}

	/// <summary>
	/// result must be a JSON object. If it has an "amount" key, for example {"amount":100}, that
	/// value is parsed and 100 diamonds are added. A missing key adds nothing. A value that is not
	/// integer text makes int.Parse throw, which leaves the flag set and the indicator showing. The
	/// achievement is reported before the result is checked.
	/// </summary>
	public void OnCompleteBuyDiamond(string result){
		Dravetia.GameCenter.ReportAchievementProgress ("swapcats_first_buy_diamond", 100f);
		//check result
		Debug.Log("Result: " + result);
		int increaseDiamond = 0;
		var dict = Json.Deserialize(result) as IDictionary;
		if (dict ["amount"] != null) {
			increaseDiamond = int.Parse (dict ["amount"].ToString ());
			Debug.Log ("add Diamond:" + increaseDiamond);
			GemStatic.playerProfile.AddDiamond (increaseDiamond);
			GemStatic.playerProfile.ResetChangeDiamond ();
		}
		_isBuyDiamond = false;
		GameObject.Find("GameController").GetComponent<GameController>().HideLoadingMini();
		// Closes the panel by sending the close button the same OnClick message a tap would.
		closeButton.SendMessage ("OnClick");
	}

	public void OnFailBuyDiamond(){
		Debug.Log("Fail Buy Diamond");
		_isBuyDiamond = false;
		GameObject.Find("GameController").GetComponent<GameController>().HideLoadingMini();
		GameObject.Find("GameController").GetComponent<GameController>().ShowError("fail to connect server");
	}

	/// <summary>
	/// Unlike the fail path, no error message is shown.
	/// </summary>
	public void OnCancelBuyDiamond(){
		_isBuyDiamond = false;
		GameObject.Find("GameController").GetComponent<GameController>().HideLoadingMini();
	}

	public void SetButtonCallBack(CallBackMethod cb){
		closeButton.GetComponent<ClickCallBack> ().SetCallBack (cb);
	}

	public void CloseDiamondPanel(){
		GemStatic.gameController.HideDiamondShop ();
	}
}
