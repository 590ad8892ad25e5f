/*
 * Holds the cat in the player's hand and swaps it with a tapped board gem. StartPlay picks a
 * random cat. StartSwap asks GemDestroyer whether the tapped gem matches, then tweens the board
 * gem to the player and the held cat into the board slot. Meanwhile SetGem swaps their block
 * ownership at once. The tween callbacks reset sprites and release the swap lock, and Update
 * detects a board with no playable move and asks GemDestroyer to renew it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Player : MonoBehaviour 
{
	public int score;
	public int move;
	/// <summary>
	/// Counts moves since the board was last found stuck; Update folds it into sum, count and avg,
	/// then resets it.
	/// </summary>
	public int currentMove;
	public float avg;
	public int sum;
	public int count;

	public bool isPlay = false;
	
	private Gem playerGem;
	private Gem tempGem;
	public GemDestroyer gemDestroyer;
	
	private bool isSwap = false;
	private bool isRenew;
	public bool isControl;

	private bool isStart;

	public float swapSpeed
	{
		get
		{
			return GameObject.Find("Board").GetComponent<BoardController>().swapSpeed;
		}
	}

	private int row
	{
		get
		{
			return GameObject.Find("Board").GetComponent<GemDestroyer>().gRow;
		}
	}

	private int column
	{
		get
		{
			return GameObject.Find("Board").GetComponent<GemDestroyer>().gColumn;
		}
	}

	// Use this for initialization
	void Start () {}
	
	public void StartPlay()
	{
		Initialization();
		// isStart is set only after Initialization, so Update cannot check for a stuck board
		// before a held cat exists.
		isStart = true;
	}

	public void StopPlay()
	{
		isStart = false;
		Destroy(playerGem.gameObject);
		playerGem = null;
	}

	public void Initialization()
	{
		isPlay = false;
		score = 0;
		move = 0;
		currentMove = 0;

		avg = 0;
		sum = 0;
		count = 0;
		
		isSwap = false;
		isRenew = false;
		isControl = false;
		playerGem = null;

		// Random.Range with ints excludes the upper bound, so rnd is 0 to 4, one for each colour.
		int rnd = Random.Range(0,5);
		switch(rnd)
		{
		case 0:
			playerGem = new GreenCat(this.transform.position, this.transform.rotation, this.gameObject);
			break;
		case 1:
			playerGem = new BlueCat(this.transform.position, this.transform.rotation, this.gameObject);
			break;
		case 2:
			playerGem = new RedCat(this.transform.position, this.transform.rotation, this.gameObject);
			break;
		case 3:
			playerGem = new WhiteCat(this.transform.position, this.transform.rotation, this.gameObject);
			break;
		case 4:
			playerGem = new YellowCat(this.transform.position, this.transform.rotation, this.gameObject);
			break;
		default:
			playerGem = new GreenCat(this.transform.position, this.transform.rotation, this.gameObject);
			break;
		}

		foreach(Transform child in playerGem.gameObject.transform)
		{
			// Layer 9 is applied only to the held cat's direct children, not to deeper
			// descendants.
			child.gameObject.layer = 9;
		}

		gemDestroyer = GameObject.Find("Board").GetComponent<GemDestroyer>();
		playerGem.gemController.SetSprite (playerGem.type+"_sit");
		playerGem.gameObject.name = "[-1, -1]";

		isPlay = true;
	}
	
	void Update () 
	{
		if(isStart)
		{
			// isRenew stops a second renew from starting until FinishRenew is called, and no swap
			// may be running either.
			if(!CanPlay() && !isSwap && !isRenew)
			{
				isRenew = true;
				count ++;
				sum += currentMove;
				avg = (float)sum / (float)count;
				Debug.Log("No More Move :" + currentMove+"AVG: "+avg);
				currentMove = 0;
				if(!CanPlay())
					StartCoroutine("NewBoard");
			}
		}
	}

	public IEnumerator NewBoard()
	{
		// Yields once so the renew runs on a later frame instead of inside Update.
		yield return new WaitForSeconds(0);
		if(gemDestroyer.isHasType(playerGem.type))
			gemDestroyer.RenewOne();
		else
			gemDestroyer.RenewTwo();
	}

	public void FinishRenew()
	{
		isRenew = false;
	}

	public void ResetValue()
	{
		isControl = false;
		isRenew = false;
		isSwap = false;

		score = 0;
		move = 0;
		currentMove = 0;
		
		avg = 0f;
		sum = 0;
		count = 0;
	}

	public void StartSwap(Gem g)
	{
		// isSwap blocks a new swap until the swap completes, and isControl must have been granted
		// through SetControl.
		if(!isSwap && isControl)
		{
			isSwap = true;

			List<Gem> checkList = CanSwap(g.x, g.y);
			if(checkList != null)
			{
				GemStatic.soundController.PlaySwap();
				GemStatic.board.GetComponent<FrenzyTimer>().GetFrenzy();

				move++;
				currentMove++;
				
				playerGem.isMove = false;
				playerGem.isSwap = true;
				g.isMove = false;
				g.isSwap = true;
				
				if (!g.isSpacial)
				{
					g.gemController.SetSprite(g.type + "_moveout");
				} else {
					g.gemController.SetSprite(g.type + "_moveout_bomb");
				}
				// Both tweens report back to this object, so OnSwapComplete and OnSitComplete run
				// here and not on the gems.
				iTween.MoveTo(g.gameObject, iTween.Hash("x", this.gameObject.transform.position.x,"y", this.gameObject.transform.position.y, 
					"z", this.gameObject.transform.position.z, "easetype", iTween.EaseType.easeOutSine, "speed", swapSpeed, 
					"oncomplete", "OnSwapComplete", "oncompletetarget", this.gameObject));
				
				if(!playerGem.isSpacial)
				{
					playerGem.gemController.SetSprite(playerGem.type + "_movein");
				} else {
					playerGem.gemController.SetSprite(playerGem.type + "_movein_bomb");
				}
				iTween.MoveTo(playerGem.gameObject, iTween.Hash("x", g.gameObject.transform.position.x, 
					"y", g.gameObject.transform.position.y,"z", g.gameObject.transform.position.z,  
					"easetype", iTween.EaseType.easeOutSine, "speed", swapSpeed, 
					"oncomplete", "OnSitComplete", "oncompletetarget", this.gameObject));
				
				SetGem(g);
			}
			else
			{
				// A gem that cannot match plays its miss, and the swap lock is released at once.
				isSwap = false;

				g.PlayMiss();
			}
		}
		else
		{

		}
	}
	
	void OnSitComplete()
	{
		if(!playerGem.isSpacial)
		{
			playerGem.gemController.SetSprite(playerGem.type + "_sit");
		} else {
			playerGem.gemController.SetSprite(playerGem.type + "_sit_bomb");
		}
	}
	
	void OnSwapComplete()
	{
		// A gem destroyed before its flight ends gets no sprite reset or arrival, but the swap
		// lock is still released.
		if(!tempGem.isDestroy)
		{
			OnSitComplete();
			if(!tempGem.isSpacial)
			{
				tempGem.gemController.SetSprite(tempGem.type + "_idle");
			} else {
				tempGem.gemController.SetSprite(tempGem.type + "_bomb");
			}
			tempGem.justSwap = true;
			tempGem.isSwap = false;
			tempGem.currentBlock.GemArrived();
		}
		isSwap = false;
	}
	
	public List<Gem> CanSwap(int x, int y)
	{
		List<Gem> checkList = gemDestroyer.CheckGem(playerGem, x, y);
		if(checkList.Count > 0)
			return checkList;
		else
		{
			playerGem.isCross = false;
			return null;
		}
	}

	public bool CanPlay()
	{
		// While gems are being destroyed, updated or are not all ready, the board counts as
		// playable, so a stuck check only happens on a settled board.
		if(gemDestroyer.destroyGemList.Count > 0 || gemDestroyer.updateGemList.Count > 0 || !gemDestroyer.isAllGemReady())
		{
			return true;
		}
		else
		{
			if(gemDestroyer.isAllGemReady())
			{
				for(int i = 0; i < row; i++)
				{
					for(int j = 0; j < column; j++)
					{
						// A Color gem anywhere on the board counts as a move.
						if(gemDestroyer.CheckGem(playerGem.type, i, j) || gemDestroyer.gem[i,j].type == "Color")
							return true;
					}
				}
				return false;
			}
			return true;
		}
	}
	
	public void SetGem(Gem g)
	{
		Gem temp = playerGem;

		//set Player's currentBlock asign to temp
		playerGem = g;
		// The held cat takes over the tapped gem's block, and the tapped gem's block link is
		// cleared because it now sits in the hand.
		temp.currentBlock = playerGem.currentBlock;
		//remove reference, ready for assign another.
		playerGem.currentBlock = null;

		//set temp
		temp.gameObject.name = "["+temp.x+","+temp.y+"] "+temp.type;
		temp.gameObject.transform.parent = GameObject.Find("Board").transform;
		
		//set player
		playerGem.gameObject.name = "["+playerGem.x+","+playerGem.y+"]";
		playerGem.gameObject.transform.parent = this.transform;

		// The block is told it now holds the former held cat, and tempGem keeps that gem for
		// OnSwapComplete.
		temp.currentBlock.GetGem(temp);
		tempGem = temp;
	}

	public Gem GetPlayerGem()
	{
		return playerGem;
	}

	public void SetControl(bool t)
	{
		isControl = t;
	}

	public bool isHandColor(Gem gem)
	{
		if(gem.type == playerGem.type)
			return true;
		else
			return false;
	}

	public bool isHandColor(string color)
	{
		if(color == playerGem.type)
			return true;
		else
			return false;
	}
}
