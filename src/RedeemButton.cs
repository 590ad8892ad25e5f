using UnityEngine;

public class RedeemButton : MonoBehaviour {

	private Mail myMail;
	private string rid = string.Empty;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// The button is disabled before the request so it cannot be sent twice.
	/// </summary>
	void OnClick () {
		GetComponent<UIButton>().enabled = false;
		name = "RedeemButton" + rid.ToString();
		transform.Find("Label").GetComponent<UILabel>().text = "Loading..";
		Socket.RequestRedeemEnergy(rid,null);
	}
	
	public void SetRequestId(string id, Mail m){
		rid = id;
		myMail = m;
	}
	
	/// <summary>
	/// A heart is added locally before the entry is removed.
	/// </summary>
	public void OnCompleteRedeem() {
		GameObject.Find("GameController").GetComponent<HeartController>().AddHeart();
		myMail.CompleteAction(true);
	}
	
	/// <summary>
	/// The UIButton disabled on click is enabled again, so the gift can be tried again.
	/// </summary>
	public void OnFailRedeem(){
		myMail.CompleteAction(false);
		GetComponent<UIButton>().enabled = true;
	}
}
