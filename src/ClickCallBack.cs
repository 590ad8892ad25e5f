using UnityEngine;

public class ClickCallBack : MonoBehaviour {

	private CallBackMethod callBack;
	private bool isSet;

	// Use this for initialization
	void Start () {	
	}
	
	// Update is called once per frame
	void Update () {	
	}

	public void SetCallBack(CallBackMethod c)
	{
		this.callBack = c;
		isSet = true;
	}

	/// <summary>
	/// Fires at most once per SetCallBack; further clicks do nothing until a new callback is set.
	/// </summary>
	public void OnClick()
	{
		if(isSet)
		{
			isSet = false;
			callBack();
		}
	}
}
