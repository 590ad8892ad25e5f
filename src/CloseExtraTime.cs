using UnityEngine;

public class CloseExtraTime : MonoBehaviour 
{
	public GameObject ExtraTimePanel;

	// Use this for initialization
	void Start ()
	{
	}

	// Update is called once per frame
	void Update ()
	{
	}

	/// <summary>
	/// Closing the panel counts as declining to buy extra time.
	/// </summary>
	private void OnClick()
	{
		GameObject.Find("Board").GetComponent<GameTimer>().NotBuyTime();
	}

}
