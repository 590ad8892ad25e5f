using UnityEngine;

public class RewardNode : MonoBehaviour {
	public GameObject reward_on;
	public GameObject reward_off;
	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
	    
	}
	
	/// <summary>
	/// Exactly one of the on and off objects ends up active.
	/// </summary>
	public void SetReward(bool t){
		if(t){
			NGUITools.SetActive(reward_on, true);
			NGUITools.SetActive(reward_off, false);
		}else{
			NGUITools.SetActive(reward_on, false);
			NGUITools.SetActive(reward_off, true);
		}
	}
}
