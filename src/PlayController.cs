/*
 * Starts and stops a round by forwarding StartPlay and StopPlay calls to board, player, challenge
 * and bot components it caches in Start. StartPlay and StopPlay cover the full set of components.
 * PreStartPlay and PreStopPlay touch only the gem destroyer, the game timer and the challenge
 * controller, with the bot added on stop. isPlayGame marks whether a round is running. Play hands
 * over to the ready page's ShowGame.
 */
using UnityEngine;


public class PlayController: MonoBehaviour {
    public GameObject board;
    private BoardController _boardController;
    private GemDestroyer _gemDestroyer;
    private ComboTimer _comboTimer;
    private FrenzyTimer _frenzyTimer;
    private GameTimer _gameTimer;

    public GameObject player;
    private Player _player;
    private HintTimer _hintTimer;
    private ReadyPage _readyPage;

    public GameObject challengerController;
    private ChallengeController _challengerController;

    /// <summary>
    /// Set once Start has cached the components. The start and stop methods call Start themselves
    /// if they run before Unity has called it, so the cached references are filled first.
    /// </summary>
    private bool isStart;

    public bool isPlayGame = false;

    public GameObject bot;
    private BotController _bot;

    // Use this for initialization
    private void Start () {
        _boardController = board.GetComponent<BoardController>();
        _gemDestroyer = board.GetComponent<GemDestroyer>();
        _comboTimer = board.GetComponent<ComboTimer>();
        _frenzyTimer = board.GetComponent<FrenzyTimer>();
        _gameTimer = board.GetComponent<GameTimer>();
        _player = player.GetComponent<Player>();
        _hintTimer = player.GetComponent<HintTimer>();
        _readyPage = player.GetComponent<ReadyPage>();
        _challengerController = challengerController.GetComponent<ChallengeController>();
        _bot = bot.GetComponent<BotController>();
        isStart = true;
    }
	
    // Update is called once per frame
    private void Update () {
	
    }

    /// <summary>
    /// Starts only the gem destroyer, game timer and challenge controller, and hides the fever
    /// frame instead of starting the frenzy timer.
    /// </summary>
    public void PreStartPlay() {
        isPlayGame = true;
        if (!isStart) {
            Start ();
        }
        _gemDestroyer.StartPlay ();
        _gameTimer.StartPlay ();
        _challengerController.StartPlay ();
        NGUITools.SetActive (_frenzyTimer.feverFrame, false);
    }

    public void StartPlay() {
        isPlayGame = true;
        if (!isStart) {
            Start ();
        }
        _boardController.StartPlay ();
        _gemDestroyer.StartPlay ();
        _comboTimer.StartPlay ();
        _frenzyTimer.StartPlay ();
        _player.StartPlay ();
        _hintTimer.StartPlay ();
        _gameTimer.StartPlay ();
        _readyPage.StartPlay ();
    }

    /// <summary>
    /// Unlike the other public methods, this one does not check isStart before using a cached
    /// component.
    /// </summary>
    public void Play() {
        _readyPage.ShowGame ();
    }

    /// <summary>
    /// Stops the subset that PreStartPlay starts, and also stops the bot.
    /// </summary>
    public void PreStopPlay() {
        isPlayGame = false;
        if (!isStart) {
            Start ();
        }
        _gemDestroyer.StopPLay ();
        _gameTimer.StopPlay ();
        _bot.StopPlay ();
        _challengerController.StopPlay ();
    }

    public void StopPlay() {
        isPlayGame = false;
        if (!isStart) {
            Start ();
        }
        _gameTimer.StopPlay ();
        _boardController.StopPlay ();
        _gemDestroyer.StopPLay ();
        _comboTimer.StopPlay ();
        _frenzyTimer.StopPlay ();
        _player.StopPlay ();
        _hintTimer.StopPlay ();
        _bot.StopPlay ();
        _readyPage.StopPlay ();
        _challengerController.StopPlay ();
        // Also calls StopForce on the shared GemStatic.powerUpController, which is not one of the
        // cached components.
        GemStatic.powerUpController.StopForce ();
    }
}
