using UnityEngine;

public class BackToMenu: MonoBehaviour {
    // Use this for initialization
    private void Start () {
	
    }
	
    // Update is called once per frame
    private void Update () {
	
    }

    /// <summary>
    /// Play is stopped before the menu is shown so timers and the board do not keep running behind
    /// the menu.
    /// </summary>
    private void OnClick() {
        GameObject.Find ("GameController").GetComponent<PlayController>().StopPlay ();
        GameObject.Find ("GameController").GetComponent<GameController>().ShowMenu ();
	
    }
}
