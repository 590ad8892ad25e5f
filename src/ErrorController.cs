/*
 * Fills the error panel. Each overload writes the message into the label, sets the label's scale
 * and labels the button. The two longer overloads also give the button a callback.
 */
using UnityEngine;

public class ErrorController : MonoBehaviour {

	public GameObject errorPanel;
	public GameObject errorButton;
	private ErrorButton _errorButton;
	public GameObject errorResult;
	private UILabel _errorResult;

	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {	
	}

	public void SetErrorMessage(string message)
	{
		// The label and button components are looked up on first use and cached in the private
		// fields.
		if(_errorResult == null)
		{
			_errorResult = errorResult.GetComponent<UILabel>();
		}
		_errorResult.text = message;
		errorResult.transform.localScale = new Vector3(32,32,32);

		if(_errorButton == null)
		{
			_errorButton = errorButton.GetComponent<ErrorButton>();
		}
		// This overload sets no callback on the button.
		_errorButton.SetLabel("Close");
	}

	public void SetErrorMessage(string message, CallBackMethod callb)
	{
		if(_errorResult == null)
		{
			_errorResult = errorResult.GetComponent<UILabel>();
		}
		_errorResult.text = message;
		errorResult.transform.localScale = new Vector3(32,32,32);
		
		if(_errorButton == null)
		{
			_errorButton = errorButton.GetComponent<ErrorButton>();
		}
		_errorButton.SetLabel("Close");
		_errorButton.SetCallBack(callb);
	}
	
	public void SetErrorMessage(string message, string buttonLabel, CallBackMethod callb)
	{
		if(_errorResult == null)
		{
			_errorResult = errorResult.GetComponent<UILabel>();
		}
		_errorResult.text = message;
		errorResult.transform.localScale = new Vector3(32,32,32);
		
		if(_errorButton == null)
		{
			_errorButton = errorButton.GetComponent<ErrorButton>();
		}
		// Only this overload lets the caller choose the button text; the others always use Close.
		_errorButton.SetLabel(buttonLabel);
		_errorButton.SetCallBack(callb);
	}
}
