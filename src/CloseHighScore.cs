using UnityEngine;

public class CloseHighScore: MonoBehaviour {
    // Use this for initialization
    private void Start () {
	
    }
	
    // Update is called once per frame
    private void Update () {
	
    }

    /// <summary>
    /// Hides the high score panel through the GameController found by name.
    /// </summary>
    public void OnClick() {
        GameObject.Find ("GameController").GetComponent<GameController>().HideHighScore ();
    }

}
