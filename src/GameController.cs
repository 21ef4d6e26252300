using UnityEngine;
using UnityEngine.UI;

public partial class GameController : MonoBehaviour
{
    //VARIABLES
    public bool deleteData;
    /// <summary>
    /// Singleton. It is set by the first instance to wake and shared by all scenes.
    /// </summary>
    public static GameController current;

    Canvas canvas;
    Canvas loadingCanvas;

    public static bool mainSoundOnScene;
    public static bool loginOnGooglePlay;
    // Holds the audio sources of the game; it lives on with this object
    public static GameObject soundHolder;

    // Trigger for the title screen and new game
    public static bool titleScreenActive;

    // Script to handle all game functionality
    SaveController saveController;
    ButtonsController buttonsController;
    TweenController tweenController;
    AssetsController assetsController;
    SoundController soundController;
    AchievementsManager achievementManager;
    GameStatus gameStatus;
    GameConfig gameConfig;

    /* Explanation of awake and start:
     * 
	 * The Awake function is always called before any Start functions and also just after a prefab is instantiated. (If a GameObject 
     * is inactive during start up Awake is not called until it is made active, or a function in any script attached to it is invoked.)
	 * 
	 * All Awake functions are called before all Start functions. As long as Awake doesn't try to invoke any function but just perform set-up
	 * logic it does not matter what other objects it may invoke functions in. However, the reverse does care, What if you call a function in an object 
	 * that has not been initialized ? Hence the point of Awake
	 */

    private void Awake ()
    {
        // Unity's bool conversion treats a destroyed instance as absent, so a new instance can
        // take over.
        if (!current)
        {
            current = this;
            InitializeController();
            // set the controller to the same for all components
        }
        else
        {
            // Removes any later copy, for example when the starting scene is loaded again, so only
            // the first instance and its services remain.
            DestroyImmediate(gameObject);
        }
    }

    void Start()
    {
        Application.targetFrameRate = 60;
    }

    void InitializeController() // Initialize the controller to start the app
    {	
        // AssetsController sits on this same object, so it also survives scene loads and receives
        // OnLevelWasLoaded.
        DontDestroyOnLoad(gameObject);
        // Set all default configurations
        loginOnGooglePlay = false;
        mainSoundOnScene = false;
        titleScreenActive = true;

        // Keeps the screen from dimming or locking while the app runs.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        // Set canvas
        SetCanvas(GameObject.Find("Canvas").transform);
        SetLoadingCanvas(GameObject.Find("LoadingCanvas").transform);

        // Set scripts for the app
        SetSaveController(new SaveController());
        SetGameStatus(new GameStatus());
        SetButtonsController(gameObject.AddComponent<ButtonsController>());
        SetTweenController(gameObject.AddComponent<TweenController>());
        SetAssetsController(gameObject.AddComponent<AssetsController>());
        SetSoundController(gameObject.AddComponent<SoundController>());
        SetAchievementManager(gameObject.AddComponent<AchievementsManager>());
        SetGameConfig();

        // Requires a child named "SoundHolder". The music loop below is attached to it.
        soundHolder = transform.Find("SoundHolder").gameObject;
        StartGameController();

        // initialize advertising
        string appId = "ca-app-pub-0000000000000000~0000000000";
        // Runs only once per app session, because only the first instance reaches
        // InitializeController.
        GoogleMobileAds.Api.MobileAds.Initialize(appId);

        // Start the music if it is not playing yet
        if (!mainSoundOnScene)
        {
            mainSoundOnScene = true;
            GetSoundController().AddLoopSound(soundHolder, "MainSounds/Main Menu/IAO - Main Menu", true, true);
        }
    }

    void OnPlayerConnected()
    {
        loginOnGooglePlay = true;
    }

    /// <summary>
    /// Example: 1920x1080 / 1.5 gives 1280x720, which is applied because 1280 &gt;= 600. 800x480
    /// gives 533, so nothing changes.
    /// </summary>
    void ChangeResolution () // ONLY FOR PC USE
	{
		float width = Screen.width;
		float height = Screen.height;

		float resolutionDivisor = 1.5f;
		int iWidth = (int) (width / resolutionDivisor);
		int iHeight = (int) (height / resolutionDivisor);

		if (iWidth >= 600) 
		{
			Screen.SetResolution (iWidth, iHeight, true, 60);
		}
	}

    // Call this to enable or disable interactable in every scene load
    public void ReinitializeEveryScene()
	{
		// The scene load destroyed the previous Canvas, so the reference has to be found again.
		SetCanvas (GameObject.Find ("Canvas"));
    }

	public void SetCanvas(Transform _canvas)
	{
		if (_canvas == null) 
		{
			Debug.Log(this + "canvas is null");
		}
		else
		{
			canvas = _canvas.GetComponent<Canvas>();
		}
	}

	public void SetCanvas (GameObject _canvas)
	{
		if (_canvas == null) 
		{
			Debug.Log(this + "canvas is null");
		}
		else
		{
			canvas = _canvas.GetComponent<Canvas>();
		}
	}

	public Canvas GetCanvas()
	{
		// Unity's null check also catches a destroyed Canvas, in which case it is looked up again.
		if (canvas == null) 
		{
			SetCanvas (GameObject.Find ("Canvas").transform);
		}

		return canvas;
	}

	public void SetLoadingCanvas(Transform _canvas)
	{
		if (_canvas == null) 
		{
			Debug.Log(this + "canvas is null");
		}
		else
		{
			loadingCanvas = _canvas.GetComponent<Canvas>();
		}
	}

	public Canvas GetLoadingCanvas()
	{
		if (loadingCanvas == null) 
		{
			SetLoadingCanvas (GameObject.Find ("LoadingCanvas").transform);
		}

		return loadingCanvas;
	}

	/// <summary>
	/// These setters only fill an empty slot. Later calls with a different instance are ignored.
	/// </summary>
	public void SetGameStatus(GameStatus _gameStatus)
	{
		if (gameStatus == null) 
		{
			gameStatus = _gameStatus;	
		}
	}

	public GameStatus GetGameStatus()
	{
		if (gameStatus == null) 
		{
			SetGameStatus (new GameStatus ());
		}
		return gameStatus;
	}

	public void SetGameConfig()
	{
		if (gameConfig == null) 
		{
            gameConfig = transform.GetComponent<GameConfig>();
		}
	}

	public GameConfig GetGameConfig()
	{
		if (gameConfig == null) 
		{
			SetGameConfig ();
		}

		return gameConfig;
	}

	void SetSaveController(SaveController _saveController)
	{
		if (saveController == null) 
		{
			saveController = _saveController;
		}
	}

	public SaveController GetSaveController()
	{
		if (saveController == null) 
		{
			SetSaveController (new SaveController ());
		}
		return saveController;
	}

    void SetButtonsController(ButtonsController _buttonsController)
    {
        if (buttonsController == null)
        {
            buttonsController = _buttonsController;
        }
    }

    public ButtonsController GetButtonsController()
    {
        if (buttonsController == null)
        {
            SetButtonsController(gameObject.AddComponent<ButtonsController>());
        }
        return buttonsController;
    }

	void SetTweenController(TweenController _tweenController)
	{
		if (tweenController == null) 
		{
			tweenController = _tweenController;
		}
	}

	public TweenController GetTweenController()
	{
		if (tweenController == null) 
		{
			SetTweenController (gameObject.AddComponent<TweenController> ());
		}
		return tweenController;
	}

	void SetAssetsController(AssetsController _assetsController)
	{
		if (assetsController == null) 
		{
			assetsController = _assetsController;
		}
	}

	public AssetsController GetAssetsController()
	{
		if (assetsController == null) 
		{
			SetAssetsController (gameObject.AddComponent<AssetsController> ());
		}
		return assetsController;
	}

	public void SetSoundController(SoundController _soundController)
	{
		if (soundController == null) 
		{
			soundController = _soundController;
			// The sound manager is initialized only when the controller is first assigned.
			soundController.InitializeSoundManager (1, 1);
		}
	}

	public SoundController GetSoundController()
	{
		if (soundController == null) 
		{
			SetSoundController (gameObject.AddComponent<SoundController> ());
		}
		return soundController;
	}

	public void SetAchievementManager(AchievementsManager _achievementManager)
	{
		if (achievementManager == null) 
		{
			achievementManager = _achievementManager;
		}
	}

	public AchievementsManager GetAchievementManager()
	{
		if (achievementManager == null) 
		{
			SetAchievementManager (gameObject.AddComponent<AchievementsManager> ());
		}
		return achievementManager;
	}

	// CUSTOM METHODS
	void StartGameController() // to disable the call for "ChargeGame" in the main menu
	{	
		LoadGame ();

		// We retard this call because in the main script we load the assetscontroller script
		// and it has to load this script first so the trigger is not missed
		Invoke("StartFromAnotherScene",0.1f);
	}

	void StartFromAnotherScene()
	{
		// This clears AssetsController.isLoading only if something is subscribed to
		// onInterfaceWasLoaded at that moment.
		assetsController.TriggerInterfaceWasLoadedEvent (InterfacesName.TitleScreen);
	}

	void LoadGame () // Load all game status (saves)
	{
		// When deleteData is set in the inspector, every start wipes all saves and begins from a
		// fresh GameSaves.
		if (!deleteData) 
		{
			gameStatus.LoadGameStatus (saveController.LoadData<GameSaves> (SaveController.gamePropertiesFilename, SaveController.gameSavePath));
		}
		else 
		{
			saveController.ClearAllData ();
			gameStatus.LoadGameStatus (new GameSaves ());
		}
	}


}
