// 中央管理ファイル

using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using Dravetia;

public class GameController : MonoBehaviour
{
    /// <summary>
    /// Set to true in FinishPlay right before a full-screen ad request. isPauseWhileShowAds reads
    /// it, so the app pause that the ad causes is logged as an ad pause. The matching resume sets
    /// it back to false.
    /// </summary>
    public bool isShowBigAds;
    /// <summary>
    /// Only a flag. SetAds writes it, and no panel in this class is tied to it.
    /// </summary>
    public bool isShowAds;

    /// <summary>
    /// Each panel field below is paired with a private isShow flag holding the state last applied
    /// through its setter. The setters compare the request with that flag and skip the panel call
    /// when nothing changes. That is why the show methods can issue long runs of hide calls
    /// cheaply, without replaying close animations on panels that are already closed.
    /// </summary>
    public GameObject backgroundPanel;
    private bool isShowBackground;

    public GameObject boardPanel;
    private bool isShowBoard;

    public GameObject boardPlayPanel;
    private bool isShowBoardPlay;

    public GameObject coinShopPanel;
    private bool isShowCoinShop;

    public GameObject dailyRewardPanel;
    private bool isShowDailyReward;

    public GameObject diamondShopAndroidPanel;
    public GameObject diamondShopPanel;
    private bool isShowDiamondShop;

    public GameObject errorPanel;
    private bool isShowError;

    public GameObject extraTimePanel;
    private bool isShowExtraTime;

    public GameObject extraTimeFriendPanel;
    private bool isShowExtraTimeFriend;

    public GameObject facebookLikePanel;
    private bool isShowFacebookLike;

    public GameObject freePowerUpPanel;
    private bool isShowFreePowerUp;

    public GameObject heartShopPanel;
    private bool isShowHeartShop;

    public GameObject highScorePanel;
    private bool isShowHighScore;

    public GameObject inviteFriendPanel;
    /// <summary>
    /// Starting at true means the first SetInviteFriend(false), issued by ShowLoading during
    /// startup, passes the guard and really closes the panel, which brings the flag and the panel
    /// into agreement.
    /// </summary>
    private bool isShowInviteFriend = true;

    public GameObject levelUpPanel;
    private bool isShowLevelUp;

    public GameObject loadingMiniPanel;
    private bool isShowLoadingMini;

    public GameObject loadingPanel;
    private bool isShowLoading;

    public GameObject loadPlayGamePanel;
    private bool isShowLoadPlayGame;

    public GameObject loginPanel;
    private bool isShowLogin;

    public GameObject mailPanel;
    private bool isShowMail;

    public GameObject bgButtonPanel;
    private bool isBgButton;

    public GameObject menuPanel;
    private bool isShowMenu;

    public GameObject optionPanel;
    private bool isShowOption;

    public GameObject pausePanel;
    /// <summary>
    /// Starts at true for the same reason: the first SetPause(false) reaches the pause panel
    /// instead of being skipped as a no-op.
    /// </summary>
    private bool isShowPause = true;

    public GameObject powerUpPanel;
    /// <summary>
    /// CotinuePlay disables this button once a play request has been accepted locally. SetPowerUp
    /// enables it again each time the power-up panel opens.
    /// </summary>
    public GameObject Play2Button;
    private bool isShowPowerUp;

    public GameObject resultPanel;
    private bool isShowResult;

    public GameObject reviewPanel;
    private bool isShowReview;

    public GameObject rewardButton;
    public GameObject rewardPanel;
    private bool isShowReward;

    public GameObject startPanel;
    private bool isShowStart;

    public GameObject statPanel;
    private bool isShowStat;

    public GameObject tutorialPanel;
    public GameObject tutorialBackPanel;
    private bool isShowTutorial;

    public GameObject videoAskPanel;
    private bool isShowVideoAsk;

    public GameObject weeklyFriendPanel;
    private bool isShowWeeklyFriend;

    public GameObject weeklyGlobalPanel;
    private bool isShowWeeklyGlobal;


    public GameObject debugLabel;

    ///-----------
    // PAUSE ---
    public bool isPauseBeforePlay;
    /// <summary>
    /// Together with isPauseBeforePlay above, these public flags are set by this class or by other
    /// components. OnApplicationPause tests them in a fixed priority order to decide how to treat a
    /// pause and the resume that follows.
    /// </summary>
    public bool isPauseAfterPlay;
    public bool isPauseWhileLogin;
    public bool isPauseWhileTutorial;
    public bool isPauseWhileWatchVideo;

    public ServerRequest serverRequest;


    //-----------
    // Set Panel

    private void SetAds(bool t)
    {
        // The flag changes only for non-freemium profiles, and for freemium profiles it keeps
        // whatever value it already had. Whenever the nested branches run, they end with isShowAds
        // equal to t.
        if (isFreemium == false)
        {
            if (t != isShowAds)
            {
                if (isShowAds == false)
                {
                    isShowAds = true;
                }
                else
                {
                    isShowAds = false;
                }
            }
        }
    }
    private void SetBackground(bool t)
    {
        if (t != isShowBackground)
        {
            NGUITools.SetActive(backgroundPanel, t);
            isShowBackground = t;
        }
        
    }
    /// <summary>
    /// The board is never deactivated. Hiding moves it 2500 units down out of view and showing
    /// moves it back to the origin, keeping its z in both cases, so its objects and state stay
    /// alive between games.
    /// </summary>
    private void SetBoard(bool t)
    {
        if (t != isShowBoard)
        {
            if (t)
            {
                boardPanel.transform.localPosition = new Vector3(0, 0, boardPanel.transform.localPosition.z);
            }
            else
            {
                boardPanel.transform.localPosition = new Vector3(0, -2500, boardPanel.transform.localPosition.z);
            }
            isShowBoard = t;
        }
    }
    private void SetBoardPlay(bool t)
    {
        if (t != isShowBoardPlay)
        {
            NGUITools.SetActive(boardPlayPanel, t);
            isShowBoardPlay = t;
        }
    }
    private void SetCoinShop(bool t)
    {
        if (t != isShowCoinShop)
        {
            coinShopPanel.GetComponent<AnimationPanel>().Active(t);
            isShowCoinShop = t;
        }
    }
    /// <summary>
    /// The close callback reaches the controller only on a real state change. If the coin shop is
    /// already open, this overload ignores the new callback along with the activation.
    /// </summary>
    private void SetCoinShop(bool t, CallBackMethod cb)
    {
        if (t != isShowCoinShop)
        {
            coinShopPanel.GetComponent<AnimationPanel>().Active(t);
            coinShopPanel.GetComponent<CoinShopController>().SetButtonCallBack(cb);
            isShowCoinShop = t;
        }
    }
    private void SetDailyReward(bool t)
    {
        if (t != isShowDailyReward)
        {
            dailyRewardPanel.GetComponent<AnimationPanel>().Active(t);
            isShowDailyReward = t;
        }
    }
    /// <summary>
    /// Like the coin shop overload, the callback is installed only when the panel actually changes
    /// state.
    /// </summary>
    private void SetDailyReward(bool t, CallBackMethod cb)
    {
        if (t != isShowDailyReward)
        {
            dailyRewardPanel.GetComponent<AnimationPanel>().Active(t);
            dailyRewardPanel.GetComponent<DailyRewardController>().SetButtonCallBack(cb);
            isShowDailyReward = t;
        }
    }
    /// <summary>
    /// Only the Android variant panel is animated here. The other diamond shop panel is read only
    /// by isPauseWhileBuy.
    /// </summary>
    private void SetDiamondShop(bool t)
    {
        if (t != isShowDiamondShop)
        {
            diamondShopAndroidPanel.GetComponent<AnimationPanel>().Active(t);
            isShowDiamondShop = t;
        }
    }
    /// <summary>
    /// SetError and its overloads have no state guard. Every call reapplies the activation, and the
    /// message overloads replace the text each time, so a second error shown while the panel is
    /// open overwrites the first message.
    /// </summary>
    private void SetError(bool t)
    {
        NGUITools.SetActive(errorPanel, t);
        isShowError = t;
    }
    private void SetError(bool t, string message)
    {
        NGUITools.SetActive(errorPanel, t);
        errorPanel.GetComponent<ErrorController>().SetErrorMessage(message);
        isShowError = t;
    }
    private void SetError(bool t, string message, CallBackMethod errorcallback)
    {
        NGUITools.SetActive(errorPanel, t);
        errorPanel.GetComponent<ErrorController>().SetErrorMessage(message, errorcallback);
        isShowError = t;
    }
    private void SetError(bool t, string message, string buttonLabel, CallBackMethod errorcallback)
    {
        NGUITools.SetActive(errorPanel, t);
        errorPanel.GetComponent<ErrorController>().SetErrorMessage(message, buttonLabel, errorcallback);
        isShowError = t;
    }
    private void SetExtraTime(bool t)
    {
        if (t != isShowExtraTime)
        {
            extraTimePanel.GetComponent<AnimationPanel>().Active(t);
            isShowExtraTime = t;
        }
    }
    private void SetExtraTimeFriend(bool t)
    {
        if (t != isShowExtraTimeFriend)
        {
            extraTimeFriendPanel.GetComponent<AnimationPanel>().Active(t);
            isShowExtraTimeFriend = t;
        }
    }
    private void SetFacebookLike(bool t)
    {
        if (t != isShowFacebookLike)
        {
            facebookLikePanel.GetComponent<AnimationPanel>().Active(t);
            isShowFacebookLike = t;
        }
    }
    private void SetFreePowerUp(bool t)
    {
        if (t != isShowFreePowerUp)
        {
            freePowerUpPanel.GetComponent<AnimationPanel>().Active(t);
            isShowFreePowerUp = t;
        }
    }
    private void SetHeartShop(bool t)
    {
        if (t != isShowHeartShop)
        {
            heartShopPanel.GetComponent<AnimationPanel>().Active(t);
            isShowHeartShop = t;
        }
    }
    private void SetHeartShop(bool t, CallBackMethod cb)
    {
        if (t != isShowHeartShop)
        {
            heartShopPanel.GetComponent<AnimationPanel>().Active(t);
            heartShopPanel.GetComponent<HeartShopController>().SetButtonCallBack(cb);
            isShowHeartShop = t;
        }
    }
    private void SetHighScore(bool t)
    {
        if (t != isShowHighScore)
        {
            highScorePanel.GetComponent<AnimationPanel>().Active(t);
            isShowHighScore = t;
        }
    }
    private void SetHighScore(bool t, CallBackMethod cb)
    {
        if (t != isShowHighScore)
        {
            highScorePanel.GetComponent<AnimationPanel>().Active(t);
            highScorePanel.GetComponent<ShowHighScore>().SetButtonCallBack(cb);
            isShowHighScore = t;
        }
    }
    /// <summary>
    /// Opening first asks the controller to rebuild its invite list. If the controller reports
    /// nothing to show, the panel stays closed and the flag stays false. ShowInviteFriend checks
    /// that flag to decide whether it must release the queue itself. Closing needs no check.
    /// </summary>
    private void SetInviteFriend(bool t)
    {
        if (t != isShowInviteFriend)
        {
            if (t)
            {
                bool isCanShow = inviteFriendPanel.GetComponent<InviteFriendController>().UpdateInviteFriendList();
                if (isCanShow)
                {
                    inviteFriendPanel.GetComponent<AnimationPanel>().Active(t);
                    isShowInviteFriend = t;
                }
                else
                {
                    isShowInviteFriend = false;
                }
            }
            else
            {
                inviteFriendPanel.GetComponent<AnimationPanel>().Active(t);
                isShowInviteFriend = t;
            }
            

        }
    }
    private void SetLevelUp(bool t)
    {
        if (t != isShowLevelUp)
        {
            levelUpPanel.GetComponent<AnimationPanel>().Active(t);
            isShowLevelUp = t;
        }
    }
    /// <summary>
    /// On opening, the unlock index stored on the panel picks the achievement reported at 100
    /// percent: 1 is hint, 2 is extra time, 3 is claws, 4 is double. Any other index reports
    /// nothing. For example, after UpdateLevelUp stores index 3, opening reports the claws
    /// achievement. The callback is installed on both opening and closing, but HideLevelUp goes
    /// through the one-argument overload and never reaches this path.
    /// </summary>
    private void SetLevelUp(bool t, CallBackMethod cb)
    {
        if (t != isShowLevelUp)
        {
            if (t)
            {
                int powerUpIndex = levelUpPanel.GetComponent<ShowLevelUp>().powerupIndex;

                switch (powerUpIndex)
                {
                    case 1: // Unlock Hint
                        GameCenter.ReportAchievementProgress("swapcats_unlock_hint", 100);
                        break;
                    case 2: // Unlock ExtraTime
                        GameCenter.ReportAchievementProgress("swapcats_unlock_extendtime", 100);
                        break;
                    case 3: // Unlock Claws
                        GameCenter.ReportAchievementProgress("swapcats_unlock_claws", 100);
                        break;
                    case 4: // Unlock Double
                        GameCenter.ReportAchievementProgress("swapcats_unlock_double", 100);
                        break;
                }

            }
            
            levelUpPanel.GetComponent<AnimationPanel>().Active(t);
            levelUpPanel.GetComponent<ShowLevelUp>().SetButtonCallBack(cb);
            isShowLevelUp = t;
        }
    }
    private void SetLoadingMini(bool t)
    {
        if (t != isShowLoadingMini)
        {
            NGUITools.SetActive(loadingMiniPanel, t);
            isShowLoadingMini = t;
        }
    }
    private void SetLoading(bool t)
    {
        if (t != isShowLoading)
        {
            NGUITools.SetActive(loadingPanel, t);
            isShowLoading = t;
        }
    }
    private void SetLoadPlayGame(bool t)
    {
        if (t != isShowLoadPlayGame)
        {
            NGUITools.SetActive(loadPlayGamePanel, t);
            isShowLoadPlayGame = t;
        }
    }
    /// <summary>
    /// The tip text is applied only when the panel actually opens. If the loading panel is already
    /// visible, the text passed here is dropped. The child named TipLabel is looked up on every
    /// call and must exist under the panel.
    /// </summary>
    private void SetLoadPlayGame(bool t, string text)
    {
        if (t != isShowLoadPlayGame)
        {
            NGUITools.SetActive(loadPlayGamePanel, t);
            loadPlayGamePanel.transform.Find("TipLabel").GetComponent<UILabel>().text = text;
            isShowLoadPlayGame = t;
        }
    }
    private void SetLogin(bool t)
    {
        if (t != isShowLogin)
        {
            loginPanel.GetComponent<AnimationPanel>().Active(t);
            isShowLogin = t;
        }
    }
    private void SetMail(bool t)
    {
        if (t != isShowMail)
        {
            mailPanel.GetComponent<AnimationPanel>().Active(t);
            isShowMail = t;
        }
    }
    private void SetBgButton(bool t)
    {
        if (bgButtonPanel != null)
        {
            NGUITools.SetActive(bgButtonPanel, false);
        }
        isBgButton = false;
    }
    private void SetMenu(bool t)
    {
        if (t != isShowMenu)
        {
            menuPanel.GetComponent<AnimationPanel>().Active(t);
            isShowMenu = t;
        }
    }
    private void SetOption(bool t)
    {
        if (t != isShowOption)
        {
            optionPanel.GetComponent<AnimationPanel>().Active(t);
            isShowOption = t;
        }
    }
    private void SetOption(bool t, CallBackMethod cb)
    {
        if (t != isShowOption)
        {
            optionPanel.GetComponent<AnimationPanel>().Active(t);
            optionPanel.GetComponent<OptionController>().SetButtonCallBack(cb);
            isShowOption = t;
        }
    }
    private void SetPause(bool t)
    {
        if (t != isShowPause)
        {
            pausePanel.GetComponent<AnimationPanel>().Active(t);
            isShowPause = t;
        }
    }
    /// <summary>
    /// Opening always re-enables Play2Button. This undoes the disable from an earlier accepted
    /// CotinuePlay, so the player can start another game from the shop.
    /// </summary>
    private void SetPowerUp(bool t)
    {
        if (t != isShowPowerUp)
        {
            if (t)
            {
                Play2Button.GetComponent<UIButton>().isEnabled = true;
            }
            powerUpPanel.GetComponent<AnimationPanel>().Active(t);
            isShowPowerUp = t;
        }
    }
    private void SetPowerUp(bool t, CallBackMethod cb)
    {
        if (t != isShowPowerUp)
        {
            if (t)
            {
                Play2Button.GetComponent<UIButton>().isEnabled = true;
            }
            powerUpPanel.GetComponent<AnimationPanel>().Active(t);
            // The close callback goes to the PowerUpController on the object named GameController,
            // not to a component on the panel.
            GameObject.Find("GameController").GetComponent<PowerUpController>().SetButtonCallBack(cb);
            isShowPowerUp = t;
        }
    }
    private void SetResult(bool t)
    {
        if (t != isShowResult)
        {
            resultPanel.GetComponent<AnimationPanel>().Active(t);
            isShowResult = t;
        }
    }
    /// <summary>
    /// Only score, bonusScore, exp and coinReward reach the result panel. The bonus percent is read
    /// from the player profile at call time.
    /// </summary>
    private void SetResult(bool t, int score, int bonusScore, int move, int combo, int exp, int coinReward)
    {
        if (t != isShowResult)
        {
            resultPanel.GetComponent<AnimationPanel>().Active(t);
            resultPanel.GetComponent<ShowResult>().UpdateResultPanel(score, bonusScore, GemStatic.playerProfile.scoreBonusPercent, exp, coinReward);
            isShowResult = t;
        }
    }
    private void SetReview(bool t)
    {
        if (t != isShowReview)
        {
            reviewPanel.GetComponent<AnimationPanel>().Active(t);
            isShowReview = t;
        }
    }
    private void SetReward(bool t)
    {
        if (t != isShowReward)
        {
            rewardPanel.GetComponent<AnimationPanel>().Active(t);
            isShowReward = t;
        }
    }
    private void SetStart(bool t)
    {
        if (t != isShowStart)
        {
            NGUITools.SetActive(startPanel, t);
            isShowStart = t;
        }
    }
    private void SetStat(bool t)
    {
        if (t != isShowStat)
        {
            statPanel.GetComponent<AnimationPanel>().Active(t);
            isShowStat = t;
        }
    }
    /// <summary>
    /// The tutorial and its backing panel are always switched together under one flag.
    /// </summary>
    private void SetTutorial(bool t)
    {
        if (t != isShowTutorial)
        {
            NGUITools.SetActive(tutorialPanel, t);
            NGUITools.SetActive(tutorialBackPanel, t);
            isShowTutorial = t;
        }
    }
    private void SetVideoAsk(bool t)
    {
        if (t != isShowVideoAsk)
        {
            videoAskPanel.GetComponent<AnimationPanel>().Active(t);
            isShowVideoAsk = t;
        }
    }
    private void SetWeeklyFriend(bool t)
    {
        if (t != isShowWeeklyFriend)
        {
            weeklyFriendPanel.GetComponent<AnimationPanel>().Active(t);
            isShowWeeklyFriend = t;
        }
    }
    private void SetWeeklyFriend(bool t, CallBackMethod cb)
    {
        if (t != isShowWeeklyFriend)
        {
            weeklyFriendPanel.GetComponent<AnimationPanel>().Active(t);
            weeklyFriendPanel.GetComponent<ShowRank>().SetButtonCallBack(cb);
            isShowWeeklyFriend = t;
        }
    }
    private void SetWeeklyGlobal(bool t)
    {
        if (t != isShowWeeklyGlobal)
        {
            weeklyGlobalPanel.GetComponent<AnimationPanel>().Active(t);
            isShowWeeklyGlobal = t;
        }
    }
    private void SetWeeklyGlobal(bool t, CallBackMethod cb)
    {
        if (t != isShowWeeklyGlobal)
        {
            weeklyGlobalPanel.GetComponent<AnimationPanel>().Active(t);
            weeklyGlobalPanel.GetComponent<ShowRank>().SetButtonCallBack(cb);
            isShowWeeklyGlobal = t;
        }
    }

    /// <summary>
    /// Writes straight into the label. The startup steps use it to show progress text such as the
    /// server contact stage.
    /// </summary>
    public void SetDebugLabel(string s)
    {
        debugLabel.GetComponent<UILabel>().text = s;
    }

    



    //----------
    // Pause

    bool isPauseWhilePlay
    {
        // True while PlayController reports a game in progress. This is the only pause reason that
        // makes OnApplicationPause actually pause gameplay.
        get
        {
            return GameObject.Find("GameController").GetComponent<PlayController>().isPlayGame;
        }
    }
    bool isPauseWhileBuy
    {
        get
        {
            // True while any of the three shops reports a purchase in progress. OnApplicationPause
            // uses it so that leaving the app for a store purchase does not trigger a reload on
            // return.
            if (diamondShopPanel.GetComponent<DiamondShopController>().isBuyDiamond || 
                heartShopPanel.GetComponent<HeartShopController>().isBuyHeart || 
                coinShopPanel.GetComponent<CoinShopController>().isBuyCoin)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
    bool isPauseWhileShare
    {
        get
        {
            return GameObject.Find("GameController").GetComponent<ShareController>().isShare;
        }
    }
    bool isPauseWhileShowAds
    {
        get
        {
            return isShowBigAds;
        }
    }
    bool isPauseWhileReview
    {
        get
        {
            return reviewPanel.GetComponent<ReviewController>().isPauseReview;
        }
    }
    bool isPauseWhileFacebook
    {
        get
        {
            return facebookLikePanel.GetComponent<FacebookLikeController>().isPauseFacebook;
        }
    }
    bool isPauseWhileGameCenter
    {
        get
        {
            return optionPanel.GetComponent<OptionController>().isPauseGameCenter;
        }
    }
    
    /// <summary>
    /// The getter has side effects. Whenever the CompleteTutorial key is missing, it reads the four
    /// per-step keys, deletes them and writes CompleteTutorial, so every later read takes the first
    /// branch. Only the exact string "true" counts as complete.
    /// </summary>
    public bool isCompleteTutorial
    {
        get
        {
            if (PlayerPrefs.HasKey("CompleteTutorial"))
            {
                string storedValue = PlayerPrefs.GetString("CompleteTutorial");
                if (storedValue == "true")
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                // Among the per-step keys, isTutorial4 alone decides the result, and the first
                // three are simply removed. Example: isTutorial4 is "true" and no CompleteTutorial
                // exists. All step keys are deleted, CompleteTutorial becomes "true", and the
                // getter returns true.
                if (PlayerPrefs.HasKey("isTutorial4"))
                {
                    string isTutorial4 = PlayerPrefs.GetString("isTutorial4");
                    PlayerPrefs.DeleteKey("isTutorial4");
                    if (PlayerPrefs.HasKey("isTutorial1"))
                    {
                        PlayerPrefs.DeleteKey("isTutorial1");
                    }
                    if (PlayerPrefs.HasKey("isTutorial2"))
                    {
                        PlayerPrefs.DeleteKey("isTutorial2");
                    }
                    if (PlayerPrefs.HasKey("isTutorial3"))
                    {
                        PlayerPrefs.DeleteKey("isTutorial3");
                    }

                    if (isTutorial4 == "true")
                    {
                        PlayerPrefs.SetString("CompleteTutorial", "true");
                        return true;
                    }
                    else
                    {
                        PlayerPrefs.SetString("CompleteTutorial", "false");
                        return false;
                    }
                }
                else
                {
                    // With no step-four key, every step key is cleared and "false" is stored, so
                    // the tutorial counts as not done.
                    if (PlayerPrefs.HasKey("isTutorial1"))
                    {
                        PlayerPrefs.DeleteKey("isTutorial1");
                    }
                    if (PlayerPrefs.HasKey("isTutorial2"))
                    {
                        PlayerPrefs.DeleteKey("isTutorial2");
                    }
                    if (PlayerPrefs.HasKey("isTutorial3"))
                    {
                        PlayerPrefs.DeleteKey("isTutorial3");
                    }

                    PlayerPrefs.SetString("CompleteTutorial", "false");
                    return false;
                }
            }
        }
        // Stores a string rather than a bool so the getter's string comparison applies to values
        // written here as well.
        set
        {
            if (value)
            {
                PlayerPrefs.SetString("CompleteTutorial", "true");
            }
            else
            {
                PlayerPrefs.SetString("CompleteTutorial", "false");
            }
        }
    }
    /// <summary>
    /// Deleting all five keys makes the next isCompleteTutorial read fall into the last branch,
    /// store "false" and return false. OnGetInfoCallBack then takes its tutorial branch.
    /// </summary>
    void ResetTutorial()
    {
        Debug.Log("Reset Tutorial");
        PlayerPrefs.DeleteKey("CompleteTutorial");
        PlayerPrefs.DeleteKey("isTutorial1");
        PlayerPrefs.DeleteKey("isTutorial2");
        PlayerPrefs.DeleteKey("isTutorial3");
        PlayerPrefs.DeleteKey("isTutorial4");
    }

    /// <summary>
    /// Read live from the shared player profile, so it follows any profile change without caching.
    /// </summary>
    public bool isFreemium
    {
        get
        {
            return GemStatic.playerProfile.isFreemium;
        }
    }

    void Start()
    {
    }

    /// <summary>
    /// Must run before anything touches the panel queue, because Update and every queue method
    /// dereference callBackList. Calling it again replaces the list and drops any pending entries.
    /// </summary>
    public void Initialization()
    {
        SetDebugLabel("Initialization");
        callBackList = new List<CallBackMethod>();
        StartCoroutine("InitializationPanel");
    }
    /// <summary>
    /// Puts up the loading screen first, so every other panel is closed before the server is
    /// contacted 0.3 seconds later.
    /// </summary>
    IEnumerator InitializationPanel()
    {
        ShowLoading();

        yield return new WaitForSeconds(0.3f);


        FirstCheckStage();
    }

    /// <summary>
    /// An ordered queue of panel steps, run one at a time. isCanGetList is the gate: a step that
    /// opens a panel leaves it closed until that panel's hide method calls CanGetListPanel.
    /// </summary>
    private List<CallBackMethod> callBackList;
    private bool isCanGetList;
    /// <summary>
    /// At most one entry runs per open gate, on the frame after the gate opens. The gate is closed
    /// before the entry runs, so an entry that reopens it synchronously (ShowMenu, HideLoading,
    /// DailyPromotion) lets the next entry run a frame later. The entry is removed only after it
    /// returns. An open gate with an empty queue is closed without effect, so a later
    /// CanGetListPanel is needed once new entries are added.
    /// </summary>
    void Update()
    {
        if (isCanGetList)
        {
            isCanGetList = false;

            if (callBackList.Count > 0)
            {
                callBackList[0]();
                callBackList.RemoveAt(0);
            }
        }
    }

    //-----------------
    // First Analysis

    public void FirstCheckStage()
    {
        // Closing the gate keeps queued steps from running while the server is being contacted.
        isCanGetList = false;

        SetDebugLabel("Contacting Server..");


        // Send Request
        Socket.Init(GemStatic.serverRequest.OnGetInfo, null);
        // Records that startup contact has been attempted. ResumeWaiting uses it to choose between
        // a light refresh and rerunning this whole startup step.
        isFirstCheck = true;
    }
    public bool isGetFreePowerUp;
    private bool isFirstCheck;
    /// <summary>
    /// Builds the startup queue from the server flags. The completed-tutorial branch clears the
    /// queue first. The tutorial branch appends to whatever is already queued.
    /// </summary>
    public void OnGetInfoCallBack(bool isFirst, bool isUpdateWeeklyRank, bool isUpdateGlobalRank, int dailyreward, bool isGetBonusPowerUp)
    {
        isGetFreePowerUp = isGetBonusPowerUp;

        if (isCompleteTutorial)
        {
            isCanGetList = false;
            callBackList.Clear();

            ShowLoading();
            // isStartGame is true only until the first completed-tutorial response after launch.
            // That response queues the start panel, and later responses just hide the loading
            // screen.
            if (isStartGame)
            {
                isStartGame = false;
                callBackList.Add(ShowStart);
            }
            else
            {
                callBackList.Add(HideLoading);
            }

            if (isUpdateWeeklyRank)
            {
                callBackList.Add(ShowWeeklyFriend);
            }
            if (isUpdateGlobalRank)
            {
                callBackList.Add(ShowWeeklyGlobal);
            }
            if (dailyreward > 0)
            {
                callBackList.Add(ShowDailyReward);
            }
            // The invite step is queued only for players identified through Facebook, and only on
            // a first visit or on a day with a daily reward.
            if (isFirst || dailyreward > 0)
            {
                if (PlayerManager.identifierType == IdentifierType.Facebook)
                {
                    callBackList.Add(ShowInviteFriend);
                }
            }
            // Example: a first response with weekly rank updated, a daily reward of 3 and Facebook
            // login queues ShowStart, ShowWeeklyFriend, ShowDailyReward, ShowInviteFriend,
            // ShowMenu and DailyPromotion, in that order.
            callBackList.Add(ShowMenu);
            callBackList.Add(DailyPromotion);

            // The gate stays closed here. FirstCheckStageMailCallBack is the method in this class
            // that opens it after the mail check.
            SetDebugLabel("Recieving User Info..");
            //----> Get Mail
            Socket.RequestGetRequestList(GemStatic.serverRequest.OnGetRequestList);
            // <---- Get Mail
        }
        else
        {
            // The tutorial path queues the start panel and then the tutorial, then opens the gate
            // at once, because no mail check follows.
            isCanGetList = false;

            callBackList.Add(ShowStart);
            callBackList.Add(ShowTutorial);

            GemStatic.soundController.PlayTitleBGM(false);

            isCanGetList = true;
        }

        
    }
    /// <summary>
    /// Builds the post-game queue from the score response, always ending with FinishPlay. Example:
    /// isHighScore and isUpdateWeekly set, everything else false, gives ShowHighScore,
    /// ShowWeeklyFriend, FinishPlay.
    /// </summary>
    public void OnSendScoreCallBack(bool isHighScore, bool isLevelUp, bool isUpdateWeekly, bool isUpdateGlobal, bool isShowReview, bool isShowFacebook)
    {
        isCanGetList = false;
        callBackList.Clear();

        // SendScore First Listener
        if (isHighScore)
        {
            callBackList.Add(ShowHighScore);
        }
        if (isLevelUp)
        {
            callBackList.Add(ShowLevelUp);
        }
        if (isUpdateWeekly)
        {
            callBackList.Add(ShowWeeklyFriend);
        }
        if (isUpdateGlobal)
        {
            callBackList.Add(ShowWeeklyGlobal);
        }
        if (isShowReview)
        {
            callBackList.Add(ShowReview);
        }
        if (isShowFacebook)
        {
            callBackList.Add(ShowFacebookLike);
        }

        // Finish
        callBackList.Add(FinishPlay);

        // The gate is left closed here. HideResult is the method in this class that reopens it
        // once the result panel closes.
        resultPanel.GetComponent<ShowResult>().UpdateAfterScoreComplete();
    }

    /// <summary>
    /// Mail is queued only on the first open after launch. It goes behind ShowMenu and
    /// DailyPromotion, so it appears after the menu. When mail exists on a later open, nothing is
    /// queued. Only the no-mail case hides the mini loader. The gate opens in every case.
    /// </summary>
    public void FirstCheckStageMailCallBack(bool isHasMail)
    {
        if (isHasMail)
        {
            if (isFirstOpenGame)
            {
                // If First Open Game --> Show Mail
                isFirstOpenGame = false;
                callBackList.Add(ShowMail);
            }
            else
            {
                
            }
        }
        else
        {
            HideLoadingMini();
        }

        GemStatic.soundController.PlayTitleBGM(false);

        isCanGetList = true;
    }

    //------------
    // First Play

    public void SkipPlay()
    {
        // Goes straight to the menu. Because ShowMenu reopens the gate, any pending queue entries
        // continue.
        GemStatic.soundController.PlayTitleBGM(false);
        ShowMenu();

    }

    //-----------
    // Finish

    private bool isFirstOpenGame = true;
    /// <summary>
    /// Both this flag and isFirstOpenGame start true and are cleared once used, so their panels
    /// appear at most once per launch.
    /// </summary>
    private bool isStartGame = true;
    /// <summary>
    /// The final step of the post-game queue. ShowMenu returns to the menu and reopens the gate,
    /// then an ad is chosen based on the player's remaining hearts.
    /// </summary>
    public void FinishPlay()
    {
        GemStatic.soundController.PlayTitleBGM(false);
        ShowMenu();

        // With at least one heart, the big ad appears only when the ad manager allows it, and
        // showing it restarts the manager's timer. With zero hearts, a full ad is always requested
        // from a different placement.
        if (GemStatic.heartController.GetNumHeart() > 0)
        {
            if (PlayHavenAdsManager.isCanShowAds)
            {
                // Set before the request so the app pause triggered by the ad overlay is
                // classified as an ad pause.
                isShowBigAds = true;

                Debug.Log("Show Big ADS Android.");
                PlayHavenAdsManager.ResetTimeAfterShowAds();

                PlayHavenRequest.Request(PlayHavenContentPlacement.game_complete);
            }
            else
            {
                Debug.Log("Not Show Big ADS Android.");
                isShowBigAds = false;
            }
        }
        else
        {
            isShowBigAds = true;

            Debug.Log("Show Full Ads.");
            PlayHavenRequest.Request(PlayHavenContentPlacement.more_games);
        }

    }

    /// <summary>
    /// The flag is stored before the info reload, so any later isCompleteTutorial check, including
    /// the one in OnGetInfoCallBack, sees the tutorial as done.
    /// </summary>
    public void FinishTutorial()
    {

        isCompleteTutorial = true;
        GemStatic.serverRequest.LoadGetInfo();
    }

    //------------
    // Play

    public void StartPrePlay()
    {
        // Replaces the queue with two steps. HideMenu reopens the gate, so the power-up shop opens
        // on a later frame.
        isCanGetList = false;
        callBackList.Clear();

        callBackList.Add(HideMenu);
        callBackList.Add(ShowPowerUpShop);

        isCanGetList = true;
    }
    /// <summary>
    /// pay[0] is the coin cost and pay[1] the diamond cost of the chosen power-ups. The gate is
    /// closed at the start of every branch.
    /// </summary>
    public void CotinuePlay()
    {
        isCanGetList = false;

        if (GemStatic.heartController.CanUseHeart())
        {
            int[] pay = GemStatic.powerUpController.GetPay();

            string item = GemStatic.powerUpController.GetItem();

            if (GemStatic.playerProfile.CanUseCoin(pay[0]) && GemStatic.playerProfile.CanUseDiamond(pay[1]) && GemStatic.heartController.CanUseHeart())
            {
                // Disabling the button blocks a second tap while the request is pending.
                // isPauseBeforePlay marks any app pause from here on as a before-play pause.
                Play2Button.GetComponent<UIButton>().isEnabled = false;
                isPauseBeforePlay = true;

                // Coins and diamonds are deducted locally, and their change trackers are reset,
                // before the play request is sent to the server.
                GemStatic.playerProfile.UseCoin(pay[0]);
                GemStatic.playerProfile.ResetChangeCoin();
                GemStatic.playerProfile.UseDiamond(pay[1]);
                GemStatic.playerProfile.ResetChangeDiamond();

                GemStatic.gameControllerObj.GetComponent<HeartController>().UseHeartAnimation();


                Socket.RequestPlayGame(pay[0], pay[1], item, isGetFreePowerUp, GemStatic.serverRequest.OnPlayGame);

                StartCoroutine("PlayHeartAnimation");
            }
            else
            {
                // The shop is chosen in a fixed order: coins first, then hearts, then diamonds.
                // Example: enough coins and a usable heart but too few diamonds opens the diamond
                // shop.
                if (GemStatic.playerProfile.CanUseCoin(pay[0]) == false)
                {
                    ShowCoinShop();
                }
                else if (GemStatic.heartController.CanUseHeart() == false)
                {
                    ShowHeartShop();
                }
                else
                {
                    ShowDiamondShop();
                }
                
                
            }
        }
        else
        {
            ShowHeartShop();
        }
    }

    /// <summary>
    /// Waits 2 seconds for the heart animation, then clears the overlay and the shop panels. It
    /// then appends the play-start steps behind any existing entries and opens the gate.
    /// </summary>
    IEnumerator PlayHeartAnimation()
    {
        yield return new WaitForSeconds(2.0f);
        NGUITools.SetActive(GemStatic.heartController.whitePanel, false);

        SetStat(false);
        SetPowerUp(false);

        isCanGetList = false;

        // ShowLoadPlayGame starts LoadPlayGameWaiting, which releases the gate about 4 seconds
        // later through HideLoadPlayGame. Only then do the next steps run.
        callBackList.Add(ShowLoadPlayGame);
        if (isGetFreePowerUp)
        {
            Debug.Log("CanShowFreePanel: " + GemStatic.freePowerUpController.CanShowPanel());
            if (GemStatic.freePowerUpController.CanShowPanel())
            {
                // Clearing the grant here means the free power-up panel shows at most once per
                // grant, even if later plays pass the same check.
                isGetFreePowerUp = false;
                callBackList.Add(ShowFreePowerUp);
            }
        }
        callBackList.Add(StartPlay);

        GemStatic.soundController.StopTitleBGM(true);

        isCanGetList = true;
    }

    /// <summary>
    /// Starts play and unpauses gameplay. It does not reopen the gate, so queued steps after it
    /// wait for some other step to reopen it.
    /// </summary>
    private void StartPlay()
    {
        GemStatic.gameControllerObj.GetComponent<PlayController>().Play();
        GemStatic.pauseGame.UnPauseGamePlay(); 
    }

    public void CancelPlay()
    {
        ShowMenu();

    }

    /// <summary>
    /// Called by the hide methods that end a queued step. It only opens the gate; Update runs the
    /// next entry on a later frame.
    /// </summary>
    public void CanGetListPanel()
    {
        isCanGetList = true;
        
    }
    IEnumerator ListWaiting()
    {
        yield return new WaitForSeconds(0);
        
        isCanGetList = true;
    }

    /// <summary>
    /// Requests the daily promotion placement and reopens the gate right away, without waiting for
    /// the placement to close.
    /// </summary>
    private void DailyPromotion()
    {
        PlayHavenRequest.Request(PlayHavenContentPlacement.daily_promotion);
        CanGetListPanel();
    }



    /// <summary>
    /// Every panel change goes through its setter, so the flags stay consistent. The error panel
    /// and the ads flag are turned off instead. Start, login, reward, video-ask, extra-time-friend
    /// and free power-up panels are not touched. The invite panel may stay closed when it has no
    /// friends to list.
    /// </summary>
    public void ActiveAll()
    {
        SetBackground(true);
        SetBoard(true);

        SetBoardPlay(true);
        SetCoinShop(true);
        SetDailyReward(true);
        SetDiamondShop(true);
        SetError(false);
        SetExtraTime(true);
        SetFacebookLike(true);
        SetHeartShop(true);
        SetHighScore(true);
        SetInviteFriend(true);
        SetLevelUp(true);
        SetLoadingMini(true);
        SetLoading(true);
        SetLoadPlayGame(true);
        SetMail(true);
        SetMenu(true);
        SetOption(true);
        SetPause(true);
        SetPowerUp(true);
        SetResult(true);
        SetReview(true);
        SetStat(true);
        SetTutorial(true);
        SetWeeklyFriend(true);
        SetWeeklyGlobal(true);

        SetAds(false);
    }

    public void ShowAppCenter()
    {
        Socket.RequestOpenFacebookAppCenterPage();
    }
    public void ShowLike()
    {
        Socket.RequestOpenFanPage();
    }

    /// <summary>
    /// Shows the game board and play area and hides the stat bar.
    /// </summary>
    public void ShowBoard()
    {
        SetBackground(true);
        SetBoard(true);
        SetBoardPlay(true);

        SetStat(false);
        SetBgButton(false);
    }
    public void HideBoard()
    {
        SetBoard(false);
        SetBoardPlay(false);
    }

    /// <summary>
    /// The close callback is HideCoinShop, which does not reopen the gate, so opening the shop
    /// never ends a queued step. Every other overlay is closed behind it.
    /// </summary>
    public void ShowCoinShop()
    {
        SetCoinShop(true, HideCoinShop);
        SetStat(true);

        SetAds(false);
        SetDiamondShop(false);
        SetDailyReward(false);
        SetHeartShop(false);
        SetInviteFriend(false);
        SetLoadingMini(false);
        SetLoading(false);
        SetLoadPlayGame(false);
        SetMail(false);
        SetOption(false);
        SetPause(false);
    }
    public void HideCoinShop()
    {
        SetCoinShop(false);
    }

    /// <summary>
    /// Hides the menu under the reward panel. HideDailyReward reopens the gate when the player
    /// closes it.
    /// </summary>
    public void ShowDailyReward()
    {
        SetBackground(true);
        SetDailyReward(true, HideDailyReward);

        SetAds(false);
        SetMenu(false);
    }
    public void HideDailyReward()
    {
        SetDailyReward(false);
        CanGetListPanel();
    }

    /// <summary>
    /// Unlike the coin and heart shops, no close callback is installed here.
    /// </summary>
    public void ShowDiamondShop()
    {
        SetDiamondShop(true);
        SetStat(true);
        SetAds(false);

        SetCoinShop(false);
        SetDailyReward(false);
        SetHeartShop(false);
        SetInviteFriend(false);
        SetLoadingMini(false);
        SetLoading(false);
        SetLoadPlayGame(false);
        SetMail(false);
        SetOption(false);
        SetPause(false);
    }


    public void HideDiamondShop()
    {
        SetDiamondShop(false);
    }

    //------------
    // SHOW ERROR

    public void ShowError(string message)
    {
        // The error panel is not a queue step. Hiding it does not reopen the gate.
        SetError(true, message);
    }
    public void ShowError(string message, CallBackMethod panelcallback)
    {
        SetError(true, message, panelcallback);
    }
    public void ShowError(string message, string buttonLabel, CallBackMethod panelcallback)
    {
        SetError(true, message, buttonLabel, panelcallback);
    }
    public void HideError()
    {
        SetError(false);
    }

    //-------------
    // ExtraTime

    public void ShowExtraTime()
    {
        // The stat bar is shown with the extra-time offer and hidden with it.
        SetExtraTime(true);
        SetStat(true);
    }
    public void HideExtraTime()
    {
        SetExtraTime(false);
        SetStat(false);
    }

    public void ShowExtraTimeFriend()
    {
        SetExtraTimeFriend(true);
        SetStat(true);
    }
    public void HideExtraTimeFriend()
    {
        SetExtraTimeFriend(false);
        SetStat(false);
    }
    
    public void ShowFacebookLike()
    {
        SetFacebookLike(true);
    }
    public void HideFacebookLike()
    {
        SetFacebookLike(false);
        CanGetListPanel();
    }
    /// <summary>
    /// Queued by PlayHeartAnimation between the loading screen and StartPlay. HideFreePowerUp
    /// reopens the gate so play can begin.
    /// </summary>
    public void ShowFreePowerUp()
    {
        Debug.Log("Show FreePowerUp");
        SetFreePowerUp(true);
        SetStat(true);
    }
    public void HideFreePowerUp()
    {
        SetFreePowerUp(false);
        SetStat(false);
        CanGetListPanel();
    }

    //-------------
    // Heart SHOP

    public void ShowHeartShop()
    {
        // Besides the shops and loaders, this also closes the Facebook-like and review panels,
        // which the coin and diamond shops leave alone.
        SetHeartShop(true, HideHeartShop);
        SetStat(true);
        SetAds(false);
        SetCoinShop(false);
        SetDailyReward(false);
        SetDiamondShop(false);
        SetFacebookLike(false);
        SetInviteFriend(false);
        SetLoadingMini(false);
        SetLoading(false);
        SetLoadPlayGame(false);
        SetMail(false);
        SetOption(false);
        SetPause(false);
        SetReview(false);
    }
    public void HideHeartShop()
    {
        SetHeartShop(false);
    }

    //---------
    // HighScore

    public void ShowHighScore()
    {
        SetAds(true);
        SetHighScore(true, HideHighScore);
        SetExtraTime(false);
        SetPause(false);
        SetResult(false);
    }
    /// <summary>
    /// Fills the panel with both scores before it opens, so it animates in with current values.
    /// </summary>
    public void ShowHighScore(int newHighScore, int oldHighScore)
    {
        SetAds(true);
        UpdateHighScore(newHighScore, oldHighScore);
        SetHighScore(true, HideHighScore);
        SetExtraTime(false);
        SetPause(false);
        SetResult(false);
    }
    public void UpdateHighScore(int newHighScore, int oldHighScore)
    {
        highScorePanel.GetComponent<ShowHighScore>().UpdateHighScore(newHighScore, oldHighScore);
    }
    public void HideHighScore()
    {
        SetHighScore(false);
        CanGetListPanel();
    }

    //-------------
    // Invite Friend

    public void ShowInviteFriend()
    {
        SetInviteFriend(true);
        SetAds(false);
        SetMenu(false);
        // With no friend to list the panel stays closed, so nothing would release the queue.
        if (!isShowInviteFriend)
        {
            CanGetListPanel();
        }
    }
    /// <summary>
    /// Closes the invite panel and lets the queue continue.
    /// </summary>
    public void HireInviteFriend()
    {
        SetInviteFriend(false);
        CanGetListPanel();
    }
    //---------
    // LevelUp

    public void ShowLevelUp()
    {
        // SetLevelUp reads powerupIndex from the panel when it opens, so the achievement reported
        // depends on what UpdateLevelUp last stored there.
        SetAds(true);
        SetLevelUp(true, HideLevelUp);
        SetExtraTime(false);
        SetPause(false);
        SetResult(false);
    }

    public void UpdateLevelUp(int newLV, bool isPowerUpUnlock, int diamondReward, int newScoreBonusPercent, int indexPowerUpUnlock)
    {
        levelUpPanel.GetComponent<ShowLevelUp>().UpdateLevelUp(newLV, isPowerUpUnlock, diamondReward, newScoreBonusPercent, indexPowerUpUnlock);
    }

    public void HideLevelUp()
    {
        SetLevelUp(false);
        CanGetListPanel();
    }

    //--------------
    // Loading

    public void ShowLoading()
    {
        // Resets the screen to background plus loading. Every other panel named here is closed
        // through its setter.
        SetBackground(true);
        SetLoading(true);
        SetBgButton(true);

        // OFF ALL
        SetAds(false);
        SetBoard(false);

        SetBoardPlay(false);
        SetCoinShop(false);
        SetDailyReward(false);
        SetDiamondShop(false);
        SetError(false);
        SetExtraTime(false);
        SetFacebookLike(false);
        SetHeartShop(false);
        SetHighScore(false);
        SetInviteFriend(false);
        SetLevelUp(false);
        SetLoadingMini(false);
        SetLoadPlayGame(false);
        SetLogin(false);
        SetMail(false);
        SetMenu(false);
        SetOption(false);
        SetPause(false);
        SetPowerUp(false);
        SetResult(false);
        SetReview(false);
        SetStart(false);
        SetStat(false);
        SetTutorial(false);
        SetWeeklyFriend(false);
        SetWeeklyGlobal(false);
    }
    /// <summary>
    /// Ends a loading step: all three loaders close and the gate reopens.
    /// </summary>
    public void HideLoading()
    {
        SetLoading(false);
        SetLoadingMini(false);
        SetLoadPlayGame(false);
        CanGetListPanel();
    }
    public void ShowLoadingMini()
    {
        SetLoadingMini(true);
    }
    public void HideLoadingMini()
    {
        SetLoadingMini(false);
    }
    //-----------
    // LoadPlayGame

    public void ShowLoadPlayGame()
    {
        // Both overloads start the same timed sequence, which eventually reopens the gate.
        SetLoadPlayGame(true);
        StartCoroutine("LoadPlayGameWaiting");
    }
    public void ShowLoadPlayGame(string text)
    {
        SetLoadPlayGame(true, text);
        StartCoroutine("LoadPlayGameWaiting");
    }
    public void HideLoadPlayGame()
    {
        SetLoadPlayGame(false);
        CanGetListPanel();
    }

    /// <summary>
    /// Timeline: at 1 second the board appears and play is prepared and started. At 4 seconds the
    /// loading panel hides and the queue moves on.
    /// </summary>
    IEnumerator LoadPlayGameWaiting()
    {
        yield return new WaitForSeconds(1.0f);
        ShowBoard();
        GameObject.Find("GameController").GetComponent<PlayController>().PreStartPlay();
        GameObject.Find("GameController").GetComponent<PlayController>().StartPlay();

        yield return new WaitForSeconds(3.0f);

        HideLoadPlayGame();
    }

    //--------------
    // Login FB

    public void ShowLogin()
    {
        // The login panel is not released by showing it. HideLogin reopens the gate.
        SetLogin(true);
        SetAds(false);
    }
    public void HideLogin()
    {
        SetLogin(false);
        CanGetListPanel();
    }

    //--------- GIFT / THANK YOU

    public void ShowMail()
    {
        // Hides the mini loader that stays visible when mail exists.
        Debug.Log("ShowMail");
        SetMail(true);

        SetAds(false);
        SetLoadingMini(false);
    }
    public void HideMail()
    {
        SetMail(false);
        CanGetListPanel();
    }

    //-----------
    // MENU

    public void ShowMenu()
    {
        // Clears isPauseAfterPlay so later pauses at the menu are no longer treated as after-play.
        // The gate reopens at the end, so steps queued after the menu, such as DailyPromotion or
        // mail, follow.
        GameObject.Find("GameController").GetComponent<GameController>().isPauseAfterPlay = false;
        SetAds(false);
        SetBoard(false);
        SetBoardPlay(false);
        SetCoinShop(false);
        SetDailyReward(false);
        SetDiamondShop(false);
        SetError(false);
        SetExtraTime(false);
        SetFacebookLike(false);
        SetHeartShop(false);
        SetHighScore(false);
        SetInviteFriend(false);
        SetLevelUp(false);
        SetLoading(false);
        SetLoadingMini(false);
        SetLoadPlayGame(false);
        SetMail(false);
        SetOption(false);
        SetPause(false);
        SetPowerUp(false);
        SetResult(false);
        SetReview(false);
        SetTutorial(false);
        SetWeeklyFriend(false);
        SetWeeklyGlobal(false);

        SetBackground(true);
        SetMenu(true);
        SetStat(true);
        SetBgButton(true);
        CanGetListPanel();
    }
    public void HideMenu()
    {
        SetMenu(false);
        CanGetListPanel();
    }
    

    //--------
    // OPTIONS

    public void ShowOption()
    {
        // The close callback is HideOption, which does not reopen the gate.
        SetOption(true, HideOption);
        SetCoinShop(false);
        SetDiamondShop(false);
        SetHeartShop(false);
    }
    public void HideOption()
    {
        SetOption(false);
    }

    //---------
    // PAUSE
    
    public void ShowPause()
    {
        SetPause(true);
    }
    public void HidePause()
    {
        SetPause(false);
    }
    public void ClickPauseGame()
    {
        // Pauses with every option set to true, the same call OnApplicationPause makes during
        // play.
        GemStatic.pauseGame.PauseGamePlay(true, true, true, true, true, true, true);
    }
    //-------------
    // POWER UP SHOP

    public void ShowPowerUpShop()
    {
        // Closing through the panel callback runs HidePowerUp, which cancels play and returns to
        // the menu.
        SetPowerUp(true, HidePowerUp);
        SetStat(true);
        SetBgButton(true);
        SetAds(false);
        SetMenu(false);
    }
    public void HidePowerUp()
    {
        SetPowerUp(false);
        CancelPlay();
    }
    /// <summary>
    /// The ads flag is turned on for the result screen. HideResult then starts the post-game queue
    /// built by OnSendScoreCallBack.
    /// </summary>
    public void ShowResult(int score, int bonusScore, int move, int combo, int exp, int coinReward)
    {
        SetAds(true);
        SetResult(true, score, bonusScore, move, combo, exp, coinReward);
        SetStat(true);
        SetPause(false);
        SetExtraTime(false);
    }
    public void HideResult()
    {
        SetResult(false);
        CanGetListPanel();
    }

    //-----------
    // Review

    public void ShowReview()
    {
        SetReview(true);
    }
    public void HideReview()
    {
        SetReview(false);
        CanGetListPanel();
    }

    public void ShowReward()
    {
        SetReward(true);
    }
    public void HideReward()
    {
        SetReward(false);
        CanGetListPanel();
    }

    /// <summary>
    /// Only hides the main loader and does not reopen the gate. The queue waits until HideStart is
    /// called.
    /// </summary>
    public void ShowStart()
    {
        SetStart(true);
        SetLoading(false);
    }
    public void HideStart()
    {
        SetStart(false);
        CanGetListPanel();
    }

    //----------
    // Tutorial

    public void ShowTutorial()
    {
        // Shows the load-play panel as a cover and closes everything else before the delayed
        // tutorial start.
        SetLoadPlayGame(true);
        SetAds(false);
        SetBgButton(false);
        SetBoard(false);
        SetCoinShop(false);
        SetDailyReward(false);
        SetDiamondShop(false);
        SetError(false);
        SetExtraTime(false);
        SetFacebookLike(false);
        SetHeartShop(false);
        SetHighScore(false);
        SetInviteFriend(false);
        SetLevelUp(false);
        SetLoading(false);
        SetLoadingMini(false);
        SetMail(false);
        SetMenu(false);
        SetOption(false);
        SetPause(false);
        SetPowerUp(false);
        SetResult(false);
        SetReview(false);
        SetStat(false);
        SetWeeklyFriend(false);
        SetWeeklyGlobal(false);

        StartCoroutine("LoadTutorialWaiting");
    }
    /// <summary>
    /// Stops title music, waits 0.1 seconds, shows the tutorial with the play area, and starts the
    /// tutorial after another second.
    /// </summary>
    IEnumerator LoadTutorialWaiting()
    {
        GemStatic.soundController.StopTitleBGM(true);
        yield return new WaitForSeconds(0.1f);

        SetTutorial(true);
        SetBoardPlay(true);
        yield return new WaitForSeconds(1.0f);
        
        // From here on, app pauses and resumes take the tutorial branch of OnApplicationPause.
        isPauseWhileTutorial = true;
        tutorialPanel.GetComponent<TutorialController>().StartTutorial();
    }
    /// <summary>
    /// Does not reopen the gate. The tutorial's own flow decides what follows.
    /// </summary>
    public void HideTutorial()
    {
        SetTutorial(false);
        SetBoardPlay(false);

    }

    //------------
    // VideoAsk

    public void ShowVideoAsk()
    {
        SetVideoAsk(true);
    }
    public void HideVideoAsk()
    {
        SetVideoAsk(false);
        CanGetListPanel();
    }

    //-------------
    // Weekly Friend

    public void ShowWeeklyFriend()
    {
        // The achievement is reported each time this panel is shown, not only the first time.
        Debug.Log("Show Weekly Friend");
        GameCenter.ReportAchievementProgress("swapcats_first_medal", 100);

        SetWeeklyFriend(true, HideWeeklyFriend);
        SetLoading(false);
        SetLoadingMini(false);
        SetLoadPlayGame(false);
        SetMenu(false);

    }
    public void UpdateWeeklyFriend(int rank)
    {
        // Stores the rank in ShareController before the panel shows it, so sharing can use the
        // same value.
        GameObject.Find("GameController").GetComponent<ShareController>().weeklyRank = rank;
        weeklyFriendPanel.GetComponent<ShowRank>().UpdateRankResult(rank);
    }
    public void HideWeeklyFriend()
    {
        SetWeeklyFriend(false);
        CanGetListPanel();
    }


    //-------------
    // Weekly Global

    public void ShowWeeklyGlobal()
    {
        // As with the weekly friend panel, the achievement report repeats on every show.
        Debug.Log("Show Weekly Global");
        GameCenter.ReportAchievementProgress("swapcats_first_trophy", 100);

        SetWeeklyGlobal(true, HideWeeklyGlobal);
        SetLoading(false);
        SetLoadingMini(false);
        SetLoadPlayGame(false);
        SetMenu(false);

    }
    public void UpdateWeeklyGlobal(int rank)
    {
        // Stores the global rank for sharing, like UpdateWeeklyFriend.
        GameObject.Find("GameController").GetComponent<ShareController>().globalRank = rank;
        weeklyGlobalPanel.GetComponent<ShowRank>().UpdateRankResult(rank);
    }
    public void HideWeeklyGlobal()
    {
        SetWeeklyGlobal(false);
        CanGetListPanel();
    }

    float waitSec;
    private CallBackMethod callBack;
    IEnumerator Waiting()
    {
        yield return new WaitForSeconds(waitSec + 0.1f);
        waitSec = -1;
        callBack();
    }

    /// <summary>
    /// Unity calls this with true when the app goes to the background and false when it returns.
    /// Both halves test the reasons in the same order, and the first match wins. Example: a big ad
    /// shown during a game matches the ad branch before the play branch, so gameplay is not paused.
    /// </summary>
    public void OnApplicationPause(bool pauseState)
    {
        if (pauseState)
        {
            if (isPauseWhileBuy)
            {
                Debug.Log("PAUSED | while Buying");
            }
            else if (isPauseWhileShare)
            {
                Debug.Log("PAUSED | while Sharing");
            }
            else if (isPauseWhileShowAds)
            {
                Debug.Log("PAUSED | while show Ads");
            }
            else if (isPauseWhileWatchVideo)
            {
                Debug.Log("PAUSED | while WatchVideo");
            }
            else if (isPauseWhileTutorial)
            {
                Debug.Log("PAUSED | while Tutorial");
            }
            else if (isPauseWhileReview)
            {
                Debug.Log("PAUSED | while Review");
            }
            else if (isPauseWhileFacebook)
            {
                Debug.Log("PAUSED | while Facebook Page");
            }
            else if (isPauseWhileLogin)
            {
                Debug.Log("PAUSED | while Login Facebook");
            }
            else if (isPauseBeforePlay)
            {
                Debug.Log("PAUSED | Before Play");
            }
            else if (isPauseAfterPlay)
            {
                Debug.Log("PAUSED | After Play");
            }
            else if (isPauseWhilePlay)
            {
                Debug.Log("PAUSED | while Playing");

                // Only this branch pauses gameplay. All earlier branches just log.
                GemStatic.pauseGame.PauseGamePlay(true, true, true, true, true, true, true);
            }
            else
            {
                Debug.Log("PAUSED");
            }
        }
        else
        {

            // Each matched reason hands control back to the component that caused the pause.
            if (isPauseWhileBuy)
            {
                Debug.Log("RESUMED | while Buying");
                heartShopPanel.GetComponent<HeartShopController>().Resume();
                coinShopPanel.GetComponent<CoinShopController>().Resume();
            }
            else if (isPauseWhileShare)
            {
                Debug.Log("RESUMED | while Sharing");
                GameObject.Find("GameController").GetComponent<ShareController>().Resume();
            }
            else if (isPauseWhileShowAds)
            {
                Debug.Log("RESUMED | while show Ads");
                isShowBigAds = false;
            }
            else if (isPauseWhileWatchVideo)
            {
                Debug.Log("RESUMED | while WatchVideo");
                GemStatic.gameController.rewardButton.GetComponent<RewardButtonController>().ResumeVideo();
            }
            else if (isPauseWhileTutorial)
            {
                // If the tutorial was finished while away, it is completed and the info is
                // reloaded. Otherwise it is cleared and restarted from the beginning.
                if (isCompleteTutorial)
                {
                    Debug.Log("RESUMED | while Tutorial(completed)");
                    SetLoading(true);
                    tutorialPanel.GetComponent<TutorialController>().CompleteTutorial();
                    StartCoroutine("ResumeWaiting");
                }
                else
                {
                    Debug.Log("RESUMED | while Tutorial(not complete)");
                    SetLoadPlayGame(true);
                    tutorialPanel.GetComponent<TutorialController>().ClearTutorial();
                    ShowTutorial();
                }
            }
            else if (isPauseWhileReview)
            {
                Debug.Log("RESUMED | while Review");
                reviewPanel.GetComponent<ReviewController>().Resume();
            }
            else if (isPauseWhileFacebook)
            {
                Debug.Log("RESUMED | while Facebook Page");
                facebookLikePanel.GetComponent<FacebookLikeController>().Resume();
            }
            else if (isPauseWhileLogin)
            {
                // This is the only pause flag this method clears itself.
                isPauseWhileLogin = false;
                Debug.Log("RESUMED | While Login");
            }
            else if (isPauseBeforePlay)
            {
                Debug.Log("RESUMED | Before Play");
            }
            else if (isPauseAfterPlay)
            {
                Debug.Log("RESUMED | After Play");
            }
            else if (isPauseWhilePlay)
            {
                Debug.Log("RESUMED | while Playing");
            }
            else
            {
                Debug.Log("RESUMED");
                // A plain return with no pause reason refreshes everything through ResumeWaiting.
                StartCoroutine("ResumeWaiting");
            }
        }
    }
    /// <summary>
    /// Shows loading and waits 0.3 seconds. It then either reloads player info and the reward
    /// timer, or reruns FirstCheckStage when startup contact never happened.
    /// </summary>
    private IEnumerator ResumeWaiting()
    {
        
        ShowLoading();
        yield return new WaitForSeconds(0.3f);
        if (isFirstCheck)
        {
            GemStatic.serverRequest.LoadGetInfo();
            GemStatic.gameController.rewardButton.GetComponent<RewardButtonController>().UpdateRewardTime();
        }
        else
        {
            FirstCheckStage();
        }

    }

}
