/*
 * Animates the level bar after a game. StartPlay loads the player's level and percentage from
 * PlayerProfile along with the experience to add. Update then fills the bar frame by frame, moves
 * to the next level whenever the bar is full, and redraws both labels through UpdatePercentBar.
 */
using UnityEngine;

public class LevelPanelController : MonoBehaviour {

	public GameObject levelLabel;
	public GameObject percentBar;
	public GameObject percentLabel;

	public int lv;
	private float currentPercent;

	private float exp;
	private float currentEXP;
	private float maxEXP;

	private bool isStart;

	private float offset;
	public float speedTime = 1.0f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Gained experience is added at offset times speedTime per second, so the whole gain
		// takes about 1 / speedTime seconds.
		if(isStart) {
			float value = offset * (Time.deltaTime * speedTime);
			currentEXP += value;
			exp -= value;
			if(currentEXP >= maxEXP) {
				// On a full bar the level goes up, the next threshold is computed and the bar
				// starts again from zero.
				lv += 1;
				maxEXP = ((lv * 2) -1) * StandaloneManager.expPerGame;
				currentEXP = 0;
			}
			UpdatePercentBar();
			if(exp <= 0) {
				isStart = false;
			}
		}
	}

	private float ratio {
		get{return currentEXP/maxEXP;}
	}

	public void StartPlay(float addEXP) {
		PlayerProfile playerProfile = GameObject.Find("GameController").GetComponent<PlayerProfile>();

		lv = playerProfile.GetLv();
		currentPercent = playerProfile.playerPercentLv;
		exp = addEXP;
		// Experience needed for a level is (2 * lv - 1) * expPerGame, so level 3 needs 5 *
		// expPerGame.
		maxEXP =((lv * 2) -1) * StandaloneManager.expPerGame;
		// currentPercent is a 0-100 value, so 40 with a maxEXP of 500 starts the bar at 200.
		currentEXP = maxEXP * currentPercent /100;
		// offset keeps the full gain, so the rate per second stays constant while exp runs down.
		offset = exp;

		isStart = true;
	}

	void UpdatePercentBar() {
		levelLabel.GetComponent<UILabel>().text = lv.ToString("###,##0");
		percentBar.GetComponent<UISlider>().sliderValue = ratio;
		float percent = ratio * 100;
		// Fractional percentages get one decimal place and whole ones get none: 42.57 shows as
		// 42.6% and 42 as 42%.
		if(Mathf.Abs(percent - Mathf.Floor(percent)) > 0) {
			percentLabel.GetComponent<UILabel>().text = percent.ToString("###,###,###,##0.#") + "%";
		}else{
			percentLabel.GetComponent<UILabel>().text = percent.ToString("###,###,###,##0") + "%";
		}
	}
}
