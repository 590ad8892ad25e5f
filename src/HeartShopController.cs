/*
 * Buys energy with diamonds. Buy checks that the profile can spend 5 diamonds and that no purchase
 * is pending, then shows the loading indicator and sends Socket an energy request with
 * ServerRequest.OnBuyEnergy as the callback. Otherwise it opens the diamond shop. The complete and
 * fail handlers clear the pending flag and hide the indicator, and Resume clears the flag without
 * a server reply.
 */
using UnityEngine;

public class HeartShopController : MonoBehaviour {

	private bool _isBuyHeart = false;
	public bool isBuyHeart{
		get{
			return _isBuyHeart;
		}
	}

	public GameObject closeButton;
	/// <summary>
	/// Set in Start. Buy looks it up again if it is still unset or destroyed.
	/// </summary>
	public PlayerProfile pf;

	void Start () {
		pf = GameObject.Find ("GameController").GetComponent<PlayerProfile>();
	}
	
	void Update () {
	
	}

	public void Resume(){
		_isBuyHeart = false;
	}

	public void Buy(string itemName){
		if(!pf){
			pf = GameObject.Find ("GameController").GetComponent<PlayerProfile>();
		}
		// A call made while a purchase is pending also goes to the else branch. That branch clears
		// the flag and opens the diamond shop.
		if(pf.CanUseDiamond(5) && !_isBuyHeart){
			_isBuyHeart = true;
			GameObject.Find("GameController").GetComponent<GameController>().ShowLoadingMini();
			Socket.RequestBuyEnergy(new Socket.SocketCallback(GameObject.Find("GameController").GetComponent<ServerRequest>().OnBuyEnergy));
		}else{
			_isBuyHeart = false;
			Debug.Log("Not Enough Diamond");
			GameObject.Find("GameController").GetComponent<GameController>().HideLoadingMini();
			GameObject.Find("GameController").GetComponent<GameController>().ShowDiamondShop();
		}
	}

	public void OnCompleteBuyHeart (string result){
		Dravetia.GameCenter.ReportAchievementProgress ("swapcats_first_buy_heart", 100f);
		Debug.Log ("Result: " + result);
		_isBuyHeart = false;
		GameObject.Find("GameController").GetComponent<GameController>().HideLoadingMini();
		closeButton.SendMessage("OnClick");
	}
	
	public void OnFailBuyHeart(){
		Debug.Log("Fail Buy Heart");
		_isBuyHeart = false;
		GameObject.Find("GameController").GetComponent<GameController>().HideLoadingMini();
		GameObject.Find("GameController").GetComponent<GameController>().ShowError("fail to connect server");
	}

	public void SetButtonCallBack(CallBackMethod cb){
		closeButton.GetComponent<ClickCallBack> ().SetCallBack (cb);
	}
}
