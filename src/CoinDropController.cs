/*
 * Flies this coin to a destination's x and y with iTween over moveTime seconds, then destroys the
 * coin when the tween's completion callback fires.
 */
using UnityEngine;

public class CoinDropController : MonoBehaviour 
{
	public float moveTime = 1.4f;

	// Use this for initialization
	void Start () 
	{
	}

	// Update is called once per frame
	void Update () 
	{	
	}

	public void StartPlay(GameObject coinDestination)
	{
		iTween.MoveTo(this.gameObject, iTween.Hash("x", coinDestination.transform.position.x,
			"y", coinDestination.transform.position.y,"easetype", iTween.EaseType.easeOutSine, 
			"time", moveTime, "oncomplete", "OnCoinDropCompleted"));
	}

	public void OnCoinDropCompleted()
	{
		Destroy(this.gameObject);
	}
}
