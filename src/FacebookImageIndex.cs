/*
 * Caches downloaded profile pictures in memory by user id and holds four fallback cat textures.
 * Setting ClearListNow empties the cache on the next Update.
 */
using UnityEngine;
using System.Collections.Generic;

public class FacebookImageIndex : MonoBehaviour {

	private List<FacebookImage> fbImageList;
	public Texture BlueCat;
	public Texture YellowCat;
	public Texture GreenCat;
	public Texture RedCat;

	public bool ClearListNow;

	// Use this for initialization
	void Start ()
	{
		fbImageList = new List<FacebookImage>();
	}

	void Update ()
	{
		if(ClearListNow)
		{
			fbImageList.Clear();
			ClearListNow = false;
		}
	}
	
	public void AddToImageList(FacebookImage fbi)
	{
		fbImageList.Add(fbi);
	}

	public FacebookImage isInList(string id)
	{
		// Creates the list here too, so lookups made before Start has run find nothing instead of
		// failing.
		if(fbImageList == null)
			fbImageList = new List<FacebookImage>();

		foreach(FacebookImage fbi in fbImageList)
		{
			if(fbi.uid == id)
				return fbi;
		}
		return null;
	}
}
