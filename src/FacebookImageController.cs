/*
 * Shows a player's profile picture on this object's UITexture. LoadImage first checks the shared
 * FacebookImageIndex cache on the Facebook2 object. If the picture is not cached, it downloads it
 * from the Facebook Graph picture URL in a coroutine and caches it on success. While no image is
 * shown, Update retries about every 1.5 seconds, or at once after a failure. LoadDummyImage
 * instead shows one of four built-in cat textures.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FacebookImageController : MonoBehaviour {

	public GameObject myRootObject;
	public bool hadImage;
	/// <summary>
	/// Set when a download fails, so Update retries on the next frame instead of waiting for the
	/// timer.
	/// </summary>
	public bool isFristLoadFail = false;
	private float t;
	private string myUID = string.Empty;

	// Use this for initialization
	void Start () {	
	}

	void Update () 
	{
		t += Time.deltaTime;
		// The timer keeps growing while an image is shown and is reset only when a retry is
		// attempted.
		if(t >= 1.5f || isFristLoadFail)
		{
			if(!hadImage && PlayerManager.identifierType == IdentifierType.Facebook)
			{
				t = 0f;
				// No retry happens until LoadImage has supplied an id.
				if(myUID != string.Empty)
				{
					isFristLoadFail = false;
					LoadImage(myUID);
				}
			}
		}
	}

	public void LoadDummyImage(string name)
	{
		// Names other than Cat1 to Cat4 leave the texture unchanged.
		switch(name)
		{
		case "Cat1":
			gameObject.GetComponent<UITexture>().mainTexture = GameObject.Find("Facebook2").GetComponent<FacebookImageIndex>().YellowCat;
			gameObject.GetComponent<UITexture>().shader = Shader.Find("Unlit/Transparent Colored");
			break;
		case "Cat2":
			gameObject.GetComponent<UITexture>().mainTexture = GameObject.Find("Facebook2").GetComponent<FacebookImageIndex>().BlueCat;
			gameObject.GetComponent<UITexture>().shader = Shader.Find("Unlit/Transparent Colored");
			break;
		case "Cat3":
			gameObject.GetComponent<UITexture>().mainTexture = GameObject.Find("Facebook2").GetComponent<FacebookImageIndex>().GreenCat;
			gameObject.GetComponent<UITexture>().shader = Shader.Find("Unlit/Transparent Colored");
			break;
		case "Cat4":
			gameObject.GetComponent<UITexture>().mainTexture = GameObject.Find("Facebook2").GetComponent<FacebookImageIndex>().RedCat;
			gameObject.GetComponent<UITexture>().shader = Shader.Find("Unlit/Transparent Colored");
			break;
		}
	}

	public void LoadImage(string uid)
	{
		myUID = uid;
		// A download still running for an earlier id would show and cache its picture under this one.
		StopAllCoroutines();
		if(PlayerManager.identifierType == IdentifierType.Facebook)
		{
			FacebookImage fi = GameObject.Find("Facebook2").GetComponent<FacebookImageIndex>().isInList(myUID);
			if(fi == null)
			{
				string URL = "https://graph.facebook.com/"+myUID+"/picture?type=square&access_token=";
				StartCoroutine(getImage(URL));
			}else{
				gameObject.GetComponent<UITexture>().mainTexture = fi.mainTexture;
				hadImage = true;
			}
		}
	}
	
	public IEnumerator getImage(string _imageURL)
	{			
		WWW www = new WWW(_imageURL);		
		// The coroutine pauses here until the request finishes.
		yield return www;	
		
		if(www.error == null)
		{		
	        gameObject.GetComponent<UITexture>().mainTexture = www.texture;
			gameObject.GetComponent<UITexture>().shader = Shader.Find("Unlit/Transparent Colored");
			
			GameObject.Find("Facebook2").GetComponent<FacebookImageIndex>().AddToImageList(new FacebookImage(myUID, gameObject.GetComponent<UITexture>().mainTexture));
			hadImage = true;
		}
		else
		{
			hadImage = false;
			isFristLoadFail = true;
		}
		www.Dispose();
	}
}
