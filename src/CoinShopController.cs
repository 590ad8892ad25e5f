/*
 * Fills five coin-pack price tags from inspector values and runs a diamond-to-coin exchange.
 * UpdatePrice copies each slot's name, amount, price and bonus label into the PriceNode on that
 * slot's GameObject, at Awake, at Start and on every frame. Buy checks the diamond balance, sets
 * _isBuyCoin and sends the exchange request. ServerRequest.OnExchangeDiamond then calls
 * OnCompleteBuyCoin or OnFailBuyCoin, and both of these clear the flag and hide the loading
 * spinner.
 */
using UnityEngine;

public class CoinShopController : MonoBehaviour {
	/// <summary>
	/// True from the moment an exchange request is sent until OnCompleteBuyCoin, OnFailBuyCoin or
	/// Resume clears it; Buy sends nothing while it is set.
	/// </summary>
	private bool _isBuyCoin = false;
	public bool isBuyCoin
	{
		get
		{
			return _isBuyCoin;
		}
	}
	
	public GameObject closeButton;
	
	public GameObject coin1;
	public string itemName1 = string.Empty;
	public int amount1;
	public float price1;
	public string bonusLabel1;
	
	public GameObject coin2;
	public string itemName2 = string.Empty;
	public int amount2;
	public float price2;
	public string bonusLabel2;
	
	public GameObject coin3;
	public string itemName3 = string.Empty;
	public int amount3;
	public float price3;
	public string bonusLabel3;
	
	public GameObject coin4;
	public string itemName4 = string.Empty;
	public int amount4;
	public float price4;
	public string bonusLabel4;
	
	public GameObject coin5;
	public string itemName5 = string.Empty;
	public int amount5;
	public float price5;
	public string bonusLabel5;
	
	private PlayerProfile pf;
	
	
	
	// Use this for initialization
	void Start () {
		
		UpdatePrice();
		
	}
	
	void Awake(){
		// Calling Start here pushes the prices before Start would run. Unity still calls Start
		// itself afterwards, so UpdatePrice runs twice before the first frame.
		Start();
	}
	
	// Update is called once per frame
	void Update () {
		UpdatePrice();
		
	}

	/// <summary>
	/// Every one of coin1 to coin5 must be assigned and must carry a PriceNode component.
	/// </summary>
	void UpdatePrice(){
		
		PriceNode p1 = coin1.GetComponent<PriceNode>();
		p1.itemName = itemName1;
		p1.amount = amount1;
		p1.price = price1;
		p1.description = bonusLabel1;
		
		
		PriceNode p2 = coin2.GetComponent<PriceNode>();
		p2.itemName = itemName2;
		p2.amount = amount2;
		p2.price = price2;
		p2.description = bonusLabel2;
		

		PriceNode p3 = coin3.GetComponent<PriceNode>();
		p3.itemName = itemName3;
		p3.amount = amount3;
		p3.price = price3;
		p3.description = bonusLabel3;
		

		PriceNode p4 = coin4.GetComponent<PriceNode>();
		p4.itemName = itemName4;
		p4.amount = amount4;
		p4.price = price4;
		p4.description = bonusLabel4;
		

		PriceNode p5 = coin5.GetComponent<PriceNode>();
		p5.itemName = itemName5;
		p5.amount = amount5;
		p5.price = price5;
		p5.description = bonusLabel5;
	}
	
	public void Resume(){
		_isBuyCoin = false;
	}
	
	public void Buy(string itemName)
	{
		// itemName must be a plain integer string: "100" becomes a token of 100. Any other text
		// makes int.Parse throw before anything is sent.
		int token = int.Parse(itemName);
		pf = GameObject.Find("GameController").GetComponent<PlayerProfile>();
		if(pf.CanUseDiamond(token) && !_isBuyCoin){
			
			_isBuyCoin = true;
			
			GameObject.Find("GameController").GetComponent<GameController>().ShowLoadingMini();
			
			// The callback lives on the GameController's ServerRequest, which routes the result
			// back to this panel's OnCompleteBuyCoin or OnFailBuyCoin.
			Socket.RequestExchangeDiamond( token, GameObject.Find("GameController").GetComponent<ServerRequest>().OnExchangeDiamond );
			
			
		} else {
			_isBuyCoin = false;
			Debug.Log("Not Enough Diamond");
			GameObject.Find("GameController").GetComponent<GameController>().HideLoadingMini();
			GameObject.Find("GameController").GetComponent<GameController>().ShowDiamondShop();
		}
	}
	
	public void OnCompleteBuyCoin(string result){
		Dravetia.GameCenter.ReportAchievementProgress("swapcats_first_buy_coin", 100f);
		Debug.Log ("Result Coin Shop: "+result);
		_isBuyCoin = false;
		GameObject.Find("GameController").GetComponent<GameController>().HideLoadingMini();
		// The shop is closed by invoking the close button's OnClick handler rather than directly.
		closeButton.SendMessage("OnClick");
		
	}
	
	public void OnFailBuyCoin(){
		Debug.Log("Fail Buy Coin");
		_isBuyCoin = false;
		GameObject.Find("GameController").GetComponent<GameController>().HideLoadingMini();
		GameObject.Find("GameController").GetComponent<GameController>().ShowError("fail to connect server");
	}
	
	public void SetButtonCallBack(CallBackMethod cb){
		closeButton.GetComponent<ClickCallBack>().SetCallBack(cb);
	}
}
