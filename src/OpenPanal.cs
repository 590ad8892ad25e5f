using UnityEngine;

/// <summary>
/// Holds no behaviour; only empty Unity callbacks are defined.
/// </summary>
public class OpenPanal : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
