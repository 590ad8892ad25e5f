using UnityEngine;

public class AskHeartButton: MonoBehaviour {
    // Use this for initialization
    private void Start () {
	
    }
	
    // Update is called once per frame
    private void Update () {
	
    }

    /// <summary>
    /// Sends the ask-for-energy request; the reply is handled by the shared server request handler,
    /// not by this button.
    /// </summary>
    private void OnClick() {
        Debug.Log ("Ask Heart Pressed");
        Socket.RequestAskForEnergy (new Socket.SocketCallback (GemStatic.serverRequest.OnAskForEnergy));

    }

    private void OnCompleteAsk() {

    }

}
