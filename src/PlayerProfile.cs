/*
 * Holds the player's identity, level, coins, diamonds and high score, filled from a server JSON
 * response and mirrored onto NGUI labels and a slider. InitialProfile reads the "myscore" object,
 * then hands the same string to IntialLv and IntialCoin, which parse it again. Add and Use methods
 * change balances while accumulating the net change since the last load or reset, which other code
 * reads through GetChangeCoin and GetChangeDiamond.
 */
using UnityEngine;
using System.Collections;
using LitJson;


public class PlayerProfile : MonoBehaviour {
	public string playerUID = string.Empty;

	public string playerName = string.Empty;
	
	public GameObject highScoreExtraLabel;
	
	public int playerLv = 0;
    public float playerPercentLv = 0;
    public float playerEXP = 0;
	
	public bool isFreemium = false;
	
	public FacebookImage playerImage;
	
	public GameObject lvLabel;
	private UILabel _lvLabel;

    public GameObject lvProgressLabel;
    private UILabel _lvProgressLabel;
    
    public GameObject lvProgress;
    private UISlider _lvProgress;


    public GameObject coinLabel;
	public GameObject coinPlayLabel;
	
	public GameObject diamondLabel;
	
	
	public GameObject scoreLabel;
	public GameObject scoreExtraLabel;
	public GameObject scoreExtraFriendLabel;
	
	
	/// <summary>
	/// Balances change only through IntialCoin, Add and Use. Update copies them into the _editor
	/// fields so they show in the inspector.
	/// </summary>
	private int coin = 0;
	public int currentCoin_editor = 0;
	
	private int diamond = 0;
    public int currentDiamond_editor = 0;
	
	/// <summary>
	/// Net coins and diamonds gained or spent since the last IntialCoin or reset.
	/// </summary>
	private int changeCoin = 0;
	private int changeDiamond = 0;
	
	/// <summary>
	/// Stays -1 until a high score is read from the server.
	/// </summary>
	private int highScore = -1;
	
	public int currentScore{
		get{
			// Returns -1 when no Board object exists, for example outside a game.
			if(GameObject.Find("Board") != null){
				return GameObject.Find("Board").GetComponent<GemDestroyer>().score;
			}else{
				return -1;
			}
		}
	}
	
	public int playerHighScore{
		get{
			return highScore;
		}
	}
	
	/// <summary>
	/// Level doubles as the bonus percentage, so level 7 adds 7% in GetBonusScore.
	/// </summary>
	public int scoreBonusPercent{
		get{
			return playerLv;
		}
	}
	
	public int currentCoin{
		get{
			return coin;
		}
	}
	
	public int currentDiamond{
		get{
			return diamond;
		}
	}
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		currentCoin_editor = coin;
		currentDiamond_editor = diamond;
	}
	
	public void InitialProfile(string result){
		
		
		
		IDictionary obj = (IDictionary)MiniJSON.Json.Deserialize(result);
		
		string data = string.Empty;
		IDictionary myscoreDict = (IDictionary)obj["myscore"];
		
		if(myscoreDict != null){
			// A missing uid leaves playerUID null rather than empty.
			if(myscoreDict["uid"] != null){
				data = myscoreDict["uid"].ToString();
				playerUID = data;
			}else{
				playerUID = null;
			}
			
			if(myscoreDict["name"] != null){
				data = myscoreDict["name"].ToString ();
				playerName = data;
			}else{
				playerName = "Neko Jump";
			}
			
			if(myscoreDict["highscore"] != null){
				data = myscoreDict["highscore"].ToString();
				highScore = int.Parse(data);
				highScoreExtraLabel.GetComponent< UILabel >().text =  "highscore\n" + highScore.ToString("###,###,###0");
			}
			
			// Only the presence of the freemium key matters; its value is never read.
			if(myscoreDict["freemium"] != null){
				isFreemium = true;
			}else{
				isFreemium = false;
			}
		}

		IntialLv(result);
		IntialCoin(result);
		Debug.Log("Updated Profile Finished");
	}

    public void IntialLv(string result){
    	IDictionary obj = (IDictionary)MiniJSON.Json.Deserialize(result);

		string data = string.Empty;
		IDictionary myscore = (IDictionary)obj["myscore"];

		if(myscore != null){
			//Grade
			if(myscore["level"] != null){
				data = myscore["level"].ToString();
				playerLv = int.Parse(data);
				SetLVLabel(playerLv);
            }
			
            //bar
			if(myscore["percent"]!=null){
				data = myscore["percent"].ToString();
				playerPercentLv = float.Parse(data);
                // For percent p this computes (2p - 1) × p, so 50 gives 99 × 50 = 4950.
                playerEXP = ((((2 * playerPercentLv) - 1) * playerPercentLv));
				SetLVPercent(playerPercentLv);
				// The slider takes a 0–1 ratio while the server sends a percent.
				SetLVBar(playerPercentLv / 100f);
			}
		}
    }

	public void IntialCoin(string result){
		Debug.Log(result);
		changeCoin = 0;
		changeDiamond = 0;
		IDictionary obj = (IDictionary)MiniJSON.Json.Deserialize(result);
		
		IDictionary data = (IDictionary)obj["myscore"];
		
		if(data != null){
			string log = string.Empty;
			// Labels refresh only when the key is present. A missing key zeroes the balance
			// without updating the labels.
			if(data["coin"] != null){
				coin = int.Parse(data["coin"] as string);
				log += coin;
				UpdateCurrentCoin();
			}else{
				coin = 0;
			}
			
			if(data["diamond"]!=null){
				diamond = int.Parse(data["diamond"] as string);
				log += diamond;
				UpdateCurrentDiamond();
			}else{
				diamond = 0;
			}
		}
	}
	
	public void UpdateProfile(){
		SetLVLabel(playerLv);
        SetLVPercent(playerPercentLv);
		SetLVBar (playerPercentLv/100.0f);
		
		UpdateCurrentCoin();
		UpdateCurrentDiamond();
	}
	
	public void SetLVLabel(int newLv){
		// The label component is looked up once and then cached.
		if(_lvLabel == null){
			_lvLabel = lvLabel.GetComponent< UILabel >();
		}
		_lvLabel.text = newLv.ToString();
	}


    public void SetLVPercent(float percent){
        if(_lvProgressLabel == null) {
            _lvProgressLabel = lvProgressLabel.GetComponent<UILabel>();
        }
        // A negative percent leaves the label unchanged. A fractional one shows one decimal, so
        // 42.5 shows "42.5%" and 42 shows "42%".
        if(percent >= 0) {
            if (Mathf.Abs(percent - Mathf.Floor(percent)) > 0) {
                _lvProgressLabel.text = percent.ToString("###,###,###,##0.0") + "%";
            } else {
                _lvProgressLabel.text = percent.ToString("###,###,###,##0") + "%";
            }
        }
    }
	
	private void SetLVBar(float ratio){
		if(_lvProgress == null){
			_lvProgress = lvProgress.GetComponent< UISlider >();
		}
		
		// Ratios outside 0–1 are ignored, and the slider keeps its old value.
		if(ratio >= 0 && ratio <= 1){
			_lvProgress.sliderValue = ratio;
		}
		
	}
	
	public void UpdateCurrentCoin(){
		coinLabel.GetComponent< NumberLabel >().num = coin;
		coinPlayLabel.GetComponent< NumberLabel >().num = coin;
	}
	
	public void UpdateCurrentDiamond(){
		diamondLabel.GetComponent< NumberLabel >().num = diamond;
	}
	
	public void UpdateCurrentScore(){
		scoreLabel.GetComponent< UILabel >().text =  currentScore.ToString("###,###,##0");
		scoreExtraLabel.GetComponent< UILabel >().text = "Your Score\n" + currentScore.ToString("###,###,##0");
		scoreExtraFriendLabel.GetComponent< UILabel >().text = "Your Score\n" + currentScore.ToString("###,###,##0");
	}
	
	public void AddDiamond(int amount){
		diamond += amount;
		changeDiamond += amount;
		UpdateCurrentDiamond();
	}
	
	public void AddCoin(int amount){
		coin += amount;
		changeCoin += amount;
		UpdateCurrentCoin();
	}
	
	public void UseDiamond(int amount){
		// Spending more than the balance changes nothing and only logs a message. CanUseDiamond
		// and CanUseCoin make the same check up front.
		if(amount <= diamond){
			diamond -= amount;
			changeDiamond -= amount;
			UpdateCurrentDiamond();
		}else{
			Debug.Log("Not Enough Diamond.");
		}
	}
	
	public void UseCoin(int amount){
		if(amount <= coin){
			coin -= amount;
			changeCoin -= amount;
			UpdateCurrentCoin();
		}else{
			Debug.Log("Not Enough coin.");
		}
	}
	
	public int GetChangeCoin(){
		return changeCoin;
	}
	
	public int GetChangeDiamond(){
		return changeDiamond;
	}
	
	public void ResetChangeDiamond(){
		changeDiamond = 0;
	}
	
	public void ResetChangeCoin(){
		changeCoin = 0;
	}

	public bool CanUseCoin(int amount){
		if(amount <= coin){
			return true;
		}
		return false;
	}

	public bool CanUseDiamond(int amount){
		if(amount <= diamond){
			return true;
		}
		return false;
	}
	
	public int GetLv(){
		return playerLv;
	}
	
	/// <summary>
	/// Example: a score of 12,345 at level 7 gives 864.15, floored to 864.
	/// </summary>
	public int GetBonusScore(int score){
		return Mathf.FloorToInt((float)score * (float)scoreBonusPercent / 100.0f);
	}
	
}
