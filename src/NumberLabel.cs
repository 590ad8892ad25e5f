/*
 * Animates a UILabel so it counts from its shown number to a new target. Setting num either jumps
 * straight to the target or, for gaps over 15, lets Update add whole steps each frame at a rate
 * set by speedSec until the target is reached.
 */
using UnityEngine;

[RequireComponent(typeof(UILabel))]
public class NumberLabel : MonoBehaviour
{
	int targetNum = 0;
	int _currentNum = 0;
	int offset = 0;
	float accumulated = 0;
	bool isChanging = false;
    bool isStart = false;

    public bool isInstant = false;
    public float speedSec = 1;
    public string prefix = string.Empty;
    float _speedSec
    {
        get { return speedSec; }
    }

    public int num
    {
        get {
            return targetNum;
        }
        set {
            if (targetNum != value)
            {
                targetNum = value;

                if (isInstant)
                {
                    currentNum = targetNum;
                    // isInstant is a one-shot flag that makes only this one change immediate.
                    isInstant = false;
                }
                else
                {

                    if (currentNum != targetNum)
                    {
                        // Stopping first lets UpdateValue restart from the value currently shown,
                        // with a fresh rate.
                        isChanging = false;
                        UpdateValue();
                    }
                }
                
            }
        }
    }

    int currentNum
    {
        get {
            return _currentNum;
        }
        set {
            _currentNum = value;
            // The format groups thousands and keeps at least one digit, so 1234567 shows as
            // 1,234,567 and 0 shows as 0.
            this.gameObject.GetComponent<UILabel>().text = prefix + _currentNum.ToString("###,###,###,##0");
        }
    }

	bool isIncrease
	{
		get
		{
			if (offset > 0)
				return true;
			
			return false;
		}
	}

	void Awake()
	{
        this.gameObject.GetComponent<UILabel>().text = prefix + _currentNum.ToString("###,###,###,##0");
        isStart = true;
	}

	void Update ()
	{
        if (isStart)
        {
		    if (isChanging)
		    {
			    // accumulated gathers fractional counts per frame; only whole steps are applied.
			    accumulated += offset * Time.deltaTime;
			
			    if (isIncrease)
			    {
				    if (accumulated >= 1)
				    {
					    int i = Mathf.FloorToInt(accumulated);
					    accumulated -= i;
					
					    // Overshoot is clamped: the last step lands exactly on targetNum and ends
					    // the animation.
					    if (currentNum+i >= targetNum)
					    {
						    currentNum = targetNum;
						    isChanging = false;
					    }
					    else
					    {
						    currentNum += i;
					    }
				    }
			    }
			    else
			    {
				    if (accumulated <= -1)
				    {
					    // For a negative total FloorToInt rounds down, e.g. -2.3 gives -3, leaving accumulated
					    // at +0.7.
					    int i = Mathf.FloorToInt(accumulated);
					    accumulated -= i;
					
					    if (currentNum+i <= targetNum)
					    {
						    currentNum = targetNum;
						    isChanging = false;
					    }
					    else
					    {
						    currentNum += i;
					    }
				    }
			    }
		    }
        }
        else
        {
            accumulated = 0;
        }
	}
	
	public void UpdateValue()
	{
		accumulated = 0;
		int step = targetNum - currentNum;
		
		// Gaps of 15 or less are applied at once.
		if (Mathf.Abs(step) > 15)
		{
			// offset is counts per second, so the change takes about speedSec seconds; for
			// example, step 100 with speedSec 2 gives 50 per second, and step -100 gives -50.
			offset = Mathf.CeilToInt(step / speedSec);			
			isChanging = true;
		}
		else
		{
			currentNum = targetNum;
		}
	}
}
