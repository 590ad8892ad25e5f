using UnityEngine;

public class CloseResultButton: MonoBehaviour {
    // Use this for initialization
    private void Start () {
	
    }
	
    // Update is called once per frame
    private void Update () {
	
    }

    /// <summary>
    /// Hides the result panel through the GameController found by name.
    /// </summary>
    private void OnClick() {
        GameObject.Find ("GameController").GetComponent<GameController>().HideResult ();
	
    }
}
