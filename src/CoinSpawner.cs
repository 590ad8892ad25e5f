/*
 * Spawns coin objects at this object's position as children and sends each one flying to
 * coinDestination. When isTest is set, Update spawns one coin every speedTime seconds.
 */
using UnityEngine;

public class CoinSpawner : MonoBehaviour 
{
	public GameObject coinDestination;

	public GameObject coinDrop;

	public bool isTest = false;

	public float moveTime = 1f;

	public float speedTime = 0.25f;

	private float t = 0f;
	
	// Use this for initialization
	void Start () 
	{	
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(isTest)
		{
			t += Time.deltaTime;
			if(t >= speedTime)
			{
				// Subtracting rather than zeroing keeps the leftover time, so a long frame does
				// not lose the remainder.
				t -= speedTime;

				GetCoin();
			}
		}
	}

	public void GetCoin()
	{
		GameObject coin = Instantiate(coinDrop, this.transform.position, this.transform.rotation) as GameObject;
		coin.transform.parent = this.gameObject.transform;
		coin.transform.localScale = new Vector3(1, 1, 1);
		coin.GetComponent<CoinDropController>().moveTime = this.moveTime;
		coin.SendMessage("StartPlay",coinDestination);
	}
}
