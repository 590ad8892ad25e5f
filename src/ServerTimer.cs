/*
 * Counts down a days/hours/minutes/seconds time read from server JSON and shows days, hours and
 * minutes on three labels. SetServerTime loads the four values and starts the countdown only for a
 * Facebook identifier. Update takes one second off per elapsed second, borrowing across units. For
 * other identifier types, the labels always show dashes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ServerTimer : MonoBehaviour {

	public GameObject dayObject;
	public GameObject hourObject;
	public GameObject minObject;

	private UILabel dayLabel;
	private UILabel hourLabel;
	private UILabel minLabel;
	private bool isStart;

	public int day;
	public int hour;
	public int min;
	private float t;
	/// <summary>
	/// Seconds are not displayed; they only drive the borrow into minutes.
	/// </summary>
	public int sec = -1;

	// Use this for initialization
	void Start () {
		dayLabel = dayObject.GetComponent<UILabel> ();
		hourLabel = hourObject.GetComponent<UILabel> ();
		minLabel = minObject.GetComponent<UILabel> ();
	}
	
	// Update is called once per frame
	void Update () {
		if (isStart) {
			t += Time.deltaTime;
			SetTimeLabel();
			if (t >= 1f) {
				t -= 1f;
				sec--;
				// Borrowing example: 1d 0h 0m 0s ticks to 0d 23h 59m 59s. From 0d 0h 0m 0s, day
				// becomes -1, and for a Facebook identifier the timer stops, pinned at all zeros.
				if (sec < 0){
					sec = 59;
					min--;
					if (min < 0){
						min = 59;
						hour--;
						if (hour < 0){
							hour = 23;
							day--;
							if (day < 0 && PlayerManager.identifierType == IdentifierType.Facebook)
							{
								isStart = false;
								day = 0;
								hour = 0;
								min = 0;
								sec = 0;
								SetTimeLabel();
							}
						}
					}
				}
			}
		}
	}

	public void SetTimeLabel() {
		if (PlayerManager.identifierType == IdentifierType.Facebook)
		{
			// Any negative unit is shown as dashes instead of a number.
			if (day >= 0 && hour >= 0 && min >= 0)
			{
				dayLabel.text = day.ToString("0") + "D";
				hourLabel.text = hour.ToString("00") + "H";
				minLabel.text = min.ToString("00") + "M";
			}
			else
			{
				dayLabel.text = "-D";
				hourLabel.text = "--H";
				minLabel.text = "--M";
			}
		}
		else
		{
			dayLabel.text = "-D";
			hourLabel.text = "--H";
			minLabel.text = "--M";
		}
	}

	public void SetServerTime(string result) {
		// Stopped first, so for a non-Facebook identifier the countdown stays off after a new
		// reply.
		isStart = false;
		IDictionary temp = (IDictionary)MiniJSON.Json.Deserialize(result);
		IDictionary times = (IDictionary)temp["countdown"];
		day = int.Parse (times ["days"].ToString());
		hour = int.Parse (times ["hours"].ToString());
		min = int.Parse (times ["minutes"].ToString());
		sec = int.Parse (times ["seconds"].ToString());

		SetTimeLabel ();
		if (PlayerManager.identifierType == IdentifierType.Facebook)
		{
			isStart = true;
		}
	}
}
