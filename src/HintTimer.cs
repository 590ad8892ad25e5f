/*
 * Highlights a board block the held cat can swap with once the player has waited long enough.
 * StartPlay fetches the Player and GemDestroyer and creates the hint list; it must run before
 * StartHint or StopPlay, because Update and ClearHint use them. Update counts time, using
 * fixBoosterHintTimeSec while the hint power-up is bought and showHintTimeSec otherwise. When the
 * wait ends, it shows a hint only if all gems are ready; otherwise it clears the hint and restarts
 * the wait.
 */
using UnityEngine;
using System.Collections.Generic;

public class HintTimer : MonoBehaviour {

	public float showHintTimeSec = 5f;

	public float fixBoosterHintTimeSec = 0.5f;

	private Player p;
	private GemDestroyer gd;

	private bool isStart;
	private bool isPause;

	private float t = 0f;

	private List<Block> hintList;

	private string lastHintBlockName = string.Empty;

	/// <summary>
	/// Read from the board's GemDestroyer on each access, so the grid size is never stored here.
	/// </summary>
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

	public bool isBuyHintPowerUp
	{
		get
		{
			return GameObject.Find("GameController").GetComponent<PowerUpController>().isBuyHint;
		}
	}

	// Use this for initialization
	void Start () 
	{
	}
		

	public void StartPlay()
	{
		Initialization();
	}

	public void StartHint()
	{
		this.isStart = true;
	}

	public void StopPlay()
	{
		this.isStart = false;
		this.t = 0f;
		ClearHint();
	}

	public void Initialization()
	{
		t = 0f;

		p = GameObject.Find("Player").GetComponent<Player>();
		gd = GameObject.Find("Board").GetComponent<GemDestroyer>();

		lastHintBlockName = string.Empty;
		hintList = new List<Block>();
	}

	// Update is called once per frame
	void Update () 
	{
		if(isStart && !isPause)
		{
			t += Time.deltaTime;

			//Power Up 使用時縮短提示時間
			if(isBuyHintPowerUp)
			{
				if(t >= fixBoosterHintTimeSec)
				{
					if(gd.isAllGemReady())
					{
						ShowHint();

						// Subtracting the period keeps the time beyond it; with a 5 s wait and t
						// at 5.2, the next hint comes 4.8 s later.
						t -= fixBoosterHintTimeSec;
						if(t < 0f)
						{
							t = 0f;
						}
					}
					else
					{
						// Gems still moving or resolving cancel this hint and reset the wait to a
						// full period.
						RestartHint();
					}
				}
			}
			else
			{
				if(t >= showHintTimeSec)
				{
					if(gd.isAllGemReady())
					{
						ShowHint();

						t -= showHintTimeSec;
						if(t < 0f)
						{
							t = 0f;
						}
					}
					else
					{
						RestartHint();
					}
				}
			}
		}
	}

	public void SetPause(bool t)
	{
		this.isPause = t;
	}

	public void RestartHint()
	{
		this.isStart = true;
		ClearHint();
		t = 0f;
	}
		
	public void ShowHint()
	{
		List<Block> fbList = null;

		if(isBuyHintPowerUp)
		{
			fbList = FindHint(p.GetPlayerGem().type);
		}
		else
		{
			fbList = FindHint(p.GetPlayerGem().type);
		}

		if(fbList.Count > 0)
		{
			ClearHint();
			foreach(Block blk in fbList)
			{
				hintList.Add(blk);
				blk.DisplayHint(true);

				// The hint sound plays only when a hinted block differs from the one hinted last,
				// so showing the same block again stays silent.
				if(lastHintBlockName == string.Empty)
				{
					GemStatic.soundController.PlayHint();
					lastHintBlockName = blk.name;
				}
				else
				{
					if(blk.name != lastHintBlockName)
					{
						GemStatic.soundController.PlayHint();
						lastHintBlockName = blk.name;
					}
				}
			}
		}
		else
		{
			Debug.Log("Error: No Hint Found!!");
		}
	}

	/// <summary>
	/// Turns off every highlighted block and empties the list.
	/// </summary>
	private void ClearHint()
	{
		if(hintList.Count > 0)
		{
			foreach(Block blk in hintList)
			{
				blk.DisplayHint(false);
			}
		}
		hintList.Clear();
	}

	private List<Block> FindAllHint(string type)
	{
		List<Block> fbList = new List<Block>();
		for(int i = 0; i < row; i++)
		{
			for(int j = 0; j < column; j++)
			{
				if(gd.gem[i,j] != null)
				{
					if(gd.NumSwap(type, i, j) > 0 || gd.gem[i,j].type == "Color")
					{
						fbList.Add(gd.gem[i,j].currentBlock);
					}
				}
			}
		}
		return fbList;
	}

	/// <summary>
	/// Scans rows, then columns, and returns a list holding only the first block whose gem can swap
	/// with the given type or is a Color gem; the list is empty when there is none.
	/// </summary>
	private List<Block> FindHint(string type)
	{
		List<Block> fbList = new List<Block>();
		for(int i = 0; i < row; i++)
		{
			for(int j = 0; j < column; j++)
			{
				if(gd.gem[i,j] != null)
				{
					if(gd.NumSwap(type, i, j) > 0 || gd.gem[i,j].type == "Color")
					{
						fbList.Add(gd.gem[i,j].currentBlock);
						return fbList;
					}
				}
			}
		}
		return fbList;
	}

	/// <summary>
	/// Picks a random gem the held cat cannot swap with, skipping special, updating, destroying and
	/// same-type gems; null when there is none.
	/// </summary>
	public Gem FindCantPlay()
	{
		Player p = GameObject.Find("Player").GetComponent<Player>();
		List<Gem> fbList = new List<Gem>();
		for(int i = 0; i < row; i++)
		{
			for(int j = 0; j < column; j++)
			{
				if(gd.gem[i,j] != null)
				{
					if(gd.NumSwap(this.p.GetPlayerGem().type, i, j) <= 0
						 && !gd.gem[i,j].isSpacial 
						 && !gd.isInUpdateList(gd.gem[i,j])
						 && !gd.isInDestroyList(gd.gem[i,j])
						 && !p.isHandColor(gd.gem[i,j]))
					{
						fbList.Add(gd.gem[i,j]);
					}
				}
			}
		}
		if(fbList.Count > 0)
		{
			// Random.Range with int arguments excludes the upper bound, so every index it returns
			// is valid for the list.
			int rNum = Random.Range(0, fbList.Count);
			return fbList[rNum];
		}
		else
		{
			return null;
		}
	}
}//End Class
