/*
 * Builds and runs the match board. StartPlay fills preGemBoard with random colour names and
 * rerolls any cell that would start as a line of three. It then creates one spawner per column, a
 * StartBlock on row 0 fed by that spawner, and SimpleBlocks below that pull from the block above;
 * after that it places a gem for each name and starts the spawners. Each frame it copies the
 * normal or super speed set according to the FrenzyTimer on Board, and re-lays the grid when
 * repositionNow is set and a margin changed.
 */
using UnityEngine;
	
/// <summary>
/// Board controller.
/// </summary>
public class BoardController : MonoBehaviour
{
	/// <summary>
	/// The margin x.
	/// </summary>
	public float marginX = 0.16f;
	/// <summary>
	/// The margin y.
	/// </summary>
	public float marginY = 0.16f;


		/// <summary>
		/// Live values that Update overwrites every frame from the _normal or _super set below, so
		/// Inspector edits to these three do not last during play.
		/// </summary>
		public float gemSpeed = 2000f;
		public float swapSpeed = 4000f;
		public float joinTime = 0.25f;
		public float gemSpeed_normal = 2000f;
		public float swapSpeed_normal = 4000f;
		public float joinTime_normal = 0.25f;
		public float gemSpeed_super = 5000f;
		public float swapSpeed_super = 20000f;
		public float joinTime_super = 0.2f;


	/// <summary>
	/// The block.
	/// </summary>
	public Block[,] block;
	/// <summary>
	/// The spawner.
	/// </summary>
	public Spawner[] spawner;
	
	/// <summary>
	/// Margins last applied to the grid; Update compares them with marginX and marginY to decide
	/// whether SetMargin must run.
	/// </summary>
	float newMarginX, newMarginY;
	
	public bool repositionNow = false;

	/// <summary>
	/// Static, so shared by all instances; the claw fields and switches below cover indices 0 to 6
	/// on each axis.
	/// </summary>
	public static int row = 7;
	public static int column = 7;

		public bool isPause = false;
		public string[,] preGemBoard;

	/// <summary>
	/// Order matters: AttachPreGem reads both preGemBoard from CalFirstGem and block from
	/// CreateBoard, and StartSpawner needs the spawner array that CreateBoard fills.
	/// </summary>
	public void StartPlay()
	{
		isPause = false;
		CalFirstGem();
		CreateBoard();
		AttachPreGem();
		StartSpawner();
	}
	public void StopPlay()
	{
		StopSpawner();
		ClearBoard();
	}
	
	// Controling Claw
	public GameObject claw_c0, claw_c1, claw_c2, claw_c3, claw_c4, claw_c5, claw_c6;
	public GameObject claw_r0, claw_r1, claw_r2, claw_r3, claw_r4, claw_r5, claw_r6;
	
	// Update is called once per frame
	void Update ()
	{
		if (repositionNow) {
			if(newMarginX != marginX || newMarginY != marginY){
				SetMargin();
			}
		}

		
		// Requires an object named Board with a FrenzyTimer; it is looked up by name each frame.
		if(GameObject.Find("Board").GetComponent<FrenzyTimer>().isFrenzy)
		{
			gemSpeed = gemSpeed_super;
			swapSpeed = swapSpeed_super;

			joinTime = joinTime_super;
		
		}
		else
		{
			gemSpeed = gemSpeed_normal;
			swapSpeed = swapSpeed_normal;

			joinTime = joinTime_normal;
		}


	}

	public void ClearBoard ()
	{
		// Claw children survive so the claw fields stay valid for the next round; every other
		// child is destroyed, and the arrays are dropped so the next CreateBoard builds fresh
		// ones.
		foreach (Transform children in transform) {
			if (!children.name.Contains ("Claw")) {
				UnityEngine.Object.Destroy(children.gameObject);		
			}
		}
		block = null;
		spawner = null;
		Debug.Log("Clear Board");
	}
	
	void AttachPreGem()
	{
		// Walks from the bottom row up, right to left; each gem is created at its block's own
		// position, so GetGem finds the positions equal and sets isGemInPosition to true.
		for (int r = row-1; r >=0; r--)
		{
			for(int c = column-1; c>=0; c--)
			{
				
				switch(preGemBoard[r,c])
				{
				case "Green":
				{
					Gem g = new GreenCat(block[r,c].gameObject.transform.position, block[r,c].gameObject.transform.rotation, this.gameObject);
					block[r,c].GetGem(g);
					g.currentBlock = block[r,c];
					break;
				}
				case "Blue":
				{
					Gem g = new BlueCat(block[r,c].gameObject.transform.position, block[r,c].gameObject.transform.rotation, this.gameObject);
					block[r,c].GetGem(g);
					g.currentBlock = block[r,c];
					break;
				}
				case "Red":
				{
					Gem g = new RedCat(block[r,c].gameObject.transform.position, block[r,c].gameObject.transform.rotation, this.gameObject);
					block[r,c].GetGem(g);
					g.currentBlock = block[r,c];
					break;
				}
				case "White":
				{
					Gem g = new WhiteCat(block[r,c].gameObject.transform.position, block[r,c].gameObject.transform.rotation, this.gameObject);
					block[r,c].GetGem(g);
					g.currentBlock = block[r,c];
					break;
				}
				case "Yellow":
				{
					Gem g = new YellowCat(block[r,c].gameObject.transform.position, block[r,c].gameObject.transform.rotation, this.gameObject);
					block[r,c].GetGem(g);
					g.currentBlock = block[r,c];
					break;
				}
				}
			}

		}
	}
	
	void CalFirstGem()
	{
		preGemBoard = new string[row,column];
		PreGenGem();
		CheckPreGem();

	}

	void CheckPreGem()
	{
		
		for (int r = 0; r < row; r++)
		{
			for(int c = 0; c < column; c++)
			{
				// Rerolls until the cell no longer completes a line of three; isBomb looks both
				// ways, so a new value is checked against visited and unvisited neighbours alike.
				if(isBomb(preGemBoard[r,c],r,c))
				{
					
					while( true) {
						preGemBoard[r,c] = RandomType();
						if(!isBomb(preGemBoard[r,c],r,c))break;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Here x is the row and y the column. Rows and columns are judged separately: one match to the
	/// left and one above give 0 + 0, so no bomb, while one match on each side horizontally gives
	/// 2.
	/// </summary>
	bool isBomb(string type, int x, int y)
	{
		int count = 0;

		count += HorizontalCheck(type, x, y);
		count += VerticalCheck(type, x, y);

		if (count > 0)
			return true;
		else
			return false;
	}
		
	/// <summary>
	/// Counts unbroken same-type cells left, then right, of column ny in row nx. Example: in row
	/// Red Red X Blue, Red at X counts 2 to the left and stops at Blue, giving 2. Fewer than 2
	/// returns 0, since the cell itself would be the third.
	/// </summary>
	int HorizontalCheck(string type, int nx, int ny)
	{
		int count = 0;
	

		for(int i = ny-1; i >=0; i--)
		{
			if(preGemBoard[nx,i]== type)
			{
				count++;
			}
			else
			{
				break;
			}
		}

		for(int i = ny+1; i < column; i++)
		{
			if(preGemBoard[nx,i]== type)
			{
				count++;
			}
			else
			{
				break;
			}
		}

		if (count >= 2)
			return count;
		else
			return 0;
	}		


	/// <summary>
	/// Same count as HorizontalCheck, but up and down column ny.
	/// </summary>
	int VerticalCheck(string type, int nx, int ny)
	{
		int count = 0;
		
		
		for(int i = nx-1; i >=0; i--)
		{
			if(preGemBoard[i,ny]== type)
			{
				count++;
			}
			else
			{
				break;
			}
		}
		
		for(int i = nx+1; i < column; i++)
		{
			if(preGemBoard[i,ny]== type)
			{
				count++;
			}
			else
			{
				break;
			}
		}
		
		if (count >= 2)
			return count;
		else
			return 0;
	}		


	// Pre generate Gem
	void PreGenGem()
	{
		for (int r = 0; r < row; r++)
		{
			for(int c = 0; c < column; c++)
			{
				preGemBoard[r,c] = RandomType();
			}
		}
	}

	string RandomType()
	{
		// Random.Range with int bounds excludes the upper bound, so the result is 0 to 4, each of
		// the five colours equally likely; default is never reached.
		switch(Random.Range(0,5))
		{
		case 0:
			return "Green";
		case 1:
			return "Blue";
		case 2:
			return "Red";
		case 3:
			return "White";
		case 4:
			return "Yellow";
		default:
			return "Green";
		}
	}
		
	/// <summary>
	/// Creates the grid.
	/// </summary>
	void CreateBoard ()
	{
		block = new Block[row, column];
		spawner = new Spawner[column];
		
		// One spawner per column along the top at vertical offset 0; columns step by marginY,
		// while rows step by marginX.
		for (int i = 0; i < column; i++) {
			spawner [i] = new SpawnerCat ("[" + i + "] SpawnerCat", this.transform.position + new Vector3 (marginY * i, 0f, 0f), this.transform.rotation);
			spawner [i].SetParent (this.gameObject);
		}
		
		for (int x = 0; x < column; x++) {
			// Row 0 blocks take gems from the spawner of the same column; the constructor's x
			// argument is the row and y the column, so Block.x is the row index.
			block [0, x] = new StartBlock ("[" + 0 + "," + x + "] StartBlock", 0, x, this.transform.position + new Vector3 (marginY * x, -marginX * 1, 0f), this.transform.rotation,spawner [x]);
			block [0, x].SetParent (this.gameObject);
		}
		
		for (int y = 1; y < row; y++) {
			for (int x = 0; x < column; x++) {
				// Each lower block pulls from block[y-1,x], chaining a column down from its
				// StartBlock. Example with both margins 0.16: block[2,3] sits at offset (0.48,
				// -0.48).
				block [y, x] = new SimpleBlock ("[" + y + "," + x + "] SimpleBlock", y, x, this.transform.position + new Vector3 (marginY * x, -marginX * (y + 1), 0f), this.transform.rotation, block [y - 1, x]);
				block [y, x].SetParent (this.gameObject);
			}
		}
		
		newMarginX = marginX;
		newMarginY = marginY;
	}
	
	/// <summary>
	/// Starts the spawner.
	/// </summary>
	public void StartSpawner ()
	{
		for (int i = 0; i < column; i++) {
			spawner [i].StartSpawner (true);
		}
	}
	public void StopSpawner ()
	{
		for (int i = 0; i < column; i++) {
			spawner [i].StartSpawner (false);
		}
	}
	
	/// <summary>
	/// Sets the margin.
	/// </summary>
	public void SetMargin ()
	{
		newMarginX = marginX;
		newMarginY = marginY;
		// Moves spawners, blocks and their gems to where CreateBoard would put them with the
		// current margins; gems snap straight onto their blocks.
		for (int y = row-1; y >=0; y--) {
			spawner [y].gameObject.transform.position = this.transform.position + new Vector3 (marginY * y, 0f, 0f);
			for (int x = 0; x < column; x++) {
				block [y, x].gameObject.transform.position = this.transform.position + new Vector3 (marginY * x, -marginX * (y + 1), 0f);
				if (block [y, x].currentGem != null)
					block [y, x].currentGem.gameObject.transform.position = block [y, x].gameObject.transform.position;
			}
		}
	}
	
	/// <summary>
	/// Plaies the claw.
	/// </summary>
	/// <param name="x">X.</param>
	/// <param name="y">The y coordinate.</param>
	public void PlayClaw (int x, int y)
	{
		// A negative index skips that axis, so PlayClaw(3, -1) sweeps only row 3.
		if (x >= 0)
			PlayClawRow (x);
		if (y >= 0)
			PlayClawColumn (y);
	}
	
	/// <summary>
	/// Plaies the claw column.
	/// </summary>
	/// <param name="index">Index.</param>
	public void PlayClawColumn (int index)
	{
		GameObject c = null;
		// Any index outside 0 to 6 returns without playing.
		switch (index) {
		case 0:
			c = claw_c0;
			break;
		case 1:
			c = claw_c1;
			break;
		case 2:
			c = claw_c2;
			break;
		case 3:
			c = claw_c3;
			break;
		case 4:
			c = claw_c4;
			break;
		case 5:
			c = claw_c5;
			break;
		case 6:
			c = claw_c6;
			break;
		default:
			return;
		}
		NGUITools.SetActive (c, true);
		c.GetComponent<tk2dSpriteAnimator> ().Play ("Claw_fast");

		if(GameObject.Find("Board").GetComponent<FrenzyTimer>().isFrenzy)
		{
			// During frenzy the clip runs at 30 fps.
			c.GetComponent<tk2dSpriteAnimator>().ClipFps = 30f;
		}

		// Set after Play; FinishClaw hides the claw object once the clip ends.
		c.GetComponent<tk2dSpriteAnimator> ().AnimationCompleted = FinishClaw;
	}
	
	/// <summary>
	/// Plaies the claw row.
	/// </summary>
	/// <param name="index">Index.</param>
	public void PlayClawRow (int index)
	{
		GameObject c = null;
		switch (index) {
		case 0:
			c = claw_r0;
			break;
		case 1:
			c = claw_r1;
			break;
		case 2:
			c = claw_r2;
			break;
		case 3:
			c = claw_r3;
			break;
		case 4:
			c = claw_r4;
			break;
		case 5:
			c = claw_r5;
			break;
		case 6:
			c = claw_r6;
			break;
		default:
			return;
		}
		NGUITools.SetActive (c, true);
		c.GetComponent<tk2dSpriteAnimator> ().Play ("Claw_fast");

		if(GameObject.Find("Board").GetComponent<FrenzyTimer>().isFrenzy)
		{
			c.GetComponent<tk2dSpriteAnimator>().ClipFps = 30f;
		}

		// Same completion hook as PlayClawColumn: the row claw is hidden when its clip ends.
		c.GetComponent<tk2dSpriteAnimator> ().AnimationCompleted = FinishClaw;
	}
	
	/// <summary>
	/// Finishs the claw.
	/// </summary>
	/// <param name="t">T.</param>
	/// <param name="c">C.</param>
	public void FinishClaw (tk2dSpriteAnimator t, tk2dSpriteAnimationClip c)
	{
		NGUITools.SetActive (t.transform.gameObject, false);
	}
}
