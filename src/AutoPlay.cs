/*
 * Button handler that flips the bot's isPlay flag on each click and shows the new state in the
 * label as "Auto-Play:ON" or "Auto-Play:OFF".
 */
using UnityEngine;

public class AutoPlay : MonoBehaviour {
	public GameObject bot;
	public GameObject autoPlayLabel;
	
	private BotController _bot;
	private UILabel _autoPlayLabel;
	
	private bool isStart = false;
	
	// Use this for initialization
	void Start () {
		_bot = bot.GetComponent<BotController>();
		_autoPlayLabel = autoPlayLabel.GetComponent<UILabel>();
		isStart = true;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnClick() {
		// Clicks that arrive before Start has cached both components do nothing.
		if (isStart) {
			_bot.isPlay = !_bot.isPlay;
			SetButtonLabel(_bot.isPlay);
		}
	}
	
	void SetButtonLabel(bool isOn) {
		string strOn = string.Empty;
		if (isOn) {
			strOn = "ON";
		} else {
			strOn = "OFF";
		}
		_autoPlayLabel.text = "Auto-Play:"+strOn;
	}
}
