/*
 * Builds a ladder of friend scores mixed with four fixed milestone entries, then climbs it as the
 * player's live score rises, awarding coins for each entry passed. StartPlay clears the grid,
 * merges the ServerRequest friend list with the milestones into cList, and snaps the clipped panel
 * to the lowest entry. Update compares the GemDestroyer score with cList[minIndex]. Each pass
 * moves minIndex one step toward 0, grants coins and retargets the panel; later frames animate the
 * panel and then prune passed rows.
 */
using UnityEngine;

using System.Collections.Generic;

public class ChallengeController : MonoBehaviour {
	
	public GameObject challengeListPanelObject;
	private UIPanel challengeListPanel;
	
	public GameObject challengeListUIGridObject;
	private UIGrid challengeListUIGrid;

    /// <summary>
    /// Inspector defaults only. Start replaces both with the panel's actual position and clip
    /// range, which every target offset is added to.
    /// </summary>
    public Vector3 panelPos = new Vector3(-710.5f,-742.5f,0);
    public Vector4 panelClip = new Vector4(242.5f,35,400,85);

    public float moveSpeed = 174;

    private float currentClipRangeY;
    private float currentlocalPositionY;
    private float targetClipRangeY;
    private float targetlocalPositionY;

    
    public GameObject sr;
	private List<Score> cList;
	
	public GameObject board;
	private GemDestroyer gd;
	
	/// <summary>
	/// Index of the next entry to beat. It starts at the last entry and counts down toward 0.
	/// </summary>
	private int minIndex = 0;
	private Score myScore;
	
	private bool isStart = false;
	
	public GameObject goldPanel;

    public GameObject coinSpawnerObject;
    private CoinSpawner coinSpawner;
    public int addCoinPerFriend = 10;
	
	private bool isTopScore;
	
	private int dummyIndex = 1;
	
	private bool isConnected{
		get{ 
			return PlayerManager.identifierType == IdentifierType.Facebook;
		}
	}

	// Use this for initialization
	void Start () {
        coinSpawner = coinSpawnerObject.GetComponent<CoinSpawner>();
		challengeListPanel = challengeListPanelObject.GetComponent<UIPanel>();
		challengeListUIGrid = challengeListUIGridObject.GetComponent<UIGrid>();


        panelPos = new Vector3(challengeListPanelObject.transform.localPosition.x, challengeListPanelObject.transform.localPosition.y, challengeListPanelObject.transform.localPosition.z);
        panelClip = new Vector4(challengeListPanel.clipRange.x, challengeListPanel.clipRange.y, challengeListPanel.clipRange.z, challengeListPanel.clipRange.w);
	}
	
	private void ClearChild(){
		foreach (Transform child in challengeListUIGridObject.transform)
		{
			Destroy(child.gameObject);
		}
	}
	
	/// <summary>
	/// Slots 1–4 give milestones of 1,000,000, 500,000, 250,000 and 50,000, passing true as the
	/// last argument where friend rows pass false. Any other index gives null.
	/// </summary>
	private Score CreateDummy(int index){
		Score newScore = null;
		switch(index){
		
		case 4:
			newScore = new ChallengeScore("1","Cat1",50000,false, true);
			break;
		case 3:
			newScore = new ChallengeScore("2","Cat2",250000,false, true);
			break;
		case 2:
			newScore = new ChallengeScore("3","Cat3",500000,false, true);
			break;
		case 1:
			newScore = new ChallengeScore("4","Cat4",1000000,false, true);
			break;
		}
		return newScore;
	}
	
	/// <summary>
	/// This is read before dummyIndex is incremented, so it yields the threshold of the following
	/// slot. Slot 1 gives 500,000, and slot 4 gives -2, which is below any copied friend score.
	/// </summary>
	private int NextDummyScore(){
		switch(dummyIndex){
		
		case 4:
			return -2;
		case 3:
			return 50000;
		case 2:
			return 250000;
		case 1:
			return 500000;
		default:
			return -2 ;
		}
	}
	
	/// <summary>
	/// Inserts each milestone before the first friend scoring at or below it, appends leftover
	/// milestones, and skips friends scoring 0 or less. Example with friends 600,000 and 100,000:
	/// 1,000,000, 600,000, 500,000, 250,000, 100,000, then 50,000 once the friends run out. The
	/// result is descending when the input is.
	/// </summary>
	private List<Score> CloneScoreList(List<Score> t){
		
		List<Score> newList = new List<Score>();
		dummyIndex = 1;
		int dummyScore = 1000000;
		int index = 0;
		while(index < t.Count || dummyIndex <= 4){
			
			if(index < t.Count){
				if(t[index].score <= dummyScore){
					Score newScore = CreateDummy(dummyIndex);
					
					if(newScore != null){
						newList.Add(newScore);
						newScore.CreateGameObject();
						newScore.gameObject.transform.parent = challengeListUIGridObject.transform;
						newScore.gameObject.transform.localPosition = new Vector3(1,1,1);
						newScore.gameObject.transform.localScale = new Vector3(1,1,1);
					}
					
					// index stays put, so the same friend is compared again with the next, lower
					// threshold.
					dummyScore = NextDummyScore();
					
					dummyIndex++;
				}else if(t[index].score > 0){
					Score newScore = new ChallengeScore(t[index].uid, t[index].name, t[index].score, t[index].isMyScore, false);
					newList.Add(newScore);
					newScore.CreateGameObject();
					newScore.gameObject.transform.parent = challengeListUIGridObject.transform;
					newScore.gameObject.transform.localPosition = new Vector3(1,1,1);
					newScore.gameObject.transform.localScale = new Vector3(1,1,1);
					
					index++;
				}else{
					index++;
				}
			}else{				
				Score newScore = CreateDummy(dummyIndex);
				if(newScore != null){
					newList.Add(newScore);
					newScore.CreateGameObject();
					newScore.gameObject.transform.parent = challengeListUIGridObject.transform;
					newScore.gameObject.transform.localPosition = new Vector3(1,1,1);
					newScore.gameObject.transform.localScale = new Vector3(1,1,1);
				}
				dummyIndex++;
			}
		}
			
		challengeListUIGrid.repositionNow = true;

		return newList;
	}

    private bool isDelete = true;
	
	public void StartPlay(){
		isStart = false;
		
		ClearChild();
		
		cList = CloneScoreList(sr.GetComponent<ServerRequest>().friendList);//create dummy list for score deference
		
		gd = board.GetComponent<GemDestroyer>();
		
		if(cList.Count > 0){
			// Every CloneScoreList entry has a positive score, so this lands on the last index and
			// the climb starts at the bottom.
			minIndex = GetMinScoreIndex();
			isTopScore = false;

            IntialTargetPosition(minIndex);
			isStart = true;
		}
		
	}
	
	public void StopPlay(){
		isStart = false;
		ClearChild();
	}
	
	// Update is called once per frame
	void Update () {
	    if(isStart){
			
            if(!isTopScore) {
                float t = Time.deltaTime;
                // The clip center rises at moveSpeed and snaps down if it is above its target. The
                // position falls at moveSpeed and snaps up if it is below its target. A step that
                // overshoots is corrected by the snap branch on the next frame.
                if(currentClipRangeY != targetClipRangeY || currentlocalPositionY != targetlocalPositionY) {

                    if(currentClipRangeY < targetClipRangeY) {
                        currentClipRangeY += t * moveSpeed;
                    }else if(currentClipRangeY > targetClipRangeY){
                        currentClipRangeY = targetClipRangeY;
                    }
                    if(currentlocalPositionY < targetlocalPositionY){
						currentlocalPositionY = targetlocalPositionY;
					}
					else if(currentlocalPositionY > targetlocalPositionY){
						currentlocalPositionY -= t * moveSpeed;
					}
                    SetCurrentPosition();


                }else if(!isDelete && currentClipRangeY == targetClipRangeY && currentlocalPositionY == targetlocalPositionY) {
                    
                    // Destroys the passed rows after minIndex, stopping at the first row whose
                    // object is already gone.
                    for (int i = minIndex + 1; i < cList.Count; i++ ) {
                        if (cList[i].gameObject != null) {
                            Destroy(cList[i].gameObject);
                        } else {
                            break;
                        }
                    }
                    isDelete = true;
                }
            }

			// At most one entry is passed per frame, so a big score jump climbs several rows over
			// consecutive frames, each granting addCoinPerFriend coins.
			if(currentScore > cList[minIndex].score && !isTopScore){
                minIndex--;
                coinSpawner.GetCoin();
                GemStatic.playerProfile.AddCoin(addCoinPerFriend);
                // Passing index 0 tops the list. minIndex is clamped so the getters stay valid and
                // scrolling stops.
                if(minIndex < 0) {
					isTopScore = true;
					minIndex = 0;
                } else {
                    GetTargetPosition(minIndex);
                    isDelete = false;
				}
			}
		}
	}
	
	public int GetNextFriendScore(){
		if(minIndex >= 0 && minIndex < cList.Count){
			return cList[minIndex].score;
		}
		return -1;
	}
	
	public string GetNextFriendID(){
		if(minIndex >= 0 && minIndex < cList.Count){
			return cList[minIndex].uid;
		}
		return "1";
	}

	private int GetMinScoreIndex(){
		int min = 0;
		for(int i=0;i<cList.Count;i++){
			if(cList[i].score > 0){
				min = i;
			}else{
				Debug.Log(min);
				break;
			}
		}
		return min;
	}
	
	private int currentScore{
		get{
            if(gd != null) {
                return gd.GetScore();
            }else {
                return 0;
            }
		}
	}

    /// <summary>
    /// Row n is offset by n cell heights, moving the clip center down and the panel up by equal
    /// amounts. Example: cellHeight 85 and offset 3 give clip Y panelClip.y - 255 and position Y
    /// panelPos.y + 255. Stepping to offset 2 raises the clip target and lowers the position target
    /// by 85.
    /// </summary>
    private void GetTargetPosition(int offset) {
        float offsetPosition = -(offset * challengeListUIGrid.cellHeight);
        targetClipRangeY = panelClip.y + offsetPosition;
        targetlocalPositionY = panelPos.y - offsetPosition;
    }

    private void IntialTargetPosition(int offset) {
        float offsetPosition = -(offset * challengeListUIGrid.cellHeight);
        targetClipRangeY = panelClip.y + offsetPosition;
        targetlocalPositionY = panelPos.y - offsetPosition;
        currentClipRangeY = targetClipRangeY;
        currentlocalPositionY = targetlocalPositionY;
        challengeListPanel.clipRange = new Vector4(panelClip.x, panelClip.y + offsetPosition, panelClip.z, panelClip.w);
        challengeListPanelObject.transform.localPosition = new Vector3(panelPos.x, panelPos.y - offsetPosition, panelPos.z);
    }

    private void SetCurrentPosition() {
        challengeListPanel.clipRange = new Vector4(panelClip.x, currentClipRangeY, panelClip.z, panelClip.w);
        challengeListPanelObject.transform.localPosition = new Vector3(panelPos.x, currentlocalPositionY, panelPos.z);
    }
}
