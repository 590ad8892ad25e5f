using UnityEngine;

public class VungleDravetiaManager : MonoBehaviour
{
	public string appleAppId;
	public string androidAppId;
	public int setPeriod;
	public bool canClose;
	private static int _period;
	private static bool _canClose;
	private static bool isInit;
	private static string _appId;
	private static System.Action onTesingWatchVideoCompleted = null;
 
	public static int period { get { return _period; } }
	public static bool isVideoAvailable
	{
		get
		{
			#if UNITY_EDITOR
			return false;
			#elif UNITY_IPHONE
			return false;
			#elif UNITY_ANDROID
			return VungleAndroid.isVideoAvailable();
			#else
			return false;
			#endif
		}
	}

	void OnApplicationPause(bool status) 
	{
		#if UNITY_EDITOR
		#elif UNITY_IPHONE
		#elif UNITY_ANDROID
		if(status)
		{
			VungleAndroid.onPause();
		}
		else
		{
			VungleAndroid.onResume();
		}
		#endif
	}
	
	void Start()
	{
		#if UNITY_EDITOR
		#elif UNITY_IPHONE
		_appId = appleAppId;
		#elif UNITY_ANDROID
		_appId = androidAppId;
		#endif
		_period = setPeriod;
		_canClose = canClose;
	}
	
	public static void setSoundEnabled(bool status)
	{
		#if UNITY_EDITOR
		Debug.LogWarning("Vungle for android is deactivated due to unstable. (can used in editor mode)");
		#elif UNITY_IPHONE
		#elif UNITY_ANDROID
		VungleAndroid.setSoundEnabled(status);
		#else
		// do nothing
		#endif
		
	}
	
	public static void Init(System.Action onVungleAdStartEvent = null, System.Action onVungleAdEndEvent = null)
	{
		#if UNITY_EDITOR
		Debug.LogWarning("Vungle for android is deactivated due to unstable. (can used in editor mode)");
		#elif UNITY_IPHONE
		#elif UNITY_ANDROID
		VungleAndroid.init(_appId);
		VungleAndroidManager.onVungleAdStartEvent += onVungleAdStartEvent;
		VungleAndroidManager.onVungleAdEndEvent += onVungleAdEndEvent;
		
		onTesingWatchVideoCompleted = onVungleAdEndEvent;
		#else
		// do nothing
		#endif
		isInit = true;
	}
	
	public static void OpenVungle()
	{
		if(isInit)
		{
			#if UNITY_EDITOR
			#elif UNITY_IPHONE
			if(!isVideoAvailable)
			{
				Debug.LogError("Should Wait for Video Available");
			}
			#elif UNITY_ANDROID
			if(isVideoAvailable)
			{
				VungleAndroid.displayIncentivizedAdvert(_canClose);
			}
			else
			{
				Debug.LogError("Should Wait for Video Available");
			}
			#else
			// do nothing
			#endif
		}
	}
	
	public static void ResetTimeAfterWatched()
	{
		PlayerPrefs.SetString("vungleLastUpdate", System.DateTime.UtcNow.ToString());
	}
	
	public static int GetTime()
	{
		string lastUpdate = PlayerPrefs.GetString("vungleLastUpdate", "null");
		if(lastUpdate == "null")
		{
			PlayerPrefs.SetString("vungleLastUpdate", System.DateTime.UtcNow.AddSeconds(-1 * period).ToString());
			lastUpdate = System.DateTime.UtcNow.AddSeconds(-1 * period).ToString();
		}
		System.DateTime lastUpdateTime = System.DateTime.Parse(lastUpdate);
		System.DateTime now = System.DateTime.UtcNow;
		System.TimeSpan timeDiff = now - lastUpdateTime;
		return (int)timeDiff.TotalSeconds;
	}
}
