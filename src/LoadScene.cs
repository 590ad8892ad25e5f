using UnityEngine;

public class LoadScene: MonoBehaviour {
    public string sceneName;

    // Use this for initialization
    private void Start () {
	
    }
	
    // Update is called once per frame
    private void Update () {
	
    }

    /// <summary>
    /// Loads the scene named in the inspector by its name.
    /// </summary>
    private void OnClick() {
        Application.LoadLevel (sceneName);
    }

}
