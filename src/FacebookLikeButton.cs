using UnityEngine;

public class FacebookLikeButton : MonoBehaviour 
{
	public GameObject facebookLikeController;

	// Use this for initialization
	void Start () 
	{	
	}

	// Update is called once per frame
	void Update () 
	{	
	}

	private void OnClick()
	{
		Debug.Log("Go to Facebook Page");
		facebookLikeController.GetComponent<FacebookLikeController>().OpenFacebookPage();
	}
}
