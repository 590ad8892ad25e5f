using UnityEngine;

public class OpenMailBox : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Shows the loading overlay and mail panel first, then asks MailRequest to load, so the panel
	/// is up before mail arrives.
	/// </summary>
	void OnClick(){
		
		GameObject.Find("GameController").GetComponent<GameController>().ShowLoadingMini();
		GameObject.Find("GameController").GetComponent<GameController>().ShowMail();
		GameObject.Find("GameController").GetComponent<MailRequest>().LoadMail();
	}
	
	
}
