/*
 * Shows and sells special weapon upgrades for the current player. Start reads the game status and
 * config from GameController, keeps the current player's save entry, wires the tab and upgrade
 * buttons, and fills the price and level texts. The next price comes from the player's
 * deffensiveProperties.upgradePrice table at index level + 1. Once that index passes the end of
 * the table, the panel shows MAX and turns the upgrade button off. BuyUpgrade checks and takes the
 * money, raises the level, refreshes the money display and this panel, and saves.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpecialWeaponPanel : MonoBehaviour
{
          
    [SerializeField] private Button        tabButton;               
    [SerializeField] private Text          upgradeLevelText; 
    [SerializeField] private Button        upgradeButton;         
    [SerializeField] private Text          upgradePriceText;

    [SerializeField] private Slider        damageSlider;
    [SerializeField] private Slider        rangeSlider;

    [SerializeField] private TopInfoPanel  topInfoPanel;

    private GameStatus gameStatus;
    private int currentPlayer;
    /// <summary>
    /// Save entry read once in Start for the current player. BuyUpgrade raises its
    /// specialWeaponLevel.level, and every text on the panel reads that level.
    /// </summary>
    private GameSaves.PlayerProperties playerProperties;
    private GameConfig gameConfig;

    private void Start()
    {
        gameStatus              = GameController.current.GetGameStatus();
        gameConfig              = GameController.current.GetGameConfig();

        currentPlayer           = gameStatus.gameSaves.currentPlayer;
        playerProperties        = gameStatus.gameSaves.playerProperties[currentPlayer];

        tabButton.onClick.AddListener(delegate { SetSibling(); });
        upgradeButton.onClick.AddListener(delegate { BuyUpgrade(); });

        SetUpgradePrice();
        SetUpgradeLevelText();
        UpdateDamageSlider();
        UpdateRangeSlider();
    }  

    private void SetUpgradePrice()
    {
        // Once the next level is past the end of the price table there is nothing left to buy, so
        // the price reads MAX and the button is disabled.
        if (playerProperties.specialWeaponLevel.level + 1 < gameConfig.playerProperties[currentPlayer].deffensiveProperties.upgradePrice.Length)
        {
            // With a table of length 4 and level 0, price[1] is shown. At level 2, index 3 is
            // still below 4, so price[3] is shown. At level 3, index 4 is not below 4, so the else
            // branch runs.
            upgradePriceText.text = gameConfig.playerProperties[currentPlayer].deffensiveProperties.upgradePrice[playerProperties.specialWeaponLevel.level + 1].ToString();
        }
        else
        {
            upgradePriceText.text = "MAX";
            upgradeButton.interactable = false;
        }
    }

    private void SetUpgradeLevelText()
    {
        if (playerProperties.specialWeaponLevel.level + 1 < gameConfig.playerProperties[currentPlayer].deffensiveProperties.upgradePrice.Length)
        {
            // The text shows the stored level plus one, so a stored 0 reads LEVEL 1. The MAX test
            // matches SetUpgradePrice, so both texts switch together.
            upgradeLevelText.text = "LEVEL " + (playerProperties.specialWeaponLevel.level + 1).ToString();
        }
        else
        {

            // The achievement is submitted on every refresh at max: in Start and after each
            // purchase that reaches the end of the table.
            GameController.current.GetAchievementManager().SubmitAchievement(AchievementName.achievement_upgrader);
            upgradeLevelText.text = "LEVEL MAX";
        }

    }


    private void SetSibling()
    {
        // Moving the panel to the last sibling makes it draw over its siblings, so pressing its
        // tab brings it to the front.
        transform.SetAsLastSibling();
    }

    #region Button Action

    private void BuyUpgrade()
    {
        // The purchase is refused only when the price is greater than the money, so a price equal
        // to the balance can be bought. For example, price 100 with money 100 leaves 0.
        if (gameConfig.playerProperties[currentPlayer].deffensiveProperties.upgradePrice[playerProperties.specialWeaponLevel.level + 1] > gameStatus.gameSaves.money[gameStatus.gameSaves.currentPlayer])
            return;

        // Money is taken before the level rises, so the price charged is the one for the level
        // being bought. The refreshes that follow read the new level, and the save comes last so
        // it holds both changes.
        gameStatus.gameSaves.money[gameStatus.gameSaves.currentPlayer] -= gameConfig.playerProperties[currentPlayer].deffensiveProperties.upgradePrice[playerProperties.specialWeaponLevel.level + 1];
        playerProperties.specialWeaponLevel.level++;

        topInfoPanel.UpdateMoney();
        SetUpgradePrice();
        SetUpgradeLevelText();
        UpdateDamageSlider();
        UpdateRangeSlider();
        gameStatus.SaveGameStatus();
    }
    #endregion

    private void UpdateDamageSlider()
    {

    }

    private void UpdateRangeSlider()
    {

    }
}
