using UnityEngine;

public class StartController : MonoBehaviour {

  

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Looks up the object named "GameController" on every call, so that object must exist with a
    /// GameController component.
    /// </summary>
    public void CloseStart()
    {
        GameObject.Find("GameController").GetComponent<GameController>().HideStart();
    }
}
