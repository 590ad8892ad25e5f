/*
 * Each Gem pairs a cat GameObject with its GemController and sits in the shared grid
 * GemStatic.gemDestroyer.gem[x,y], whose first index runs below gRow and second below gColumn.
 * Destruction runs in two stages. DestroyGem first checks readiness, sets isDestroy, counts combo
 * and score, runs the area logic and starts the controller's destroy animation. FinishDestroy
 * later either replaces the gem in its block with a bomb or empties the block. Every area pattern
 * removes its targets from the update list, shows a firework and calls their DestroyGem, so one
 * clear can chain through the board; isDestroy stops any gem from being processed twice.
 */
using UnityEngine;

/// <summary>
/// Base for all cat kinds; each subclass decides which destroy logic it runs and what replaces it
/// when FinishDestroy is called.
/// </summary>
public abstract class Gem
{
	/// <summary>
	/// The instantiated prefab; subclass constructors create it and Object.Destroy releases it once
	/// the gem is replaced or removed.
	/// </summary>
	protected GameObject _gemGameObject;
	/// <summary>
	/// Component taken from the prefab and linked back with LinkGem; it holds position, block,
	/// movement and animation state, which the properties below read through.
	/// </summary>
	protected GemController _gemController;
	/// <summary>
	/// Colour name such as "GreenCat"; bombs keep their base colour, so DestroySameColor matches
	/// both plain and bomb gems of a colour.
	/// </summary>
	private string _type;
	/// <summary>
	/// Set as soon as destruction starts; every readiness check includes it, so later DestroyGem
	/// calls on the same gem do nothing.
	/// </summary>
	public bool isDestroy;
	/// <summary>
	/// is4 and is5 are read only in FinishDestroy, and is5 wins when both are set.
	/// </summary>
	public bool is4;
	public bool is5;
	/// <summary>
	/// Makes the destroy logic add a row-and-column clear, or a three-wide one in bought frenzy.
	/// </summary>
	public bool isCross;
	/// <summary>
	/// Chooses the "_bomb" sprite suffix in FinishRandomGem and is passed to DisplayFirework for
	/// each destroyed gem.
	/// </summary>
	public bool isSpacial;
	/// <summary>
	/// Adds a DestroyAround blast for plain cats during frenzy, and gates the bomb branch in bought
	/// frenzy.
	/// </summary>
	public bool justSwap;
	public bool isSwap;
	public abstract void RandomGem(string newColor);
	public abstract void DestroyGem(int score);
	public abstract void FinishDestroy();
	public abstract void OnClick();

	public GameObject gameObject
	{
		get {return this._gemGameObject;}
	}

	public GemController gemController
	{
		get {return this._gemController;}
	}

	/// <summary>
	/// Forwards straight to the controller with no null guard, unlike x, y and isMove.
	/// </summary>
	public Block currentBlock
	{
		get {return _gemController.currentBlock;}
		set {_gemController.currentBlock = value;}
	}

	/// <summary>
	/// Yields -1 without a controller; the area methods index the grid with x and y directly, so
	/// they need a linked gem.
	/// </summary>
	public int x
	{
		get 
		{
			if(this._gemController != null)
			{
				return this._gemController.x;
			}else
				return -1;
		}
	}

	public int y
	{
		get 
		{
			if(this._gemController != null)
			{
				return this._gemController.y;
			}else
				return -1;
		}
	}

	public string type
	{
		get {return this._type;}
		set {this._type = value;}
	}

	/// <summary>
	/// Uses the same test as isReadyToDestroy: not destroyed, moving, swapping or playing a
	/// one-shot animation.
	/// </summary>
	public bool isReady
	{
		get { return !isDestroy && !isMove && !isSwap && !isPlayNonRepeatedAnimation;}
	}

	public bool isReadyToDestroy
	{
		get {return !isDestroy && !isMove && !isSwap && !isPlayNonRepeatedAnimation;}
	}

	/// <summary>
	/// Leaves out isMove, so a gem already moving still counts as ready to move.
	/// </summary>
	public bool isReadyToMove
	{
		get {return !isSwap && !isDestroy && !isPlayNonRepeatedAnimation;}
	}

	public bool isMove
	{
		get 
		{
			if(this._gemController != null)
			{
				return this._gemController.isMove;
			}else
				return false;
		}
		// Without a controller the assignment is dropped silently.
		set 
		{
			if(this._gemController != null)
			{
				this._gemController.isMove = value;
			}
		}
	}
	
	public bool isPlayNonRepeatedAnimation
	{
		get
		{
			if(this._gemController != null)
			{
				return this._gemController.isPlayNonRepeatedAnimation;
			}else
				return false;
		}
	}

	/// <summary>
	/// Applies a colour chosen earlier: type "RedCat" on a plain gem gives sprite "RedCat_idle", on
	/// a special gem "RedCat_bomb", and the object is renamed e.g. "[2,3] RedCat".
	/// </summary>
	public void FinishRandomGem(string newColor)
	{
		this.type = newColor;
		if(isSpacial)
			this._gemController.SetSprite(this.type + "_bomb");
		else
			this._gemController.SetSprite(this.type + "_idle");
		gameObject.name = "[" + x + "," + y + "] " + type;
	}

	public void BounceFloor()
	{
		gemController.PlayBounce();
	}

	public void PlayMiss()
	{
		gemController.PlayMiss();
	}
	
	/// <summary>
	/// Swaps this gem for a ColorCatBomb in the same block. isDestroy is set first so area logic
	/// skips this gem; unlike FinishDestroy, the new gem's currentBlock is not assigned and it is
	/// not put on the update list.
	/// </summary>
	public void ChangeToColor()
	{
		isDestroy = true;
		Debug.Log(gameObject.name + " change to RandomBomb.");
		Gem b = new ColorCatBomb(currentBlock.gameObject.transform.position, currentBlock.gameObject.transform.rotation, GemStatic.board);
		_gemController.currentBlock.GetGem(b);
		Object.Destroy(_gemGameObject);
	}

	/// <summary>
	/// Random.Range with int bounds excludes the maximum, so it draws 0 to 4 evenly and the empty
	/// default is never returned.
	/// </summary>
	protected string RandomColor()
	{
		string newColor = string.Empty;
		
		switch(Random.Range(0,5))
		{
		case 0:newColor = "GreenCat";break;
		case 1:newColor = "BlueCat";break;
		case 2:newColor = "RedCat";break;
		case 3:newColor = "WhiteCat";break;
		case 4:newColor = "YellowCat";break;
		}
		
		return newColor;
	}
	
	/// <summary>
	/// Draws like RandomColor but retries by recursion while the player reports the colour as a
	/// hand colour.
	/// </summary>
	protected string RandomNonHandColor()
	{
		string newColor = string.Empty;

		switch(Random.Range(0,5))
		{
		case 0:newColor = "GreenCat";break;
		case 1:newColor = "BlueCat";break;
		case 2:newColor = "RedCat";break;
		case 3:newColor = "WhiteCat";break;
		case 4:newColor = "YellowCat";break;
		}

		if(!GemStatic.player.isHandColor(newColor))
			return newColor;
		
		return RandomNonHandColor();
	}

	/// <summary>
	/// Clears the three-wide band of first indices x-1..x+1 at every second index except y. The gem
	/// itself and (x±1,y) are kept. The two single checks repeat the first step of each loop; the
	/// repeated DestroyGem returns at once because isDestroy is already set.
	/// </summary>
	public void Destroy3h(int score)
	{
		GemDestroyer gemD = GemStatic.gemDestroyer;
		
		if(y-1>=0&&gemD.gem[x,y-1] != null)
		{
			gemD.RemoveUpdateList(gemD.gem[x,y-1]);
			gemD.gem[x,y-1].currentBlock.DisplayFirework(gemD.gem[x,y-1].isSpacial);
			gemD.gem[x,y-1].DestroyGem(score);
		}
		
		if(y+1<gemD.gColumn&&gemD.gem[x,y+1] != null)
		{
			gemD.RemoveUpdateList(gemD.gem[x,y+1]);
			gemD.gem[x,y+1].currentBlock.DisplayFirework(gemD.gem[x,y+1].isSpacial);
			gemD.gem[x,y+1].DestroyGem(score);
		}
		
		// Runs toward index 0; x-1 and x+1 are bounds-checked, but x itself is assumed valid.
		for(int i=y-1;i>=0;i--)
		{
			if(x-1>=0&&gemD.gem[x-1,i] != null)
			{
				gemD.RemoveUpdateList(gemD.gem[x-1,i]);
				gemD.gem[x-1,i].currentBlock.DisplayFirework(gemD.gem[x-1,i].isSpacial);
				gemD.gem[x-1,i].DestroyGem(score);
			}
			if(gemD.gem[x,i] != null)
			{
				gemD.RemoveUpdateList(gemD.gem[x,i]);
				gemD.gem[x,i].currentBlock.DisplayFirework(gemD.gem[x,i].isSpacial);
				gemD.gem[x,i].DestroyGem(score);
			}
			if(x+1<=(gemD.gRow-1)&&gemD.gem[x+1,i] != null)
			{
				gemD.RemoveUpdateList(gemD.gem[x+1,i]);
				gemD.gem[x+1,i].currentBlock.DisplayFirework(gemD.gem[x+1,i].isSpacial);
				gemD.gem[x+1,i].DestroyGem(score);
			}
		}
		
		for(int i=y+1;i<gemD.gColumn;i++)
		{
			if(x-1>=0&&gemD.gem[x-1,i] != null)
			{
				gemD.RemoveUpdateList(gemD.gem[x-1,i]);
				gemD.gem[x-1,i].currentBlock.DisplayFirework(gemD.gem[x-1,i].isSpacial);
				gemD.gem[x-1,i].DestroyGem(score);
			}
			if(gemD.gem[x,i] != null)
			{
				gemD.RemoveUpdateList(gemD.gem[x,i]);
				gemD.gem[x,i].currentBlock.DisplayFirework(gemD.gem[x,i].isSpacial);
				gemD.gem[x,i].DestroyGem(score);
			}
			if(x+1<=(gemD.gRow-1)&&gemD.gem[x+1,i] != null)
			{
				gemD.RemoveUpdateList(gemD.gem[x+1,i]);
				gemD.gem[x+1,i].currentBlock.DisplayFirework(gemD.gem[x+1,i].isSpacial);
				gemD.gem[x+1,i].DestroyGem(score);
			}
		}
	}
	/// <summary>
	/// Despite the band in Destroy3h, this clears only the single line of cells (i,y) for every i
	/// other than x. The explicit x-1 and x+1 checks repeat the first loop steps.
	/// </summary>
	public void Destroy3v(int score)
	{
		GemDestroyer gemD = GemStatic.gemDestroyer;
		
		if(x-1>=0&&gemD.gem[x-1,y] != null)
		{
			gemD.RemoveUpdateList(gemD.gem[x-1,y]);
			gemD.gem[x-1,y].currentBlock.DisplayFirework(gemD.gem[x-1,y].isSpacial);
			gemD.gem[x-1,y].DestroyGem(score);
		}
		
		if(x+1<gemD.gRow&&gemD.gem[x+1,y] != null)
		{
			gemD.RemoveUpdateList(gemD.gem[x+1,y]);
			gemD.gem[x+1,y].currentBlock.DisplayFirework(gemD.gem[x+1,y].isSpacial);
			gemD.gem[x+1,y].DestroyGem(score);
		}
		
		for(int i=x-1;i>=0;i--)
		{
			if(gemD.gem[i,y] != null)
			{
				gemD.RemoveUpdateList(gemD.gem[i,y]);
				gemD.gem[i,y].currentBlock.DisplayFirework(gemD.gem[i,y].isSpacial);
				gemD.gem[i,y].DestroyGem(score);
			}
		}
		
		for(int i=x+1;i<gemD.gRow;i++)
		{
			if(gemD.gem[i,y] != null)
			{
				gemD.RemoveUpdateList(gemD.gem[i,y]);
				gemD.gem[i,y].currentBlock.DisplayFirework(gemD.gem[i,y].isSpacial);
				gemD.gem[i,y].DestroyGem(score);
			}
		}
	}
	/// <summary>
	/// Clears the full line through the gem on both axes but not the gem itself; on a 7x7 grid that
	/// is up to 12 gems.
	/// </summary>
	public void DestroyCross(int score)
	{
		GemStatic.soundControllerObj.SendMessage("PlayCross");
		GemDestroyer gemD = GemStatic.gemDestroyer;
		
		for(int i=x-1;i>=0;i--)
		{
			if(gemD.gem[i,y] != null)
			{
				gemD.RemoveUpdateList(gemD.gem[i,y]);
				gemD.gem[i,y].currentBlock.DisplayFirework(gemD.gem[i,y].isSpacial);
				gemD.gem[i,y].DestroyGem(score);
			}
		}
		
		for(int i=x+1;i<gemD.gRow;i++)
		{
			if(gemD.gem[i,y] != null)
			{
				gemD.RemoveUpdateList(gemD.gem[i,y]);
				gemD.gem[i,y].currentBlock.DisplayFirework(gemD.gem[i,y].isSpacial);
				gemD.gem[i,y].DestroyGem(score);
			}
		}
		
		for(int i=y-1;i>=0;i--)
		{
			if(gemD.gem[x,i] != null)
			{
				gemD.RemoveUpdateList(gemD.gem[x,i]);
				gemD.gem[x,i].currentBlock.DisplayFirework(gemD.gem[x,i].isSpacial);
				gemD.gem[x,i].DestroyGem(score);
			}
		}
		
		for(int i=y+1;i<gemD.gColumn;i++)
		{
			if(gemD.gem[x,i] != null)
			{
				gemD.RemoveUpdateList(gemD.gem[x,i]);
				gemD.gem[x,i].currentBlock.DisplayFirework(gemD.gem[x,i].isSpacial);
				gemD.gem[x,i].DestroyGem(score);
			}
		}
	}
	/// <summary>
	/// Clears a three-wide cross. DestroyAround takes the 3x3 ring, then the loops start two cells
	/// out with band width three. At (3,3) on a 7x7 grid that is 8 + 12 + 12 = 32 cells, every cell
	/// of the cross except the gem itself.
	/// </summary>
	public void DestroySuperCross(int score)
	{
		GemStatic.soundControllerObj.SendMessage("PlayCross");
		GemDestroyer gemD = GemStatic.gemDestroyer;
		
		DestroyAround(score);
		
		for(int i=x-2;i>=0;i--)
		{
			if(y-1>=0&&gemD.gem[i,y-1] != null)
			{
				gemD.RemoveUpdateList(gemD.gem[i,y-1]);
				gemD.gem[i,y-1].currentBlock.DisplayFirework(gemD.gem[i,y-1].isSpacial);
				gemD.gem[i,y-1].DestroyGem(score);
			}
			if(gemD.gem[i,y] != null)
			{
				gemD.RemoveUpdateList(gemD.gem[i,y]);
				gemD.gem[i,y].currentBlock.DisplayFirework(gemD.gem[i,y].isSpacial);
				gemD.gem[i,y].DestroyGem(score);
			}
			if(y+1<=(gemD.gColumn-1)&&gemD.gem[i,y+1] != null)
			{
				gemD.RemoveUpdateList(gemD.gem[i,y+1]);
				gemD.gem[i,y+1].currentBlock.DisplayFirework(gemD.gem[i,y+1].isSpacial);
				gemD.gem[i,y+1].DestroyGem(score);
			}
		}
		
		for(int i=x+2;i<gemD.gRow;i++)
		{
			if(y-1>=0&&gemD.gem[i,y-1] != null)
			{
				gemD.RemoveUpdateList(gemD.gem[i,y-1]);
				gemD.gem[i,y-1].currentBlock.DisplayFirework(gemD.gem[i,y-1].isSpacial);
				gemD.gem[i,y-1].DestroyGem(score);
			}
			if(gemD.gem[i,y] != null)
			{
				gemD.RemoveUpdateList(gemD.gem[i,y]);
				gemD.gem[i,y].currentBlock.DisplayFirework(gemD.gem[i,y].isSpacial);
				gemD.gem[i,y].DestroyGem(score);
			}
			if(y+1<=(gemD.gColumn-1)&&gemD.gem[i,y+1] != null)
			{
				gemD.RemoveUpdateList(gemD.gem[i,y+1]);
				gemD.gem[i,y+1].currentBlock.DisplayFirework(gemD.gem[i,y+1].isSpacial);
				gemD.gem[i,y+1].DestroyGem(score);
			}
		}
		
		// The x-1 and x+1 guards keep the band inside gRow at the board edges.
		for(int i=y-2;i>=0;i--)
		{
			if(x-1>=0&&gemD.gem[x-1,i] != null)
			{
				gemD.RemoveUpdateList(gemD.gem[x-1,i]);
				gemD.gem[x-1,i].currentBlock.DisplayFirework(gemD.gem[x-1,i].isSpacial);
				gemD.gem[x-1,i].DestroyGem(score);
			}
			if(gemD.gem[x,i] != null)
			{
				gemD.RemoveUpdateList(gemD.gem[x,i]);
				gemD.gem[x,i].currentBlock.DisplayFirework(gemD.gem[x,i].isSpacial);
				gemD.gem[x,i].DestroyGem(score);
			}
			if(x+1<=(gemD.gRow-1)&&gemD.gem[x+1,i] != null)
			{
				gemD.RemoveUpdateList(gemD.gem[x+1,i]);
				gemD.gem[x+1,i].currentBlock.DisplayFirework(gemD.gem[x+1,i].isSpacial);
				gemD.gem[x+1,i].DestroyGem(score);
			}
		}
		
		for(int i=y+2;i<gemD.gColumn;i++)
		{
			if(x-1>=0&&gemD.gem[x-1,i] != null)
			{
				gemD.RemoveUpdateList(gemD.gem[x-1,i]);
				gemD.gem[x-1,i].currentBlock.DisplayFirework(gemD.gem[x-1,i].isSpacial);
				gemD.gem[x-1,i].DestroyGem(score);
			}
			if(gemD.gem[x,i] != null)
			{
				gemD.RemoveUpdateList(gemD.gem[x,i]);
				gemD.gem[x,i].currentBlock.DisplayFirework(gemD.gem[x,i].isSpacial);
				gemD.gem[x,i].DestroyGem(score);
			}
			if(x+1<=(gemD.gRow-1)&&gemD.gem[x+1,i] != null)
			{
				gemD.RemoveUpdateList(gemD.gem[x+1,i]);
				gemD.gem[x+1,i].currentBlock.DisplayFirework(gemD.gem[x+1,i].isSpacial);
				gemD.gem[x+1,i].DestroyGem(score);
			}
		}
	}
	/// <summary>
	/// Scans the whole grid from the highest indices down and destroys every gem whose type equals
	/// this one, bombs of the same colour included. The gem's own DestroyGem skips itself if it is
	/// already destroying.
	/// </summary>
	public void DestroySameColor(int score)
	{
		GemDestroyer gemD = GemStatic.gemDestroyer;
		
		for(int i=gemD.gRow-1;i>=0;i--)
		{
			for(int j=gemD.gColumn-1;j>=0;j--)
			{
				if(gemD.gem[i,j] != null)
				{
					if(gemD.gem[i,j].type == type)
					{
						gemD.RemoveUpdateList(gemD.gem[i,j]);
						gemD.gem[i,j].currentBlock.DisplayFirework(gemD.gem[i,j].isSpacial);
						gemD.gem[i,j].DestroyGem(score);
					}
				}
			}
		}
	}
	/// <summary>
	/// Hits the eight neighbours. Unlike the line clears, it checks isDestroy before the firework,
	/// so gems already destroying get no second firework. RemoveUpdateList is still called for
	/// them.
	/// </summary>
	public void DestroyAround(int score)
	{
		GemDestroyer gemD = GemStatic.gemDestroyer;
		
		// Each side's three cells are tested only when that column exists; the up and down cells
		// are handled last.
		if(x+1<gemD.gRow)
		{
			if(gemD.gem[x+1,y] != null)
			{
				gemD.RemoveUpdateList(gemD.gem[x+1,y]);
				if(!gemD.gem[x+1,y].isDestroy)
				{
					gemD.gem[x+1,y].currentBlock.DisplayFirework(gemD.gem[x+1,y].isSpacial);
					gemD.gem[x+1,y].DestroyGem(score);
				}
			}
			
			if(y+1<gemD.gColumn&&gemD.gem[x+1,y+1] != null)
			{
				gemD.RemoveUpdateList(gemD.gem[x+1,y+1]);
				if(!gemD.gem[x+1,y+1].isDestroy)
				{
					gemD.gem[x+1,y+1].currentBlock.DisplayFirework(gemD.gem[x+1,y+1].isSpacial);
					gemD.gem[x+1,y+1].DestroyGem(score);
				}
			}
			
			if(y-1>=0&&gemD.gem[x+1,y-1] != null)
			{
				gemD.RemoveUpdateList(gemD.gem[x+1,y-1]);
				if(!gemD.gem[x+1,y-1].isDestroy)
				{
					gemD.gem[x+1,y-1].currentBlock.DisplayFirework(gemD.gem[x+1,y-1].isSpacial);
					gemD.gem[x+1,y-1].DestroyGem(score);
				}
			}
		}
		
		if(x-1>=0)
		{
			if(gemD.gem[x-1,y] != null)
			{
				gemD.RemoveUpdateList(gemD.gem[x-1,y]);
				if(!gemD.gem[x-1,y].isDestroy)
				{
					gemD.gem[x-1,y].currentBlock.DisplayFirework(gemD.gem[x-1,y].isSpacial);
					gemD.gem[x-1,y].DestroyGem(score);
				}
			}
			
			if(y+1<gemD.gColumn&&gemD.gem[x-1,y+1] != null)
			{
				gemD.RemoveUpdateList(gemD.gem[x-1,y+1]);
				if(!gemD.gem[x-1,y+1].isDestroy)
				{
					gemD.gem[x-1,y+1].currentBlock.DisplayFirework(gemD.gem[x-1,y+1].isSpacial);
					gemD.gem[x-1,y+1].DestroyGem(score);
				}
			}
			
			if(y-1>=0&&gemD.gem[x-1,y-1] != null)
			{
				gemD.RemoveUpdateList(gemD.gem[x-1,y-1]);
				if(!gemD.gem[x-1,y-1].isDestroy)
				{
					gemD.gem[x-1,y-1].currentBlock.DisplayFirework(gemD.gem[x-1,y-1].isSpacial);
					gemD.gem[x-1,y-1].DestroyGem(score);
				}
			}
		}
		
		if(y+1<gemD.gColumn&&gemD.gem[x,y+1] != null)
		{
			gemD.RemoveUpdateList(gemD.gem[x,y+1]);
			if(!gemD.gem[x,y+1].isDestroy)
			{
				gemD.gem[x,y+1].currentBlock.DisplayFirework(gemD.gem[x,y+1].isSpacial);
				gemD.gem[x,y+1].DestroyGem(score);
			}
		}
		
		if(y-1>=0&&gemD.gem[x,y-1] != null)
		{
			gemD.RemoveUpdateList(gemD.gem[x,y-1]);
			if(!gemD.gem[x,y-1].isDestroy)
			{
				gemD.gem[x,y-1].currentBlock.DisplayFirework(gemD.gem[x,y-1].isSpacial);
				gemD.gem[x,y-1].DestroyGem(score);
			}
		}
	}
	/// <summary>
	/// Forwards to the controller, which carries the delay and score.
	/// </summary>
	public void WaitToDestroy(float sec, int score)
	{
		_gemController.WaitToDestroy(sec, score);
	}
	/// <summary>
	/// The overloads differ: this one moves toward a point and then destroys; the Block overload
	/// only moves.
	/// </summary>
	public void MoveTo(Vector3 des, int score, float time)
	{
		_gemController.MoveToDestroy(des, score, time);
	}

	public void MoveTo(Block b)
	{
		_gemController.MoveToBlock(b);
	}

	/// <summary>
	/// Picks the extra blast for a plain cat. Outside frenzy only isCross counts (claw plus cross).
	/// In frenzy without the purchase, justSwap adds DestroyAround and isCross adds the cross, and
	/// both can apply. With the purchase, isCross gives six claw lines and a super cross, else
	/// justSwap gives around plus cross.
	/// </summary>
	public void NormalDestroyLogic(int score)
	{
		FrenzyTimer ft = GemStatic.frenzyTimer;


		if (ft.isFrenzy) {
			if(GemStatic.powerUpController.isBuyFrenzy) { // buy crazy mode
				if(isCross) {
					// Claw rows and columns are asked for at x-1 and x+1 and y-1 and y+1 with no
					// edge check here.
					GemStatic.boardController.PlayClawRow(x-1);
					GemStatic.boardController.PlayClawRow(x);
					GemStatic.boardController.PlayClawRow(x+1);
					GemStatic.boardController.PlayClawColumn(y-1);
					GemStatic.boardController.PlayClawColumn(y);
					GemStatic.boardController.PlayClawColumn(y+1);
					DestroySuperCross(score);
				}else if(justSwap) {
					DestroyAround(score);
					GemStatic.boardController.PlayClaw(x,y);
					DestroyCross(score);
				}
			} else {
				if(justSwap)
					DestroyAround(score);
				
				if(isCross) {
					GemStatic.boardController.PlayClaw(x,y);
					DestroyCross(score);
				}
			}
		}else{
			if(isCross) {
				GemStatic.boardController.PlayClaw(x,y);
				DestroyCross(score);
			}
		}
	}

	/// <summary>
	/// Same table as NormalDestroyLogic, except DestroyAround always runs outside bought frenzy.
	/// With the purchase, a bomb that is neither cross nor just swapped adds no blast.
	/// </summary>
	public void BombDestroyLogic(int score)
	{
		FrenzyTimer ft = GemStatic.frenzyTimer;

		if (ft.isFrenzy) {
			if(GemStatic.powerUpController.isBuyFrenzy) { // buy crazy mode
				if(isCross) {
					GemStatic.boardController.PlayClawRow(x-1);
					GemStatic.boardController.PlayClawRow(x);
					GemStatic.boardController.PlayClawRow(x+1);
					GemStatic.boardController.PlayClawColumn(y-1);
					GemStatic.boardController.PlayClawColumn(y);
					GemStatic.boardController.PlayClawColumn(y+1);
					DestroySuperCross(score);
				}else if(justSwap) {
					DestroyAround(score);
					GemStatic.boardController.PlayClaw(x,y);
					DestroyCross(score);
				}
			} else {
				DestroyAround(score);
				
				if(isCross) {
					GemStatic.boardController.PlayClaw(x,y);
					DestroyCross(score);
				}
			}
		}else{
			DestroyAround(score);
			
			if(isCross) {
				GemStatic.boardController.PlayClaw(x,y);
				DestroyCross(score);
			}
		}
	}
}

/// <summary>
/// Builds the gem object under parent, links the controller both ways and starts with the plain
/// green sprite.
/// </summary>
public class GreenCat : Gem
{
	public GreenCat(Vector3 position, Quaternion rotation, GameObject parent)
	{
		_gemGameObject = Object.Instantiate(GemStatic.catPrefab, position, rotation) as GameObject;
		_gemGameObject.transform.parent = parent.transform;
		_gemController = _gemGameObject.GetComponent<GemController>();
		_gemController.LinkGem(this);
		this.type = "GreenCat";
		isSpacial = false;
		_gemController.SetSprite("GreenCat_idle");
	}
	
	/// <summary>
	/// isDestroy is set before the blast so chains reaching back here stop; combo and score are
	/// counted once per gem before the animation starts.
	/// </summary>
	public override void DestroyGem(int score)
	{
		if(isReadyToDestroy)
		{
			isDestroy = true;
			GemStatic.comboTimer.GetCombo(1);
			GemStatic.gemDestroyer.CountDestroyGem(score);

			NormalDestroyLogic(score);

			_gemController.DestroyAnimation(score);
		}else{
			
		}
	}
	
	/// <summary>
	/// Replaces the gem in its block: is5 gives a ColorCatBomb, is4 a GreenCatBomb that is also put
	/// on the update list, otherwise the block is emptied. Only the is4 branch calls AddUpdateList
	/// here.
	/// </summary>
	public override void FinishDestroy()
	{
		isDestroy = true;
		if(is5)
		{
			Gem b = new ColorCatBomb(currentBlock.gameObject.transform.position, currentBlock.gameObject.transform.rotation, GemStatic.board);
			_gemController.currentBlock.GetGem(b);
			b.currentBlock = _gemController.currentBlock;
			Object.Destroy(_gemGameObject);
		}else if(is4)
		{
			Gem b = new GreenCatBomb(currentBlock.gameObject.transform.position, currentBlock.gameObject.transform.rotation, GemStatic.board);
			_gemController.currentBlock.GetGem(b);
			b.currentBlock = _gemController.currentBlock;
			GemStatic.gemDestroyer.AddUpdateList(b);
			Object.Destroy(_gemGameObject);
		}else{
			// Only this branch tolerates a missing block; the replacement branches read
			// currentBlock directly.
			if(_gemController.currentBlock != null)
			{
				_gemController.currentBlock.GemDestroy();
			}
			Object.Destroy(_gemGameObject);
		}
	}
	
	/// <summary>
	/// Hands the gem to the player to begin a swap.
	/// </summary>
	public override void OnClick()
	{
		GemStatic.player.StartSwap(this);
	}
	
	/// <summary>
	/// Lets the controller animate the colour change to newColor.
	/// </summary>
	public override void RandomGem(string newColor)
	{
		_gemController.RamdomNewGemAnimation(newColor);
	}
}

/// <summary>
/// Green bomb: same colour as GreenCat but special, with the bomb sprite and BombDestroyLogic.
/// </summary>
public class GreenCatBomb : Gem
{
	public GreenCatBomb(Vector3 position, Quaternion rotation, GameObject parent)
	{
		isDestroy = false;
		_gemGameObject = Object.Instantiate(GemStatic.catPrefab, position, rotation) as GameObject;
		_gemGameObject.transform.parent = parent.transform;
		_gemController = _gemGameObject.GetComponent<GemController>();
		_gemController.LinkGem(this);
		this.type = "GreenCat";
		isSpacial = true;	
		_gemController.SetSprite("GreenCat_bomb");
	}
	
	public override void DestroyGem(int score)
	{
		if(isReadyToDestroy)
		{
			isDestroy = true;
			GemStatic.comboTimer.GetCombo(1);
			GemStatic.gemDestroyer.CountDestroyGem(score);

			BombDestroyLogic(score);

			_gemController.DestroyAnimation(score);
		}else{
			
		}
	}
	
	/// <summary>
	/// Unlike GreenCat, the is5 ColorCatBomb is also put on the update list; is4 makes a fresh
	/// GreenCatBomb.
	/// </summary>
	public override void FinishDestroy()
	{
		isDestroy = true;
		if(is5)
		{
			Gem b = new ColorCatBomb(currentBlock.gameObject.transform.position, currentBlock.gameObject.transform.rotation, GemStatic.board);
			_gemController.currentBlock.GetGem(b);
			b.currentBlock = _gemController.currentBlock;
			GemStatic.gemDestroyer.AddUpdateList(b);
			Object.Destroy(_gemGameObject);
		}else if(is4)
		{
			Gem b = new GreenCatBomb(currentBlock.gameObject.transform.position, currentBlock.gameObject.transform.rotation, GemStatic.board);
			_gemController.currentBlock.GetGem(b);
			b.currentBlock = _gemController.currentBlock;
			GemStatic.gemDestroyer.AddUpdateList(b);
			Object.Destroy(_gemGameObject);
		}else{
			if(_gemController.currentBlock != null)
				_gemController.currentBlock.GemDestroy();
			Object.Destroy(_gemGameObject);
		}
	}
	
	public override void OnClick()
	{
		GemStatic.player.StartSwap(this);
	}
	
	public override void RandomGem(string newColor)
	{
		_gemController.RamdomNewGemAnimation(newColor);
	}
}

/// <summary>
/// Same as GreenCat but blue; its is4 result is a BlueCatBomb.
/// </summary>
public class BlueCat : Gem
{
	public BlueCat(Vector3 position, Quaternion rotation, GameObject parent)
	{
		isDestroy = false;
		_gemGameObject = Object.Instantiate(GemStatic.catPrefab, position, rotation) as GameObject;
		_gemGameObject.transform.parent = parent.transform;
		_gemController = _gemGameObject.GetComponent<GemController>();
		_gemController.LinkGem(this);
		this.type = "BlueCat";
		isSpacial = false;	
		_gemController.SetSprite("BlueCat_idle");
	}
	
	public override void DestroyGem(int score)
	{
		if(isReadyToDestroy)
		{
			isDestroy = true;
			GemStatic.comboTimer.GetCombo(1);
			GemStatic.gemDestroyer.CountDestroyGem(score);

			NormalDestroyLogic(score);

			_gemController.DestroyAnimation(score);
		}else{
			
		}
	}
	
	/// <summary>
	/// Same branches as GreenCat.FinishDestroy; only the is4 bomb is put on the update list.
	/// </summary>
	public override void FinishDestroy()
	{
		isDestroy = true;
		if(is5)
		{
			Gem b = new ColorCatBomb(currentBlock.gameObject.transform.position, currentBlock.gameObject.transform.rotation, GemStatic.board);
			_gemController.currentBlock.GetGem(b);
			b.currentBlock = _gemController.currentBlock;
			Object.Destroy(_gemGameObject);
		}else if(is4)
		{
			Gem b = new BlueCatBomb(currentBlock.gameObject.transform.position, currentBlock.gameObject.transform.rotation, GemStatic.board);
			_gemController.currentBlock.GetGem(b);
			b.currentBlock = _gemController.currentBlock;
			GemStatic.gemDestroyer.AddUpdateList(b);
			Object.Destroy(_gemGameObject);
		}else{
			if(_gemController.currentBlock != null)
				_gemController.currentBlock.GemDestroy();
			Object.Destroy(_gemGameObject);
		}
	}
	
	public override void OnClick()
	{
		GemStatic.player.StartSwap(this);
	}
	
	public override void RandomGem(string newColor)
	{
		_gemController.RamdomNewGemAnimation(newColor);
	}
}

/// <summary>
/// Blue bomb: special flag and bomb sprite, cleared through BombDestroyLogic.
/// </summary>
public class BlueCatBomb : Gem
{
	public BlueCatBomb(Vector3 position, Quaternion rotation, GameObject parent)
	{
		isDestroy = false;
		_gemGameObject = Object.Instantiate(GemStatic.catPrefab, position, rotation) as GameObject;
		_gemGameObject.transform.parent = parent.transform;
		_gemController = _gemGameObject.GetComponent<GemController>();
		_gemController.LinkGem(this);
		this.type = "BlueCat";
		isSpacial = true;	
		_gemController.SetSprite("BlueCat_bomb");
	}
	
	public override void DestroyGem(int score)
	{
		if(isReadyToDestroy)
		{
			isDestroy = true;
			GemStatic.comboTimer.GetCombo(1);
			GemStatic.gemDestroyer.CountDestroyGem(score);

			BombDestroyLogic(score);

			_gemController.DestroyAnimation(score);
		}else{
			
		}
	}
	
	/// <summary>
	/// Unlike GreenCatBomb, the is5 ColorCatBomb here is not put on the update list.
	/// </summary>
	public override void FinishDestroy()
	{
		isDestroy = true;
		if(is5)
		{
			Gem b = new ColorCatBomb(currentBlock.gameObject.transform.position, currentBlock.gameObject.transform.rotation, GemStatic.board);
			_gemController.currentBlock.GetGem(b);
			b.currentBlock = _gemController.currentBlock;
			Object.Destroy(_gemGameObject);
		}else if(is4)
		{
			Gem b = new BlueCatBomb(currentBlock.gameObject.transform.position, currentBlock.gameObject.transform.rotation, GemStatic.board);
			_gemController.currentBlock.GetGem(b);
			b.currentBlock = _gemController.currentBlock;
			GemStatic.gemDestroyer.AddUpdateList(b);
			Object.Destroy(_gemGameObject);
		}else{
			if(_gemController.currentBlock != null)
				_gemController.currentBlock.GemDestroy();
			Object.Destroy(_gemGameObject);
		}
	}
	
	public override void OnClick()
	{
		GemStatic.player.StartSwap(this);
	}
	
	public override void RandomGem(string newColor)
	{
		_gemController.RamdomNewGemAnimation(newColor);
	}
}

/// <summary>
/// Same as GreenCat but red; its is4 result is a RedCatBomb.
/// </summary>
public class RedCat : Gem
{
	public RedCat(Vector3 position, Quaternion rotation, GameObject parent)
	{
		isDestroy = false;
		_gemGameObject = Object.Instantiate(GemStatic.catPrefab, position, rotation) as GameObject;
		_gemGameObject.transform.parent = parent.transform;
		_gemController = _gemGameObject.GetComponent<GemController>();
		_gemController.LinkGem(this);
		this.type = "RedCat";
		isSpacial = false;	
		_gemController.SetSprite("RedCat_idle");
	}
	
	public override void DestroyGem(int score)
	{
		if(isReadyToDestroy)
		{
			isDestroy = true;
			GemStatic.comboTimer.GetCombo(1);
			GemStatic.gemDestroyer.CountDestroyGem(score);

			NormalDestroyLogic(score);

			_gemController.DestroyAnimation(score);
		}else{
			
		}
	}
	
	/// <summary>
	/// Same branches as the other plain cats; only the is4 RedCatBomb is put on the update list.
	/// </summary>
	public override void FinishDestroy()
	{
		isDestroy = true;
		if(is5)
		{
			Gem b = new ColorCatBomb(currentBlock.gameObject.transform.position, currentBlock.gameObject.transform.rotation, GemStatic.board);
			_gemController.currentBlock.GetGem(b);
			b.currentBlock = _gemController.currentBlock;
			Object.Destroy(_gemGameObject);
		}else if(is4)
		{
			Gem b = new RedCatBomb(currentBlock.gameObject.transform.position, currentBlock.gameObject.transform.rotation, GemStatic.board);
			_gemController.currentBlock.GetGem(b);
			b.currentBlock = _gemController.currentBlock;
			GemStatic.gemDestroyer.AddUpdateList(b);
			Object.Destroy(_gemGameObject);
		}else{
			if(_gemController.currentBlock != null)
				_gemController.currentBlock.GemDestroy();
			Object.Destroy(_gemGameObject);
		}
	}
	
	public override void OnClick()
	{
		GemStatic.player.StartSwap(this);
	}
	
	public override void RandomGem(string newColor)
	{
		_gemController.RamdomNewGemAnimation(newColor);
	}
}
