/*
 * Builds and runs a 7x7 tutorial match board. StartPlay fills a grid of colour names at random,
 * rerolls any cell that would already sit in a line of three, then creates spawners and blocks,
 * places one cat gem per named cell and starts the spawners. StopPlay stops the spawners and
 * destroys every child whose name lacks "Claw". Each frame, gem, swap and join speeds switch
 * between normal and super values following the FrenzyTimer on the object named "Board", and
 * margins are reapplied when repositionNow is set and they have changed. PlayClaw shows row and
 * column claw animations that hide themselves when done.
 */
using UnityEngine;
using System.Collections.Generic;

public class TutorialBoardController : MonoBehaviour
{

    public float marginX = 0.16f;
    public float marginY = 0.16f;
    public float gemSpeed = 2000f;
    public float swapSpeed = 4000f;
    public float joinTime = 0.25f;
    /// <summary>
    /// row and column are static, so a change affects every instance; the claw fields and switches
    /// only cover indices 0 to 6.
    /// </summary>
    public static int row = 7;
    public static int column = 7;
    /// <summary>
    /// These hold the margins last applied to the transforms; Update compares them with marginX and
    /// marginY to detect a change.
    /// </summary>
    float newMarginX;
    float newMarginY;
    public Block[,] block;
    public Spawner[] spawner;
    /// <summary>
    /// Colour names indexed [row, column]. CalFirstGem fills this before any block exists, and
    /// AttachPreGem reads it afterwards.
    /// </summary>
    public string[,] preGemBoard;
    public bool repositionNow = false;

    //normal version gemspeed
    public float gemSpeed_normal = 2000f;
    public float swapSpeed_normal = 4000f;
    public float joinTime_normal = 0.25f;

    public float gemSpeed_super = 5000f;
    public float swapSpeed_super = 20000f;
    public float joinTime_super = 0.2f;


    public bool isPause = false;

    public GameObject claw_c0, claw_c1, claw_c2, claw_c3, claw_c4, claw_c5, claw_c6;
    public GameObject claw_r0, claw_r1, claw_r2, claw_r3, claw_r4, claw_r5, claw_r6;

    // Use this for initialization
    public void StartPlay()
    {
        isPause = false;
        // The order matters: AttachPreGem needs both preGemBoard and block, and the spawners start
        // only after every block holds its gem.
        CalFirstGem();
        CreateBoard();
        AttachPreGem();
        StartSpawner();
    }
    public void StopPlay()
    {
        // Spawners are stopped first, because ClearBoard sets the spawner array to null and
        // StopSpawner indexes it.
        StopSpawner();
        ClearBoard();
    }
    // Update is called once per frame
    void Update()
    {
        if (repositionNow)
        {
            // Because SetMargin copies the margins back, this runs once for each change, not every
            // frame.
            if (newMarginX != marginX || newMarginY != marginY)
            {
                SetMargin();
            }
        }

        // The object named "Board" is looked up by name every frame and must carry a FrenzyTimer.
        if (GameObject.Find("Board").GetComponent<FrenzyTimer>().isFrenzy)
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

    public void ClearBoard()
    {
        foreach (Transform child in transform)
        {
            // The claw objects are kept, so the claw fields still point at live objects when the
            // board is rebuilt.
            if (!child.name.Contains("Claw"))
            {
                Destroy(child.gameObject);
            }
        }
        // Unity's Destroy takes effect at the end of the frame; here only the references are
        // dropped.
        block = null;
        spawner = null;
        Debug.Log("Clear Board");
    }

    void AttachPreGem()
    {
        for (int i = row - 1; i >= 0; i--)
        {
            for (int j = column - 1; j >= 0; j--)
            {
                // Each gem is created at its block's position and rotation and given this board's
                // object. It is then linked both ways: the block receives it through GetGem, and
                // the gem records currentBlock. A name outside the five colours leaves the block
                // empty.
                switch (preGemBoard[i, j])
                {
                    case "Green":
                        Gem g = new GreenCat(block[i, j].gameObject.transform.position, block[i, j].gameObject.transform.rotation, gameObject);
                        block[i, j].GetGem(g);
                        g.currentBlock = block[i, j];
                        break;
                    case "Blue":
                        Gem b = new BlueCat(block[i, j].gameObject.transform.position, block[i, j].gameObject.transform.rotation, gameObject);
                        block[i, j].GetGem(b);
                        b.currentBlock = block[i, j];
                        break;
                    case "Red":
                        Gem r = new RedCat(block[i, j].gameObject.transform.position, block[i, j].gameObject.transform.rotation, gameObject);
                        block[i, j].GetGem(r);
                        r.currentBlock = block[i, j];
                        break;
                    case "White":

                        Gem w = new WhiteCat(block[i, j].gameObject.transform.position, block[i, j].gameObject.transform.rotation, gameObject);
                        block[i, j].GetGem(w);
                        w.currentBlock = block[i, j];
                        break;
                    case "Yellow":
                        Gem y = new YellowCat(block[i, j].gameObject.transform.position, block[i, j].gameObject.transform.rotation, gameObject);
                        block[i, j].GetGem(y);
                        y.currentBlock = block[i, j];
                        break;

                }
            }
        }
    }

    void CalFirstGem()
    {
        preGemBoard = new string[row, column];

        PreGenGem();

        CheckPreGem();
    }

    void CheckPreGem()
    {
        for (int i = 0; i < row; i++)
        {
            for (int j = 0; j < column; j++)
            {
                // The grid is scanned row by row. For example, if Red sits at columns 0, 1 and 2,
                // then at column 0 HorizontalCheck counts 2 to the right, so that cell is
                // rerolled; at column 1 the left neighbour now differs, and the right side counts
                // only 1.
                if (isBomb(preGemBoard[i, j], i, j))
                {
                    // At most four colours can be blocked (one run on each side, in each
                    // direction), so at least one of the five always passes and the loop ends.
                    while (true)
                    {
                        preGemBoard[i, j] = RandomType();
                        if (!isBomb(preGemBoard[i, j], i, j))
                        {
                            break;
                        }
                    }
                }
            }
        }
    }

    bool isBomb(string type, int x, int y)
    {
        // Returns true when this type at (x, y) would complete a horizontal or vertical run of at
        // least three, counting the cell itself.
        int sum = HorizontalCheck(type, x, y);
        sum += VerticalCheck(type, x, y);

        if (sum > 0)
        {
            return true;
        }
        return false;
    }

    int HorizontalCheck(string type, int nx, int ny)
    {
        // Counts matching neighbours walking left and then right along row nx, stopping at the
        // first mismatch. The count is returned only when it is at least 2 (a line of three with
        // this cell), otherwise 0; for example, Red at columns 2 and 4 around column 3 gives 2.
        int sum = 0;
        for (int dy = ny - 1; dy >= 0; dy--)
        {
            if (preGemBoard[nx, dy] == type)
            {
                sum += 1;
            }
            else
                break;
        }

        for (int dy = ny + 1; dy < column; dy++)
        {
            if (preGemBoard[nx, dy] == type)
            {
                sum += 1;
            }
            else
                break;
        }
        if (sum >= 2)
            return sum;
        return 0;
    }

    int VerticalCheck(string type, int nx, int ny)
    {
        // The same count as HorizontalCheck, walking up and then down column ny.
        int sum = 0;
        for (int dx = nx - 1; dx >= 0; dx--)
        {
            if (preGemBoard[dx, ny] == type)
            {
                sum += 1;
            }
            else
                break;
        }

        for (int dx = nx + 1; dx < column; dx++)
        {
            if (preGemBoard[dx, ny] == type)
            {
                sum += 1;
            }
            else
                break;
        }
        if (sum >= 2)
            return sum;
        return 0;
    }
    void PreGenGem()
    {
        for (int i = 0; i < row; i++)
        {
            for (int j = 0; j < column; j++)
            {
                preGemBoard[i, j] = RandomType();
            }
        }
    }

    string RandomType()
    {
        // The integer overload of Random.Range excludes its upper bound, so rd is 0 to 4 and every
        // value reaches a case.
        int rd = Random.Range(0, 5);
        switch (rd)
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
        }

        return "Green";
    }

    void CreateBoard()
    {
        block = new Block[row, column];
        //Row 0
        spawner = new Spawner[column];

        for (int i = 0; i < column; i++)
        {
            // Spawners sit on the board's origin row, one per column, marginY apart along x. Block
            // row i sits at y = -marginX*(i+1); with the default 0.16, block [2,3] lies at (0.48,
            // -0.48) from the origin.
            spawner[i] = new SpawnerCat("[" + i + "] SpawnerCat", transform.position + new Vector3(marginY * i, 0), transform.rotation);
            spawner[i].SetParent(gameObject);
        }

        for (int i = 0; i < column; i++)
        {
            // Each top-row StartBlock is tied to its column's spawner.
            block[0, i] = new StartBlock("[" + 0 + "," + i + "] StartBlock", 0, i, transform.position + new Vector3(marginY * i, -marginX * 1), transform.rotation, spawner[i]);
            block[0, i].SetParent(gameObject);
        }

        //Row 1 to last
        for (int i = 1; i < row; i++)
        {
            for (int j = 0; j < column; j++)
            {
                // Each SimpleBlock is given the block above it, so every column forms a chain from
                // its spawner downwards.
                block[i, j] = new SimpleBlock("[" + i + "," + j + "] SimpleBlock", i, j, transform.position + new Vector3(marginY * j, -marginX * (i + 1)), transform.rotation, block[i - 1, j]);
                block[i, j].SetParent(gameObject);
            }
        }
        // Records the margins used here, so Update only repositions after a later change.
        newMarginX = marginX;
        newMarginY = marginY;
    }

    public void StartSpawner()
    {
        for (int i = 0; i < column; i++)
        {
            spawner[i].StartSpawner(true);
        }
    }

    public void StopSpawner()
    {
        for (int i = 0; i < column; i++)
        {
            // The same StartSpawner call that starts the spawners is used here with false.
            spawner[i].StartSpawner(false);
        }
    }

    public void SetMargin()
    {
        // The margins are recorded first, so Update stops triggering SetMargin on the following
        // frames.
        newMarginX = marginX;
        newMarginY = marginY;

        for (int i = row - 1; i >= 0; i--)
        {
            spawner[i].gameObject.transform.position = transform.position + new Vector3(marginY * i, 0);
            for (int j = 0; j < column; j++)
            {
                block[i, j].gameObject.transform.position = transform.position + new Vector3(marginY * j, -marginX * (i + 1));
                // Every block must hold a currentGem here; each gem is snapped onto its block, so
                // a gem that is still moving jumps straight to its block.
                block[i, j].currentGem.gameObject.transform.position = block[i, j].gameObject.transform.position;
            }
        }

    }

    public void PlayClaw(int x, int y)
    {

        // A negative index skips that direction, so PlayClaw(3, -1) plays only the claw for row 3.
        if (x >= 0)
        {
            PlayClawRow(x);
        }

        if (y >= 0)
        {
            PlayClawColumn(y);
        }
    }

    public void PlayClawColumn(int index)
    {
        GameObject clawcol = null;
        switch (index)
        {
            case 0:
                clawcol = claw_c0;
                break;
            case 1:
                clawcol = claw_c1;
                break;
            case 2:
                clawcol = claw_c2;
                break;
            case 3:
                clawcol = claw_c3;
                break;
            case 4:
                clawcol = claw_c4;
                break;
            case 5:
                clawcol = claw_c5;
                break;
            case 6:
                clawcol = claw_c6;
                break;
            default:
                // An index outside 0 to 6 returns without showing anything.
                return;
        }
        NGUITools.SetActive(clawcol, true);
        clawcol.GetComponent<tk2dSpriteAnimator>().Play("Claw_fast");
        if (GameObject.Find("Board").GetComponent<FrenzyTimer>().isFrenzy)
        {
            // During frenzy the clip's ClipFps is set to 30; outside frenzy it is not changed
            // here.
            clawcol.GetComponent<tk2dSpriteAnimator>().ClipFps = 30;
        }
        // The handler is assigned, not added, so it replaces any earlier handler; FinishClaw then
        // hides this claw.
        clawcol.GetComponent<tk2dSpriteAnimator>().AnimationCompleted = FinishClaw;

    }

    public void PlayClawRow(int index)
    {
        GameObject clawrow = null;
        switch (index)
        {
            case 0:
                clawrow = claw_r0;
                break;
            case 1:
                clawrow = claw_r1;
                break;
            case 2:
                clawrow = claw_r2;
                break;
            case 3:
                clawrow = claw_r3;
                break;
            case 4:
                clawrow = claw_r4;
                break;
            case 5:
                clawrow = claw_r5;
                break;
            case 6:
                clawrow = claw_r6;
                break;
            default:
                return;
        }
        NGUITools.SetActive(clawrow, true);
        clawrow.GetComponent<tk2dSpriteAnimator>().Play("Claw_fast");
        if (GameObject.Find("Board").GetComponent<FrenzyTimer>().isFrenzy)
        {
            clawrow.GetComponent<tk2dSpriteAnimator>().ClipFps = 30;
        }
        clawrow.GetComponent<tk2dSpriteAnimator>().AnimationCompleted = FinishClaw;

    }

    public void FinishClaw(tk2dSpriteAnimator t, tk2dSpriteAnimationClip c)
    {
        // This hides the GameObject of whichever animator raised the event, so one handler serves
        // every claw.
        NGUITools.SetActive(t.transform.gameObject, false);
    }
}
