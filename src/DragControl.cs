/*
 * Turns the first touch into taps on board pieces. Each frame, unless the pause panel blocks play,
 * it raycasts from the touch point. It sends OnTapHit to any hit object whose name contains Cat or
 * Color.
 */
using UnityEngine;

public class DragControl : MonoBehaviour {

	public bool isStart = false;
	public Camera cam;
	private Vector2 currentPosition;

	public bool modeDrag = false;

	/// <summary>
	/// Searches the scene by name on each read, and Update reads it every frame because it is
	/// tested first.
	/// </summary>
	private bool isPause
	{
		get
		{
			return GameObject.Find("GameController").GetComponent<GameController>().pausePanel.GetComponent<PauseGame>().isPauseCantPlay;
		}
	}

	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {	

		if(!isPause && Input.touchCount > 0)
		{
			// In drag mode a moving finger taps every piece it passes over; otherwise only the
			// first contact of a touch counts.
			if(modeDrag)
			{
				Touch touch = Input.GetTouch(0);
				if (touch.phase == TouchPhase.Moved) 
				{
					// Get movement of the finger since last frame
					OnTouchScreen(touch.position);
				} else if (touch.phase == TouchPhase.Began)
				{
					OnTouchScreen(touch.position);
				} else if (touch.phase == TouchPhase.Ended)
				{

				}
			}
			else
			{
				Touch touch = Input.GetTouch(0);
				if (touch.phase == TouchPhase.Began)
				{
					OnTouchScreen(touch.position);
				} else if (touch.phase == TouchPhase.Moved)
				{

				} else if (touch.phase == TouchPhase.Ended)
				{

				}
			}
		}
	}

	void OnClickScreen(Vector3 clickPosition)
	{
		RaycastHit hit;
		
		if (Physics.Raycast(cam.ScreenPointToRay(clickPosition), out hit, 512))
		{
			if(hit.transform.name.Contains("Cat") || hit.transform.name.Contains("Color"))
			{
				hit.transform.SendMessage("OnTapHit");
			}
		}
	}

	void OnTouchScreen(Vector2 touchPosition)
	{
		RaycastHit hit;
		
		// The ray reaches at most 512 units, and only objects with a collider can be hit.
		if (Physics.Raycast(cam.ScreenPointToRay(touchPosition), out hit, 512))
		{
			if(hit.transform.name.Contains("Cat") || hit.transform.name.Contains("Color"))
			{
				hit.transform.SendMessage("OnTapHit");
			}
		}
	}
}
