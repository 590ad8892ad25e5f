/*
 * Keeps the 7-by-7 grid of Gem references, the score and match detection. Gems enter the grid
 * through GemReady and GemUnReady and are queued by AddUpdateList; after StartPlay, each Update
 * runs CheckUpdateGem, which groups queued gems into runs of three or more, tallies group sizes in
 * num, and destroys each group or pulls it into its power-up gem. The renew methods stop the Board
 * spawner, recolor gems, restart it and, after half a second, send FinishRenew to Player.
 * String-grid checks serve new board generation; the int checks count ready neighbours to score a
 * cell.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GemDestroyer : MonoBehaviour {
	/// <summary>
	/// Score total; only CountDestroyGem adds to it and Initialization zeroes it.
	/// </summary>
	private int numDestroy = 0;
	
	/// <summary>
	/// Static so other code can read the board size without an instance; gRow and gColumn expose
	/// the same values.
	/// </summary>
	static public int row = 7;
	static public int column = 7;
	
	/// <summary>
	/// num[k] counts destroyed groups of k+3 gems: a group of 3 adds to num[0], a group of 5 to
	/// num[2].
	/// </summary>
	public int[] num = new int[15];
	
	public int score { get { return numDestroy; } }
	public int gRow { get { return row; } }
	public int gColumn { get { return column; } }
	
	/// <summary>
	/// Looked up through the Board object on every read, so that object must exist while groups are
	/// joined.
	/// </summary>
	private float joinTime { get { return GameObject.Find("Board").GetComponent<BoardController>().joinTime; } }
	
	public Gem[,] gem;
	/// <summary>
	/// This class only clears these two flags, in Initialization and after each completed renew.
	/// </summary>
	public bool isKnow = false;
	public bool isNoMove = false;
	
	public List<Gem> updateGemList;
	/// <summary>
	/// Each inner list is one matched group; groups are built and drained within one CheckUpdateGem
	/// call.
	/// </summary>
	public List<List<Gem>> destroyGemList;
	
	private bool isStart = false;
	
	// Use this for initialization
	public void Start () {
		
	}
	
	public void StartPlay() {
		// Initialization must come first, since Update reads updateGemList as soon as isStart is
		// true.
		Initialization();
		isStart = true;
	}
	
	public void StopPLay() {
		isStart = false;
	}
	
	public void Initialization() {
		numDestroy = 0;
		isKnow = false;
		isNoMove = false;
		
		num = new int[15];
		// Every cell starts empty and is filled as gems call GemReady.
		gem = new Gem[row, column];
		updateGemList = new List<Gem>();
		destroyGemList = new List<List<Gem>>();
		for (int x = 0; x < row; x++) {
			for (int y = 0; y < column; y++) {
				gem[x,y] = null;
			}
		}
		
		SetScoreLabel();
	}
	
	// Update is called once per frame
	void Update () {
		if (isStart) {
			SetScoreLabel();
			if (updateGemList.Count > 0) CheckUpdateGem();
		}
	}
	
	public bool isHasType(string type) {
		for (int x = 0; x < row; x++) {
			for (int y = 0; y < column; y++) {
				if (gem[x, y] != null && gem[x, y].type == type) return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Recolors one neighbour of the first cell, in row order, holding the player's type. Only the
	/// first in-bounds direction is tried, in the order x+1, x-1, y+1, y-1, so a match at x=6 tries
	/// only x-1; an empty or special neighbour moves the scan on.
	/// </summary>
	public void RenewOne() { //Renew type of player gem
		bool isHas = false;
		Debug.Log("Renew One");
		GameObject.Find("Board").SendMessage("StopSpawner");
		string type = GameObject.Find("Player").GetComponent<Player>().GetPlayerGem().type;
		for (int x = 0; x < row; x++) {
			if (!isHas) {
				for (int y = 0; y < column; y++) {
					if (gem[x,y] != null && gem[x,y].type == type) {
						if (x+1 < row) {
							if (gem[x+1,y] != null && !gem[x+1,y].isSpacial) {
								gem[x+1, y].RandomGem(type);
								isHas = true;
								break;
							}
						} else if (x-1 >= 0) {
							if (gem[x-1,y] != null && !gem[x-1,y].isSpacial) {
								gem[x-1, y].RandomGem(type);
								isHas = true;
								break;
							}
						} else if (y+1 < column) {
							if (gem[x,y+1] != null && !gem[x,y+1].isSpacial) {
								gem[x,y+1].RandomGem(type);
								isHas = true;
								break;
							}
						} else if (y-1 >= 0) {
							if (gem[x,y-1] != null && !gem[x,y-1].isSpacial) {
								gem[x,y-1].RandomGem(type);
								isHas = true;
								break;
							}
						}
					}
				}
			}
		}
		isNoMove = false;
		isKnow = false;
		GameObject.Find("Board").SendMessage("StartSpawner");
		// When no cell qualifies nothing is recolored, but the flags, spawner and FinishRenew
		// still follow.
		StartCoroutine("SendFinish");
	}
	
	/// <summary>
	/// Picks a random cell and recolors it and one neighbour to the player's type; when the pick
	/// has no usable pair, Player tries again on the next frame.
	/// </summary>
	public void RenewTwo() { //Renew to type in 2groups
		bool isNewTwo = false;
		Debug.Log("Renew Two");
		GameObject.Find("Board").SendMessage("StopSpawner");
		string type = GameObject.Find("Player").GetComponent<Player>().GetPlayerGem().type;
		// Integer Random.Range excludes its upper bound, so x and y fall in 0..6.
		int x = Random.Range(0, GemDestroyer.row);
		int y = Random.Range(0, GemDestroyer.column);
		if (gem[x, y] != null && !gem[x,y].isSpacial) {
			// As in RenewOne, only the first in-bounds direction is tried; at x=6 with the cell
			// above empty, the pick fails even if y+1 would work.
			if (x+1 < gRow) {
				if (gem[x+1,y] != null && !gem[x+1,y].isSpacial) {
					gem[x, y].RandomGem(type);
					gem[x+1, y].RandomGem(type);
					isNewTwo = true;
				}
			} else if (x-1 >= 0) {
				if (gem[x-1,y] != null && !gem[x-1,y].isSpacial) {
					gem[x, y].RandomGem(type);
					gem[x-1, y].RandomGem(type);
					isNewTwo = true;
				}
			} else if (y+1 < gColumn) {
				if (gem[x,y+1] != null && !gem[x,y+1].isSpacial) {
					gem[x, y].RandomGem(type);
					gem[x,y+1].RandomGem(type);
					isNewTwo = true;
				}
			} else if (y-1 >= 0) {
				if (gem[x,y-1] != null && !gem[x,y-1].isSpacial) {
					gem[x, y].RandomGem(type);
					gem[x,y-1].RandomGem(type);
					isNewTwo = true;
				}
			}
		}
		
		if (!isNewTwo) {
			// On this path the spawner is not restarted and no flags are cleared here.
			GameObject.Find("Player").GetComponent<Player>().StartCoroutine("NewBoard");
		} else {
			isNoMove = false;
			isKnow = false;
			GameObject.Find("Board").SendMessage("StartSpawner");
			StartCoroutine("SendFinish");
		}
	}
	
	public void ReNewBoard() { //Renew whole board
		GameObject.Find("Board").SendMessage("StopSpawner");
		// Types are planned in a plain string grid, then copied onto every non-null gem; empty
		// cells get nothing.
		string[,] newGem = new string[row, column];
		PreGenGem(newGem);
		CheckPreGem(newGem);
		for (int x = 0; x < row; x++) {
			for (int y = 0; y < column; y++) {
				if (gem[x,y] != null) gem[x,y].RandomGem(newGem[x,y]);
			}
		}
		isNoMove = false;
		isKnow = false;
		GameObject.Find("Board").SendMessage("StartSpawner");
		StartCoroutine("SendFinish");
	}
	
	/// <summary>
	/// True when placing type at some cell of newGem would complete a run of three.
	/// </summary>
	private bool CanPlay(string[,] newGem, string type) {
		for (int x = 0; x < row; x++) {
			for (int y = 0; y < column; y++) {
				if (isBomb(newGem,type,x,y)) {
					return true;
				}
			}
		}
		return false;
	}
	
	private void PreGenGem(string[,] newGem) {
		for (int x = 0; x < row; x++) {
			for (int y = 0; y < column; y++) {
				newGem[x,y] = RandomType();
			}
		}
	}
	
	private void CheckPreGem(string[,] newGem) {
		// Rerolls each cell in row-major order until its own type forms no run. Every run contains
		// its last cell in that order, which is checked after all earlier changes, so the finished
		// grid holds no run.
		for (int x = 0; x < row; x++) {
			for (int y = 0; y < column; y++) {
					while (isBomb(newGem,newGem[x,y],x,y)) {
						newGem[x,y] = RandomType();
						if (!isBomb(newGem,newGem[x,y],x,y)) break;
					}
				}
		}
	}
	
	/// <summary>
	/// Treats (x,y) as holding type whatever the grid says, and reports whether it would join two
	/// or more same-type neighbours in a line.
	/// </summary>
	private bool isBomb(string[,] newBoardGem,string type, int x, int y) {
		int numType = HorizontalCheck(newBoardGem,type,x,y) + VerticalCheck(newBoardGem,type,x,y);
		if (numType > 0) return true;
		return false;
	}
	
	/// <summary>
	/// Counts consecutive matches leftward, then rightward, each stopping at the first different
	/// string. Example: RedCat, RedCat, (nx,ny), RedCat gives 2 + 1 = 3.
	/// </summary>
	private int HorizontalCheck(string[,] newBoardGem, string type, int nx, int ny) {
		int ctType = 0;

		for (int y = ny-1; y >= 0; y-- ) {
			if (newBoardGem[nx,y] == type) ctType++;
			else break;
		}
		
		for (int y = ny+1; y < column; y++ ) {
			if (newBoardGem[nx,y] == type) ctType++;
			else break;
		}

		// Two neighbours plus the cell make a run of three; fewer counts as 0.
		if (ctType >= 2) return ctType;
		return 0;
	}
	
	private int VerticalCheck(string[,] newBoardGem, string type, int nx, int ny) {
		int ctType = 0;

		for (int x = nx-1; x >= 0; x-- ) {
			if (newBoardGem[x,ny] == type) ctType++;
			else break;
		}
		
		for (int x = nx+1; x < row; x++ ) {
			if (newBoardGem[x,ny] == type) ctType++;
			else break;
		}

		if (ctType >= 2) return ctType;
		return 0;
	}
	
	private string RandomType() {
		switch (Random.Range(0,5)) {
			case 0:
				return "GreenCat";
			case 1:
				return "BlueCat";
			case 2:
				return "RedCat";
			case 3:
				return "WhiteCat";
			case 4:
				return "YellowCat";
		}
		return "GreenCat";
	}
	
	public IEnumerator SendFinish() {
		// Half-second delay before Player is told the renew is done.
		yield return new WaitForSeconds(.5f);
		GameObject.Find("Player").SendMessage("FinishRenew");
	}
	
	public void CountDestroyGem(int point) {
		numDestroy += point;
		GameObject.Find("Player").GetComponent<HintTimer>().RestartHint();
	}
	
	public int GetScore() {
		return numDestroy;
	}
	
	public void GemUnReady(int x, int y) {
		// Out-of-range coordinates are logged and the grid is left unchanged.
		if (x >= 0 && y >= 0 && x < row && y < column) {
			gem[x,y] = null;
		} else Debug.Log("Unknown ready:"+x+","+y);
	}
	
	public void GemReady(int x, int y, Gem updateGem) {
		if (x >= 0 && y >= 0 && x < row && y < column) {
			gem[x,y] = updateGem;
		} else Debug.Log("Unknown ready:"+x+","+y);
	}
	
	public bool isAllGemReady() {
		// False as soon as any cell is empty or holds a gem that is not ready.
		for (int x = 0; x < row; x++) {
			for (int y = 0; y < column; y++) {
				if (gem[x,y] != null) {
					if (!gem[x,y].isReady) return false;
				} else {
					return false;
				}
			}
		}
		return true;
	}
	
	public void AddUpdateList(Gem updateGem) {
		// Gems at negative coordinates and Color-type gems are never queued.
		if (updateGem.x >= 0 && updateGem.y >= 0 && updateGem.type != "Color") updateGemList.Add(updateGem);
	}
	
	public void RemoveUpdateList(Gem removeGem) {
		updateGemList.Remove(removeGem);
	}
	
	public void CheckUpdateGem() {
		// Phase one: each ready queued gem gets its runs from CheckGem. A new match becomes a
		// group; a gem already grouped (same x, y and type) merges its runs into that group,
		// skipping gems it already holds by reference.
		foreach(Gem ug in updateGemList) {
			if (ug.x >= 0 && ug.y >= 0 && ug.isReady) {
				List<Gem> sameGem = CheckGem(ug);
				if (sameGem.Count >= 3) { //Check if it isnt in destroy list yet.
					if (!isInDestroyList(ug)) {
						destroyGemList.Add(sameGem);
					} else {
						for (int x = 0; x < destroyGemList.Count; x++) {
							foreach(Gem tg in destroyGemList[x]) {
								if (ug.x == tg.x && ug.y == tg.y && ug.type == tg.type) {
									foreach(Gem g in sameGem) {
										if (destroyGemList[x].IndexOf(g) < 0) destroyGemList[x].Add(g);
									}
									// Pushing x past the count ends the outer for once the break
									// has left the foreach.
									x = destroyGemList.Count + 10; //exit loop
									break; //exit loop
								}
							}
						}
					}
				} //Can't Destroy
			} //Not ready
		}
		// Clearing after the loop means each queued gem is checked once per call.
		updateGemList.Clear();
		
		// Phase two: each gem of a group is given size*30*combo points, e.g. 4 gems at combo 2
		// give 240 each.
		if (destroyGemList.Count > 0) {
			for (int x = 0; x < destroyGemList.Count; x++) {
				num[destroyGemList[x].Count-3]++;
				
				int currentCombo = GameObject.Find("Board").GetComponent<ComboTimer>().combo;
				// A combo of zero or less counts as 1, so it never zeroes the points.
				if (currentCombo <= 0) currentCombo = 1;
				if (!isGetPowerUp(destroyGemList[x])) {
					
					bool isSpacialInGem = false; 
					bool isColorSpacial = false; 
					foreach(Gem tSpace in destroyGemList[x]) {
						if (tSpace.isSpacial) {
							if (tSpace.type == "Color") isColorSpacial = true;
							else isSpacialInGem = true;
						}
					}
					// Bomb sound for a non-Color special gem; normal sound only when no special is
					// present, so a group whose only specials are Color plays neither.
					if (isSpacialInGem) GemStatic.soundController.PlayDestroy("bomb");
					if (!isSpacialInGem && !isColorSpacial) GemStatic.soundController.PlayDestroy("normal");
	
					foreach(Gem g in destroyGemList[x]) {
						if (!g.isDestroy) {
							g.currentBlock.DisplayFirework(g.isSpacial); //Show firework on block
							g.DestroyGem(destroyGemList[x].Count*30 * currentCombo); //Destroy Gem
						}
					}
				} else {
					
					bool isSpacialInGem = false; 
					bool isColorSpacial = false; 
					foreach(Gem tSpace in destroyGemList[x]) {
						if (tSpace.isSpacial) {
							if (tSpace.type == "Color") isColorSpacial = true;
							else isSpacialInGem = true;
						}
					}
					
					Gem powerUpGem = null;
					
					// The first is4 or is5 gem in list order is the target: the others get MoveTo
					// toward it and it gets WaitToDestroy, all with joinTime and the same points.
					foreach(Gem g in destroyGemList[x]) {
						if (g.is4 || g.is5) {
							powerUpGem = g;
							break;
						}
					}
					if (isSpacialInGem) GemStatic.soundController.PlayDestroy("bomb");
					if (!isSpacialInGem && !isColorSpacial) GemStatic.soundController.PlayDestroy("normal");

					foreach(Gem g in destroyGemList[x]) {
						if (g != powerUpGem) {
							g.MoveTo(powerUpGem.gameObject.transform.position, destroyGemList[x].Count*30 * currentCombo, joinTime); //Move to PowerUp-Gem
						} else {
							g.WaitToDestroy(joinTime, destroyGemList[x].Count*30 * currentCombo);//Gem that move to is a PowerUp-Gem 
						}
					}
				}
			}
			destroyGemList.Clear();
		}
	}
	
	public bool isGetPowerUp(List<Gem> l) {
		foreach(Gem g in l) {
			if (g.is4 || g.is5) return true;
		}
		return false;
	}
	
	public void RemoveDestoryList(Gem g) {
		// Walks backwards so removing a group does not shift groups not yet visited.
		for (int x = destroyGemList.Count-1; x >= 0; x--) {
			if (destroyGemList[x].IndexOf(g) >= 0) destroyGemList.Remove(destroyGemList[x]);
		}
	}
	
	public List<Gem> CheckGem(Gem g) { //Check for have same gem at gem[x,y]
		// Collects the horizontal then vertical run through g, neighbours only, then appends g.
		// Order matters: HorizontalCheck sets isCross true on a run and VerticalCheck ANDs with
		// it, so isCross ends true only with runs both ways. numA or numB of 4 sets both is5 and
		// is4; 3 sets is4, only while g is not yet grouped.
		bool isCheck= false;
		List<Gem> foundSameGem = new List<Gem>();
		
		List<Gem> checkA; 
		int numA = 0;
		int numB = 0;
		
		//Check Horizontal
		checkA = HorizontalCheck(g);
		if (checkA != null) {
			isCheck = true;
			numA = checkA.Count;
			foreach(Gem a in checkA) {
			  foundSameGem.Add(a);
			}
		}
		
		//Check Vertical
		checkA = VerticalCheck(g);
		if (checkA != null) {
			isCheck = true;
			numB = checkA.Count;
			foreach(Gem a in checkA) {
			  foundSameGem.Add(a);
			}
		}
		
		if (isCheck) { // if sameGem Found
			GameController tGameController = GameObject.Find("GameController").GetComponent<GameController>();
			
			if ( (numA >= 4 || numB >= 4) && !isInDestroyList(g) ) g.is5 = true;
			if ( (numA >= 3 || numB >= 3) && !isInDestroyList(g) ) g.is4 = true;
			foundSameGem.Add(g);
		}
		return foundSameGem;	
	}
	
	public List<Gem> CheckGem(Gem g, int rx, int ry) { //Check for have same gem at gem[rx,ry]
		// Same as the one-gem form but tests cell (rx,ry) with g's type, as if g stood there;
		// flags still go on g.
		bool isCheck= false;
		List<Gem> foundSameGem = new List<Gem>();
		
		List<Gem> checkA; 
		int numA = 0;
		int numB = 0;
		
		//Check Horizontal
		checkA = HorizontalCheck(g,rx,ry);
		if (checkA != null) {
			isCheck = true;
			numA = checkA.Count;
			foreach(Gem a in checkA) {
			  foundSameGem.Add(a);
			}
		}
		
		//Check Vertical
		checkA = VerticalCheck(g,rx,ry);
		if (checkA != null) {
			isCheck = true;
			numB = checkA.Count;
			foreach(Gem a in checkA) {
			  foundSameGem.Add(a);
			}
		}
		
		if (isCheck) { // if sameGem Found
			GameController tGameController = GameObject.Find("GameController").GetComponent<GameController>();
			
			if ( (numA >= 4 || numB >= 4) && !isInDestroyList(g) ) g.is5 = true;
			if ( (numA >= 3 || numB >= 3) && !isInDestroyList(g) ) g.is4 = true;
			foundSameGem.Add(g);
		}
		return foundSameGem;	
	}
	
	public bool CheckGem(string type, int rx, int ry) {
		// True when type at (rx,ry) would complete a run with ready gems, without touching any
		// flags.
		int numA = 0;
		int numB = 0;
		
		numA = HorizontalCheck(type, rx, ry);
		
		numB = VerticalCheck(type, rx, ry);

		if (numA > 0 || numB > 0) return true;
		return false;
	}
	
	public bool isInDestroyList(Gem g) {
		// Matches on x, y and type, not on the reference.
		foreach(List<Gem> gSet in destroyGemList) {
			for (int x = 0; x < gSet.Count; x++) {
				if ( g.x == gSet[x].x && g.y == gSet[x].y && g.type == gSet[x].type) return true;
			}
		}
		return false;
	}
	
	public List<Gem> HorizontalCheck(Gem g) {
		// Only non-null, ready gems of g's type count, and each side stops at the first gap; under
		// two found returns null and clears isCross.
		bool isA = false;
		bool isB = false;
		List<Gem> foundSameBoard = new List<Gem>();
		
		for (int y = g.y-1; y >= 0; y-- ) {
			if (gem[g.x,y] != null) {
				if (gem[g.x,y].type == g.type && gem[g.x,y].isReady) {
					foundSameBoard.Add(gem[g.x,y]);
					isA = true;
				} else break;
			} else {
				break;
			}
		}
		
		for (int y = g.y+1; y < column; y++ ) {
			if (gem[g.x,y] != null) {
				if (gem[g.x,y].type == g.type && gem[g.x,y].isReady) {
					foundSameBoard.Add(gem[g.x,y]);
					isB = true;
				} else break;
			} else {
				break;
			}
		}
	
		if (foundSameBoard.Count >= 2) {
			g.isCross = isA || isB;
			return foundSameBoard;
		}
		g.isCross = false;
		return null;
	}
	
	public List<Gem> VerticalCheck(Gem g) {
		// Mirror along x; on a run it keeps isCross only if the horizontal check set it.
		bool isA = false;
		bool isB = false;
		List<Gem> foundSameBoard = new List<Gem>();
	
		for (int x = g.x-1; x >= 0; x-- ) {
			if (gem[x,g.y] != null) {
				if (gem[x,g.y].type == g.type && gem[x,g.y].isReady) {
					foundSameBoard.Add(gem[x,g.y]);
					isA = true;
				} else break;
			} else {
				break;
			}
		}
		
		for (int x = g.x+1; x < row; x++ ) {
			if (gem[x,g.y] != null) {
				if (gem[x,g.y].type == g.type && gem[x,g.y].isReady) {
					foundSameBoard.Add(gem[x,g.y]);
					isB= true;
				} else break;
			} else {
				break;
			}
		}
	
		if (foundSameBoard.Count >= 2) {
			g.isCross = (isA || isB) && g.isCross;
			return foundSameBoard;
		}
		g.isCross = false;
		return null;
	}
	
	public List<Gem> HorizontalCheck(Gem g, int rx, int ry) {
		bool isA = false;
		bool isB = false;
		List<Gem> foundSameBoard = new List<Gem>();
		
		for (int y = ry-1; y >= 0; y-- ) {
			if (gem[rx,y] != null) {
				if (gem[rx,y].type == g.type && gem[rx,y].isReady) {
					foundSameBoard.Add(gem[rx,y]);
					isA = true;
				} else break;
			} else {
				break;
			}
		}
		
		for (int y = ry+1; y < column; y++ ) {
			if (gem[rx,y] != null) {
				if (gem[rx,y].type == g.type && gem[rx,y].isReady) {
					foundSameBoard.Add(gem[rx,y]);
					isB = true;
				} else break;
			} else {
				break;
			}
		}
	
		if (foundSameBoard.Count >= 2) {
			g.isCross = isA || isB;
			return foundSameBoard;
		}
		g.isCross = false;
		return null;
	}
	
	public List<Gem> VerticalCheck(Gem g, int rx, int ry) {
		bool isA = false;
		bool isB = false;
		List<Gem> foundSameBoard = new List<Gem>();
	
		for (int x = rx-1; x >= 0; x-- ) {
			if (gem[x,ry] != null) {
				if (gem[x,ry].type == g.type && gem[x,ry].isReady) {
					foundSameBoard.Add(gem[x,ry]);
					isA = true;
				} else break;
			} else {
				break;
			}
		}
		
		for (int x = rx+1; x < row; x++ ) {
			if (gem[x,ry] != null) {
				if (gem[x,ry].type == g.type && gem[x,ry].isReady) {
					foundSameBoard.Add(gem[x,ry]);
					isB= true;
				} else break;
			} else {
				break;
			}
		}
	
		if (foundSameBoard.Count >= 2) {
			g.isCross = (isA || isB) && g.isCross;
			return foundSameBoard;
		}
		g.isCross = false;
		return null;
	}
	
	/// <summary>
	/// Counts same-type ready neighbours of a cell.
	/// </summary>
	public int HorizontalCheck(string type, int xRef, int yRef) {
		int ctType = 0;
		
		for (int y = yRef-1; y >= 0; y-- ) {
			if (gem[xRef,y] != null) {
				if (gem[xRef,y].type == type && gem[xRef,y].isReady) {
					ctType++;
				} else break;
			} else {
				break;
			}
		}
		
		for (int y = yRef+1; y < column; y++ ) {
			if (gem[xRef,y] != null) {
				if (gem[xRef,y].type == type && gem[xRef,y].isReady) {
					ctType++;
				} else break;
			} else {
				break;
			}
		}
	
		// Below two neighbours no run forms, so 0 is returned.
		if (ctType >= 2) {
			return ctType;
		}
		return 0;
	}
	
	public int VerticalCheck(string type, int xRef, int yRef) {
		int ctType = 0;
	
		for (int x = xRef-1; x >= 0; x-- ) {
			if (gem[x,yRef] != null) {
				if (gem[x,yRef].type == type && gem[x,yRef].isReady) {
					ctType++;
				} else break;
			} else break;
		}
		
		for (int x = xRef+1; x < row; x++ ) {
			if (gem[x,yRef] != null) {
				if (gem[x,yRef].type == type && gem[x,yRef].isReady) {
					ctType++;
				} else break;
			} else break;
		}
	
		if (ctType >= 2) {
			return ctType;
		}
		return 0;
	}
	
	
	public int NumSwap(string type, int rx, int ry) {
		// Sum of both counts, each already 0 below two. Example: 2 ready matches to the left and 3
		// above give 5.
		int numA = 0;
		int numB = 0;
		
		numA = HorizontalCheck(type, rx, ry);
			
		numB = VerticalCheck(type, rx, ry);

		
		if (numA > 0 || numB > 0) return numA + numB;
		return 0;
	}
	
	public bool isInUpdateList(Gem g) {
		int index = updateGemList.IndexOf(g);
		if (index >= 0) {
			return true;
		}
		return false;
	}
	
	public void SetScoreLabel() { //Set Label to Action Area
		GemStatic.playerProfile.UpdateCurrentScore();
	}
	
	public void GetRandomBomb() { // Get bomb
		Gem t = GameObject.Find("Player").GetComponent<HintTimer>().FindCantPlay();
		// Does nothing when HintTimer finds no gem.
		if (t == null) return;
		t.isDestroy = true; //make it not to destroy
		t.ChangeToColor(); //turn it to bomb
	}
}
