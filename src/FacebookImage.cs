/*
 * Pairs a user id with its downloaded picture texture for caching.
 */
using UnityEngine;

public class FacebookImage
{
	public string uid;

	public Texture mainTexture;

	public FacebookImage(string id, Texture texture)
	{
		uid = id;

		mainTexture = texture;
	}
}
