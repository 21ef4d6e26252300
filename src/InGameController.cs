/*
 * Drives the in-game HUD: the XP, life and wave bars, the ammo counts, the info text, the tutorial
 * steps, the between-waves bonus popup and the pause button. Awake reads the save data, resets the
 * static wave counters and subscribes handlers to static events of WavesController,
 * LevelController, PlayerControllerNew, the assets controller and this class's own three events.
 * OnDestroy removes those same handlers. Start runs after Awake and fetches the player and waves
 * controllers that later handlers use. The HUD is hidden and shown by setting its CanvasGroup
 * alpha to 0 or 1, and Update runs the popup countdown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Dynamic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Serialized bundle of the between-waves popup widgets; duration is the countdown length in
/// seconds, compared against accumulated Time.deltaTime in Update.
/// </summary>
[Serializable]
public class PopupBetweenWaves {

	[SerializeField] internal Text titleText;
	[SerializeField] internal Text scoreNumberText;
	[SerializeField] internal Button healthButton;
	[SerializeField] internal Button ammoButton;

	[SerializeField] internal float duration;
	[SerializeField] internal Image imageSlider;
	[SerializeField] internal GameObject panel;
}

/// <summary>
/// Holds the tutorial step objects and the panel that contains them; ActivateTutorialsPanel shows
/// only the step at tutorialStep.
/// </summary>
[Serializable]
public class TutorialProperties {
	[SerializeField]
	internal Transform[] tutorialSteps;
	[SerializeField]
	internal GameObject tutorialPanel;
}

public class InGameController : GenericInterfaceController {

	public delegate void WaveChanged ();

	/// <summary>
	/// Static, so one subscriber list is shared by every instance; here HandleonWaveChanged redraws
	/// the wave slider when it fires.
	/// </summary>
	public static event WaveChanged onWaveChanged;

	/// <summary>
	/// Thanks to the null check, raising the event with no subscribers does nothing; the other two
	/// Trigger methods follow the same pattern.
	/// </summary>
	public static void TriggerWaveChangedEvent () {

		if (onWaveChanged != null)
			onWaveChanged ();
	}

	public delegate void ShowPopupBetweenWaves (int wave);

	/// <summary>
	/// Raised with the number of the wave just survived; HandleonShowPopupBetweenWaves opens the
	/// bonus popup with that number.
	/// </summary>
	public static event ShowPopupBetweenWaves onShowPopupBetweenWaves;

	public static void TriggerShowPopupBetweenWavesEvent (int wave) {

		if (onShowPopupBetweenWaves != null)
			onShowPopupBetweenWaves (wave);
	}

	public delegate void ShowPanelGetBackToFight (bool value);

	/// <summary>
	/// Passing true asks for the get-back-to-fight panel to be shown, and false asks for it to be
	/// hidden.
	/// </summary>
	public static event ShowPanelGetBackToFight onShowPanelGetBackToFight;

	public static void TriggerShowPanelGetBackToFightEvent (bool value) {

		if (onShowPanelGetBackToFight != null)
			onShowPanelGetBackToFight (value);
	}

	[SerializeField] private Image reloadPrimaryWeapon;
	[SerializeField] private Image reloadSecondaryWeapon;
	[SerializeField] private Slider reloadSpecialWeapon;
	[SerializeField] private Text xpText;
	[SerializeField] private Text xpValues;
	[SerializeField] private Slider xpSlider;
	[SerializeField] private Slider lifeBar;
	[SerializeField] private Slider waveSlider;
	[SerializeField] private Text waveText;

	/// <summary>
	/// These are static, so they keep their values across a scene reload; Awake resets the kill and
	/// wave counters but not maxLife, which the life bar divides by.
	/// </summary>
	public static float maxLife;
	public static int enemyKills;
	public static int totalEnemyOnWave;
	/// <summary>
	/// Denominator of the wave progress fraction in HandleonWaveChanged; Awake sets it back to 13
	/// on every load.
	/// </summary>
	public static int enemiesOnCurrentWave = 13;


	public Button specialButton;

	public Transform inventoryImageContainer;

	public Text infoText;

	[SerializeField] private PlayerControllerNew playerControllerNew;

	[SerializeField] private Image reloadingSpecialImage;
	[SerializeField] private Text primaryWeaponBulletNumber;
	[SerializeField] private Text secondaryWeaponBulletNumber;
	[SerializeField] private Text secondaryWeaponMaxBulletNumber;

	public PopupBetweenWaves popupBetweenWaves;

	/// <summary>
	/// Popup countdown state: bonusWasChosen records a button click, and startCountdown lets Update
	/// advance elapsedTime.
	/// </summary>
	private bool bonusWasChosen;
	private bool startCountdown;
	private float elapsedTime;

	public TutorialProperties tutorialProperties;

	private GameStatus gameStatus;
	public int tutorialStep;

	//INTERFACE

	public Image primaryWeaponImage;
	public Image secondaryWeaponImage;
	public Sprite[] primaryWeaponSprite;
	public Sprite[] secondaryWeaponSprite;

	public int areYouSure;

	public Texture lutGameOver;

	public Image lifeImage;
	public Sprite[] lifeImageTexture;

	public Text secondaryAmmoText;

	public Image missionImage;
	public Sprite[] missionSprites;

	/// <summary>
	/// Index into missionSprites for UpdateMissionImage; it must stay below that array's length.
	/// </summary>
	[HideInInspector] public int missionNumber;

	private WavesController wavesController;

	public GameObject primaryWeaponObject;
	public GameObject secondaryWeaponObject;
	public GameObject currentWeaponSelected;
	public GameObject nextWeaponSelected;
	public GameObject panelGetBackToFight;
	public GameObject pausePanel;

	//INTERFACE

	public override void Start () {
		base.Start ();

		// Handlers that touch playerControllerNew or wavesController, such as ReceiveAmmo and
		// StopGeneratingWaves, rely on Start having run first.
		playerControllerNew = LevelController.instance.GetCurrentPlayer ().GetComponent<PlayerControllerNew> ();
		wavesController = FindObjectOfType<WavesController> ();

		// Starts the life bar full.
		lifeBar.value = 1;



	}

	void Awake () {
		Debug.Log ("INGAME ACTIVE");
		gameStatus = GameController.current.GetGameStatus ();
		// The statics are reset here because they would otherwise carry over from the previous
		// game.
		enemyKills = 0;

		tutorialStep = 0;

		enemiesOnCurrentWave = 13;
		totalEnemyOnWave = 0;

		infoText.gameObject.SetActive (false);

		// The primary weapon starts selected, with the secondary weapon next.
		currentWeaponSelected = primaryWeaponObject;
		nextWeaponSelected = secondaryWeaponObject;

		// Example XP display: money 120 at level 3 with levelExperience[3] = 200 shows "120/200"
		// and fills the slider to 120 of 200; HandleonScoreChanged repeats the same steps.
		xpText.text = gameStatus.gameSaves.level [gameStatus.gameSaves.currentPlayer].ToString ();
		xpValues.text = gameStatus.gameSaves.money [gameStatus.gameSaves.currentPlayer].ToString () + "/" + gameStatus.gameSaves.levelExperience [gameStatus.gameSaves.level [gameStatus.gameSaves.currentPlayer]];
		xpSlider.maxValue = gameStatus.gameSaves.levelExperience [gameStatus.gameSaves.level [gameStatus.gameSaves.currentPlayer]];
		xpSlider.value = gameStatus.gameSaves.money [gameStatus.gameSaves.currentPlayer];
		
		// On a first play, or after a replay is requested from SettingsPopup, tutorial step 0 is
		// shown.
		if (!gameStatus.gameSaves.tutorialSeen) {
			ActivateTutorialsPanel ();
			tutorialProperties.tutorialPanel.SetActive (true);
		}


		// Every handler added here is removed in OnDestroy; because these events are static, a
		// handler left attached would keep the destroyed controller referenced.
		WavesController.onInfoTextWave += HandleonInfoText;
		LevelController.onScoreChanged += HandleonScoreChanged;
		PlayerControllerNew.onLifeChanged += HandleonLifeChanged;
		onWaveChanged += HandleonWaveChanged;
		PlayerControllerNew.onPlayerDeath += HandleonPlayerDeath;
		onShowPopupBetweenWaves += HandleonShowPopupBetweenWaves;
		GameController.current.GetAssetsController ().onPopupWasClosed += ResumeGameEvent;

		// Draws the wave slider and the life bar once, before any event arrives.
		HandleonWaveChanged ();

		onShowPanelGetBackToFight += HandleonShowPanelGetBackToFight;

		HandleonLifeChanged (maxLife);
	}

	public override void AllWasLoaded ( InterfacesName currentScreen) {
		base.AllWasLoaded (currentScreen);
		if (!gameStatus.gameSaves.tutorialSeen) {
		} 
	}

	/// <summary>
	/// Advances the tutorial after firing, looking up a TutorialController in the scene on each
	/// press.
	/// </summary>
	public void FireSpecialWeapon () {
		playerControllerNew.FireSpecialWeapon ();
		FindObjectOfType<TutorialController> ().NextTutorialStep ();
		Debug.Log ("specialWeapon");
	}

	/// <summary>
	/// Hides the HUD, resets the countdown and the bonus flag, re-enables and animates both bonus
	/// buttons, and shows the wave number and LevelController.scorePerLevel.
	/// </summary>
	private void HandleonShowPopupBetweenWaves ( int waveNumber) {
		
		DeactivateInterface ();
		bonusWasChosen = false;
		startCountdown = true;
		elapsedTime = 0f;
		popupBetweenWaves.panel.SetActive (true);
		popupBetweenWaves.healthButton.interactable = true;
		popupBetweenWaves.ammoButton.interactable = true;
		popupBetweenWaves.titleText.text = "WAVE " + waveNumber + " SURVIVED";
		popupBetweenWaves.scoreNumberText.text = LevelController.scorePerLevel.ToString ();
		// Removed first, so each wave's popup leaves one listener per button.
		popupBetweenWaves.healthButton.onClick.RemoveListener (ReceiveHealth);
		popupBetweenWaves.ammoButton.onClick.RemoveListener (ReceiveAmmo);
		popupBetweenWaves.healthButton.onClick.AddListener (ReceiveHealth);
		popupBetweenWaves.ammoButton.onClick.AddListener (ReceiveAmmo);

		popupBetweenWaves.healthButton.GetComponent<Animator> ().SetBool ("anim", true);
		popupBetweenWaves.ammoButton.GetComponent<Animator> ().SetBool ("anim", true);
	}

	/// <summary>
	/// Ends the choice by stopping the animations of both buttons and locking them, then grants the
	/// ammo bonus.
	/// </summary>
	private void ReceiveAmmo () {
		bonusWasChosen = true;
		popupBetweenWaves.healthButton.GetComponent<Animator> ().SetBool ("anim", false);
		popupBetweenWaves.ammoButton.GetComponent<Animator> ().SetBool ("anim", false);
		popupBetweenWaves.healthButton.interactable = false;
		popupBetweenWaves.ammoButton.interactable = false;

		// The new maximum is computed from initialMaxAmmo, not from the current maximum, so with
		// an initial 30 it becomes 40 however many times this bonus is taken.
		playerControllerNew.playerFightingProperties.secondaryWeaponProperties.maxAmmo = playerControllerNew.initialMaxAmmo + 10;
		playerControllerNew.ReloadAfterAmmoReceived ();
		// Also sets the special weapon cooldown to its reloading time, then refreshes the "/max"
		// ammo label.
		playerControllerNew.playerFightingProperties.coolDownSpecialWeapon = playerControllerNew.playerFightingProperties.specialWeaponProperties.reloadingTime;
	HandleonMaxAmmoSecondaryWeaponUpdateText (playerControllerNew.playerFightingProperties.secondaryWeaponProperties.maxAmmo);
	}

	/// <summary>
	/// Restores the player's life to maxLife and refreshes the life bar.
	/// </summary>
	private void ReceiveHealth () {
		bonusWasChosen = true;
		popupBetweenWaves.healthButton.GetComponent<Animator> ().SetBool ("anim", false);
		popupBetweenWaves.ammoButton.GetComponent<Animator> ().SetBool ("anim", false);
		popupBetweenWaves.healthButton.interactable = false;
		popupBetweenWaves.ammoButton.interactable = false;

		playerControllerNew.playerFightingProperties.life = maxLife;
		// Calls the life handler directly so the bar shows the restored life at once.
		HandleonLifeChanged (playerControllerNew.playerFightingProperties.life);
	}

	/// <summary>
	/// Does two jobs each frame: it advances the between-waves countdown while one is running, and
	/// it refreshes the ammo counters.
	/// </summary>
	private void Update () {
		if (startCountdown) {
			elapsedTime += Time.deltaTime;
			// The fill goes from 0 to 1 over duration; with a duration of 5, the fill is 0.5 after
			// 2.5 s.
			popupBetweenWaves.imageSlider.fillAmount = elapsedTime / popupBetweenWaves.duration;

			if (elapsedTime >= popupBetweenWaves.duration) {
				startCountdown = false;

				// A click has already applied its bonus; otherwise one bonus is picked at random
				// once time runs out.
				if (bonusWasChosen) {
					popupBetweenWaves.panel.SetActive (false);
				} else {
					
					// The integer Random.Range excludes its upper bound, so value is 1 or 2: 1
					// gives ammo and 2 gives health.
					int value = UnityEngine.Random.Range (1, 3);

					if (value == 1)
						ReceiveAmmo ();
					else
						ReceiveHealth ();

					popupBetweenWaves.panel.SetActive (false);
				}
				// The HUD comes back in both branches, after the popup closes.
				ActivateInterface ();
			}
		} 

		// Player index 2 skips this; for every other player the label shows the inventory count of
		// the primary weapon's item type.
		if (gameStatus.gameSaves.currentPlayer != 2)
		{
			primaryWeaponBulletNumber.text = playerControllerNew.inventory.GetItemCount(playerControllerNew.primaryWeapon.ItemType, true, false).ToString();
		}

		// The secondary ammo text is updated only while a secondary weapon controller exists.
		if (playerControllerNew.secondaryWeaponController != null)
		{
			secondaryAmmoText.text = playerControllerNew.secondaryWeaponController.ammo.ToString();
		}
	}

	private void ActivateTutorialsPanel () {
		Debug.Log ("TUTORIALSTEP " + tutorialStep);

		// Exactly one step is active; once tutorialStep passes the last index, all steps are
		// hidden.
		for (int i = 0; i < tutorialProperties.tutorialSteps.Length; i++) {
			if (i == tutorialStep) {
				tutorialProperties.tutorialSteps [i].gameObject.SetActive (true);
			} else {
				tutorialProperties.tutorialSteps [i].gameObject.SetActive (false);
			}
		}
	}

	/// <summary>
	/// Opens the exit popup and hides any pause or game over popup behind it by setting its alpha
	/// to 0; GameObject.Find sees only active objects, so inactive popups are skipped.
	/// </summary>
	public void ShowExitPopup () {
		LoadPopup (PopupNames.ExitPopup);
		if (GameObject.Find("PausePopup") != null)
		{
			GameObject.Find("PausePopup").GetComponent<CanvasGroup>().alpha = 0;
		}
		if (GameObject.Find("GameOverPopup") != null)
		{
			GameObject.Find("GameOverPopup").GetComponent<CanvasGroup>().alpha = 0;
		}
	}

	public void LeftInventoryButton () {
		FindObjectOfType<ItemInventory> ().LeftItem ();
	}

	public void RightInventoryButton () {
		FindObjectOfType<ItemInventory> ().RightItem ();
	}

	public void ActivateSecondaryWeapon () {
		// With a shoulder weapon, the child at the saved secondary weapon index fires; otherwise
		// child 0 fires.
		if (playerControllerNew.hasShoulderWeapon)
			playerControllerNew.itemContainer.transform.GetChild (gameStatus.gameSaves.currentSecondaryWeapon).GetComponent<SecondaryWeaponController> ().StartShooting ();
		else
			playerControllerNew.itemContainer.transform.GetChild (0).GetComponent<SecondaryWeaponController> ().StartShooting ();
	}

	public void InventoryButton () {
		playerControllerNew.InventoryButton ();
	}

	public void StopGeneratingWaves () {
		
		wavesController.StopGeneratingWaves ();
	}

	/// <summary>
	/// No upper bound is checked here; past the last step, ActivateTutorialsPanel hides every step.
	/// </summary>
	public void ShowTutorialNextStep () {

		tutorialStep += 1;
		ActivateTutorialsPanel ();
	}

	public void CloseTutorial () {
		tutorialProperties.tutorialPanel.SetActive (false);

		// Saving tutorialSeen also unlocks the pause button in PerformClickActions.
		gameStatus.gameSaves.tutorialSeen = true;
		gameStatus.SaveGameStatus ();
	}

	private void ResumeGameEvent ( GameObject parent) {

		ActivateInterface ();
	}

	/// <summary>
	/// On death the HUD hides, and the main camera's color grading switches fully to the game over
	/// lookup texture.
	/// </summary>
	private void HandleonPlayerDeath () {

		DeactivateInterface ();
		Camera.main.GetComponent<AmplifyColorEffect> ().LutTexture = lutGameOver;
		Camera.main.GetComponent<AmplifyColorEffect> ().BlendAmount = 1;
	}

	void ActivateInterface () {
		gameObject.GetComponent<CanvasGroup> ().alpha = 1;
	}

	public void DeactivateInterface () {
		if (gameObject != null) {
			GetComponent<CanvasGroup> ().alpha = 0;
		}
	}

	private void HandleonMaxAmmoSecondaryWeaponUpdateText ( int value) {
		secondaryWeaponMaxBulletNumber.text = "/" + value.ToString ();
	}

	private void HandleonReloadingSecondaryWeaponUpdateText ( int value) {
		secondaryWeaponBulletNumber.text = value.ToString ();
	}

	private void HandleonReloadingPrimaryWeaponUpdateText ( int value) {
		primaryWeaponBulletNumber.text = value.ToString ();
	}

	/// <summary>
	/// SetActive is called only when the panel's state differs from value, so the panel ends up
	/// active exactly when value is true, as judged by activeInHierarchy.
	/// </summary>
	private void HandleonShowPanelGetBackToFight ( bool value) {
		

		if (panelGetBackToFight.activeInHierarchy && !value)
			panelGetBackToFight.SetActive (value);
		else if (!panelGetBackToFight.activeInHierarchy && value)
			panelGetBackToFight.SetActive (value);
	}

	private void HandleonWaveChanged () {

		if (!LevelController.isBossWave) {
			// The float cast avoids integer division: 5 kills out of 13 give about 0.38 instead of
			// 0.
			waveSlider.value = (float)enemyKills / enemiesOnCurrentWave;
			waveSlider.transform.GetChild (1).GetChild (0).GetComponent<Image> ().color = Color.yellow;
		} else {
			// In a boss wave the bar shows the boss's remaining share of its initial life and
			// turns red; normal waves use yellow.
			waveSlider.value = LevelController.currentBoss.enemyLife / LevelController.currentBoss.initialLife;
			waveSlider.transform.GetChild (1).GetChild (0).GetComponent<Image> ().color = Color.red;
		}
	}

	private void HandleonLifeChanged ( float currentLife) {
		// Shows currentLife as a fraction of the static maxLife.
		lifeBar.value = (currentLife / maxLife);
	}

	private void HandleonReloadingSpecialWeapon ( float value) {
	}

	private void HandleonReloadingSecondaryWeapon ( float value) {
		// The reload images fill inversely to value, so a value of 0.25 shows a fill of 0.75.
		reloadSecondaryWeapon.fillAmount = (1 - value);
	}

	private void HandleonReloadingPrimaryWeapon ( float value) {
		reloadPrimaryWeapon.fillAmount = (1 - value);
	}

	/// <summary>
	/// The score argument is not read; the display is rebuilt from the saved money and level,
	/// exactly as in Awake.
	/// </summary>
	private void HandleonScoreChanged ( float score) {
		xpText.text = gameStatus.gameSaves.level [gameStatus.gameSaves.currentPlayer].ToString ();
		xpValues.text = gameStatus.gameSaves.money [gameStatus.gameSaves.currentPlayer].ToString () + "/" + gameStatus.gameSaves.levelExperience [gameStatus.gameSaves.level [gameStatus.gameSaves.currentPlayer]];
		xpSlider.maxValue = gameStatus.gameSaves.levelExperience [gameStatus.gameSaves.level [gameStatus.gameSaves.currentPlayer]];
		xpSlider.value = gameStatus.gameSaves.money [gameStatus.gameSaves.currentPlayer];
	}

	/// <summary>
	/// Shows the text in the info label; when destroy is set, the label hides again after one
	/// second.
	/// </summary>
	private void HandleonInfoText ( string text, bool destroy) {

		infoText.gameObject.SetActive (true);
		infoText.text = text;

		if (destroy)
			Invoke ("DisableInfoText", 1);

		// The wave label copies the text, except that "PREPARE" shows "WAVE".
		if (text != "PREPARE")
			waveText.text = text;
		else
			waveText.text = "WAVE";
	}

	void DisableInfoText () {
		infoText.gameObject.SetActive (false);
	}

	public override void PerformClickActions ( GameObject button) {
		base.PerformClickActions (button);

		// Pausing works only after the tutorial has been seen.
		if (button.name == "PauseButton_InGame" && gameStatus.gameSaves.tutorialSeen) {
			LevelController.instance.PauseGame();
			// Slides the pause panel to y 0 in half a second; ignoretimescale makes the tween run
			// on real time even when Time.timeScale is 0, and DeactivatePanel is called by name
			// when the tween ends.
			iTween.MoveTo (pausePanel, iTween.Hash ("y", 0f, "time", 0.5f, "easetype", iTween.EaseType.linear, "onstart",string.Empty,"oncomplete","DeactivatePanel", "ignoretimescale", true));
			DeactivateInterface ();
		}
	}

	IEnumerator ReActivateButton ( GameObject button) {
		yield return new WaitForSeconds (0.5f);
		button.GetComponent<Button> ().interactable = true;
	}

	public override void OnDestroy () {
		base.OnDestroy ();

		WavesController.onInfoTextWave -= HandleonInfoText;
		LevelController.onScoreChanged -= HandleonScoreChanged;
		PlayerControllerNew.onLifeChanged -= HandleonLifeChanged;
		onWaveChanged -= HandleonWaveChanged;
		onShowPanelGetBackToFight -= HandleonShowPanelGetBackToFight;
		PlayerControllerNew.onPlayerDeath -= HandleonPlayerDeath;
		onShowPopupBetweenWaves -= HandleonShowPopupBetweenWaves;
		GameController.current.GetAssetsController ().onPopupWasClosed -= ResumeGameEvent;
	}

	/// <summary>
	/// Blocks the button for 0.5 seconds through ButtonReactivate; each call starts its own
	/// coroutine.
	/// </summary>
	public void DeactivateButtonTemp ( Button button) {
		StartCoroutine (ButtonReactivate (button));
	}

	IEnumerator ButtonReactivate ( Button button) {

		button.interactable = false;
		yield return new WaitForSeconds (0.5f);
		button.interactable = true;
	}

	public void UpdateMissionImage () {
		Debug.Log ("change missionsprite");
		missionImage.sprite = missionSprites [missionNumber];
	}
}
