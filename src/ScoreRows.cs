/*
 * Concrete leaderboard rows. Each constructor only stores data. CreateGameObject spawns the
 * matching prefab, looks up its children by name and fills them in, so a missing child name makes
 * a lookup fail. FriendScore also wires up the send-heart button and its cooldown, GlobalScore
 * carries a rank, and ChallengeScore fills in only the score and the picture.
 */
using UnityEngine;

public class FriendScore : Score {
	public FriendScore(string u,string n,int s,bool myscore, int period, int offset)
	{
		name = n;
		score = s;
		uid = u;
		isMyScore = myscore;
		hasGameObject = false;
		sendEnergyPeriod = period;
		sendEnergyOffset = offset;
	}

	public override void SetButton()
	{
		if(isMyScore)
		{
			sendHeartButton.isMySelf = true;
		}
		else
		{
			sendHeartButton.isMySelf = false;
		}
		sendHeartButton.SetUid(uid);
		sendHeartButton.SetMaxPeriod(sendEnergyPeriod);
		sendHeartButton.SetButton();
		// The countdown starts at period - offset seconds. For example, 3600 - 600 = 3000 shows as
		// 50:00. If offset is not below period, the button is enabled at once.
		sendHeartButton.SetWaitTime(0, sendEnergyPeriod-sendEnergyOffset);
	}

	public override void CreateGameObject()
	{
		hasGameObject = true;
		gameObject = Object.Instantiate(Resources.Load("Score/ScoreObject")) as GameObject;
		nameLabel 			= gameObject.transform.Find("NameLabel").GetComponent<UILabel>();
		scoreLabel 			= gameObject.transform.Find("ScorePointLabel").GetComponent<UILabel>();
		picture				= gameObject.transform.Find("Picture").GetComponent<FacebookImageController>();
		sendHeartButton 	= gameObject.transform.Find("SendHeartButton").GetComponent<SendHeartButton>();
		rankLabel			= gameObject.transform.Find("RankLabel").GetComponent<UILabel>();
		background			= gameObject.transform.Find("Background").gameObject;
		backgroundMe		= gameObject.transform.Find("BackgroundMe").gameObject;
		// These calls must come after the lookups above: SetButton uses sendHeartButton, and
		// SetRank uses gameObject.
		SetName(false);
		SetScore();
		SetButton();
		SetRank();
		SetBg();
		picture.LoadImage(uid);
	}

	int sendEnergyOffset;
	int sendEnergyPeriod;
}

public class GlobalScore : Score {
	public GlobalScore(string u,string n,int s,bool myscore, int r)
	{
		name = n;
		score = s;
		uid = u;
		isMyScore = myscore;
		// Goes through the rank setter, so an r of 0 or less leaves rank at 0.
		rank = r;
		hasGameObject = false;
	}
	
	public override void SetButton()
	{
	}
	
	public override void CreateGameObject()
	{
		hasGameObject = true;
		gameObject = Object.Instantiate(Resources.Load("Score/GlobalScoreObject")) as GameObject;
		nameLabel 			= gameObject.transform.Find("NameLabel").GetComponent<UILabel>();
		scoreLabel 			= gameObject.transform.Find("ScorePointLabel").GetComponent<UILabel>();
		picture				= gameObject.transform.Find("Picture").GetComponent<FacebookImageController>();
		rankLabel			= gameObject.transform.Find("RankLabel").GetComponent<UILabel>();
		background			= gameObject.transform.Find("Background").gameObject;
		backgroundMe		= gameObject.transform.Find("BackgroundMe").gameObject;
		SetName(true);
		SetScore();
		SetRank();
		SetBg();
		picture.LoadImage(uid);
	}
}

public class ChallengeScore : Score {
	public ChallengeScore(string u,string n,int s,bool myscore, bool dummy)
	{
		name = n;
		score = s;
		uid = u;
		isMyScore = myscore;
		isDummy = dummy;
		hasGameObject = false;
	}
	
	public override void SetButton()
	{
	}
	
	public override void CreateGameObject()
	{
		hasGameObject = true;
		gameObject = Object.Instantiate(Resources.Load("Score/ChallengeScoreObject")) as GameObject;
		// Only these two children are looked up, so SetName, SetRank and SetBg would meet null
		// fields on this row.
		scoreLabel 			= gameObject.transform.Find("ScorePointLabel").GetComponent<UILabel>();
		picture				= gameObject.transform.Find("Picture").GetComponent<FacebookImageController>();
		SetScore();
		// Dummy rows load their picture by name instead of by uid.
		if(isDummy)
		{
			LoadDummyImage(name);
		}
		else
		{
			picture.LoadImage(uid);
		}
	}
	
	void LoadDummyImage(string name)
	{
		picture.LoadDummyImage(name);
	}
	
	private bool isDummy;
}
