/*
 * Closes an error panel when clicked. If a callback was registered through SetCallBack, it runs
 * first. SetLabel changes the button's text.
 */
using UnityEngine;


public class ErrorButton: MonoBehaviour {
    public GameObject errorPanel;
    public GameObject errorButtonLabel;
    private CallBackMethod callBack;
    private bool isSet;

    // Use this for initialization
    private void Start () {
	
    }
	
    // Update is called once per frame
    private void Update () {
	
    }

    public void SetCallBack(CallBackMethod c) {
        callBack = c;
        isSet = true;
    }

    public void SetLabel(string m) {
        errorButtonLabel.GetComponent<UILabel>().text = m;
    }

    private void OnClick() {
        if (isSet) {
            // The flag is cleared before the callback runs, so each registered callback fires on
            // one click only; later clicks just hide the panel.
            isSet = false;
            callBack.Invoke ();
            NGUITools.SetActive (errorPanel, false);
        } else {
            NGUITools.SetActive (errorPanel, false);
        }
    }
}
