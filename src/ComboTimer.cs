/*
 * Tracks a combo multiplier. Points passed to GetCombo fill a bar; when the bar reaches its
 * threshold, the multiplier rises, the surplus carries over, and the label and slider refresh.
 * StartPlay must run first, since Initialization caches the label and slider components.
 */
using UnityEngine;

public class ComboTimer : MonoBehaviour {

	public GameObject comboLabel;
	private UILabel _comboLabel;
	public GameObject comboBar;
	private UISlider _comboBar;

	private bool isStart = false;
	private bool isPause = false;

	public int combo = 1;
	private int current = 0;
	private int chargeCombo = 0; 
	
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
		isPause = false;
	}
	
	public void Initialization()
	{
		combo = 1;
		current = 0;
		chargeCombo = Mathf.FloorToInt(Mathf.Pow(1.2f, combo)) * 30;
		isPause = false;
		
		_comboLabel = comboLabel.GetComponent<UILabel>();
		_comboBar = comboBar.GetComponent<UISlider>();

		SetCombo();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (isStart && !isPause) {
		}
	}

	public void GetCombo(int num)
	{
		current += num;

		if(current >= chargeCombo)
		{
			current -= chargeCombo;
			combo++;
			// Threshold is floor(1.2^combo) * 30: 30 for combo 1 to 3 and 60 for combo 4. Only one
			// level is gained per call, even if current passes two thresholds.
			chargeCombo = Mathf.FloorToInt(Mathf.Pow(1.2f, combo)) * 30;
		}
		SetCombo();
	}

	/// <summary>
	/// Sets the combo.
	/// </summary>
	private void SetCombo()
	{
		_comboLabel.text = "X"+combo.ToString();
		_comboBar.sliderValue = (float)current/(float)chargeCombo;
	}
	
	public void SetPause(bool t)
	{
		isPause = t;
	} 
	
	public void PauseCombo()
	{
		isStart = !isStart;
	}
}
