/*
 * On Start, points each main font at its full-size replacement and sets the UIRoot's virtual
 * height from the screen's aspect ratio. Manual, minimum and maximum heights all get the same
 * value, which pins the UI scaling to that height. Portrait screens get per-shape heights;
 * anything else gets 1024.
 */
using UnityEngine;

public class ScreenController : MonoBehaviour {

	// Use this for initialization
	void Start () {
		_frontLayer = frontLayer.GetComponent<UIRoot>();
		SetFontFullSize();
		SetResolution();
		isStart = true;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void SetFontFullSize()
	{
		Debug.Log("Set Full Size Font.");
		mainFont_24.replacement = font_24;
		mainFont_32.replacement = font_32;
		mainFont_36.replacement = font_36;
		mainFont_48.replacement = font_48;
		mainFont_64.replacement = font_64;
		mainFont_72.replacement = font_72;
	}

	void SetResolution()
	{
		currentWidth = Screen.width;
		currentHeight = Screen.height;
		float aspectRatio = (float)currentWidth/(float)currentHeight;
		// A square or landscape screen skips to the final else and gets 1024.
		if(currentWidth<currentHeight)
		{
			// Width/height bands: 3:4 (0.75) and 2:3 (about 0.667) get 1024, and 9:16 (0.5625)
			// gets 1214.
			if(aspectRatio>0.745f && aspectRatio<=0.755f)
			{
				Debug.Log("iPad Resolution");
				SetFrontNGUI(1024, 1024, 1024);
			}
			else if(aspectRatio>0.5525f && aspectRatio<=0.5725f)
			{
				Debug.Log("iPhone 5 Resolution");
				SetFrontNGUI(1214, 1214, 1214);
			}
			else if(aspectRatio>0.645f && aspectRatio<=0.685f)
			{
				Debug.Log("iPhone Resolution");
				SetFrontNGUI(1024, 1024, 1024);
			}
			else
			{
				// True when the screen is wider than 2:3; those screens fit height at 1024.
				if((float)currentWidth/2.0f>(float)currentHeight/3.0f)
				{
					Debug.Log("Other Fit Height Resolution ("+Screen.width+","+Screen.height+")");
					SetFrontNGUI(1024, 1024, 1024);
				}
				else
				{
					Debug.Log("Other Fit Width Resolution ("+Screen.width+","+Screen.height+")");
					// Gives a height of 683 × height / width, so about 683 units fit across. For
					// example, 480×960 gives 1366 - 1024 = 342, and the height becomes 1366.
					int offset = Mathf.FloorToInt(683f/(float)currentWidth*(float)currentHeight - 1024);
					SetFrontNGUI(1024+offset, 1024+offset, 1024+offset);
				}
			}
		}
		else
		{
			Debug.Log("Not Support Landscape Resolution");
			Debug.Log("Other Fit Height Resolution ("+Screen.width+","+Screen.height+")");
			SetFrontNGUI(1024, 1024, 1024);
		}
	}

	void SetFrontNGUI(int manualHeight, int minimumHeight, int maximunHeight)
	{
		_frontLayer.manualHeight = manualHeight;
		_frontLayer.minimumHeight = minimumHeight;
		_frontLayer.maximumHeight = maximunHeight;
	}

	public UIFont mainFont_24;
	public UIFont mainFont_32;
	public UIFont mainFont_36;
	public UIFont mainFont_48;
	public UIFont mainFont_64;
	public UIFont mainFont_72;
	public UIFont font_24;
	public UIFont font_32;
	public UIFont font_36;
	public UIFont font_48;
	public UIFont font_64;
	public UIFont font_72;

	public GameObject frontLayer;
	private UIRoot _frontLayer;

	private int currentWidth;
	private int currentHeight;
	private bool isStart;
}
