using UnityEngine;

public class ContinueButton : MonoBehaviour 
{
	//是否被已被按下
	private bool isClick;
	//再次按下所需的等待時間
	private float t;
	private float delaySec = 0.5f;

	// Use this for initialization
	void Start () 
	{	
	}

	// Update is called once per frame
	void Update () 
	{	
		// Blocks repeated presses for delaySec, 0.5 seconds, after a click.
		if(isClick)
		{
			t += Time.deltaTime;
			if(t >= delaySec)
			{
				t = 0f;
				isClick = false;
			}
		}
	}
		
	private void OnClick()
	{
		if(!isClick)
		{
			isClick = true;
			GemStatic.pauseGame.UnPauseGamePlay();
		}
	}

}
