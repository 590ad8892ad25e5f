using UnityEngine;

/// <summary>
/// Counts a number label toward its target over about 1/speedSec seconds.
/// </summary>
[RequireComponent(typeof(UILabel))]
public class FloatLabel : MonoBehaviour 
{
	//Increase or Decrease speed
	public float speedSec = 1f;
	public string prefix = string.Empty;
	public string suffix = string.Empty;

	private UILabel myLabel;
	private float targetNum;
	private float _currentNum;
	private float offset;
	private bool isChanging;
	private bool isStart;

	public bool isInstant = false;

	// Use this for initialization
	void Start () 
	{
		myLabel = this.gameObject.GetComponent<UILabel>();
		if(myLabel == null)
		{
			Debug.Log("Error: UILabel Not Found.");
		}

		isStart = true;
	}

	// Update is called once per frame
	void Update () 
	{
		//offset = 17 / 2;	speed = 2	2 / sec
		//17 / sec 
		//0.01667 / sec
		//=> offset X (1/2) X (1/sec)

		//speed = Total / Sec
		//Sec = Total / speed
		//1 / (Total / speed) = 1 X speed / Total = speed / Total 
		//offset X (speed / Total) X (1/sec)
		
		if(isStart)
		{
			if(isChanging)
			{
				// The step is the gap times speedSec and the frame time. With a gap of 100,
				// speedSec 2 and a 0.1 s frame, dt is 20, so it finishes in 0.5 s.
				float dt = (offset * (Time.deltaTime * speedSec));
				if(isIncrease)
				{
					// Snapping to the target when it would be passed keeps the label from
					// overshooting.
					if(currentNum + dt >=targetNum)
					{
						currentNum = targetNum;
						isChanging = false;
					}
					else
					{
						currentNum += dt;
					}
				}
				else
				{
					if(currentNum + dt <=targetNum)
					{
						currentNum = targetNum;
						isChanging = false;
					}
					else
					{
						currentNum += dt;
					}
				}
			}
		}
	}

	public float num
	{
		get
		{
			return targetNum;
		}
		set
		{
			if(targetNum != value)
			{
				targetNum = value;
				// isInstant applies to one assignment only, then turns itself off.
				if(isInstant)
				{
					currentNum = targetNum;
					isInstant = false;
				}
				else if(currentNum != targetNum)
				{
					// Recomputes the step from the current shown value, so a retarget mid-count
					// still finishes in the same time.
					isChanging = false;
					UpdateValue();
				}
			}
		}
	}

	private float currentNum
	{
		get
		{
			return _currentNum;
		}
		set
		{
			_currentNum = value;
			// Whole values print with no decimal and fractions with one, with thousands grouping.
			if(Mathf.Abs(_currentNum - Mathf.Floor(_currentNum)) > 0)
			{
				myLabel.text = prefix + _currentNum.ToString("###,###,###,##0.#") + suffix;
			}
			else
			{
				myLabel.text = prefix + _currentNum.ToString("###,###,###,##0") + suffix;
			}
		}
	}

	public void UpdateValue()
	{
		offset = targetNum - currentNum;

		isChanging = true;
	}

	private bool isIncrease
	{
		get
		{
			if(offset > 0)
			{
				return true;
			}
			else
			{
				return false;
			}
		}
	}
}
