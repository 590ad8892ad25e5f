/*
 * Flies this heart to the destination's world position and bursts it. StartPlay tweens it there
 * over time seconds with cubic easing, and the completion callback spawns the heartBlow effect in
 * its place and destroys the heart.
 */
using UnityEngine;

public class PlayUseHeart : MonoBehaviour {

	public GameObject destination;
	public GameObject heartBlow;
	public float time = 1.0f;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void StartPlay(){
		iTween.MoveTo(gameObject, iTween.Hash( "x", destination.transform.position.x, "y", destination.transform.position.y, "z", destination.transform.position.z, "time", time , "easetype", iTween.EaseType.easeInOutCubic, "oncomplete", "OnMoveToDestroyComplete", "oncompletetarget", gameObject));
	}

	public void OnMoveToDestroyComplete(){
		GameObject effect = Instantiate(heartBlow, gameObject.transform.position, gameObject.transform.rotation) as GameObject;
		effect.transform.parent = gameObject.transform.parent;//apply same parent
		effect.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);//keep localScale property
		
		Destroy(gameObject);
	}
}
