/*
 * Settings popup whose Start hides the confirm and controls panels and wires each button. The
 * three sound buttons set the effects and music states as a pair: SoundOff passes 0 to both,
 * SoundOn passes 1 to both, and OnlyFXSound passes 1 for effects and 0 for music. Confirming the
 * tutorial replay clears tutorialSeen, saves, fades the loop and reloads the Game scene, so
 * InGameController shows the tutorial again.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class SettingsPopup : MonoBehaviour {

	[SerializeField] private Button soundOffButton;
	[SerializeField] private Button onlyFXButton;
	[SerializeField] private Button soundAllOn;
	[SerializeField] private Button gameControlButton;
	[SerializeField] private Button replyTutorialButton;
	[SerializeField] private Button yesTutorialConfirmButton;
	[SerializeField] private GameObject tutorialConfirmPanel;
	[SerializeField] private GameObject gameControlPanel;

	private GameStatus gameStatus;

	void Start () {
		gameStatus = GameController.current.GetGameStatus ();

		// Both sub panels start hidden and open only through their buttons.
		tutorialConfirmPanel.SetActive (false);
		gameControlPanel.SetActive (false);



		soundOffButton.onClick.AddListener (SoundOff);
		onlyFXButton.onClick.AddListener (OnlyFXSound);
		soundAllOn.onClick.AddListener (SoundOn);
		gameControlButton.onClick.AddListener (ShowGameControlsPanel);
		replyTutorialButton.onClick.AddListener (ShowTutorialConfirmPanel);

		yesTutorialConfirmButton.onClick.AddListener (YesTutorialConfirmPressed);
	}

	private void SoundOff () {
		
		GameController.current.GetSoundController ().ChangeFxState (0);

		GameController.current.GetSoundController ().ChangeMusicState (0);
	}

	private void SoundOn () {

		GameController.current.GetSoundController ().ChangeFxState (1);

		GameController.current.GetSoundController ().ChangeMusicState (1);
	}

	private void OnlyFXSound () {
		GameController.current.GetSoundController ().ChangeFxState (1);

		GameController.current.GetSoundController ().ChangeMusicState (0);

	}

	private void ShowGameControlsPanel () {
		gameControlPanel.SetActive (true);
	}

	private void ShowTutorialConfirmPanel () {
		tutorialConfirmPanel.SetActive (true);
	}

	private void YesTutorialConfirmPressed () {
		// The flag is saved before the scene loads, so the new InGameController's Awake reads it
		// as false.
		gameStatus.gameSaves.tutorialSeen = false;
		gameStatus.SaveGameStatus ();
		GameController.current.GetSoundController ().FadeOutLoop ();
		GameController.current.GetAssetsController ().LoadNewScene (SceneNames.Game, true);
	}
}
