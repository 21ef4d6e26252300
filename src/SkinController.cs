/*
 * Skin shop whose Start shows the saved skin and subscribes to the static onSkinSelect event. Any
 * caller of TriggerSkinSelectEvent passes a SkinProperties with an index and a material. An owned
 * skin is equipped at once, while an unowned one shows its price and the buy button. BuySkin pays,
 * marks the skin as owned, then equips the stored selection, and EquipSkin saves on every call.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Signature of onSkinSelect; HandleSkinSelect reads skinIndex and skinMaterial from the argument.
/// </summary>
public delegate void SkinSelect ( SkinProperties script);

public class SkinController : MonoBehaviour {

	[SerializeField] private Renderer characterMaterial;
	[SerializeField] private Button buyButton;
	[SerializeField] private Text skinPriceText;
	[SerializeField] private TopInfoPanel topInfoPanel;
	[SerializeField] private Material[] playerMaterial;

	private GameStatus gameStatus;
	private int currentPlayer;
	private GameSaves.PlayerProperties playerProperties;
	private GameConfig gameConfig;

	private int skinIndex;
	private Material mat;

	public static event SkinSelect onSkinSelect;

	public static void TriggerSkinSelectEvent ( SkinProperties script) {

		if (onSkinSelect != null)
			onSkinSelect (script);
	}

	void Start () {
		gameStatus = GameController.current.GetGameStatus ();
		gameConfig = GameController.current.GetGameConfig ();

		currentPlayer = gameStatus.gameSaves.currentPlayer;
		playerProperties = gameStatus.gameSaves.playerProperties [currentPlayer];

		// Removed again in OnDestroy; otherwise the static event would keep this destroyed
		// component referenced.
		onSkinSelect += HandleSkinSelect;

		buyButton.onClick.AddListener (BuySkin);

		buyButton.gameObject.SetActive (false);

		SetPlayerSkin ();

	}

	private void SetPlayerSkin () {
		if (characterMaterial != null) {
			// currentSkin.level serves as the index into playerMaterial.
			characterMaterial.material = playerMaterial [playerProperties.currentSkin.level];
		}
	}

	private void SetSkinPrice () {
		skinPriceText.text = gameConfig.playerProperties [currentPlayer].skinPrice [skinIndex].ToString ();
	}

	private void BuySkin () {
		// Money equal to the price is enough; skinIndex comes from the last selection, so a
		// purchase relies on HandleSkinSelect having run first.
		if (gameConfig.playerProperties [currentPlayer].skinPrice [skinIndex] > gameStatus.gameSaves.money [gameStatus.gameSaves.currentPlayer])
			return;
		
		gameStatus.gameSaves.money [gameStatus.gameSaves.currentPlayer] -= gameConfig.playerProperties [currentPlayer].skinPrice [skinIndex];
		// A value of 1 marks the skin as owned, which is the value HandleSkinSelect checks.
		playerProperties.skinOwned [skinIndex] = 1;

		buyButton.gameObject.SetActive (false);
		GameController.current.GetAchievementManager ().SubmitAchievement(AchievementName.achievement_beautifull);
		// Equips the material stored by the last selection, then saves.
		EquipSkin ();
		topInfoPanel.UpdateMoney ();
	}

	private void HandleSkinSelect ( SkinProperties script) {
		skinIndex = script.skinIndex;
		mat = script.skinMaterial;

		if (playerProperties.skinOwned[skinIndex] == 1) {
			EquipSkin();
			buyButton.gameObject.SetActive (false);
		} else {
			SetSkinPrice();
			buyButton.gameObject.SetActive(true);
		}
	}

	private void EquipSkin () {
		// Without a renderer, neither the material nor currentSkin.level changes, but the save
		// still happens.
		if (characterMaterial != null) {
			characterMaterial.material = mat;
			playerProperties.currentSkin.level = skinIndex;
		}
		gameStatus.SaveGameStatus ();
	}

	private void OnDestroy () {
		onSkinSelect -= HandleSkinSelect;
	}
}
