/*
 * Sets up a portrait-first Unity screen once, in Start: it turns on portrait-only autorotation,
 * points the reference fonts at their full-size replacements, and then sizes three UI layers to
 * the current screen. The middle layer is a tk2dCamera whose native resolution and single override
 * are rewritten. The front and back layers are NGUI UIRoots whose heights are pinned, and
 * redOverLay is scaled to the same virtual area.
 */
using UnityEngine;

public class FontController : MonoBehaviour {
	/// <summary>
	/// Reference fonts; SetFontFullSize points each one at the matching font_ entry below through
	/// UIFont.replacement.
	/// </summary>
	public UIFont mainFont_24;
	public UIFont mainFont_32;
	public UIFont mainFont_36;
	public UIFont mainFont_48;
	public UIFont mainFont_64;
	public UIFont mainFont_72;
	public UIFont rankFont;

	public UIFont font_24;
	public UIFont font_32;
	public UIFont font_36;
	public UIFont font_48;
	public UIFont font_64;
	public UIFont font_72;
	public UIFont rankFont_128;

	public float minFullSizeHeight = 1024;
	public float minHalfSizeHeight = 512;

	public GameObject redOverLay;
	public GameObject frontLayer;
	public GameObject middleLayer;
	public GameObject backLayer;

	/// <summary>
	/// These are cached from the GameObjects in Start and are null before that, so the Set* helpers
	/// below depend on that caching having run.
	/// </summary>
	private UIRoot _frontLayer;
	private tk2dCamera _middleLayer;
	private UIRoot _backLayer;

	private int currentWidth;
	private int currentHeight;
	private bool isStart = false;

	// Use this for initialization
	void Start () {
		Screen.autorotateToLandscapeLeft = false;
		Screen.autorotateToLandscapeRight = false;
		Screen.autorotateToPortrait = true;
		Screen.autorotateToPortraitUpsideDown = true;
		Screen.orientation=ScreenOrientation.AutoRotation;

		Debug.Log("Res:" + Screen.width+","+Screen.height);

		SetFontFullSize();

		_frontLayer = frontLayer.GetComponent<UIRoot>();
		_middleLayer = middleLayer.GetComponent<tk2dCamera>();
		_backLayer = backLayer.GetComponent<UIRoot>();
		isStart = true;
		// This runs last because every setter dereferences the cached layers. The screen size is
		// read only here, and Update does nothing, so a later screen change is not applied.
		SetResolution();
	}
	
	// Update is called once per frame
	void Update () {
	}

	void SetFontFullSize(){
		Debug.Log("Set Full Size Font.");
		mainFont_24.replacement = font_24;
		mainFont_32.replacement = font_32;
		mainFont_36.replacement = font_36;
		mainFont_48.replacement = font_48;
		mainFont_64.replacement = font_64;
		mainFont_72.replacement = font_72;
		rankFont.replacement = rankFont_128;
	}

	void SetResolution(){
		currentWidth = Screen.width;
		currentHeight=Screen.height;
		
		// This is width over height. The portrait windows bracket 0.75 (768x1024), 0.5625 (9:16)
		// and about 0.667 (683x1024). Ratios that fall between these windows reach the generic
		// branches.
		float scale = (float)currentWidth/(float)currentHeight;
		if(currentWidth<currentHeight){
			if(scale>0.745f && scale<=0.755f){
				Debug.Log("iPad Resolution");
				redOverLay.transform.localScale = new Vector3(768,1024,1);
				SetNativeResolution(768,1024);
				SetOverride("3:4",currentWidth,currentHeight, tk2dCameraResolutionOverride.AutoScaleMode.FitWidth);
				SetFrontNGUI(1024,1024,1024);
				SetBackNGUI(1024,1024,1024);
			}else if(scale>0.5525f && scale<=0.5725f){
				Debug.Log("iPhone 5 Resolution");
				// An area of 683 by 1214 is about 9:16 at 683 wide, but the camera keeps a native
				// size of 683x1024 while the NGUI roots use 1214.
				redOverLay.transform.localScale = new Vector3(683,1214,1);
				SetNativeResolution(683,1024);
				SetOverride("9:16",currentWidth,currentHeight, tk2dCameraResolutionOverride.AutoScaleMode.FitWidth);
				SetFrontNGUI(1214,1214,1214);
				SetBackNGUI(1214,1214,1214);
			}else if(scale>0.645f && scale<=0.685f){
				Debug.Log("iPhone Resolution");
				redOverLay.transform.localScale = new Vector3(683,1024,1);
				SetNativeResolution(683,1024);
				SetOverride("2:3",currentWidth,currentHeight, tk2dCameraResolutionOverride.AutoScaleMode.FitWidth);
				SetFrontNGUI(1024,1024,1024);
				SetBackNGUI(1024,1024,1024);
			}else{
				// This test equals width/height > 2/3, so the screen is wider than 2:3 and its
				// height stays at 1024 while its width grows.
				if(( (float)currentWidth/2.0f )>( (float)currentHeight/3.0f )){
				Debug.Log("Other Fit Height Resolution ("+Screen.width+","+Screen.height+")");
				// Example 720x1000: 1024/1000*720 = 737.28, and minus 683 this floors to 54, so
				// tWidth is 737 and the native size is 737x1024.
				int additionalWidth = Mathf.FloorToInt( (1024.0f/(float)currentHeight*(float)currentWidth) - 683);
				float tWidth = 683+additionalWidth;
				// This clamp changes only the overlay scale; SetNativeResolution still gets the
				// unclamped width.
				if(tWidth<683){
					tWidth=683;
				}else if(tWidth>768){
					tWidth=768;
				}
				redOverLay.transform.localScale = new Vector3(tWidth,1024,1);
				SetNativeResolution(683+additionalWidth,1024);
				SetOverride("Protrait["+Screen.width+","+Screen.height+"]",currentWidth,currentHeight, tk2dCameraResolutionOverride.AutoScaleMode.FitWidth);
				SetFrontNGUI(1024,1024,1024);
				SetBackNGUI(1024,1024,1024);
			}else{
				Debug.Log("Other Fit Width Resolution ("+Screen.width+","+Screen.height+")");
				// Narrower than 2:3, the width stays 683 and the height grows. Example 600x1000:
				// 683/600*1000 = 1138.33, and minus 1024 this floors to 114, so the native and
				// NGUI heights become 1138.
				int additionalHeight = Mathf.FloorToInt( (683.0f/(float)currentWidth*(float)currentHeight) - 1024);
				float tHeight = 1024+additionalHeight;
				if(tHeight<1024){
					tHeight=1024;
				}else if(tHeight>1214){
					tHeight=1214;
				}
				redOverLay.transform.localScale = new Vector3(683,tHeight,1);
				SetNativeResolution(683,1024+additionalHeight);
				SetOverride("Protrait["+Screen.width+","+Screen.height+"]",currentWidth,currentHeight, tk2dCameraResolutionOverride.AutoScaleMode.FitWidth);
				SetFrontNGUI(1024+additionalHeight,1024+additionalHeight,1024+additionalHeight);
				SetBackNGUI(1024+additionalHeight,1024+additionalHeight,1024+additionalHeight);
			}
		}
		
	}else{
			Debug.Log("Landscape Resolution");
				Debug.Log("Other Fit Height Resolution ("+Screen.width+","+Screen.height+")");
				// Landscape and square screens use the fit-height formula. Example 1920x1080:
				// 1024/1080*1920 ≈ 1820.44, so additionalWidth is 1137 and the native size is
				// 1820x1024, while the overlay is clamped to 1365 wide.
				int additionalWidth = Mathf.FloorToInt( (1024.0f/(float)currentHeight*(float)currentWidth) - 683);
				float tWidth = 683+additionalWidth;
				if(tWidth<683){
					tWidth=683;
				}else if(tWidth>1365){
					tWidth=1365;
				}
				redOverLay.transform.localScale = new Vector3(tWidth,1024,1);
				SetNativeResolution(683+additionalWidth,1024);
				SetOverride("Protrait["+Screen.width+","+Screen.height+"]",currentWidth,currentHeight, tk2dCameraResolutionOverride.AutoScaleMode.FitWidth);
				SetFrontNGUI(1024,1024,1024);
				SetBackNGUI(1024,1024,1024);
		}

	}

	void SetNativeResolution(int w,int h){
		_middleLayer.nativeResolutionHeight = h;
		_middleLayer.nativeResolutionWidth = w;
	}

	void SetOverride(string type,int w,int h, tk2dCameraResolutionOverride.AutoScaleMode mode){	
		// This replaces the whole override array with one entry, which drops any override that was
		// set before.
		_middleLayer.resolutionOverride = new tk2dCameraResolutionOverride[1];
		tk2dCameraResolutionOverride cro = new tk2dCameraResolutionOverride();
		cro.name = type+" Override";
		cro.height = h;
		cro.width = w;
		cro.autoScaleMode = mode;
		cro.fitMode = tk2dCameraResolutionOverride.FitMode.Center;
		_middleLayer.resolutionOverride[0]=cro;
	}

	void SetFrontNGUI(int manualHeight,int minimumHeight,int maximunHeight){
		// SetResolution passes one value for all three, so the manual, minimum and maximum heights
		// match and the virtual height is fixed.
		_frontLayer.manualHeight=manualHeight;
		_frontLayer.minimumHeight=minimumHeight;
		_frontLayer.maximumHeight=maximunHeight;
	}
	
	void SetBackNGUI(int manualHeight,int minimumHeight,int maximunHeight){
		// This mirrors SetFrontNGUI for the back root.
		_backLayer.manualHeight = manualHeight;
		_backLayer.minimumHeight = minimumHeight;
		_backLayer.maximumHeight = maximunHeight;
	}
}
