/*
 * Counts quick successive GetFrenzy calls and switches into frenzy mode, which BoardController
 * reads to raise speeds. Each call resets the idle timer t. frenzyCount calls with no gap of
 * resetFrenzySec start frenzy, which shows feverFrame and plays a sound. Frenzy lasts frenzySec,
 * or buyFrenzySec when the fever power-up is bought, and then the count clears.
 */
using UnityEngine;

public class FrenzyTimer : MonoBehaviour {
	
	private int currentCount = 0;
	public bool isFrenzy = false;

	public float frenzySec = 4f;
	private float t = 0f;
	private float ft = 0f;

	public float buyFrenzySec = 12f;
	public bool isStart = false;
	public float resetFrenzySec = 2f;
	public int frenzyCount = 5;
	public GameObject feverFrame;

	private bool isPause = false;
	
	public int feverIndex{
		get{
			return currentCount;
		}
	}
	
	// Use this for initialization
	void Start () {
	}

	public void StartPlay()
	{
		Initialization();
		isStart = true;
	}
	
	public void StopPlay()
	{
		isStart = false;
		t = 0f;
		NGUITools.SetActive(feverFrame, false);
	}
	
	public void Initialization()
	{
		isFrenzy = false;
		currentCount = 0;
		t = 0f;
		ft = 0f;
		NGUITools.SetActive(feverFrame, false);
	}
	
	// Update is called once per frame
	void Update () {
		if (isStart && !isPause) {	
			// While in frenzy the idle timer t does not advance, so only the frenzy time ft can
			// end it.
			if (isFrenzy) {
				ft += Time.deltaTime;
				if(GemStatic.powerUpController.isBuyFeverTime)
				{
					if (ft >= buyFrenzySec){
						ft = 0f;
						t = 0f;
						NGUITools.SetActive(feverFrame, false);
						currentCount = 0;
						isFrenzy = false;
					}
				}
				else
				{
					if (ft >= frenzySec){
						ft = 0f;
						t = 0f;
						NGUITools.SetActive(feverFrame, false);
						currentCount = 0;
						isFrenzy = false;
					}
				}
			} else {
				t += Time.deltaTime;	
				if (t >= resetFrenzySec){
					t = 0f;
					currentCount = 0;
				}
			}
		}
	}
	
	public void SetPause(bool t)
	{
		isPause = t;
	}
	
	public void GetFrenzy (){
		t = 0f;
		currentCount ++;
		if (currentCount >= frenzyCount) {
			StartFrenzy();
		}
	}

	public void StartFrenzy(){
		// The guard stops calls made during frenzy from resetting ft, so extra GetFrenzy calls do
		// not lengthen it.
		if (isFrenzy == false) {
			GemStatic.soundControllerObj.SendMessage("PlayFever");
			NGUITools.SetActive(feverFrame, true);
			ft = 0f;
			isFrenzy = true;
		}
	}
}
