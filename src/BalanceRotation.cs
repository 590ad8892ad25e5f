using UnityEngine;

public class BalanceRotation : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Resetting the world rotation every frame keeps this object upright whatever its parent
        // does.
        transform.rotation = Quaternion.identity;
	}
}
