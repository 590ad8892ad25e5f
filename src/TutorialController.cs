/*
 * Runs a scripted, non-interactive match-three tutorial on a fixed 7x7 board of gems.
 * StartTutorial builds the board from hard-coded patterns. Then each step shows an instruction
 * panel. When that panel is clicked, a swap or special-gem animation plays. A TutorialGem callback
 * then runs the matching Step method, which destroys gems, adds score and combo, and drops
 * replacement gems. A coroutine waits and then shows the next panel. The gem array, the head gem
 * and the per-column spawn cursors are shared state that every step reads and rewrites. The steps
 * only line up if they run in order from 1 to 10.
 */
using UnityEngine;
using System.Collections;

public class TutorialController : MonoBehaviour {

	/// <summary>
	/// Initialization turns this button on and skipWebButton off each time a tutorial starts.
	/// </summary>
	public GameObject skipButton;
	public GameObject skipWebButton;

	//Panel Top
	public GameObject _scoreLabel;
	/// <summary>
	/// Cached component of _scoreLabel, fetched in Initialization; the score setter writes to it,
	/// so it must be set before any score assignment.
	/// </summary>
	private UILabel scoreLabel;
	private int _score = 0;
	public GameObject _comboBar;
	private UISlider comboBar;
	private float _comboValue = 0.0f;
	public GameObject _comboLabel;
	private UILabel comboLabel;
	private int _combo = 1;
	/// <summary>
	/// Progress toward the next combo level; it wraps back by comboMax inside the comboCurrent
	/// setter.
	/// </summary>
	private int _comboCurrent = 0;
	public GameObject _coinLabel;
	private NumberLabel coinLabel;
	private int _coin = 0;
	
	//Coin Spawner
	public GameObject tutorialCoinSpawner;

	//Challenge Panel
	public GameObject _challengePanel;
	public GameObject _challengeGrid;
	/// <summary>
	/// Baseline clip rectangle of the challenge panel (x, y, width, height); only its y is
	/// animated, the rest is copied unchanged into every clip update.
	/// </summary>
	private Vector4 panelClip;
	/// <summary>
	/// Baseline local position of the challenge panel; only y is animated, in the opposite
	/// direction to the clip y so the content scrolls inside a fixed window.
	/// </summary>
	private Vector3 panelPos;
	/// <summary>
	/// Set by ScrollNextChallenge and cleared by Update once the clip y passes its target.
	/// </summary>
	private bool isMoveChallenge = false;
	private float currentClipRangeY;
	private float currentlocalPositionY;
	private float targetClipRangeY;
	private float targetlocalPositionY;
	/// <summary>
	/// Scroll speed in units per second; at 60 frames per second that is about 2.9 units per frame.
	/// </summary>
	public float moveSpeed = 174.0f;

	//Gem
	public GameObject head;
	public GameObject catGroup;
	public GameObject blockPreFab;
	public GameObject redPreFab;
	public GameObject bluePreFab;
	public GameObject greenPreFab;
	public GameObject whitePreFab;
	public GameObject yellowPreFab;
	
	/// <summary>
	/// The loose gem that sits at the head marker off the board; Swap exchanges it with a board
	/// gem, so it changes identity every swap step.
	/// </summary>
	private GameObject gemHead;
	/// <summary>
	/// Indexed [row, column]; row 0 is the top row and column 0 the left. The entries are rewritten
	/// after every cascade so each cell keeps pointing at the gem drawn there.
	/// </summary>
	private GameObject[,] gem;
	private int[,] gemStartPattern;
	/// <summary>
	/// One list of gem colour indices per column, read in order by SpawnGem.
	/// </summary>
	private int[][] gemSpawnPattern;
	
	private GameObject[,] block;
	/// <summary>
	/// TutorialBlock components of the block objects at the same indices, used to play the firework
	/// on a cleared cell.
	/// </summary>
	private TutorialBlock[,] blockTutorial;
	
	/// <summary>
	/// One invisible block per column, placed one row above row 0, whose local position is where
	/// new gems appear.
	/// </summary>
	private GameObject[] spawner;
	/// <summary>
	/// Per-column read cursor into gemSpawnPattern; reset to zeros only when Initialization
	/// allocates a new array.
	/// </summary>
	private int[] spawnerIndex;
	
	//Step
	public GameObject Panel1;
	public GameObject Panel2;
	public GameObject Panel3;
	public GameObject Panel4;
	public GameObject Panel5;
	public GameObject Panel6;
	public GameObject Panel7;
	public GameObject h_claw;
	public GameObject v_claw;
	public GameObject Panel8;
	public GameObject Panel8Button;
	public GameObject Panel9;
	public GameObject Panel10;

	//SwapCallBack
	private CallBackMethod swapCallBack;

	/// <summary>
	/// Setting the score also refreshes the label with grouping, for example 17500 shows as
	/// "17,500" and 0 as "0".
	/// </summary>
	private int score{ get { return _score; }
		set { 
			_score = value; 
			scoreLabel.text = _score.ToString("#,###,##0"); }
	}
	/// <summary>
	/// Clamps to the range 0 to 1 before storing and pushing the value to the combo slider, so
	/// out-of-range ratios cannot overfill the bar.
	/// </summary>
	private float comboValue{ get { return _comboValue; }
		set { 
			_comboValue = value; 
			if(_comboValue > 1.0f)
				_comboValue = 1.0f;
			if(_comboValue < 0.0f)
				_comboValue = 0.0f;
			comboBar.sliderValue = _comboValue; 
		} 
	}
	private int combo{ get { return _combo; }
		set { 
			_combo = value; 
			comboLabel.text = "x" + _combo.ToString(); }
	}
	/// <summary>
	/// Adds progress and levels the combo up at most once per assignment by subtracting comboMax.
	/// The bar ratio is then taken against the comboMax of the new level. For example, 22 + 10 = 32
	/// reaches 30, so it becomes 2 with combo 2, and the bar shows 2/30.
	/// </summary>
	private int comboCurrent{ get { return _comboCurrent; }
		set { 
			_comboCurrent = value;
			if(_comboCurrent >= comboMax)
			{
				_comboCurrent -= comboMax;
				combo++;
			}
			comboValue = (float)_comboCurrent / (float)comboMax; 
		}
	}
	/// <summary>
	/// Progress needed for the next combo level: floor(1.2^combo) * 30. That gives 30 for combo 1,
	/// 2 and 3 (1.2, 1.44, 1.728 floor to 1), and 60 for combo 4 (2.07 floors to 2).
	/// </summary>
	int comboMax { get { return (Mathf.FloorToInt(Mathf.Pow(1.2f, combo)) * 30); } }
	private int coin{ get { return _coin; }
		set { 
			_coin = value; 
			coinLabel.num = coin; 
		}
	}

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		//challenge move
		if(isMoveChallenge)
		{
			// Clip y rises toward its target while position y falls toward its own, by the same
			// amount per frame. The two start the same distance from their targets, so they
			// overshoot on the same frame and both snap on the next one.
			if(currentClipRangeY != targetClipRangeY || currentlocalPositionY != targetlocalPositionY)
			{
				// Once the clip overshoots, it is snapped to the target and the move ends; nothing
				// else clears isMoveChallenge.
				if(currentClipRangeY < targetClipRangeY)
					currentClipRangeY += Time.deltaTime * moveSpeed;
				else if(currentClipRangeY > targetClipRangeY){
					currentClipRangeY = targetClipRangeY;
					isMoveChallenge = false;
				}
				
				// Position y only snaps once it has dropped past its target, which happens on the
				// same frame the clip snaps.
				if(currentlocalPositionY < targetlocalPositionY)
				{
					currentlocalPositionY  = targetlocalPositionY;
					isMoveChallenge = false;
				}
				else if(currentlocalPositionY > targetlocalPositionY)
					currentlocalPositionY -= Time.deltaTime * moveSpeed;
				
				SetCurrentPosition();
			}
		}
	}
	
	/// <summary>
	/// Creates the next gem scripted for a column at that column's spawner. It reads
	/// gemSpawnPattern[index] at the column's cursor and advances the cursor, so each call consumes
	/// one entry. A run reads 3, 8, 7, 6, 9, 5 and 5 entries from columns 0 to 6. Adding a spawn
	/// without lengthening the list throws an index-out-of-range error.
	/// </summary>
	GameObject SpawnGem(int index)
	{
		int gemIndex = gemSpawnPattern[index][spawnerIndex[index]];
		spawnerIndex[index]++;
		
		GameObject newGem = CreateGem(gemIndex);
		
		newGem.transform.parent = catGroup.transform;
		newGem.transform.localScale = new Vector3(1f, 1f, 1f);
		newGem.transform.localPosition = spawner[index].transform.localPosition;
		newGem.transform.localRotation = catGroup.transform.rotation;
		// Temporary name; every caller renames the gem to its grid cell once it is stored in the
		// array.
		newGem.name = "new" + index.ToString();
		
		return newGem;
	}
	
	/// <summary>
	/// Resets everything a run depends on, in an order the setters and builders rely on. Labels are
	/// fetched before the score and combo properties are written. Blocks are built before gems,
	/// because gems copy block positions. Spawners are built before any step calls SpawnGem.
	/// </summary>
	void Initialization () {
		//Hide Gameobject
		NGUITools.SetActive(skipButton, true);
		NGUITools.SetActive(skipWebButton, false);
		// Removes any board from an earlier run; every block, spawner and gem is parented to
		// catGroup.
		ClearAll ();
		NGUITools.SetActive(Panel1, false);
		NGUITools.SetActive(Panel2, false);
		NGUITools.SetActive(Panel3, false);
		NGUITools.SetActive(Panel4, false);
		NGUITools.SetActive(Panel5, false);
		NGUITools.SetActive(Panel6, false);
		NGUITools.SetActive(Panel7, false);
		NGUITools.SetActive(h_claw, false);
		NGUITools.SetActive(v_claw, false);
		NGUITools.SetActive(Panel8, false);
		NGUITools.SetActive(Panel8Button, false);
		NGUITools.SetActive(Panel9, false);
		NGUITools.SetActive(Panel10, false);
		
		// Starting colour of each cell by [row, column], with 0 red, 1 blue, 2 green, 3 white and
		// 4 yellow as chosen in CreateGem. Every scripted match depends on these values, so
		// changing one breaks the steps that follow.
		gemStartPattern = new int[7,7]{
			{0,1,1,2,3,4,0},
			{1,1,4,1,1,3,3},
			{0,4,2,3,0,1,0},
			{3,0,1,1,3,4,2},
			{3,4,4,1,4,4,0},
			{1,0,1,0,1,2,4},
			{2,4,4,3,3,2,4}
		};
		
		// Jagged because columns refill different numbers of times during the script.
		gemSpawnPattern = new int[7][];
		gemSpawnPattern[0] = new int[3]{4,1,4};
		gemSpawnPattern[1] = new int[8]{3,2,4,2,3,4,1,3};
		gemSpawnPattern[2] = new int[8]{3,3,4,2,1,3,4,2};
		gemSpawnPattern[3] = new int[6]{0,3,4,2,0,1};
		gemSpawnPattern[4] = new int[9]{2,1,3,1,4,3,0,2,4};
		gemSpawnPattern[5] = new int[5]{3,0,3,4,0};
		gemSpawnPattern[6] = new int[5]{4,4,3,2,1};
		
		spawnerIndex = new int[7];
		
		scoreLabel = _scoreLabel.GetComponent<UILabel>();
		comboBar = _comboBar.GetComponent<UISlider>();
		comboLabel = _comboLabel.GetComponent<UILabel>();
		coinLabel = _coinLabel.GetComponent<NumberLabel>();
		
		score = 0;
		comboValue = 0.0f;
		combo = 1;
		// Written to the field directly, so the comboCurrent setter does not run; combo = 1 just
		// before has already reset the bar through comboValue.
		_comboCurrent = 0;
		coin = 0;
		coinLabel.isInstant = true;
		coinLabel.num = 0;
		
		// These baselines must be set before IntialTargetPosition, which builds the clip and
		// position from them.
		panelPos = new Vector3(-114f, 2.3f, 0.0f);
		panelClip = new Vector4(121f, 17f, 200f, 42f);
		
		// Starts the challenge list one cell away, so the later scroll to offset 0 has a full cell
		// height to travel.
		IntialTargetPosition(1);
		
		InitialBlock();
		
		InitialSpawner();
		
		InitialGem();
		
		// Once the board is built, stage music starts and the game's load screen is hidden.
		GemStatic.soundController.PlayStageBGM(true);
		GemStatic.gameController.HideLoadPlayGame();
	}
	
	/// <summary>
	/// Spawner x matches the column x used by InitialBlock, (i-3)*97, and y is 97*4 = 388, one cell
	/// above row 0, which sits at 291.
	/// </summary>
	void InitialSpawner()
	{
		spawner = new GameObject[7];
		//Spawn GameObject
		for(int i = 0; i < 7; i++)
		{
			GameObject newBlock = Instantiate (blockPreFab) as GameObject;
			
			newBlock.transform.parent = catGroup.transform;
			newBlock.transform.localScale = new Vector3(1f, 1f, 1f);
			newBlock.transform.localPosition = new Vector3((float)(i-3) * 97f, 97f*4f, 0.0f);
			newBlock.transform.localRotation = catGroup.transform.rotation;
			newBlock.name = "s" + i.ToString();
			
			spawner[i] = newBlock;
		}
	}
	
	/// <summary>
	/// Destroys every spawner block and drops the array, after which SpawnGem fails until
	/// InitialSpawner runs again.
	/// </summary>
	void ClearSpawner()
	{
		foreach(GameObject g in spawner)
		{
			Destroy(g);
		}
		spawner = null;
	}
	
	/// <summary>
	/// Lays out a 7x7 grid of 97-unit cells centred on catGroup. For example, [0,0] sits at (-291,
	/// 291) and [3,3] at (0, 0). Row index grows downward because y is negated.
	/// </summary>
	void InitialBlock()
	{
		block = new GameObject[7,7];
		blockTutorial = new TutorialBlock[7,7];
		//Spawn GameObject
		for(int i = 0; i < 7; i++)
		{
			for(int j = 0; j < 7; j++)
			{
				GameObject newBlock = Instantiate (blockPreFab) as GameObject;

				newBlock.transform.parent = catGroup.transform;
				newBlock.transform.localScale = new Vector3(1f, 1f, 1f);
				newBlock.transform.localPosition = new Vector3((float)(j-3) * 97f, -(float)(i-3) * 97f, 0.0f);
				newBlock.transform.localRotation = catGroup.transform.rotation;
				newBlock.name = "tutorBlock" + i.ToString() + j.ToString();
				
				block[i, j] = newBlock;
				blockTutorial[i, j] = block[i, j].GetComponent<TutorialBlock>();
			}
		}
	}
	
	/// <summary>
	/// Destroys the block objects and drops the array; blockTutorial still holds the old
	/// components.
	/// </summary>
	void ClearBlock()
	{
		foreach(GameObject g in block)
		{
			Destroy(g);
		}
		block = null;
	}
	
	/// <summary>
	/// Creates the white head gem at the head marker's world position, then one gem per cell at
	/// that block's local position. The gems are named by row and column, for example "14" for row
	/// 1, column 4.
	/// </summary>
	void InitialGem()
	{
		gemHead = CreateGem(3);
		
		gemHead.transform.parent = catGroup.transform;
		gemHead.transform.localScale = new Vector3(1f, 1f, 1f);
		gemHead.transform.position = head.transform.position;
		gemHead.name = "h";
		
		gem = new GameObject[7,7];
		//Spawn GameObject
		for(int i = 0; i < 7; i++)
		{
			for(int j = 0; j < 7; j++)
			{
				GameObject newGem = CreateGem(gemStartPattern[i,j]);

				newGem.transform.parent = catGroup.transform;
				newGem.transform.localScale = new Vector3(1f, 1f, 1f);
				newGem.transform.localPosition = block[i,j].transform.localPosition;
				newGem.transform.localRotation = catGroup.transform.rotation;
				newGem.name = i.ToString() + j.ToString();
				
				gem[i,j] = newGem;
			}
		}
	}

	/// <summary>
	/// Instantiates the prefab for colour index 0 to 4 and initialises its TutorialGem with that
	/// index. Any other index returns null, which would make the caller's transform access fail.
	/// </summary>
	GameObject CreateGem(int index)
	{
		GameObject newGem = null;
		switch(index)
		{
		case 0:
			newGem = Instantiate(redPreFab) as GameObject;
			newGem.GetComponent<TutorialGem>().Initialization(0, false);
			break;
		case 1:
			newGem = Instantiate(bluePreFab) as GameObject;
			newGem.GetComponent<TutorialGem>().Initialization(1, false);
			break;
		case 2:
			newGem = Instantiate(greenPreFab) as GameObject;
			newGem.GetComponent<TutorialGem>().Initialization(2, false);
			break;
		case 3:
			newGem = Instantiate(whitePreFab) as GameObject;
			newGem.GetComponent<TutorialGem>().Initialization(3, false);
			break;
		case 4:
			newGem = Instantiate(yellowPreFab) as GameObject;
			newGem.GetComponent<TutorialGem>().Initialization(4, false);
			break;
		}
		
		return newGem;
	}
	
	/// <summary>
	/// Destroys the board gems and the head gem and drops the grid array.
	/// </summary>
	void ClearGem()
	{
		foreach(GameObject g in gem)
		{
			Destroy(g);
		}
		gem = null;
		
		Destroy(gemHead);
	}

	/// <summary>
	/// Entry point: rebuilds the board and shows the first panel.
	/// </summary>
	public void StartTutorial()
	{
		Initialization();
		ShowStep1 ();
	}
	
	public void ShowStep1()
	{
		NGUITools.SetActive(Panel1, true);
	}
	
	/// <summary>
	/// Steps 1, 9 and 10 only swap panels; the other Click methods also start a board animation.
	/// </summary>
	public void ClickStep1()
	{
		NGUITools.SetActive(Panel1, false);
		ShowStep2();
	}
	
	public void ShowStep2 () {
		NGUITools.SetActive(Panel2, true);
	}

	public void ClickStep2()
	{
		NGUITools.SetActive(Panel2, false);
		// Passes the array slot by reference so Swap can put the old head gem into [1,4]. Step2
		// then destroys that cell together with [1,5] and [1,6].
		Swap(ref gem[1,4], new CallBackMethod(Swap2Finish));
	}
	
	/// <summary>
	/// Called by the head gem once its swap movement completes, so the match resolves only after
	/// the animation.
	/// </summary>
	void Swap2Finish()
	{
		Step2();
		// Started by method name, so renaming a Wait coroutine silently stops the step sequence.
		StartCoroutine("WaitStep2");
	}
	
	IEnumerator WaitStep2()
	{
		yield return new WaitForSeconds(1f);
		ShowStep3 ();
	}
	
	/// <summary>
	/// The swap moves the white head into [1,4], next to the two whites at [1,5] and [1,6]. The
	/// three are destroyed, row 0 of those columns falls into row 1, and three new gems from the
	/// spawners fill row 0.
	/// </summary>
	void Step2()
	{
		blockTutorial[1,4].PlayFireWork();
		blockTutorial[1,5].PlayFireWork();
		blockTutorial[1,6].PlayFireWork();
		
		Destroy(gem[1,4]);
		Destroy(gem[1,5]);
		Destroy(gem[1,6]);
		GemStatic.soundController.PlayDestroy("normal", 1);
		
		// Adds 270 to the score and 3 to combo progress; the step scores across a run are 270,
		// 480, 750, 3000, 3000*combo and 5000*combo.
		score += 270;
		comboCurrent += 3;
		
		//cascade
		GameObject sp1 = SpawnGem(4);
		GameObject sp2 = SpawnGem(5);
		GameObject sp3 = SpawnGem(6);
		
		gem[0,4].GetComponent<TutorialGem>().MoveUpdate(block[1,4].transform.position, true);
		gem[0,5].GetComponent<TutorialGem>().MoveUpdate(block[1,5].transform.position, true);
		gem[0,6].GetComponent<TutorialGem>().MoveUpdate(block[1,6].transform.position, true);
		
		sp1.GetComponent<TutorialGem>().MoveUpdate(block[0,4].transform.position, true);
		sp2.GetComponent<TutorialGem>().MoveUpdate(block[0,5].transform.position, true);
		sp3.GetComponent<TutorialGem>().MoveUpdate(block[0,6].transform.position, true);
		
		// Row 1 is filled from row 0 before row 0 takes the new gems; the other order would lose
		// the references to the falling gems.
		gem[1,4] = gem[0,4];
		gem[1,4].name = "14";
		gem[1,5] = gem[0,5];
		gem[1,5].name = "15";
		gem[1,6] = gem[0,6];
		gem[1,6].name = "16";
		
		gem[0,4] = sp1;
		gem[0,4].name = "04";
		gem[0,5] = sp2;
		gem[0,5].name = "05";
		gem[0,6] = sp3;
		gem[0,6].name = "06";
	}
	
	public void ShowStep3 () {
		NGUITools.SetActive(Panel3, true);
	}

	public void ClickStep3()
	{
		NGUITools.SetActive(Panel3, false);
		// At this point the head is the blue gem taken from [1,4], and [1,2] holds yellow among
		// three blues in row 1.
		Swap(ref gem[1,2], new CallBackMethod(Swap3Finish));
	}

	void Swap3Finish()
	{
		Step3();
	}
	
	void Step3()
	{
		// Only the first of the three moves carries the callback, so join3Finish runs once, after
		// that gem arrives.
		gem[1,0].GetComponent<TutorialGem>().MoveBomb(block[1,2].transform.position, new CallBackMethod(join3Finish));
		gem[1,1].GetComponent<TutorialGem>().MoveBomb(block[1,2].transform.position);
		gem[1,3].GetComponent<TutorialGem>().MoveBomb(block[1,2].transform.position);
	}
	
	void join3Finish()
	{
		Step3_1();
		StartCoroutine("WaitStep3");
	}

	IEnumerator WaitStep3()
	{
		yield return new WaitForSeconds(1f);
		ShowStep4 ();
	}
	
	/// <summary>
	/// Clears the four-gem row match. The three merged gems are destroyed and the swapped-in gem at
	/// [1,2] stays as the bomb, although its block still plays a firework. Columns 0, 1 and 3
	/// cascade one row.
	/// </summary>
	void Step3_1()
	{
		blockTutorial[1,0].PlayFireWork();
		blockTutorial[1,1].PlayFireWork();
		blockTutorial[1,2].PlayFireWork();
		blockTutorial[1,3].PlayFireWork();
		
		Destroy(gem[1,0]);
		Destroy(gem[1,1]);
		Destroy(gem[1,3]);
		
		score += 480;
		comboCurrent += 4;
		
		// The bomb stays in the array; the step 4 and step 5 cascades carry it down to [3,2],
		// where step 6 sets it off.
		gem[1,2].GetComponent<TutorialGem>().ChangeTo("bomb");
		GemStatic.soundController.PlayDestroy("normal", 2);
		
		//cascade
		GameObject sp1 = SpawnGem(0);
		GameObject sp2 = SpawnGem(1);
		GameObject sp3 = SpawnGem(3);
		
		gem[0,0].GetComponent<TutorialGem>().MoveUpdate(block[1,0].transform.position, true);
		gem[0,1].GetComponent<TutorialGem>().MoveUpdate(block[1,1].transform.position, true);
		gem[0,3].GetComponent<TutorialGem>().MoveUpdate(block[1,3].transform.position, true);
		
		sp1.GetComponent<TutorialGem>().MoveUpdate(block[0,0].transform.position, true);
		sp2.GetComponent<TutorialGem>().MoveUpdate(block[0,1].transform.position, true);
		sp3.GetComponent<TutorialGem>().MoveUpdate(block[0,3].transform.position, true);
		
		gem[1,0] = gem[0,0];
		gem[1,0].name = "10";
		gem[1,1] = gem[0,1];
		gem[1,1].name = "11";
		gem[1,3] = gem[0,3];
		gem[1,3].name = "13";
		
		gem[0,0] = sp1;
		gem[0,0].name = "00";
		gem[0,1] = sp2;
		gem[0,1].name = "01";
		gem[0,3] = sp3;
		gem[0,3].name = "03";
	}
	
	public void ShowStep4 () {
		NGUITools.SetActive(Panel4, true);
	}

	public void ClickStep4()
	{
		NGUITools.SetActive(Panel4, false);
		// The head is now yellow, and row 4 holds yellow at columns 1, 2, 4 and 5 around [4,3], so
		// the swap makes a five-gem line.
		Swap(ref gem[4,3], new CallBackMethod(Swap4Finish));
	}

	void Swap4Finish()
	{
		Step4();
	}
	
	void Step4()
	{
		// Only the first mover carries the callback; join4Finish fires when it arrives.
		gem[4,1].GetComponent<TutorialGem>().MoveBomb(block[4,3].transform.position, new CallBackMethod(join4Finish));
		gem[4,2].GetComponent<TutorialGem>().MoveBomb(block[4,3].transform.position);
		gem[4,4].GetComponent<TutorialGem>().MoveBomb(block[4,3].transform.position);
		gem[4,5].GetComponent<TutorialGem>().MoveBomb(block[4,3].transform.position);
	}
	
	void join4Finish()
	{
		Step4_1();
		StartCoroutine("WaitStep4");
	}
	
	IEnumerator WaitStep4()
	{
		yield return new WaitForSeconds(1f);
		ShowStep5 ();
	}
	
	/// <summary>
	/// Keeps [4,3] as the colour gem and removes the other four. Rows 0 to 3 of columns 1, 2, 4 and
	/// 5 each drop one row, and new gems go into row 0.
	/// </summary>
	void Step4_1()
	{
		blockTutorial[4,1].PlayFireWork();
		blockTutorial[4,2].PlayFireWork();
		blockTutorial[4,4].PlayFireWork();
		blockTutorial[4,5].PlayFireWork();
		
		Destroy(gem[4,1]);
		Destroy(gem[4,2]);
		Destroy(gem[4,4]);
		Destroy(gem[4,5]);
		
		score += 750;
		comboCurrent += 5;
		
		gem[4,3].GetComponent<TutorialGem>().ChangeTo("color");
		GemStatic.soundController.PlayDestroy("normal", 3);
		
		//cascade
		GameObject sp1 = SpawnGem(1);
		GameObject sp2 = SpawnGem(2);
		GameObject sp3 = SpawnGem(4);
		GameObject sp4 = SpawnGem(5);
		
		// Rows are shifted from the bottom (3 into 4) to the top (0 into 1) so each source is read
		// before it is overwritten.
		gem[3,1].GetComponent<TutorialGem>().MoveUpdate(block[4,1].transform.position, true);
		gem[3,2].GetComponent<TutorialGem>().MoveUpdate(block[4,2].transform.position, true);
		gem[3,4].GetComponent<TutorialGem>().MoveUpdate(block[4,4].transform.position, true);
		gem[3,5].GetComponent<TutorialGem>().MoveUpdate(block[4,5].transform.position, true);
		
		gem[4,1] = gem[3,1];
		gem[4,1].name = "41";
		gem[4,2] = gem[3,2];
		gem[4,2].name = "42";
		gem[4,4] = gem[3,4];
		gem[4,4].name = "44";
		gem[4,5] = gem[3,5];
		gem[4,5].name = "45";
		
		//2
		gem[2,1].GetComponent<TutorialGem>().MoveUpdate(block[3,1].transform.position, true);
		gem[2,2].GetComponent<TutorialGem>().MoveUpdate(block[3,2].transform.position, true);
		gem[2,4].GetComponent<TutorialGem>().MoveUpdate(block[3,4].transform.position, true);
		gem[2,5].GetComponent<TutorialGem>().MoveUpdate(block[3,5].transform.position, true);
		
		gem[3,1] = gem[2,1];
		gem[3,1].name = "31";
		gem[3,2] = gem[2,2];
		gem[3,2].name = "32";
		gem[3,4] = gem[2,4];
		gem[3,4].name = "34";
		gem[3,5] = gem[2,5];
		gem[3,5].name = "35";
		
		//1
		gem[1,1].GetComponent<TutorialGem>().MoveUpdate(block[2,1].transform.position, true);
		gem[1,2].GetComponent<TutorialGem>().MoveUpdate(block[2,2].transform.position, true);
		gem[1,4].GetComponent<TutorialGem>().MoveUpdate(block[2,4].transform.position, true);
		gem[1,5].GetComponent<TutorialGem>().MoveUpdate(block[2,5].transform.position, true);

		gem[2,1] = gem[1,1];
		gem[2,1].name = "21";
		gem[2,2] = gem[1,2];
		gem[2,2].name = "22";
		gem[2,4] = gem[1,4];
		gem[2,4].name = "24";
		gem[2,5] = gem[1,5];
		gem[2,5].name = "25";
		
		//0
		gem[0,1].GetComponent<TutorialGem>().MoveUpdate(block[1,1].transform.position, true);
		gem[0,2].GetComponent<TutorialGem>().MoveUpdate(block[1,2].transform.position, true);
		gem[0,4].GetComponent<TutorialGem>().MoveUpdate(block[1,4].transform.position, true);
		gem[0,5].GetComponent<TutorialGem>().MoveUpdate(block[1,5].transform.position, true);
		
		gem[1,1] = gem[0,1];
		gem[1,1].name = "11";
		gem[1,2] = gem[0,2];
		gem[1,2].name = "12";
		gem[1,4] = gem[0,4];
		gem[1,4].name = "14";
		gem[1,5] = gem[0,5];
		gem[1,5].name = "15";

		//spawn
		sp1.GetComponent<TutorialGem>().MoveUpdate(block[0,1].transform.position, true);
		sp2.GetComponent<TutorialGem>().MoveUpdate(block[0,2].transform.position, true);
		sp3.GetComponent<TutorialGem>().MoveUpdate(block[0,4].transform.position, true);
		sp4.GetComponent<TutorialGem>().MoveUpdate(block[0,5].transform.position, true);
		
		gem[0,1] = sp1;
		gem[0,1].name = "01";
		gem[0,2] = sp2;
		gem[0,2].name = "02";
		gem[0,4] = sp3;
		gem[0,4].name = "04";
		gem[0,5] = sp4;
		gem[0,5].name = "05";
	}
	
	public void ShowStep5 () {
		NGUITools.SetActive(Panel5, true);
	}
	
	/// <summary>
	/// Plays the colour gem effect on [4,3] and nine other cells. Only the call on [4,3] carries
	/// Random5sFinish, so the clear resolves once.
	/// </summary>
	public void ClickStep5()
	{
		NGUITools.SetActive(Panel5, false);
		GemStatic.soundController.PlayRandom();
		gem[4,3].GetComponent<TutorialGem>().PlayRandom("YellowCat", new CallBackMethod(Random5sFinish));
		gem[0,0].GetComponent<TutorialGem>().PlayRandom("YellowCat");
		gem[3,1].GetComponent<TutorialGem>().PlayRandom("YellowCat");
		gem[6,1].GetComponent<TutorialGem>().PlayRandom("YellowCat");
		gem[6,2].GetComponent<TutorialGem>().PlayRandom("YellowCat");
		gem[2,5].GetComponent<TutorialGem>().PlayRandom("YellowCat");
		gem[4,5].GetComponent<TutorialGem>().PlayRandom("YellowCat");
		gem[0,6].GetComponent<TutorialGem>().PlayRandom("YellowCat");
		gem[5,6].GetComponent<TutorialGem>().PlayRandom("YellowCat");
		gem[6,6].GetComponent<TutorialGem>().PlayRandom("YellowCat");
	}
	
	void Random5sFinish()
	{
		Step5();
		StartCoroutine("WaitStep5");
	}
	
	/// <summary>
	/// Destroys the ten cells from ClickStep5 and refills each affected column. Surviving gems drop
	/// to the lowest free rows, and one new gem is added per column here. Top cells that are still
	/// empty are filled later by Step5_1 and Step5_2. Column 4 lost nothing, so it is skipped.
	/// </summary>
	void Step5()
	{		
		GemStatic.soundController.PlayDestroy("normal", 4);
		
		blockTutorial[4,3].PlayFireWork();
		blockTutorial[0,0].PlayFireWork();
		blockTutorial[3,1].PlayFireWork();
		blockTutorial[6,1].PlayFireWork();
		blockTutorial[6,2].PlayFireWork();
		blockTutorial[2,5].PlayFireWork();
		blockTutorial[4,5].PlayFireWork();
		blockTutorial[0,6].PlayFireWork();
		blockTutorial[5,6].PlayFireWork();
		blockTutorial[6,6].PlayFireWork();
		
		Destroy(gem[4,3]);
		Destroy(gem[0,0]);
		Destroy(gem[3,1]);
		Destroy(gem[6,1]);
		Destroy(gem[6,2]);
		Destroy(gem[2,5]);
		Destroy(gem[4,5]);
		Destroy(gem[0,6]);
		Destroy(gem[5,6]);
		Destroy(gem[6,6]);
		
		score += 3000;
		comboCurrent += 10;

		GameObject sp;
		//0
		sp = SpawnGem(0);
		sp.GetComponent<TutorialGem>().MoveUpdate(block[0,0].transform.position, true);
		gem[0,0] = sp;
		gem[0,0].name = "00";
		//1
		//up
		gem[4,1].GetComponent<TutorialGem>().MoveUpdate(block[5,1].transform.position, true);
		gem[5,1].GetComponent<TutorialGem>().MoveUpdate(block[6,1].transform.position, true);
		gem[2,1].GetComponent<TutorialGem>().MoveUpdate(block[4,1].transform.position, true);
		gem[1,1].GetComponent<TutorialGem>().MoveUpdate(block[3,1].transform.position, true);
		gem[0,1].GetComponent<TutorialGem>().MoveUpdate(block[2,1].transform.position, true);
		sp = SpawnGem(1);
		sp.GetComponent<TutorialGem>().MoveUpdate(block[1,1].transform.position, true);
		//update gem array
		gem[6,1] = gem[5,1];
		gem[6,1].name = "61";
		gem[5,1] = gem[4,1];
		gem[5,1].name = "51";
		gem[4,1] = gem[2,1];
		gem[4,1].name = "41";
		gem[3,1] = gem[1,1];
		gem[3,1].name = "31";
		gem[2,1] = gem[0,1];
		gem[2,1].name = "21";
		gem[1,1] = sp;
		gem[1,1].name = "11";
		//2
		sp = SpawnGem(2);
		sp.GetComponent<TutorialGem>().MoveUpdate(block[0,2].transform.position, true);
		gem[0,2].GetComponent<TutorialGem>().MoveUpdate(block[1,2].transform.position, true);
		gem[1,2].GetComponent<TutorialGem>().MoveUpdate(block[2,2].transform.position, true);
		gem[2,2].GetComponent<TutorialGem>().MoveUpdate(block[3,2].transform.position, true);
		gem[3,2].GetComponent<TutorialGem>().MoveUpdate(block[4,2].transform.position, true);
		gem[4,2].GetComponent<TutorialGem>().MoveUpdate(block[5,2].transform.position, true);
		gem[5,2].GetComponent<TutorialGem>().MoveUpdate(block[6,2].transform.position, true);
		//update gem array
		gem[6,2] = gem[5,2];
		gem[6,2].name = "62";
		gem[5,2] = gem[4,2];
		gem[5,2].name = "52";
		gem[4,2] = gem[3,2];
		gem[4,2].name = "42";
		gem[3,2] = gem[2,2];
		gem[3,2].name = "32";
		gem[2,2] = gem[1,2];
		gem[2,2].name = "22";
		gem[1,2] = gem[0,2];
		gem[1,2].name = "12";
		gem[0,2] = sp;
		gem[0,2].name = "02";
		//3
		sp = SpawnGem(3);
		sp.GetComponent<TutorialGem>().MoveUpdate(block[0,3].transform.position, true);
		gem[0,3].GetComponent<TutorialGem>().MoveUpdate(block[1,3].transform.position, true);
		gem[1,3].GetComponent<TutorialGem>().MoveUpdate(block[2,3].transform.position, true);
		gem[2,3].GetComponent<TutorialGem>().MoveUpdate(block[3,3].transform.position, true);
		gem[3,3].GetComponent<TutorialGem>().MoveUpdate(block[4,3].transform.position, true);
		//update gem array
		gem[4,3] = gem[3,3];
		gem[4,3].name = "43";
		gem[3,3] = gem[2,3];
		gem[3,3].name = "33";
		gem[2,3] = gem[1,3];
		gem[2,3].name = "23";
		gem[1,3] = gem[0,3];
		gem[1,3].name = "13";
		gem[0,3] = sp;
		gem[0,3].name = "03";
		//5
		sp = SpawnGem(5);
		// Column 5 lost [2,5] and [4,5]; its three survivors drop and the new gem takes row 1,
		// leaving row 0 for Step5_1.
		sp.GetComponent<TutorialGem>().MoveUpdate(block[1,5].transform.position, true);
		gem[0,5].GetComponent<TutorialGem>().MoveUpdate(block[2,5].transform.position, true);
		gem[1,5].GetComponent<TutorialGem>().MoveUpdate(block[3,5].transform.position, true);
		gem[3,5].GetComponent<TutorialGem>().MoveUpdate(block[4,5].transform.position, true);
		//update gem array;
		gem[4,5] = gem[3,5];
		gem[4,5].name = "45";
		gem[3,5] = gem[1,5];
		gem[3,5].name = "35";
		gem[2,5] = gem[0,5];
		gem[2,5].name = "25";
		gem[1,5] = sp;
		gem[1,5].name = "15";
		//6
		sp = SpawnGem(6);
		sp.GetComponent<TutorialGem>().MoveUpdate(block[2,6].transform.position, true);
		gem[1,6].GetComponent<TutorialGem>().MoveUpdate(block[3,6].transform.position, true);
		gem[2,6].GetComponent<TutorialGem>().MoveUpdate(block[4,6].transform.position, true);
		gem[3,6].GetComponent<TutorialGem>().MoveUpdate(block[5,6].transform.position, true);
		gem[4,6].GetComponent<TutorialGem>().MoveUpdate(block[6,6].transform.position, true);
		//update gem array
		gem[6,6] = gem[4,6];
		gem[6,6].name = "66";
		gem[5,6] = gem[3,6];
		gem[5,6].name = "56";
		gem[4,6] = gem[2,6];
		gem[4,6].name = "46";
		gem[3,6] = gem[1,6];
		gem[3,6].name = "36";
		gem[2,6] = sp;
		gem[2,6].name = "26";
	}
	
	/// <summary>
	/// Staggers the remaining refills 0.1 seconds apart, so each column's later gems fall after the
	/// earlier ones, then shows panel 6 one second later.
	/// </summary>
	IEnumerator WaitStep5()
	{
		yield return new WaitForSeconds(0.1f);
		Step5_1 ();
		yield return new WaitForSeconds(0.1f);
		Step5_2 ();
		yield return new WaitForSeconds(1f);
		ShowStep6();
	}
	
	/// <summary>
	/// Second refill wave: row 0 of columns 1 and 5, and row 1 of column 6, which lost three cells.
	/// </summary>
	void Step5_1()
	{
		GameObject sp;
		//1
		sp = SpawnGem(1);
		sp.GetComponent<TutorialGem>().MoveUpdate(block[0,1].transform.position, true);
		gem[0,1] = sp;
		gem[0,1].name = "01";
		//5
		sp = SpawnGem(5);
		sp.GetComponent<TutorialGem>().MoveUpdate(block[0,5].transform.position, true);
		gem[0,5] = sp;
		gem[0,5].name = "05";
		//6
		sp = SpawnGem(6);
		sp.GetComponent<TutorialGem>().MoveUpdate(block[1,6].transform.position, true);
		gem[1,6] = sp;
		gem[1,6].name = "16";
	}
	
	/// <summary>
	/// Third wave: only column 6 still has an empty cell, at row 0.
	/// </summary>
	void Step5_2()
	{
		GameObject sp;
		//6
		sp = SpawnGem(6);
		sp.GetComponent<TutorialGem>().MoveUpdate(block[0,6].transform.position, true);
		gem[0,6] = sp;
		gem[0,6].name = "06";
	}
	
	public void ShowStep6 () {
		NGUITools.SetActive(Panel6, true);
	}

	public void ClickStep6()
	{
		NGUITools.SetActive(Panel6, false);
		// Moves the current head into [1,2], above the bomb, which the earlier cascades have
		// carried down to [3,2].
		Swap(ref gem[1,2], new CallBackMethod(Swap6Finish));
	}

	void Swap6Finish()
	{
		Step6();
		StartCoroutine("WaitStep6");
	}

	/// <summary>
	/// Clears rows 1 to 4 of column 2 and rows 2 to 4 of columns 1 and 3, then refills the three
	/// columns over three staggered waves. The score is multiplied by the combo before this step's
	/// progress is added. With the steps in order, combo is still 1 here and 3000 is added, then
	/// progress goes from 22 to 32 and combo rises to 2.
	/// </summary>
	void Step6()
	{
		GemStatic.soundController.PlayDestroy("bomb", 5);
		
		blockTutorial[1,2].PlayFireWork();
		blockTutorial[2,2].PlayFireWork();
		blockTutorial[3,2].PlayFireWork();
		blockTutorial[4,2].PlayFireWork();
		blockTutorial[2,1].PlayFireWork();
		blockTutorial[3,1].PlayFireWork();
		blockTutorial[4,1].PlayFireWork();
		blockTutorial[2,3].PlayFireWork();
		blockTutorial[3,3].PlayFireWork();
		blockTutorial[4,3].PlayFireWork();
		
		Destroy(gem[1,2]);
		Destroy(gem[2,2]);
		Destroy(gem[3,2]);
		Destroy(gem[4,2]);
		Destroy(gem[2,1]);
		Destroy(gem[3,1]);
		Destroy(gem[4,1]);
		Destroy(gem[2,3]);
		Destroy(gem[3,3]);
		Destroy(gem[4,3]);
		
		score += 3000 * combo;
		comboCurrent += 10;
		
		GameObject sp;
		//1
		gem[1,1].GetComponent<TutorialGem>().MoveUpdate(block[4,1].transform.position, true);
		gem[0,1].GetComponent<TutorialGem>().MoveUpdate(block[3,1].transform.position, true);
		
		sp = SpawnGem(1);
		sp.GetComponent<TutorialGem>().MoveUpdate(block[2,1].transform.position, true);
		//update array
		gem[4,1] = gem[1,1];
		gem[4,1].name = "41";
		gem[3,1] = gem[0,1];
		gem[3,1].name = "31";
		gem[2,1] = sp;
		gem[2,1].name = "21";
		
		//2
		sp = SpawnGem(2);
		sp.GetComponent<TutorialGem>().MoveUpdate(block[3,2].transform.position, true);
		gem[0,2].GetComponent<TutorialGem>().MoveUpdate(block[4,2].transform.position, true);
		//update array
		gem[4,2] = gem[0,2];
		gem[4,2].name = "42";
		gem[3,2] = sp;
		gem[3,2].name = "32";
		
		//3
		sp = SpawnGem(3);
		sp.GetComponent<TutorialGem>().MoveUpdate(block[2,3].transform.position, true);
		gem[0,3].GetComponent<TutorialGem>().MoveUpdate(block[3,3].transform.position, true);
		gem[1,3].GetComponent<TutorialGem>().MoveUpdate(block[4,3].transform.position, true);
		//update array
		gem[4,3] = gem[1,3];
		gem[4,3].name = "43";
		gem[3,3] = gem[0,3];
		gem[3,3].name = "33";
		gem[2,3] = sp;
		gem[2,3].name = "23";
	}
	
	/// <summary>
	/// Three 0.1-second waves refill the top cells of columns 1 to 3, because column 2 lost four
	/// cells and needs one more wave than the others.
	/// </summary>
	IEnumerator WaitStep6()
	{
		yield return new WaitForSeconds(0.1f);
		Step6_1 ();
		yield return new WaitForSeconds(0.1f);
		Step6_2 ();
		yield return new WaitForSeconds(0.1f);
		Step6_3 ();
		yield return new WaitForSeconds(1f);
		ShowStep7();
	}
	
	/// <summary>
	/// Each spawn here goes into the lowest still-empty cell of its column left by Step6.
	/// </summary>
	void Step6_1()
	{
		GameObject sp;
		//1
		sp = SpawnGem(1);
		sp.GetComponent<TutorialGem>().MoveUpdate(block[1,1].transform.position, true);
		gem[1,1] = sp;
		gem[1,1].name = "11";
		//2
		sp = SpawnGem(2);
		sp.GetComponent<TutorialGem>().MoveUpdate(block[2,2].transform.position, true);
		gem[2,2] = sp;
		gem[2,2].name = "22";
		//3
		sp = SpawnGem(3);
		sp.GetComponent<TutorialGem>().MoveUpdate(block[1,3].transform.position, true);
		gem[1,3] = sp;
		gem[1,3].name = "13";
	}
	
	void Step6_2()
	{
		GameObject sp;
		//1
		sp = SpawnGem(1);
		sp.GetComponent<TutorialGem>().MoveUpdate(block[0,1].transform.position, true);
		gem[0,1] = sp;
		gem[0,1].name = "01";
		//2
		sp = SpawnGem(2);
		sp.GetComponent<TutorialGem>().MoveUpdate(block[1,2].transform.position, true);
		gem[1,2] = sp;
		gem[1,2].name = "12";
		//3
		sp = SpawnGem(3);
		sp.GetComponent<TutorialGem>().MoveUpdate(block[0,3].transform.position, true);
		gem[0,3] = sp;
		gem[0,3].name = "03";
	}
	
	void Step6_3()
	{
		GameObject sp;
		//2
		sp = SpawnGem(2);
		sp.GetComponent<TutorialGem>().MoveUpdate(block[0,2].transform.position, true);
		gem[0,2] = sp;
		gem[0,2].name = "02";
	}

	public void ShowStep7 () {
		NGUITools.SetActive(Panel7, true);
	}

	public void ClickStep7()
	{
		NGUITools.SetActive(Panel7, false);
		// The head swaps into [3,4], the crossing point of the row and column that Step7 clears.
		Swap(ref gem[3,4], new CallBackMethod(Swap7Finish));
	}

	void Swap7Finish()
	{
		Step7();
		StartCoroutine("WaitStep7");
	}
	
	/// <summary>
	/// Hides the horizontal claw when its animation clip ends; assigned as the animator's
	/// completion handler in Step7.
	/// </summary>
	void finishHClaw(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clipId)
	{
		NGUITools.SetActive(h_claw, false);
	}
	
	void finishVClaw(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clipId)
	{
		NGUITools.SetActive(v_claw, false);
	}
	
	/// <summary>
	/// Plays the two claw animations and clears all of row 3 and column 4, 13 cells. Columns other
	/// than 4 drop rows 0 to 2 by one and spawn into row 0. Column 4 is emptied completely, so it
	/// gets only [6,4] here and is refilled upward by WaitStep7.
	/// </summary>
	void Step7()
	{
		GemStatic.soundController.PlayCross();
		GemStatic.soundController.PlayDestroy("normal", 6);
		NGUITools.SetActive(h_claw, true);
		NGUITools.SetActive(v_claw, true);
		h_claw.GetComponent<tk2dSpriteAnimator>().Play("Claw_fast");
		// The handler is assigned after Play; it still takes effect because the clip completes on
		// a later frame.
		h_claw.GetComponent<tk2dSpriteAnimator>().AnimationCompleted = finishHClaw;
		v_claw.GetComponent<tk2dSpriteAnimator>().Play("Claw_fast");
		v_claw.GetComponent<tk2dSpriteAnimator>().AnimationCompleted = finishVClaw;

		blockTutorial[0,4].PlayFireWork();
		blockTutorial[1,4].PlayFireWork();
		blockTutorial[2,4].PlayFireWork();
		blockTutorial[3,4].PlayFireWork();
		blockTutorial[4,4].PlayFireWork();
		blockTutorial[5,4].PlayFireWork();
		blockTutorial[6,4].PlayFireWork();
		blockTutorial[3,0].PlayFireWork();
		blockTutorial[3,1].PlayFireWork();
		blockTutorial[3,2].PlayFireWork();
		blockTutorial[3,3].PlayFireWork();
		blockTutorial[3,5].PlayFireWork();
		blockTutorial[3,6].PlayFireWork();
		
		Destroy(gem[0,4]);
		Destroy(gem[1,4]);
		Destroy(gem[2,4]);
		Destroy(gem[3,4]);
		Destroy(gem[4,4]);
		Destroy(gem[5,4]);
		Destroy(gem[6,4]);
		Destroy(gem[3,0]);
		Destroy(gem[3,1]);
		Destroy(gem[3,2]);
		Destroy(gem[3,3]);
		Destroy(gem[3,5]);
		Destroy(gem[3,6]);
		
		// With the steps in order, combo is 2 here, so 10000 is added for a run total of 17500.
		// Progress then goes from 2 to 15.
		score += 5000 * combo;
		comboCurrent += 13;
		
		GameObject sp;
		//0
		gem[2,0].GetComponent<TutorialGem>().MoveUpdate(block[3,0].transform.position, true);
		gem[1,0].GetComponent<TutorialGem>().MoveUpdate(block[2,0].transform.position, true);
		gem[0,0].GetComponent<TutorialGem>().MoveUpdate(block[1,0].transform.position, true);
		sp = SpawnGem(0);
		sp.GetComponent<TutorialGem>().MoveUpdate(block[0,0].transform.position, true);
		//update array
		gem[3,0] = gem[2,0];
		gem[3,0].name = "30";
		gem[2,0] = gem[1,0];
		gem[2,0].name = "20";
		gem[1,0] = gem[0,0];
		gem[1,0].name = "10";
		gem[0,0] = sp;
		gem[0,0].name = "00";
		
		//1
		gem[2,1].GetComponent<TutorialGem>().MoveUpdate(block[3,1].transform.position, true);
		gem[1,1].GetComponent<TutorialGem>().MoveUpdate(block[2,1].transform.position, true);
		gem[0,1].GetComponent<TutorialGem>().MoveUpdate(block[1,1].transform.position, true);
		sp = SpawnGem(1);
		sp.GetComponent<TutorialGem>().MoveUpdate(block[0,1].transform.position, true);
		//update array
		gem[3,1] = gem[2,1];
		gem[3,1].name = "31";
		gem[2,1] = gem[1,1];
		gem[2,1].name = "21";
		gem[1,1] = gem[0,1];
		gem[1,1].name = "11";
		gem[0,1] = sp;
		gem[0,1].name = "01";
		
		//2
		gem[2,2].GetComponent<TutorialGem>().MoveUpdate(block[3,2].transform.position, true);
		gem[1,2].GetComponent<TutorialGem>().MoveUpdate(block[2,2].transform.position, true);
		gem[0,2].GetComponent<TutorialGem>().MoveUpdate(block[1,2].transform.position, true);
		sp = SpawnGem(2);
		sp.GetComponent<TutorialGem>().MoveUpdate(block[0,2].transform.position, true);
		//update array
		gem[3,2] = gem[2,2];
		gem[3,2].name = "32";
		gem[2,2] = gem[1,2];
		gem[2,2].name = "22";
		gem[1,2] = gem[0,2];
		gem[1,2].name = "12";
		gem[0,2] = sp;
		gem[0,2].name = "02";
		
		//3
		gem[2,3].GetComponent<TutorialGem>().MoveUpdate(block[3,3].transform.position, true);
		gem[1,3].GetComponent<TutorialGem>().MoveUpdate(block[2,3].transform.position, true);
		gem[0,3].GetComponent<TutorialGem>().MoveUpdate(block[1,3].transform.position, true);
		sp = SpawnGem(3);
		sp.GetComponent<TutorialGem>().MoveUpdate(block[0,3].transform.position, true);
		//update array
		gem[3,3] = gem[2,3];
		gem[3,3].name = "33";
		gem[2,3] = gem[1,3];
		gem[2,3].name = "23";
		gem[1,3] = gem[0,3];
		gem[1,3].name = "13";
		gem[0,3] = sp;
		gem[0,3].name = "03";
		
		//5
		gem[2,5].GetComponent<TutorialGem>().MoveUpdate(block[3,5].transform.position, true);
		gem[1,5].GetComponent<TutorialGem>().MoveUpdate(block[2,5].transform.position, true);
		gem[0,5].GetComponent<TutorialGem>().MoveUpdate(block[1,5].transform.position, true);
		sp = SpawnGem(5);
		sp.GetComponent<TutorialGem>().MoveUpdate(block[0,5].transform.position, true);
		//update array
		gem[3,5] = gem[2,5];
		gem[3,5].name = "35";
		gem[2,5] = gem[1,5];
		gem[2,5].name = "25";
		gem[1,5] = gem[0,5];
		gem[1,5].name = "15";
		gem[0,5] = sp;
		gem[0,5].name = "05";
		
		//6
		gem[2,6].GetComponent<TutorialGem>().MoveUpdate(block[3,6].transform.position, true);
		gem[1,6].GetComponent<TutorialGem>().MoveUpdate(block[2,6].transform.position, true);
		gem[0,6].GetComponent<TutorialGem>().MoveUpdate(block[1,6].transform.position, true);
		sp = SpawnGem(6);
		sp.GetComponent<TutorialGem>().MoveUpdate(block[0,6].transform.position, true);
		//update array
		gem[3,6] = gem[2,6];
		gem[3,6].name = "36";
		gem[2,6] = gem[1,6];
		gem[2,6].name = "26";
		gem[1,6] = gem[0,6];
		gem[1,6].name = "16";
		gem[0,6] = sp;
		gem[0,6].name = "06";
		
		//4
		sp = SpawnGem(4);
		sp.GetComponent<TutorialGem>().MoveUpdate(block[6,4].transform.position, true);
		gem[6,4] = sp;
		gem[6,4].name = "64";
	}
	
	/// <summary>
	/// Fills column 4 from row 5 up to row 0 at 0.1-second intervals, so the column stacks from the
	/// bottom, then shows step 8.
	/// </summary>
	IEnumerator WaitStep7()
	{
		yield return new WaitForSeconds(0.1f);
		spawn4(5);
		yield return new WaitForSeconds(0.1f);
		spawn4(4);
		yield return new WaitForSeconds(0.1f);
		spawn4(3);
		yield return new WaitForSeconds(0.1f);
		spawn4(2);
		yield return new WaitForSeconds(0.1f);
		spawn4(1);
		yield return new WaitForSeconds(0.1f);
		spawn4(0);
		yield return new WaitForSeconds(1f);
		ShowStep8();
	}
	
	/// <summary>
	/// Spawns the next scripted column 4 gem into the given row and names it after the cell, for
	/// example "54" for row 5.
	/// </summary>
	void spawn4(int index)
	{
		GameObject sp;
		sp = SpawnGem(4);
		sp.GetComponent<TutorialGem>().MoveUpdate(block[index,4].transform.position, true);
		gem[index,4] = sp;
		gem[index,4].name = index.ToString() + "4";
	}
	
	public void ShowStep8() {
		NGUITools.SetActive(Panel8, true);
		NGUITools.SetActive(Panel8Button, true);
	}
	
	/// <summary>
	/// Hides only the button; Panel8 stays visible until WaitStep8 ends.
	/// </summary>
	public void ClickStep8()
	{
		NGUITools.SetActive(Panel8Button, false);
		StartCoroutine("WaitStep8");
	}
	
	IEnumerator WaitStep8()
	{
		yield return new WaitForSeconds(1f);
		// Assigned rather than added, so the shown score jumps to 60000 whatever the steps
		// produced.
		score = 60000;
		ScrollNextChallenge ();
		coin += 10;
		yield return new WaitForSeconds(1f);
		NGUITools.SetActive(Panel8, false);
		ShowStep9();
	}
	
	public void ShowStep9() {
		NGUITools.SetActive(Panel9, true);
	}
	
	public void ClickStep9()
	{
		NGUITools.SetActive(Panel9, false);
		ShowStep10();
	}
	
	public void ShowStep10() {
		NGUITools.SetActive(Panel10, true);
	}
	
	public void ClickStep10()
	{
		NGUITools.SetActive(Panel10, false);
		CompleteTutorial();
	}

	/// <summary>
	/// Exchanges the head gem and a board gem: each animates to the other's world position, the
	/// names are swapped, and the references are swapped. Because g is a ref to an array slot, that
	/// slot ends up holding the former head gem and gemHead holds the former board gem. Only the
	/// head's move gets the callback.
	/// </summary>
	void Swap (ref GameObject g, CallBackMethod cb)
	{
		Vector3 swapPosition1 = gemHead.transform.position;
		Vector3 swapPosition2 = g.transform.position;
		
		// Names are swapped to match the swap of the references below, so the board gem is named
		// by its cell and the new head is named "h".
		gemHead.name = g.name;
		g.name = "h";
		
		gemHead.GetComponent<TutorialGem>().MoveSwap(swapPosition2, cb);	
		g.GetComponent<TutorialGem>().MoveSwap(swapPosition1);
		
		// The slot and gemHead are swapped last, after both gems have read their original
		// positions.
		GameObject temp = g;
		g = gemHead;
		gemHead = temp;
	}

	/// <summary>
	/// Clears the board and stops the stage music in every case. On a first completion it shows
	/// loading, reports the tutorial achievement at 100 percent and hands over to FinishTutorial.
	/// On a repeat run it hides the tutorial, plays the title music and returns to the menu.
	/// </summary>
	public void CompleteTutorial()
	{
		// The completion flag is read before ClearAll and again after, so both branches see the
		// same value unless the calls in between change it.
		if(!GemStatic.gameController.isCompleteTutorial)
		{
			GemStatic.gameController.ShowLoading();
			GemStatic.gameController.SetDebugLabel(string.Empty);
		}

		ClearAll();
		GemStatic.soundController.StopStageBGM(false);
		GemStatic.gameController.isPauseWhileTutorial = false;
				
		if(!GemStatic.gameController.isCompleteTutorial)
		{
			Dravetia.GameCenter.ReportAchievementProgress("swapcats_finished_tutorial", 100.0f);
			GemStatic.gameController.FinishTutorial();
		}else{
			GemStatic.gameController.HideTutorial ();
			GemStatic.soundController.PlayTitleBGM(false);
			GemStatic.gameController.ShowMenu();
		}
	}
	
	/// <summary>
	/// Tears down the board and hides the tutorial without reporting completion or changing the
	/// menu or the music beyond stopping stage music.
	/// </summary>
	public void ClearTutorial()
	{
		ClearAll();
		GemStatic.soundController.StopStageBGM(false);
		GemStatic.gameController.HideTutorial ();
	}
	
	/// <summary>
	/// Destroys every child of catGroup, covering blocks, spawners, gems and the head gem. The
	/// arrays keep their references until Initialization reallocates them.
	/// </summary>
	void ClearAll()
	{
		foreach(Transform child in catGroup.transform)
		{
			Destroy(child.gameObject);
		}
	}

	/// <summary>
	/// Triggers the coin effect and starts the challenge list scrolling to offset 0; Update moves
	/// it each frame until it arrives.
	/// </summary>
	void ScrollNextChallenge()
	{
		tutorialCoinSpawner.GetComponent<CoinSpawner>().GetCoin();
		
		GetTargetPosition(0);
		isMoveChallenge = true;
	}
	
	/// <summary>
	/// Sets targets for a list offset in grid cells without moving anything: the clip y moves down
	/// by offset * cellHeight and the position y moves up by the same amount. For example, if
	/// cellHeight were 40, offset 1 gives clip y -23 and position y 42.3, and offset 0 gives 17 and
	/// 2.3.
	/// </summary>
	void GetTargetPosition(int offset)
	{
		float offsetPosition = -(offset * _challengeGrid.GetComponent<UIGrid>().cellHeight);
		
		targetClipRangeY = panelClip.y + offsetPosition; 
		targetlocalPositionY = panelPos.y - offsetPosition;
	}
	
	/// <summary>
	/// Applies the current animated clip y and position y, keeping x, z, width and height from the
	/// baselines.
	/// </summary>
	void SetCurrentPosition()
	{
		_challengePanel.GetComponent<UIPanel>().clipRange = new Vector4(panelClip.x, currentClipRangeY, panelClip.z, panelClip.w);
		_challengePanel.transform.localPosition = new Vector3(panelPos.x, currentlocalPositionY, panelPos.z);
	}
	
	/// <summary>
	/// Same target arithmetic as GetTargetPosition, but it also jumps the current values and the
	/// panel straight there. That leaves Update with no difference to animate until a new target is
	/// set.
	/// </summary>
	void IntialTargetPosition(int offset)
	{
		float offsetPosition = -(offset * _challengeGrid.GetComponent<UIGrid>().cellHeight);
		
		targetClipRangeY = panelClip.y + offsetPosition; 
		targetlocalPositionY = panelPos.y - offsetPosition;
		
		currentClipRangeY = targetClipRangeY;
		currentlocalPositionY = targetlocalPositionY;
		
		_challengePanel.GetComponent<UIPanel>().clipRange = new Vector4(panelClip.x, panelClip.y + offsetPosition, panelClip.z, panelClip.w);
		_challengePanel.transform.localPosition = new Vector3(panelPos.x, panelPos.y -offsetPosition, panelPos.z);
	}
}
