/*
 * Marks which of four daily reward slots is current. UpdateReward switches exactly one RewardNode
 * on and the other three off. The close button gets its callback through ClickCallBack.
 */
using UnityEngine;

public class DailyRewardController : MonoBehaviour 
{
	public GameObject day1;
	public GameObject day2;
	public GameObject day3;
	public GameObject day4;
	public GameObject closeButton;

	// Use this for initialization
	void Start () 
	{	
	}
	
	// Update is called once per frame
	void Update () 
	{	
	}

	public void UpdateReward(int index)
	{
		// Zero, negative values and values above 4 fall through without touching any slot.
		if(index > 0)
		{
			switch(index)
			{
			case 1:
				day1.GetComponent<RewardNode>().SetReward(true);
				day2.GetComponent<RewardNode>().SetReward(false);
				day3.GetComponent<RewardNode>().SetReward(false);
				day4.GetComponent<RewardNode>().SetReward(false);
				break;
			case 2:
				day1.GetComponent<RewardNode>().SetReward(false);
				day2.GetComponent<RewardNode>().SetReward(true);
				day3.GetComponent<RewardNode>().SetReward(false);
				day4.GetComponent<RewardNode>().SetReward(false);
				break;
			case 3:
				day1.GetComponent<RewardNode>().SetReward(false);
				day2.GetComponent<RewardNode>().SetReward(false);
				day3.GetComponent<RewardNode>().SetReward(true);
				day4.GetComponent<RewardNode>().SetReward(false);
				break;
			// Reaching the fourth day also reports a full-progress achievement before the slots
			// are set.
			case 4:
				//GameCenter-Archievement daily_reward
				Dravetia.GameCenter.ReportAchievementProgress("swapcats_get_all_dailyreward", 100f);

				day1.GetComponent<RewardNode>().SetReward(false);
				day2.GetComponent<RewardNode>().SetReward(false);
				day3.GetComponent<RewardNode>().SetReward(false);
				day4.GetComponent<RewardNode>().SetReward(true);
				break;
			}
		}
	}

	public void SetButtonCallBack(CallBackMethod cb)
	{
		// ClickCallBack fires the callback once, then ignores clicks until SetCallBack is called
		// again.
		closeButton.GetComponent<ClickCallBack>().SetCallBack(cb);
	}
}
