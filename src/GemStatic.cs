/*
 * Static lookup point for scene objects. In Start it copies the serialized GameObject fields into
 * static fields and caches their components, so any script can reach the board, timers, player,
 * pause, controllers and sound through static properties. The statics stay null until this Start
 * has run, and a second GemStatic would overwrite them with its own fields. Gem constructors read
 * catPrefab, so gems can only be created after this setup.
 */
using UnityEngine;

public class GemStatic : MonoBehaviour {
	
	private static GameObject _catPrefab; 
	/// <summary>
	/// Serialized so it can be set on the component in the scene, and copied into _catPrefab in
	/// Start; each other ...Public field works the same way.
	/// </summary>
	public GameObject catPrefabPublic; 
	public static GameObject catPrefab { get { return _catPrefab; } }
	
	private static GameObject _board; 
	public GameObject boardPublic; 
	public static GameObject board { get { return _board; } }
	
	// For _gem -------------------------------------------------
	
	private static GemDestroyer _gemDestroyer;
	public static GemDestroyer gemDestroyer { get { return _gemDestroyer; } }
	private static BoardController _boardController;
	public static BoardController boardController { get { return _boardController; } }
	private static GameTimer _gameTimer;
	public static GameTimer gameTimer { get { return _gameTimer; } }
	private static FrenzyTimer _frenzyTimer;
	public static FrenzyTimer frenzyTimer { get { return _frenzyTimer; } }
	private static ComboTimer _comboTimer;
	public static ComboTimer comboTimer { get { return _comboTimer; } }
	
	private static GameObject _playerObj;
	public GameObject playerObjPublic; 
	public static GameObject playerObj { get { return _playerObj; } }	
	private static Player _player;
	public static Player player { get { return _player; } }
    
    
    private static GameObject _pause;
    public GameObject pausePublic;
    public static GameObject pause { get { return _pause; } }
    private static PauseGame _pauseGame;
    public static PauseGame pauseGame { get { return _pauseGame; } }

	private static GameObject _gameControllerObj;
	public GameObject gameControllerObjPublic;
	public static GameObject gameControllerObj { get { return _gameControllerObj; } }
	private static GameController _gameController;
	public static GameController gameController { get { return _gameController; } }
	private static PowerUpController _powerUpController;
	public static PowerUpController powerUpController { get { return _powerUpController; } }

	private static ServerRequest _serverRequest;
	public static ServerRequest serverRequest { get { return _serverRequest; } }

	private static PlayerProfile _playerProfile;
	public static PlayerProfile playerProfile { get { return _playerProfile; } }

	private static HeartController _heartController;
	public static HeartController heartController { get { return _heartController; } }
	
	// Sound ======================
	private static GameObject _soundControllerObj;
	public GameObject soundControllerObjPublic;
	public static GameObject soundControllerObj { get { return _soundControllerObj; } }
	private static SoundController _soundController;
	public static SoundController soundController { get { return _soundController; } }
	
	
	// FreePowerUp ======================
	private static GameObject _freePowerUpControllerObj;
	public GameObject freePowerUpControllerObjPublic;
	public static GameObject freePowerUpControllerObj { get { return _freePowerUpControllerObj; } }

	private static FreePowerUpController _freePowerUpController;
	public static FreePowerUpController freePowerUpController { get { return _freePowerUpController; } }
	
	
	// Use this for initialization
	void Start () {
		
		_catPrefab = catPrefabPublic;
		_board = boardPublic;
		
		// GemDestroyer, BoardController and the three timers all come from the board object.
		// GetComponent returns null for a missing component, and the matching property then
		// returns null too.
		_gemDestroyer = _board.GetComponent<GemDestroyer>();
		_boardController = _board.GetComponent<BoardController>();

		_gameTimer = _board.GetComponent<GameTimer>();
		_frenzyTimer = _board.GetComponent<FrenzyTimer>();
		_comboTimer = _board.GetComponent<ComboTimer>();

	   	_playerObj = playerObjPublic;
		// The Player component is looked up on the assigned player object.
		_player = _playerObj.GetComponent<Player>();
		
		_pause = pausePublic;
		_pauseGame = _pause.GetComponent<PauseGame>();

		_gameControllerObj = gameControllerObjPublic;
		// GameController, PowerUpController, ServerRequest, PlayerProfile and HeartController are
		// all read from the one game controller object.
		_gameController = _gameControllerObj.GetComponent<GameController>();
		_powerUpController = _gameControllerObj.GetComponent<PowerUpController>();
		_serverRequest = _gameControllerObj.GetComponent<ServerRequest>();
		_playerProfile = _gameControllerObj.GetComponent<PlayerProfile>();
		_heartController = _gameControllerObj.GetComponent<HeartController>();
		
		_soundControllerObj = soundControllerObjPublic;
		// Both the sound object and its SoundController are kept. GemController sends the
		// PlayRandom message to the object and also calls the component directly.
		_soundController = _soundControllerObj.GetComponent<SoundController>();
		
		_freePowerUpControllerObj = freePowerUpControllerObjPublic;
		_freePowerUpController = _freePowerUpControllerObj.GetComponent<FreePowerUpController>();
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Hiding the game shows the mini loading indicator, and showing it hides the indicator again.
	/// It needs Start to have set gameController first.
	/// </summary>
	public static void OnHideUnity(bool isGameShown) {

		if (!isGameShown) 
		{
			gameController.ShowLoadingMini();
		
		} 
		else 
		{
			
			gameController.HideLoadingMini();

		}
	}
}
