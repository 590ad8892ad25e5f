using UnityEngine;

/// <summary>
/// Destroys its own object after destroyTime seconds, with a default of 3.
/// </summary>
public class SelfDestroy : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		t += Time.deltaTime;
		if(t>=destroyTime)
		{
			Destroy(gameObject);
		}
	}

	/// <summary>
	/// Resets the elapsed time, so calling this restarts the countdown.
	/// </summary>
	public void SetDestroyTime(float newt)
	{
		destroyTime = newt;
		t=0;
	}

	private float t;
	private float destroyTime = 3.0f;
}
