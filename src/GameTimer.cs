/*
 * Runs a countdown for one round of play and, when it reaches zero, drives the end-of-round
 * sequence up to the result screen. Update lowers the remaining seconds only while the timer is
 * started, not timed out and not paused, and refreshes a numeric label and a progress slider. On
 * timeout it polls the board every half second until every gem is ready, then either offers extra
 * time or goes straight to a final bonus stage. That stage detonates leftover special gems one by
 * one before the results open. SetGameTime must run before any call that refreshes the label,
 * since it caches the label, board and profile components those steps read.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameTimer : MonoBehaviour {
    /// <summary>
    /// Full length of the round in seconds, used only as the denominator of the progress slider;
    /// set in SetGameTime and left unchanged by Restart and BuyExtraTime.
    /// </summary>
    private float maxTime = 0;
    /// <summary>
    /// Accumulates elapsed seconds while ticking; reset to zero in SetGameTime.
    /// </summary>
    private float playTime = 0;

    public GameObject timerProgress;
    public GameObject timerLabel;
    public GameObject timeoutImage;
    public GameObject lastBonusImage;

    public GameObject pauseButton;
    public GameObject pauseWebButton;
    public GameObject timeCountDownOverlay;

    private UILabel _timerLabel;
    /// <summary>
    /// Set by Timeout and cleared by StopPlay, SetGameTime and BuyExtraTime; while set, both Update
    /// and GetTime leave the remaining time untouched.
    /// </summary>
    public bool _isTimeout = false;
    /// <summary>
    /// Seconds added to _sec when the PowerUpController reports a bought time bonus at SetGameTime,
    /// e.g. 60 + 10 gives 70 for both sec and maxTime.
    /// </summary>
    public int preExtraTime = 10;
    private bool isPause = false;

    public bool isStart = false;
    public int _sec = 60;

    /// <summary>
    /// Remaining seconds as a float; it can drop below zero on the frame that triggers the timeout.
    /// </summary>
    private float sec = 60.0f;
    private float t = 0.0f;
    public int finalCombo = 1;

    private GemDestroyer gd;
    private PlayerProfile pf;

    public GameObject ExtraTimePanel;

    public GameObject NextChallengeLabel;
    public GameObject NextChallengePicture;

    /// <summary>
    /// Set once extra time is bought, so the next ShowExtraTime skips the offer; SetGameTime clears
    /// it for a new round.
    /// </summary>
    public bool isBuyTime = false;
    public int priceBuyTimeDiamond = 3;

    /// <summary>
    /// Guards the five-second warning so it fires once per countdown; SetGameTime and BuyExtraTime
    /// re-arm it.
    /// </summary>
    bool isPlayCountDown = false;
    bool isPlayLastBonus = false;
    
    public bool isTimeout {
        get { return _isTimeout; }
    }

	// Use this for initialization
	void Start () {
	}

    /// <summary>
    /// Adds one second while not timed out; maxTime is not raised, so the slider stays at 1 once
    /// sec exceeds maxTime.
    /// </summary>
    public void GetTime()
    {
        if (!isTimeout)
        {
            this.sec ++;
            SetTimerLabel();

            Debug.Log("Got Time " + this.sec);
        }
    }

    public void StartPlay()
    {
        SetGameTime();
    }

    /// <summary>
    /// Halts ticking and clears the timeout flag and images, but leaves sec and maxTime as they
    /// were.
    /// </summary>
    public void StopPlay()
    {
        isStart = false;

        t = 0.0f;
        _isTimeout = false;

        NGUITools.SetActive(timeoutImage, false);
        NGUITools.SetActive(lastBonusImage, false);
    }

    public void SetGameTime()
    {
        isPlayCountDown = false;
        isPlayLastBonus = false;

        this.playTime = 0;

        // The bonus is read from the PowerUpController on GameController, not from this class's
        // own isBuyTime, which is reset a few lines below.
        if (GameObject.Find("GameController").GetComponent<PowerUpController>().isBuyTime)
        {
            this.sec = _sec + preExtraTime;
            this.maxTime = _sec + preExtraTime;
        }
        else
        {
            this.sec = _sec;
            this.maxTime = _sec;
        }

        isBuyTime = false;
        isStart = false;
        finalCombo = 1;

        t = 0.0f;
        _isTimeout = false;

        _timerLabel = timerLabel.GetComponent<UILabel>();

        NGUITools.SetActive(timeoutImage, false);
        NGUITools.SetActive(lastBonusImage, false);
        NGUITools.SetActive(timeCountDownOverlay, false);

        SetTimerLabel();

        gd = GameObject.Find("Board").GetComponent<GemDestroyer>();
        pf = GameObject.Find("GameController").GetComponent<PlayerProfile>();
    }
    
    // Update is called once per frame
    void Update () {
        // Once sec reaches zero, Timeout runs and the label is refreshed one last time; a negative
        // sec shows as "0".
        if (isStart && !isTimeout && !isPause)
        {
            t = Time.deltaTime;
            playTime += t;

            sec = sec - t;
            
            if (sec <= 0)
            {
                Timeout();
                isStart = false;
            }
            
            SetTimerLabel();
        }
    }

    /// <summary>
    /// Takes control from the player and hides the pause button, then waits for the board to settle
    /// before deciding on the extra-time offer.
    /// </summary>
    private void Timeout()
    {
        isStart = false;
        _isTimeout = true;
        GemStatic.soundController.isCountDown = false;

        GemStatic.gameController.isPauseAfterPlay = true;

        Debug.Log("Timeout!!!");

        GameObject.Find("Player").GetComponent<Player>().SetControl(false);
        NGUITools.SetActive(timeoutImage, true);
        NGUITools.SetActive(pauseButton, false);

        StartCoroutine("WaitBoardReady");
    }

    private void ShowExtraTime()
    {
        // Extra time is offered only if none was bought this round, the player can afford
        // priceBuyTimeDiamond and the score is above 50000; every other path pauses and starts
        // LastMeaw.
        Debug.Log("current:" + pf.currentScore + ", +20%: " + (((pf.currentScore * 20f) / 100f) + pf.currentScore) + ", highest: " + pf.playerHighScore);

        int nextFriendHighScore = GameObject.Find("ChallengeListPanel").GetComponent<ChallengeController>().GetNextFriendScore();

        string nextFriendID = GameObject.Find("ChallengeListPanel").GetComponent<ChallengeController>().GetNextFriendID();

        // IDs "1" to "4" load a local placeholder image named with a "Cat" prefix; any other ID is
        // loaded as a profile picture.
        if (nextFriendID == "1" || nextFriendID == "2" || nextFriendID == "3" || nextFriendID == "4")
        {
            NextChallengePicture.GetComponent<FacebookImageController>().LoadDummyImage("Cat" + nextFriendID);
        } else {
            NextChallengePicture.GetComponent<FacebookImageController>().LoadImage(nextFriendID);
        }

        if (isBuyTime == false && 
            GemStatic.playerProfile.CanUseDiamond(priceBuyTimeDiamond) && 
            pf.currentScore > 50000) {
            Debug.Log("Pass 1 " + pf.currentScore.ToString() + "," + pf.playerHighScore + "," + ((((nextFriendHighScore * 20f) / 100f) + pf.currentScore)).ToString());

            // Offers time when the score is below the high score but within 20 percent of it, e.g.
            // high score 100000 and score 85000: 85000 + 20000 = 105000 >= 100000.
            if ((((pf.playerHighScore * 20f) / 100f) + pf.currentScore >= pf.playerHighScore && 
                pf.currentScore < pf.playerHighScore)){

                GemStatic.pauseGame.PauseGamePlay(false, false, true, true, true, true, false);
                
                GemStatic.gameController.ShowExtraTime();

            } else {
                // Otherwise, once the own high score is matched or beaten, the same 20 percent
                // test runs against the next friend's positive score.
                if (pf.currentScore >= pf.playerHighScore && 
                    (((nextFriendHighScore * 20f) / 100f) + pf.currentScore >= nextFriendHighScore) && 
                    nextFriendHighScore > 0 && 
                    pf.currentScore < nextFriendHighScore) {

                    // The format groups thousands, so 1234567 shows as 1,234,567 with the current
                    // culture's separator.
                    NextChallengeLabel.GetComponent<UILabel>().text = "Next Challenge\n" + nextFriendHighScore.ToString("#,###,##0");

                    GemStatic.pauseGame.PauseGamePlay(false, false, true, true, true, true, false);

                    GemStatic.gameController.ShowExtraTimeFriend();
                    
                } else {
                    GemStatic.pauseGame.PauseGamePlay(false, false, true, true, true, true, false);

                    StartCoroutine("LastMeaw");
                }
            }
        } else {
            GemStatic.pauseGame.PauseGamePlay(false, false, true, true, true, true, false);
            StartCoroutine("LastMeaw");
        }
    }

    /// <summary>
    /// Closes whichever offer is shown and unpauses before pausing again with the same flags used
    /// by ShowExtraTime, then runs the bonus stage.
    /// </summary>
    public void NotBuyTime()
    {
        GemStatic.gameController.HideExtraTime();
        GemStatic.gameController.HideExtraTimeFriend();

        GemStatic.pauseGame.UnPauseGamePlay();

        GemStatic.pauseGame.PauseGamePlay(false, false, true, true, true, true, false);

        StartCoroutine("LastMeaw");
    }
    
    /// <summary>
    /// Re-starts itself by name every 0.5 seconds until the board reports every gem ready, then
    /// decides on extra time.
    /// </summary>
    private IEnumerator WaitBoardReady()
    {
        yield return new WaitForSeconds(0.5f);

        if (CanShowResult()){
            ShowExtraTime();
            
        } else {
            StartCoroutine("WaitBoardReady");
        }
    }
    
    /// <summary>
    /// Stops the stage music and waits 3 seconds before the bonus scan begins.
    /// </summary>
    private IEnumerator LastMeaw()
    {
        NGUITools.SetActive(timeCountDownOverlay, false);
        GemStatic.soundController.StopStageBGM(true);

        yield return new WaitForSeconds(3.0f);
        StartCoroutine("PrePreformLastMeaw");
    }
    
    /// <summary>
    /// Scans from the last row and column backwards; the first special gem found shows the bonus
    /// banner and sound, then the scan stops after 1.25 seconds. An empty cell also marks the board
    /// unsettled but the scan goes on.
    /// </summary>
    public IEnumerator PrePreformLastMeaw()
    {
        yield return new WaitForSeconds(0.5f);

        if (CanShowResult()){
            bool isBoardSettled = true;
            bool isBreak = false;

            for (int x = gd.gRow-1; x >= 0 ; x--) {
                for (int y = gd.gColumn-1; y >= 0; y--) {
                    if (gd.gem[x,y] != null){
                        if (gd.gem[x,y].isSpacial == true){
                            isBoardSettled = false;
                            
                            NGUITools.SetActive(timeoutImage, false);
                            NGUITools.SetActive(lastBonusImage, true);
                            
                            GemStatic.soundController.PlayLastBonus();
                            isPlayLastBonus = true;
                            
                            isBreak = true;
                            
                            yield return new WaitForSeconds(1.25f);
                            break;
                        }
                    } else {
                        isBoardSettled = false;
                    }
                }
                
                if (isBreak == true) break;
            }

            // Any special gem or empty cell sends the flow into PreformLastMeaw; a full board
            // without special gems goes to the results.
            if (isBoardSettled){
                StartCoroutine("ShowGameResult");
            } else {
                StartCoroutine("PreformLastMeaw");
            }
        } else {
            StartCoroutine("PrePreformLastMeaw");
        }
    }
    
    /// <summary>
    /// Every 0.75 seconds, destroys the first special gem found from [0,0] and reschedules itself.
    /// An empty cell stops the scan too, so the board can refill before the next pass.
    /// </summary>
    public IEnumerator PreformLastMeaw()
    {
        yield return new WaitForSeconds(0.75f);

        if (CanShowResult()){
            bool isBoardSettled = true;
            bool isBreak = false;

            for (int x = 0; x <= gd.gRow-1; x++) {
                for (int y = 0; y <= gd.gColumn-1; y++) {
                    if (gd.gem[x,y] != null){
                        if (gd.gem[x,y].isSpacial == true){
                            isBoardSettled = false;

                            if (gd.gem[x,y].type == "Color"){
                                GemStatic.soundController.PlayDestroy("random");
                            } else {
                                GemStatic.soundController.PlayDestroy("bomb");
                            }
                            
                            // The destroy value is 30 times the current combo, e.g. combo 3 gives
                            // 90.
                            gd.gem[x,y].DestroyGem(30 * GameObject.Find("Board").GetComponent<ComboTimer>().combo);

                            x=0;
                            y=0;

                            isBreak = true;
                            break;
                        }
                    } else {
                        isBoardSettled = false;
                        isBreak = true;
                        break;
                    }
                }

                if (isBreak == true){
                    isBoardSettled = false;
                    break;
                }
            }

            // Results open only after a full pass finds every cell filled and no special gem.
            if (isBoardSettled == false){
                StartCoroutine("PreformLastMeaw");
            } else {
                StartCoroutine("ShowGameResult");
            }

        } else {
            StartCoroutine("PreformLastMeaw");
        }
    }
    
    /// <summary>
    /// Gives the last destruction 2 seconds to play out before the result screen starts.
    /// </summary>
    public IEnumerator ShowGameResult()
    {
        yield return new WaitForSeconds(2f);

        GemStatic.gameControllerObj.GetComponent<ResultController>().StartResultProgess();
    }

    /// <summary>
    /// Freezes Update without clearing isStart, so ticking resumes when unpaused.
    /// </summary>
    public void SetPause(bool t)
    {
        isPause = t;
    }
    
    /// <summary>
    /// Shows whole seconds rounded down, e.g. 4.7 shows "4"; mins stays empty.
    /// </summary>
    void SetTimerLabel()
    {
        string mins = string.Empty;
        string secs = string.Empty;
        
        if (sec >= 0){
            secs = Mathf.FloorToInt(sec).ToString("0");
        } else {
            secs = "0";
        }
        
        _timerLabel.text = mins + secs;
        // The warning fires when the label first reads "5", that is while sec is in [5, 6).
        if (secs == "5" && isPlayCountDown == false){
            isPlayCountDown = true;
            NGUITools.SetActive(timeCountDownOverlay, true);
            
            GemStatic.soundController.PlayCountDown();
        }
        
        // Slider fill is the remaining fraction, e.g. 35 of 70 gives 0.5; it is capped at 1 for
        // time gained beyond maxTime.
        float sv = sec / maxTime;

        if (sv > 1.0f) sv = 1.0f;

        timerProgress.GetComponent<UISlider>().sliderValue = sv;
    }
        
    public bool CanShowResult() {
        if (gd.isAllGemReady()) {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Sets the remaining time without starting the countdown or changing maxTime, so the slider
    /// shows s/maxTime capped at 1.
    /// </summary>
    public void Restart(int s){
        isStart = false;
        sec = s;
        t = 0.0f;
        
        NGUITools.SetActive(timeoutImage, false);
        NGUITools.SetActive(lastBonusImage, false);        

        SetTimerLabel();
    }

    /// <summary>
    /// Stops ticking, then, if affordable, sends the purchase request, deducts diamonds and grants
    /// 10 seconds against the unchanged maxTime, e.g. a 10/60 slider. Setting isBuyTime blocks a
    /// second offer this round.
    /// </summary>
    public void BuyExtraTime(){
        isStart = false;
        
        if (GemStatic.gameControllerObj.GetComponent<PlayerProfile>().CanUseDiamond(priceBuyTimeDiamond)){
            
            isPlayCountDown = false;

            Socket.RequestBuyExtraTime(new Socket.SocketCallback(GemStatic.serverRequest.OnBuyExtraTime));

            GemStatic.gameControllerObj.GetComponent<PlayerProfile>().UseDiamond(priceBuyTimeDiamond);
            GemStatic.gameControllerObj.GetComponent<PlayerProfile>().ResetChangeDiamond();
            
            sec = 10;
            _isTimeout = false;

            NGUITools.SetActive(timeoutImage, false);
            NGUITools.SetActive(timeCountDownOverlay, false);

            SetTimerLabel();
            GemStatic.gameController.HideExtraTime();
            GemStatic.gameController.HideExtraTimeFriend();
            
            isBuyTime = true;
            GemStatic.playerObj.GetComponent<ReadyPage>().ReplayGame();
        } else {
            Debug.Log("Not enough diamond.");
        }
    }

    /// <summary>
    /// Zeroing t keeps a stale frame delta from being read after a restart.
    /// </summary>
    public void StartTime(bool start)
    {
        this.isStart = start;
        t = 0.0f;
    }
}
