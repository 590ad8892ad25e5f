/*
 * Lets the player pick power-ups before a level. Each of five power-ups has an unlock level, a
 * checkbox, a disabled checkbox shown in its place, a price label, a price and a currency flag.
 * The isDisable_ getters compare the player's level with the unlock level, and reading one also
 * swaps which checkbox is active. The isBuy getters combine the checkbox state with those getters
 * and the force flags. GetPay sums prices into coin and diamond totals, and GetItem builds a
 * comma-separated list of item ids. Update refreshes the price labels and, through the getters,
 * the checkbox swap every frame.
 */
using UnityEngine;

public class PowerUpController : MonoBehaviour {

	/// <summary>
	/// Level below this disables the hint; with the default 3, a level-2 player gets the disabled
	/// checkbox and isDisable_Hint is true.
	/// </summary>
	public int hintUnlockLv = 3;
	public GameObject CheckboxHint;
	public GameObject hintPriceLabel;
	public GameObject CheckboxHint_disable;
	/// <summary>
	/// Copy of isDisable_Hint written in Update. Nothing in this class reads it.
	/// </summary>
	public bool isDisable_Hint_editor;
	/// <summary>
	/// Reading this getter is not free of effects: each read activates one checkbox and deactivates
	/// the other.
	/// </summary>
	public bool isDisable_Hint{
		get{
			if( GemStatic.playerProfile.GetLv() < hintUnlockLv ){ //disable
				NGUITools.SetActive(CheckboxHint_disable, true);
				NGUITools.SetActive(CheckboxHint, false);
				return true;
			}else{
				NGUITools.SetActive(CheckboxHint_disable, false);
				NGUITools.SetActive(CheckboxHint, true);
				return false;
			}
		}
	}

	public int timeUnlockLv = 5;
	public GameObject CheckboxTime;
	public GameObject extraTimePriceLabel;
	public GameObject CheckboxTime_disable;
	public bool isDisable_Time_editor;
	public bool isDisable_Time{
		get{
			if( GemStatic.playerProfile.GetLv() < timeUnlockLv ){ //disable
				NGUITools.SetActive(CheckboxTime_disable, true);
				NGUITools.SetActive(CheckboxTime, false);
				return true;
			}else{
				NGUITools.SetActive(CheckboxTime_disable, false);
				NGUITools.SetActive(CheckboxTime, true);
				return false;
			}
		}
	}

	public int feverTimeUnlockLv = 7;
	public GameObject CheckboxFeverTime;
	public GameObject feverTimePriceLabel;
	public GameObject CheckboxFeverTime_disable;
	public bool isDisable_FeverTime_editor;
	public bool isDisable_FeverTime{
		get{
			if( GemStatic.playerProfile.GetLv() < feverTimeUnlockLv ){ //disable
				NGUITools.SetActive(CheckboxFeverTime_disable, true);
				NGUITools.SetActive(CheckboxFeverTime, false);
				return true;
			}else{
				NGUITools.SetActive(CheckboxFeverTime_disable, false);
				NGUITools.SetActive(CheckboxFeverTime, true);
				return false;
			}
		}
	}

	public int doubleColorBombUnlockLv = 9;
	public GameObject CheckboxDoubleColorBomb;
	public GameObject doubleColorBombPriceLabel;
	public GameObject CheckboxDoubleColorBomb_disable;
	public bool isDisable_DoubleBomb_editor;
	public bool isDisable_DoubleColorBomb{
		get{
			if( GemStatic.playerProfile.GetLv() < doubleColorBombUnlockLv ){ //disable
				NGUITools.SetActive(CheckboxDoubleColorBomb_disable, true);
				NGUITools.SetActive(CheckboxDoubleColorBomb, false);
				return true;
			}else{
				NGUITools.SetActive(CheckboxDoubleColorBomb_disable, false);
				NGUITools.SetActive(CheckboxDoubleColorBomb, true);
				return false;
			}
		}
	}

	public int frenzyUnlockLv = 12;
	public GameObject CheckboxFrenzy;
	public GameObject superFrenzyPriceLabel;
	public GameObject CheckboxFrenzy_disable;
	public bool isDisable_Frenzy_editor;
	public bool isDisable_SuperFrenzy{
		get{
			if( GemStatic.playerProfile.GetLv() < frenzyUnlockLv ){ //disable
				NGUITools.SetActive(CheckboxFrenzy_disable, true);
				NGUITools.SetActive(CheckboxFrenzy, false);
				return true;
			}else{
				NGUITools.SetActive(CheckboxFrenzy_disable, false);
				NGUITools.SetActive(CheckboxFrenzy, true);
				return false;
			}
		}
	}

	public GameObject CheckboxLandmark;
	public GameObject landmarkPriceLabel;

	/// <summary>
	/// A price counts toward the coin total of GetPay when its _coin flag is true, and toward the
	/// diamond total when it is false.
	/// </summary>
	public int priceHint = 50;
	public bool priceHint_coin = true;
	public int priceTime = 70;
	public bool priceTime_coin = true;
	public int priceFeverTime = 70;
	public bool priceFeverTime_coin = true;
	public int priceDoubleColorBomb = 120;
	public bool priceDoubleColorBomb_coin = true;
	public int priceFrenzy = 60;
	public bool priceFrenzy_coin = true;

	/// <summary>
	/// A set force flag makes the matching isBuy true whatever the checkbox or level, and GetPay
	/// then charges nothing for that power-up. StopForce clears all five.
	/// </summary>
	public bool forceOpenHint = false;
	public bool forceOpenTime = false;
	public bool forceOpenFeverTime = false;
	public bool forceOpenDoubleColorBomb = false;
	public bool forceOpenFrenzy = false;
	public bool isBuyHint{
		get{
			// && short-circuits, so when the box is unchecked, isDisable_Hint is not read and the
			// checkbox swap does not run here.
			return  (CheckboxHint.GetComponent<UICheckbox>().isChecked && !isDisable_Hint ) || forceOpenHint;
		}
	}
	public bool isBuyTime{
		get{
			return (CheckboxTime.GetComponent<UICheckbox>().isChecked && !isDisable_Time) || forceOpenTime;
		}
	}
	public bool isBuyFeverTime{
		get{
			return (CheckboxFeverTime.GetComponent<UICheckbox>().isChecked && !isDisable_FeverTime) || forceOpenFeverTime;
		}
	}
	public bool isBuyDoubleColorBomb{
		get{
			return (CheckboxDoubleColorBomb.GetComponent<UICheckbox>().isChecked && !isDisable_DoubleColorBomb) || forceOpenDoubleColorBomb;
		}
	}
	public bool isBuyFrenzy{
		get{
			return (CheckboxFrenzy.GetComponent<UICheckbox>().isChecked && !isDisable_SuperFrenzy) || forceOpenFrenzy;
		}
	}
	
	public GameObject closeButton;

	void Start () {
	
	}

	public void StopForce(){
		forceOpenHint = false;
		forceOpenTime = false;
		forceOpenFeverTime = false;
		forceOpenDoubleColorBomb = false;
		forceOpenFrenzy = false;
	}
	
	void Update () {

		// "###,##0" groups thousands and keeps one digit for zero: 1500 becomes "1,500" and 0
		// becomes "0" (the separator follows the current culture).
		hintPriceLabel.GetComponent<UILabel>().text = priceHint.ToString("###,##0");
		feverTimePriceLabel.GetComponent<UILabel>().text = priceFeverTime.ToString("###,##0");
		extraTimePriceLabel.GetComponent<UILabel>().text = priceTime.ToString("###,##0");
		doubleColorBombPriceLabel.GetComponent<UILabel>().text = priceDoubleColorBomb.ToString("###,##0");
		superFrenzyPriceLabel.GetComponent<UILabel>().text = priceFrenzy.ToString("###,##0");
		
		// Reading each getter here also refreshes which checkbox of each pair is visible, once per
		// frame.
		isDisable_Hint_editor = isDisable_Hint;
		isDisable_Time_editor = isDisable_Time;
		isDisable_FeverTime_editor = isDisable_FeverTime;
		isDisable_DoubleBomb_editor = isDisable_DoubleColorBomb;
		isDisable_Frenzy_editor = isDisable_SuperFrenzy;
	}

	/// <summary>
	/// Returns {coin, diamond}. Example: hint checked and paid in coin (50), double color bomb
	/// checked and paid in diamonds (120), nothing else chosen gives {50, 120}. Each isBuy read
	/// reruns the unlock check and its checkbox swap.
	/// </summary>
	public int[] GetPay(){
		int[] pay = new int[2];
		int payCoin = 0;
		int payDiamond = 0;
		if( isBuyHint ){
			Debug.Log("Buy Hint powerup.");
			if(!forceOpenHint){
				if(priceHint_coin){
					payCoin += priceHint;
				}else{
					payDiamond += priceHint;
				}
			}
		}
		if( isBuyTime ){
			Debug.Log("Buy Extra Time powerup.");
			if(!forceOpenTime){
				if(priceTime_coin){
					payCoin += priceTime;
				}else{
					payDiamond += priceTime;
				}
			}
		}
		if( isBuyFeverTime ){
			Debug.Log("Buy Double Color Bomb powerup.");
			if(!forceOpenFeverTime){
				if(priceFeverTime_coin){
					payCoin += priceFeverTime;
				}else{
					payDiamond += priceFeverTime;
				}
			}
		}
		if( isBuyDoubleColorBomb ){
			Debug.Log("Buy Double Color Bomb powerup.");
			if(!forceOpenDoubleColorBomb){
				if(priceDoubleColorBomb_coin){
					payCoin += priceDoubleColorBomb;
				}else{
					payDiamond += priceDoubleColorBomb;
				}
			}
		}
		if( isBuyFrenzy ){
			Debug.Log("Buy SuperFrenzy powerup.");
			if(!forceOpenFrenzy){
				if(priceFrenzy_coin){
					payCoin += priceFrenzy;
				}else{
					payDiamond += priceFrenzy;
				}
			}
		}
		pay[0] = payCoin;
		pay[1] = payDiamond;
		return pay;
	}

	/// <summary>
	/// Builds the list with a comma only between ids, and returns an empty string when nothing is
	/// chosen. Hint and extra time give "powerup_hint,powerup_extratime".
	/// </summary>
	public string GetItem(){
		string item = string.Empty;
		// ---[==> powerup buyItem <==]---
		if( isBuyHint ){
			// Buy Hint
			item += "powerup_hint";
		}
		if( isBuyTime ){
			// Buy Extratime
			if(item != string.Empty){
				item += ",";
			}
			item += "powerup_extratime";
		}
		if( isBuyFeverTime ){
			// Buy Fever Time
			if(item != string.Empty){
				item += ",";
			}
			item += "powerup_fevertime";
		}
		if( isBuyDoubleColorBomb ){
			// Buy Double Color Bomb
			if(item != string.Empty){
				item += ",";
			}
			item += "powerup_double";
		}
		if( isBuyFrenzy ){
			// Buy SuperFrenzy
			if(item != string.Empty){
				item += ",";
			}
			item += "powerup_claws";
		}
		// The landmark and rainbow ids use the same condition as frenzy. Choosing frenzy alone
		// gives "powerup_claws,powerup_landmark,powerup_rainbow".
		if( isBuyFrenzy ){
			// Buy Landmark
			if(item != string.Empty){
				item += ",";
			}
			item += "powerup_landmark";
		}
		if( isBuyFrenzy ){
			// Buy Rainbow
			if(item != string.Empty){
				item += ",";
			}
			item += "powerup_rainbow";
		}
		return item;
	}

	public void SetButtonCallBack(CallBackMethod cb){
		closeButton.GetComponent<ClickCallBack> ().SetCallBack (cb);
	}
}
