/*
 * Upgrade panel for the current gun weapon. Start caches the save data, the player index and the
 * config, wires the tab and upgrade buttons, and draws the price and level. Each price comes from
 * the config's upgradePrice array at the next level. Once that index reaches the array's length,
 * the panel shows MAX and disables buying. BuyUpgrade spends the money, raises the level,
 * refreshes the money display and the panel, then saves.
 */
using UnityEngine;
using UnityEngine.UI;

public class PrimaryWeaponPanel : MonoBehaviour {
	[SerializeField] private Button tabButton;
	[SerializeField] private Text upgradeLevelText;
	[SerializeField] private Button upgradeButton;
	[SerializeField] private Text upgradePriceText;
	[SerializeField] private Slider damageSlider;
	[SerializeField] private Slider rangeSlider;
	[SerializeField] private TopInfoPanel topInfoPanel;

	private GameStatus gameStatus;
	private int currentPlayer;
	private GameSaves.PlayerProperties playerProperties;
	private GameConfig gameConfig;


	void Start () {
		gameStatus = GameController.current.GetGameStatus ();
		gameConfig = GameController.current.GetGameConfig ();

		currentPlayer = gameStatus.gameSaves.currentPlayer;
		playerProperties = gameStatus.gameSaves.playerProperties [currentPlayer];

		tabButton.onClick.AddListener (SetSibling);
		upgradeButton.onClick.AddListener (BuyUpgrade);

		SetUpgradePrice ();
		SetUpgradeLevelText ();
		UpdateDamageSlider ();
		UpdateRangeSlider ();
	}

	private void SetUpgradePrice () {
		// Example: with five prices and level 3, the price at index 4 is shown; after buying up to
		// level 4, index 5 is out of range and MAX appears.
		if (gameStatus.gameSaves.currentGunWeapon.level + 1 < gameConfig.playerProperties [currentPlayer].deffensiveProperties.upgradePrice.Length) {
			upgradePriceText.text = gameConfig.playerProperties [currentPlayer].deffensiveProperties.upgradePrice [gameStatus.gameSaves.currentGunWeapon.level + 1].ToString ();
		} else {
			upgradePriceText.text = "MAX";
			upgradeButton.interactable = false;
		}
	}

	private void SetUpgradeLevelText () {
		if (gameStatus.gameSaves.currentGunWeapon.level + 1 < gameConfig.playerProperties [currentPlayer].deffensiveProperties.upgradePrice.Length) {
			upgradeLevelText.text = "LEVEL " + (gameStatus.gameSaves.currentGunWeapon.level + 1).ToString ();
		} else {
			// The achievement is submitted every time this text is set at max level, including on
			// each Start once the weapon is maxed.
			GameController.current.GetAchievementManager ().SubmitAchievement (AchievementName.achievement_upgrader);
			upgradeLevelText.text = "LEVEL MAX";
		}
	}

	private void SetSibling () {
		// Moving the panel last among its siblings makes it draw on top.
		transform.SetAsLastSibling ();
	}

	private void BuyUpgrade () {
		// Money equal to the price is enough; only a higher price blocks the purchase.
		if (gameConfig.playerProperties [currentPlayer].deffensiveProperties.upgradePrice [gameStatus.gameSaves.currentGunWeapon.level + 1] > gameStatus.gameSaves.money [gameStatus.gameSaves.currentPlayer])
			return;

		gameStatus.gameSaves.money [gameStatus.gameSaves.currentPlayer] -= gameConfig.playerProperties [currentPlayer].deffensiveProperties.upgradePrice [gameStatus.gameSaves.currentGunWeapon.level + 1];
		// The level rises after the deduction, so the amount paid is the price for the old level +
		// 1.
		gameStatus.gameSaves.currentGunWeapon.level++;
		topInfoPanel.UpdateMoney ();
		SetUpgradePrice ();
		SetUpgradeLevelText ();
		UpdateDamageSlider ();
		UpdateRangeSlider ();
		gameStatus.SaveGameStatus ();
	}

	private void UpdateDamageSlider () {
	}

	private void UpdateRangeSlider () {
	}
}
