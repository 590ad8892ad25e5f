using UnityEngine;

public class CloseShowMenu: MonoBehaviour {
    // Use this for initialization
    private void Start () {
	
    }
	
    // Update is called once per frame
    private void Update () {
	
    }

    /// <summary>
    /// Despite the class name, this hides the mail panel.
    /// </summary>
    private void OnClick() {
        GameObject.Find ("GameController").GetComponent<GameController>().HideMail ();
	
    }
}
