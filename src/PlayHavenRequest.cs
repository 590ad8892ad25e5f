/*
 * Survives scene loads and, on Start, stores three child placement objects in a static array
 * indexed by PlayHavenContentPlacement. It also preloads the daily promotion and subscribes to
 * PlayHaven purchase and reward events. Purchases go to Socket.RequestPlayHavenVGP with
 * PlayHavenPurchaseManager as the completion callback, and rewards go to
 * Socket.RequestPlayHavenReward.
 */
using UnityEngine;
using PlayHaven;

public class PlayHavenRequest : MonoBehaviour 
{
	
    

    static GameObject[] content;

    void Start()
    {
        int childrenCount = this.transform.childCount;
        // The array is sized by child count, so each placement value used as an index must be
        // below that count or the assignment throws.
        content = new GameObject[childrenCount];

        content[(int)PlayHavenContentPlacement.GameComplete] = this.transform.FindChild("game_complete").gameObject;
        content[(int)PlayHavenContentPlacement.MoreGame] = this.transform.FindChild("more_games").gameObject;
        content[(int)PlayHavenContentPlacement.DailyPromotion] = this.transform.FindChild("daily_promotion").gameObject;
        
        PlayHavenManager.instance.OnPurchasePresented += OnPurchasePresented;
        PlayHavenManager.instance.OnRewardGiven += OnRewardGiven;
        PlayHavenManager.instance.ContentPreloadRequest("daily_promotion");
    }

    void Awake()
    {
        DontDestroyOnLoad(this.transform.gameObject);
    }
  
    public static void PreLoadingGameCompletePlacement()
    {
        PlayHavenManager.instance.ContentPreloadRequest("game_complete");
    }
    public static void PreLoadingMoreGamesPlacement()
    {
        PlayHavenManager.instance.ContentPreloadRequest("more_games");
    }

    public void OnPurchasePresented(int requestId, Purchase purchase)
    {
        Socket.RequestPlayHavenVGP(purchase.productIdentifier, purchase.quantity, PlayHavenPurchaseManager.OnPurchaseWithPlayHavenVGPCompleted);
    }

    public void OnRewardGiven(int requestId, Reward reward)
    {
        // energy, coin and diamond put the quantity in the first, second or third argument; any
        // other name is only logged.
        if (reward.name == "energy")
        {
            Socket.RequestPlayHavenReward(reward.quantity, 0, 0);
        }
        else if (reward.name == "coin")
        {
            Socket.RequestPlayHavenReward(0, reward.quantity, 0);
        }
        else if (reward.name == "diamond")
        {
            Socket.RequestPlayHavenReward(0, 0, reward.quantity);
        }
        else
        {
            Debug.LogError("Not Found PlayHaven Reward ID");
        }
    }

	public static void Request(PlayHavenContentPlacement placement)
	{
        // content is filled only in Start, so that Start must have run before this is called.
        if (content[(int)placement] != null)
        {
            Debug.Log("Request PlayHaven " + ((int)placement));
            content[(int)placement].GetComponent<PlayHavenContentRequester>().Request();
        }
        else
        {
            Debug.LogError("No Placement for Request.");
        }
    }

}
