/*
 * At start, activates or hides its object by the Android flag.
 */
using UnityEngine;

public class DeviceEnableController : MonoBehaviour
{
	public bool iOS;
	public bool Android;
	public bool WebPlayer;
	
	void Start()
	{
		NGUITools.SetActive(gameObject, Android);
	}
	
	void Update()
	{
		
	}
}
