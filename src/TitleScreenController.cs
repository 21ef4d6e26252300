/*
 * Runs the title screen menus. AllWasLoaded wires the buttons, then panels slide on and off screen
 * with iTween MoveTo tweens lasting timeForTween seconds. The settings and second-bottom-panel
 * flags are flipped only by their tween completion callbacks, so they describe where a panel ended
 * up, not where it is heading. menuPanelActive, by contrast, is set directly by the button
 * handlers. Two pressed flags decide which holder the shared second bottom panel shows. The
 * upgrade button hands the screen to UpgradeScreenController and TopInfoPanel, and
 * MenuButtonPressed brings the title menu back from there.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;


public partial class TitleScreenController : GenericInterfaceController
{
   

    [SerializeField] private Transform          bottomMenuPanel;
    [SerializeField] private Transform          bottomSecondMenuPanel;
    [SerializeField] private Transform          menuPanel;
    [SerializeField] private Transform          settingsPanel;
    [SerializeField] private UnityEngine.UI.Button             settingsButton;
    [SerializeField] private UnityEngine.UI.Button             menuButton;
    [SerializeField] private UnityEngine.UI.Button             socialButton;        
    [SerializeField] private UnityEngine.UI.Button             googlePlayButton;
    /// <summary>
    /// Also used as the equipment button: EquipmentButtonIn and EquipmentButtonOut slide it
    /// vertically, and Start records its starting y.
    /// </summary>
    public Button             upgradeButton;
    public  Button             playButton;
    [SerializeField] private UnityEngine.UI.Button             leaderboardButton;
    [SerializeField] private UnityEngine.UI.Button             achievementsButton;
    [SerializeField] private UnityEngine.UI.Button             logoutButton;
    [SerializeField] private UnityEngine.UI.Button             loginButton;
    [SerializeField] private UnityEngine.UI.Button             likeButton;
    [SerializeField] private UnityEngine.UI.Button             rateButton;
    [SerializeField] private TopInfoPanel                      topInfoPanelController;
    [SerializeField] private UpgradeScreenController           upgradeScreenController;
    /// <summary>
    /// googlePlayHolder and socialHolder sit inside the second bottom panel, and
    /// BottomMenuSecondPanelIn shows one of them depending on which button opened it.
    /// </summary>
    [SerializeField] private GameObject                        googlePlayHolder;
    [SerializeField] private GameObject                        socialHolder;
 
    private  GameStatus    gameStatus;   

    /// <summary>
    /// Together with socialButtonWasPressed, records which button owns the second bottom panel. At
    /// most one of the two is set true by the handlers, and other actions clear both.
    /// </summary>
    private bool    googlePlayButtonWasPressed;       
    private bool    socialButtonWasPressed;
    /// <summary>
    /// Flipped only in BottomMenuSecondPanelAnimDone, so it stays false until an in-slide finishes
    /// and true until an out-slide finishes.
    /// </summary>
    private bool    bottomSecondMenuPanelActive; 
    /// <summary>
    /// Flipped only in SettingsPanelAnimDone, with the same end-of-tween timing as
    /// bottomSecondMenuPanelActive.
    /// </summary>
    private bool    settingsMenuPanelActive;    
    /// <summary>
    /// Set by the button handlers themselves, because the menu panel tweens have no completion
    /// callback.
    /// </summary>
    private bool    menuPanelActive;                          
    /// <summary>
    /// Target y for EquipmentButtonIn, so the button returns to wherever it sat when Start ran.
    /// </summary>
    private float   equipmentButtonYPos;            
    /// <summary>
    /// Duration in seconds shared by every MoveTo in this class, so each slide takes 0.2 seconds.
    /// </summary>
    private float   timeForTween            = 0.2f;        
    /// <summary>
    /// Picks which branch MenuButtonPressed takes: closing the title menu panels, or leaving the
    /// upgrade screen.
    /// </summary>
    public  bool    upgradePanelActive;    
    /// <summary>
    /// rateLink and likeLink are opened in the device browser or store app by RateButtonPressed and
    /// LikeButtonPressed.
    /// </summary>
    private string  rateLink                = "https://play.google.com/store/apps/details?id=com.example.game";
    private string  likeLink                = "https://play.google.com/store/apps/details?id=com.example.game";    


    #region init

    /// <summary>
    /// Records the upgrade button's y before this class moves it, so later slides have a fixed home
    /// position to return to.
    /// </summary>
    public override void Start()
    {
        gameStatus                   = GameController.current.GetGameStatus();
        equipmentButtonYPos          =  upgradeButton.transform.position.y;
        if (gameStatus.gameSaves.tutorialMenu)
        {

        }
    }

    /// <summary>
    /// Calls the base class first, then resets the second-panel and settings flags so both panels
    /// count as closed. menuPanelActive and upgradePanelActive keep their values.
    /// </summary>
    public override void AllWasLoaded(InterfacesName currentScreen)
    {
        base.AllWasLoaded(currentScreen);

        googlePlayButtonWasPressed              = false;
        socialButtonWasPressed                  = false;
        bottomSecondMenuPanelActive             = false;
        settingsMenuPanelActive                 = false;

        SettingUpButtons();
        SettingUpInterfaces();
    
    }



    /// <summary>
    /// Alpha 0 hides both panels. They only become visible again through ActivatePanel when an
    /// in-slide starts, or through the anim-done callbacks when an in-slide ends.
    /// </summary>
    private void SettingUpInterfaces()
    {              
        settingsPanel.GetComponent<CanvasGroup>().alpha             = 0;
        bottomSecondMenuPanel.GetComponent<CanvasGroup>().alpha     = 0;
    }

    /// <summary>
    /// Each listener is a delegate that calls its handler. After wiring, the login-dependent
    /// buttons are set to match the current login state.
    /// </summary>
    private void SettingUpButtons()
    {
        menuButton.onClick.AddListener(delegate { MenuButtonPressed(); });
        playButton.onClick.AddListener(delegate { PlayButtonPressed(); });
        upgradeButton.onClick.AddListener(delegate { UpgradeButtonPressed(); });
        googlePlayButton.onClick.AddListener(delegate { GooglePlayButtonPressed(); });
        socialButton.onClick.AddListener(delegate { SocialButtonPressed(); });
        settingsButton.onClick.AddListener(delegate { SettingsButtonPressed(); });
        rateButton.onClick.AddListener(delegate { RateButtonPressed(); });
        likeButton.onClick.AddListener(delegate { LikeButtonPressed(); });
        leaderboardButton.onClick.AddListener(delegate { LeaderboardButtonPressed(); });
        achievementsButton.onClick.AddListener(delegate { AchievementsButtonPressed(); });
        logoutButton.onClick.AddListener(delegate { LogoutButtonPressed(); });
        loginButton.onClick.AddListener(delegate { LoginButtonPressed(); });

        CheckGooglePlayButtonAvailability();
    }

    /// <summary>
    /// Reads the static GameController.loginOnGooglePlay. When it is true, the logout button shows
    /// and leaderboard and achievements are clickable. When it is false, the login button shows and
    /// both are greyed out.
    /// </summary>
    public void CheckGooglePlayButtonAvailability()
    {
        if (GameController.loginOnGooglePlay)
        {
            loginButton.gameObject.SetActive(false);
            logoutButton.gameObject.SetActive(true);
            leaderboardButton.interactable  = true;
            achievementsButton.interactable = true;
        }
       else
        {
            loginButton.gameObject.SetActive(true);
            logoutButton.gameObject.SetActive(false);
            leaderboardButton.interactable  = false;
            achievementsButton.interactable = false;
        }
    }

    /// <summary>
    /// Called by name through iTween's onstart with a CanvasGroup as onstartparams. The object
    /// argument is cast with as, so any other type gives null.
    /// </summary>
    private void ActivatePanel(object obj)
    {
        CanvasGroup panel   = obj as CanvasGroup;
        panel.alpha         = 1;
    }

    private void DeactivatePanel(object obj)
    {
        CanvasGroup panel = obj as CanvasGroup;
        panel.alpha       = 0;
    }
    #endregion init

    #region Panel animations

    /// <summary>
    /// Slides the bottom menu panel to y 0 over timeForTween.
    /// </summary>
    public void  BottomMenuPanelIn()
    {
        iTween.MoveTo(bottomMenuPanel.gameObject, iTween.Hash("y"			 , 0f,
                                                              "time"		 , timeForTween,
															  "easetype"	 , iTween.EaseType.linear,
															  "onstarttarget", gameObject ,
															  "oncomplete"	 , string.Empty,
															  "oncompletetarget",gameObject,
                                                              "oncompleteparams",  bottomMenuPanel.gameObject ));
    }

    /// <summary>
    /// Slides the bottom menu panel down to y -125, the same position BottomMenuPanelIn returns
    /// from.
    /// </summary>
    private void BottomMenuPanelOut()
    {
        iTween.MoveTo(bottomMenuPanel.gameObject, iTween.Hash("y"			    , -125f,
                                                              "time"		    , timeForTween,
															  "easetype"	    , iTween.EaseType.linear,
															  "onstart"		    , string.Empty,
															  "onstarttarget"   , gameObject, 
															  "onstartparams"   , bottomMenuPanel.gameObject,
															  "oncompletetarget", gameObject));
    }

    /// <summary>
    /// Plays the button sound, then asks the assets controller to load the Game scene.
    /// </summary>
    public void PlayButtonPressed()
    {
        Debug.Log("sa moara ma-sa");
        GameController.current.GetSoundController().AddFxSound(GameController.soundHolder, "ButtonSound", false);
        GameController.current.GetAssetsController().LoadNewScene(SceneNames.Game, true);
    }

	/// <summary>
	/// Leaves the title menu for the upgrade screen. It clears both pressed flags and hides the
	/// menu button. It closes settings and the second panel only if their flags show them open,
	/// then slides the menu and bottom panels away. Finally it lets TopInfoPanel and
	/// UpgradeScreenController bring in the upgrade views and marks the title screen inactive in
	/// GameController.
	/// </summary>
	private void UpgradeButtonPressed()
    {
        GameController.current.GetSoundController().AddFxSound(GameController.soundHolder, "ButtonSound", false);

        socialButtonWasPressed              = false;
        googlePlayButtonWasPressed          = false;
        DeactivateMenuButton();

        if (settingsMenuPanelActive)
        {
            SettingsPanelOut();
        }
        if (bottomSecondMenuPanelActive)
        {
            BottomMenuSecondPanelOut();
        }

        MenuPanelOut();
        BottomMenuPanelOut();

        topInfoPanelController.BackButtonInScene();
        upgradeScreenController.BottomMenuPanelIn();
        upgradeScreenController.WeaponsUpgradePanelIn();

        GameController.titleScreenActive    = false;

    }

    /// <summary>
    /// Uses the two flags as a small state table. Closed and not owned: open with the first holder.
    /// Open and owned: close and clear. Open but owned by social: swap holders. The menu panel
    /// always slides out afterwards.
    /// </summary>
    private void GooglePlayButtonPressed()
    {
        menuPanelActive = false;
        GameController.current.GetSoundController().AddFxSound(GameController.soundHolder, "ButtonSound", false);
        if (settingsMenuPanelActive)
        {
            SettingsPanelOut();
        }

        // During an in-slide the active flag is still false while the pressed flag is already
        // true. A second press then matches no branch, and only the settings and menu panels
        // close.
        if (!bottomSecondMenuPanelActive && !googlePlayButtonWasPressed)
        {
            googlePlayButtonWasPressed = true;
            socialButtonWasPressed     = false;
            BottomMenuSecondPanelIn();
        }
        else if (bottomSecondMenuPanelActive && googlePlayButtonWasPressed)
        {
            BottomMenuSecondPanelOut();
            socialButtonWasPressed      = false;
            googlePlayButtonWasPressed  = false;
          
        }
        else if(bottomSecondMenuPanelActive && !googlePlayButtonWasPressed)
        {
            // The coroutine slides the panel out now and slides it back in only after the
            // out-slide finishes. The flags set just below are in place by then, so the in-slide
            // shows the first holder instead of the social one.
            StartCoroutine(WaitBetweenBottomMenuSecondPanelSlide());

            socialButtonWasPressed      = false;
            googlePlayButtonWasPressed  = true;
          
        }
        MenuPanelOut();
    }
   
	/// <summary>
	/// Method called when socialButton is pressed in the title scene
	/// </summary>
    private void SocialButtonPressed()
    {
        menuPanelActive = false;
        GameController.current.GetSoundController().AddFxSound(GameController.soundHolder, "ButtonSound", false);
        if (settingsMenuPanelActive)
        {
            SettingsPanelOut();
        }

        // Mirrors GooglePlayButtonPressed with the roles swapped. For example, if the panel is
        // open for the other button, the swap branch runs and the social holder appears after the
        // out-and-in slide.
        if (!bottomSecondMenuPanelActive && !socialButtonWasPressed)
        {
            socialButtonWasPressed     = true;
            googlePlayButtonWasPressed = false;
            BottomMenuSecondPanelIn();
        }
        else if (bottomSecondMenuPanelActive && socialButtonWasPressed)
        {
            BottomMenuSecondPanelOut();
            socialButtonWasPressed = false;
            googlePlayButtonWasPressed = false;

        }
        else if(bottomSecondMenuPanelActive && !socialButtonWasPressed)
        {
            StartCoroutine(WaitBetweenBottomMenuSecondPanelSlide());

            socialButtonWasPressed      = true;
            googlePlayButtonWasPressed  = false;
 
        }
        MenuPanelOut();
    }

    /// <summary>
    /// Clears both pressed flags and closes the second panel if it is open. It then toggles
    /// settings from settingsMenuPanelActive, which only changes when a settings slide finishes.
    /// </summary>
    private void SettingsButtonPressed()
    {
        menuPanelActive = false;
        GameController.current.GetSoundController().AddFxSound(GameController.soundHolder, "ButtonSound", false);

        socialButtonWasPressed              = false;
        googlePlayButtonWasPressed          = false;

        if (bottomSecondMenuPanelActive)
        {
            BottomMenuSecondPanelOut();
        }

        if (!settingsMenuPanelActive)
        {          
            SettingsPanelIn();            
        }
        else
        {
            SettingsPanelOut();
        }

        MenuPanelOut();
    }

    /// <summary>
    /// Does nothing at all while gameStatus.gameSaves.tutorialMenu is set, not even the button
    /// sound.
    /// </summary>
    public void MenuButtonPressed()
    {
        if (!gameStatus.gameSaves.tutorialMenu)
        {
            GameController.current.GetSoundController().AddFxSound(GameController.soundHolder, "ButtonSound", false);
            Debug.Log("MENUBUTTONPRESSED");
            if (!upgradePanelActive)
            {
                
                    // Toggles the menu panel from menuPanelActive. Opening it moves the equipment
                    // button and the upgrade bottom panel away. Closing it brings the equipment
                    // button back and moves the top panel's back button out.
                    if (!menuPanelActive)
                    {
                        MenuPanelIn();
                        menuPanelActive = true;
                        EquipmentButtonOut();

                        upgradeScreenController.BottomMenuPanelOut();
                    }
                    else
                    {
                        MenuPanelOut();
                        topInfoPanelController.BackButtonOutScene();
                        EquipmentButtonIn();
                        menuPanelActive = false;
                    }

                    if (settingsMenuPanelActive)
                    {
                        SettingsPanelOut();
                    }
                    upgradeScreenController.WeaponsUpgradePanelOut();
               

                // Restores the menu button, because EquipmentButtonOut in the opening branch just
                // made it non-interactable.
                menuButton.interactable = true;
								
				upgradeScreenController.selectButtons.SetActive(false);
            }
            else
            {
                // Coming from the upgrade screen, this branch always opens the menu panel and
                // closes every upgrade panel, whatever the state of menuPanelActive.
                MenuPanelIn();
                
                EquipmentButtonOut();
                menuPanelActive = true;
                topInfoPanelController.BackButtonOutScene();
                upgradeScreenController.WeaponsUpgradePanelOut();

                upgradeScreenController.SecondPanelOut();
                upgradeScreenController.ThirdPanelOut();

                upgradeScreenController.BottomMenuPanelOut();
								upgradeScreenController.selectButtons.SetActive(false);
				
            }
        }

    }

    #endregion Panel animations

    #region ButtonsAction

    /// <summary>
    /// Plays the button sound, then opens likeLink through Application.OpenURL.
    /// </summary>
    private void LikeButtonPressed()
    {
        GameController.current.GetSoundController().AddFxSound(GameController.soundHolder, "ButtonSound", false);
        Application.OpenURL(likeLink);
    }

    private void RateButtonPressed()
    {
        GameController.current.GetSoundController().AddFxSound(GameController.soundHolder, "ButtonSound", false);
        Application.OpenURL(rateLink);
    }

    /// <summary>
    /// Only plays the button sound. The same holds for LogoutButtonPressed and LoginButtonPressed
    /// below.
    /// </summary>
    private void LeaderboardButtonPressed()
    {
        GameController.current.GetSoundController().AddFxSound(GameController.soundHolder, "ButtonSound", false);
    }

    /// <summary>
    /// After the sound, asks the achievement manager to check achievements.
    /// </summary>
    private void AchievementsButtonPressed()
    {
        GameController.current.GetSoundController().AddFxSound(GameController.soundHolder, "ButtonSound", false);
        GameController.current.GetAchievementManager().CheckAchievements();
    }

    private void LogoutButtonPressed()
    {
        GameController.current.GetSoundController().AddFxSound(GameController.soundHolder, "ButtonSound", false);
    }

    /// <summary>
    /// Clears the static login flag and refreshes the buttons, so the login button returns and
    /// leaderboard and achievements grey out. OnPlayerConnected below does the reverse.
    /// </summary>
    private void OnPlayerDisconnected()
    {
        GameController.loginOnGooglePlay = false;
        CheckGooglePlayButtonAvailability();
    }

    private void LoginButtonPressed()
    {
        GameController.current.GetSoundController().AddFxSound(GameController.soundHolder, "ButtonSound", false);
    }

    private void OnPlayerConnected()
    {
        GameController.loginOnGooglePlay = true;

        CheckGooglePlayButtonAvailability();


    }
    #endregion ButtonsAction

    #region SecondBottomPanel

    /// <summary>
    /// Chooses the holder before sliding. If neither pressed flag is set, both holders keep their
    /// current active state. ActivatePanel makes the panel visible at the start, and the completion
    /// callback marks it active.
    /// </summary>
    private void BottomMenuSecondPanelIn()
    {
        if (googlePlayButtonWasPressed)
        {
            googlePlayHolder.SetActive(true);
            socialHolder.SetActive(false);
        }
        else if (socialButtonWasPressed)
        {
            googlePlayHolder.SetActive(false);
            socialHolder.SetActive(true);
        }

        iTween.MoveTo(bottomSecondMenuPanel.gameObject, iTween.Hash("x"                 ,  0f,
                                                                    "time"              , timeForTween,
                                                                    "easetype"          , iTween.EaseType.linear,
                                                                    "onstart"           , "ActivatePanel",
                                                                    "onstarttarget"     , gameObject,
                                                                    "onstartparams"     , bottomSecondMenuPanel.GetComponent<CanvasGroup>(),
                                                                    "oncomplete"        , "BottomMenuSecondPanelAnimDone",
                                                                    "oncompletetarget"  , gameObject,
                                                                    "oncompleteparams"  , bottomSecondMenuPanel.GetComponent<CanvasGroup>()));
    }    

    /// <summary>
    /// Slides to x -825 with no onstart, so alpha is left as it was and the panel stays visible
    /// while it moves off screen. The completion callback then flips the flag back to false.
    /// </summary>
    private void BottomMenuSecondPanelOut()
    {
        iTween.MoveTo(bottomSecondMenuPanel.gameObject, iTween.Hash("x"					,-825f ,
                                                                    "time"				, timeForTween,
																	"easetype"			, iTween.EaseType.linear,																	
																	"oncomplete"		, "BottomMenuSecondPanelAnimDone",
																	"oncompletetarget"	, gameObject,
																	"oncompleteparams"	, bottomSecondMenuPanel.GetComponent<CanvasGroup>()   ));
    }

    /// <summary>
    /// Called on every finished slide of the second bottom panel, in or out, as SettingsPanelAnimDone.
    /// </summary>
    void BottomMenuSecondPanelAnimDone(object obj)
    {
        // Toggles rather than assigns, so each finished slide counts as one change. Closed (false)
        // becomes true after an in-slide, and true becomes false after an out-slide.
        bottomSecondMenuPanelActive = !bottomSecondMenuPanelActive;
        CanvasGroup panel = obj as CanvasGroup;

        if (bottomSecondMenuPanelActive)
        {
            panel.alpha = 1;


        }
        else
        {           
        }
    }

    /// <summary>
    /// Used for swapping holders: the out-slide starts at once, then the loop waits, resuming each
    /// frame with yield return null, until the completion callback flips the flag to false. Only
    /// then does the in-slide start.
    /// </summary>
    IEnumerator WaitBetweenBottomMenuSecondPanelSlide()
    {
        BottomMenuSecondPanelOut();

        while (bottomSecondMenuPanelActive)
        {
            yield return null;
        }

        BottomMenuSecondPanelIn();
    }
    #endregion SecondBottomPanel

    #region SettingsPanel

    /// <summary>
    /// Slides settings to x 0, makes it visible at the start through ActivatePanel, and lets
    /// SettingsPanelAnimDone flip settingsMenuPanelActive when the slide ends.
    /// </summary>
    private void SettingsPanelIn()
    {
        iTween.MoveTo(settingsPanel.gameObject, iTween.Hash("x"					 , 0f,
														    "time"				 , timeForTween,
															"easetype"			 , iTween.EaseType.linear,
															"onstart"			 , "ActivatePanel",
															"onstarttarget"		 , gameObject,
															"onstartparams"		 , settingsPanel.GetComponent<CanvasGroup>(),
															"oncomplete"		 , "SettingsPanelAnimDone",
															"oncompletetarget"	 , gameObject,
															"oncompleteparams"	 , settingsPanel.GetComponent<CanvasGroup>()	));
    }  
    
    /// <summary>
    /// The camera is switched back first. GameObject.Find returns null when no active object is
    /// named PlayerCam, and the chained GetComponent call would then throw before the slide starts.
    /// </summary>
    private void SettingsPanelOut()
    {
        GameObject.Find("PlayerCam").GetComponent<MenuCamera>().MainMenu();
        iTween.MoveTo(settingsPanel.gameObject, iTween.Hash("x"					 ,-825f,
                                                            "time"				 , timeForTween,
															"easetype"			 , iTween.EaseType.linear,																	
															"oncomplete"		 , "SettingsPanelAnimDone",
															"oncompletetarget"	 , gameObject,
															"oncompleteparams"	 , settingsPanel.GetComponent<CanvasGroup>()));
    }   
    #endregion settings panel

    #region Menu panel
    /// <summary>
    /// Slides the menu panel to x 0 and shows it through ActivatePanel. There is no oncomplete, so
    /// callers keep menuPanelActive themselves.
    /// </summary>
    private void MenuPanelIn()
    {
        iTween.MoveTo(menuPanel.gameObject, iTween.Hash("x",			 0f,
														"time",			 timeForTween,
														"easetype",		 iTween.EaseType.linear,
														"onstart",		 "ActivatePanel",
														"onstarttarget", gameObject,
														"onstartparams", menuPanel.GetComponent<CanvasGroup>(),
														"oncompletetarget", gameObject));
    }

    /// <summary>
    /// Slides the menu panel to x -825 with no alpha change and no callback.
    /// </summary>
    private void MenuPanelOut()
    {

        iTween.MoveTo(menuPanel.gameObject, iTween.Hash("x", -825f,
                                                              "time", timeForTween,
                                                              "easetype", iTween.EaseType.linear,
                                                              "oncompletetarget", gameObject));
    }
    #endregion Menu panel

    #region Equipment Button

    /// <summary>
    /// Turns the menu button back on. While the tutorial menu flag is set it sends the equipment
    /// button out instead, so the button stays off screen during the tutorial.
    /// </summary>
    public void EquipmentButtonIn()
    {
        GameController.current.GetSoundController().AddFxSound(GameController.soundHolder, "ButtonSound", false);
        Debug.Log("equipmentbuttonin");
        menuButton.interactable = true;

        if (gameStatus.gameSaves.tutorialMenu)
        {
            EquipmentButtonOut();          
            return;
        }

        iTween.MoveTo(upgradeButton.gameObject, iTween.Hash("y"					, equipmentButtonYPos,
                                                              "time"				, timeForTween,
														      "easetype"			, iTween.EaseType.linear,																        
														      "oncompletetarget"	, gameObject));
    }

    /// <summary>
    /// Slides the equipment button to y -150 and makes the menu button non-interactable. Callers
    /// that still need the menu button, such as MenuButtonPressed, turn it back on afterwards.
    /// </summary>
    public void EquipmentButtonOut()
    {
        GameController.current.GetSoundController().AddFxSound(GameController.soundHolder, "ButtonSound", false);

        menuButton.interactable = false;

        iTween.MoveTo(upgradeButton.gameObject, iTween.Hash("y"					, -150,
                                                            "time"				, timeForTween,
														    "easetype"			, iTween.EaseType.linear,																        
														    "oncompletetarget"	, gameObject));
    }

    /// <summary>
    /// Hides the whole menu button object, unlike EquipmentButtonOut, which only disables it.
    /// ActivateMenuButton below shows it again.
    /// </summary>
    private void DeactivateMenuButton()
    {
        menuButton.gameObject.SetActive(false);
    }

    public void ActivateMenuButton()
    {
        menuButton.gameObject.SetActive(true);
    }
    #endregion Equipment Button

    #region Main Menu Panel

    private void SettingsPanelAnimDone(object obj)
    {
        // Toggles on each finished settings slide: after an in-slide the flag becomes true and
        // alpha is set to 1, and after an out-slide it becomes false and alpha is left unchanged.
        settingsMenuPanelActive = !settingsMenuPanelActive;
        CanvasGroup panel = obj as CanvasGroup;

        if (settingsMenuPanelActive)
        {
            panel.alpha = 1;            
        }
        else
        {
           
        }
    }  

  
    #endregion Main Menu Panel

}
