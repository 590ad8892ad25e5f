/*
 * A send-heart button with a cooldown shown as mm:ss. SetWaitTime starts the countdown. Update
 * ticks it down once per accumulated second of frame time and allows sending when it runs out.
 * OnClick sends the request through Socket only when sending is allowed and the row is not the
 * player's own. It needs a GameObject named "GameController" carrying GameController and
 * ServerRequest components.
 */
using UnityEngine;

public class SendHeartButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(isStart)
		{
			t += Time.deltaTime;
			
			if(_buttonLabel==null)
			{
				// Fetched lazily, because SetWaitTime or Update may run first.
				_buttonLabel = buttonLabel.GetComponent<UILabel>();
			}
			// The label is written before this frame's tick, so it shows the value from before the
			// decrement.
			_buttonLabel.text = min.ToString("00")+":"+sec.ToString("00");
			if(t>=1)
			{
				// Subtracting one, instead of resetting to zero, keeps the leftover fraction for
				// the next second.
				t --;
				sec--;
				if(sec<0)
				{
					sec=59;
					min--;
					// The wait ends when minutes drop below zero, one tick after 00:00 is shown.
					// For example, SetWaitTime(0, 2) shows 00:02, 00:01 and 00:00, and is ready
					// after about 3 seconds.
					if(min<0)
					{
						_buttonLabel.text = "";
						isCanSend = true;
						isStart = false;
					}
				}
			}
			// This still runs on the frame the countdown ends, so the button is re-enabled on that
			// frame.
			if(!isCanSend)
			{
				GetComponent<UIImageButton>().isEnabled = false;
			}
			else
			{
				GetComponent<UIImageButton>().isEnabled = true;
			}
		}
	}

	void OnClick()
	{
		if(isCanSend && !isMySelf)
		{
			GameObject.Find("GameController").GetComponent<GameController>().ShowLoadingMini();
			Debug.Log("Send Heart");
			// The object's name is set to include the target uid before the request is sent.
			name = "SendHeartButton"+uid;
			Socket.RequestSendEnergy(uid, new Socket.SocketCallback(GameObject.Find("GameController").GetComponent<ServerRequest>().OnSendEnergy));
		}
	}

	public void SetUid(string newUid)
	{
		uid = newUid;
	}

	public void SetButton()
	{
		if(isMySelf)
		{
			NGUITools.SetActive(gameObject, false);
		}
		else
		{
			NGUITools.SetActive(gameObject, true);
		}
	}

	public void SetMaxPeriod(int p)
	{
		maxPeriod = p;
	}

	public void SetWaitTime(int m, int s)
	{
		sec = s;
		min = m;
		// (0, 3000) becomes 50:00. Seconds under 60 are kept as given, and minutes are not
		// normalised.
		if(sec>=60)
		{
			min+=sec/60;
			sec = sec%60;
		}

		if(sec>0 || min>0)
		{
			isCanSend = false;
			if(_buttonLabel==null)
			{
				_buttonLabel = buttonLabel.GetComponent<UILabel>();
			}
			// Disables the UIImageButton component itself, not only its isEnabled flag.
			gameObject.GetComponent<UIImageButton>().enabled = false;
			_buttonLabel.text = min.ToString("00")+":"+sec.ToString("00");
			isStart = true;
		}
		else
		{
			// A wait of zero or less makes the button usable at once and stops any running
			// countdown.
			gameObject.GetComponent<UIImageButton>().enabled = true;
			if(_buttonLabel==null)
			{
				_buttonLabel = buttonLabel.GetComponent<UILabel>();
			}
			_buttonLabel.text = "";
			isCanSend = true;
			isStart = false;
			gameObject.GetComponent<UIImageButton>().isEnabled = true;
		}
	}

	public string uid;
	public bool isCanSend;
	public bool isMySelf;

	public GameObject buttonLabel;
	private UILabel _buttonLabel;

	private int min;
	private int sec;
	private float t;
	private bool isStart;

	public int maxPeriod;
}
