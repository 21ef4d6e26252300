/*
 * Drives the main menu scene: each test clicks menu buttons, waits for the slide tweens, then
 * checks world positions, canvas group flags, texts and saved values. Open panels sit at x 0 and
 * closed ones at x -825. At, Interactable and Open read a position, a button flag or a canvas
 * group flag by object name. Purchases are checked against both Saves and OnDisk, with money
 * starting at 1000.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MainMenuTests : GameTest
{
    static void At(string name, float x, float y)
    {
        Vector3 p = Find(name).transform.position;
        // Only x and y are compared, each within 0.01.
        Assert.Equal(x, p.x, 0.01f);
        Assert.Equal(y, p.y, 0.01f);
    }

    static bool Interactable(string name)
    {
        return Find(name).GetComponent<Button>().interactable;
    }

    static bool Open(string name)
    {
        return Find(name).GetComponent<CanvasGroup>().interactable;
    }

    [Fact]
    public void StartPlaysMusicLoadsSaveAndEnablesTitleScreen()
    {
        StartGame(0.05f);
        // The title screen does not take input at once, but does after another 0.1 seconds.
        Assert.False(Open("TitleScreen"));
        Wait(0.1f);
        Assert.True(Open("TitleScreen"));
        AudioSource music = Find("SoundHolder").GetComponent<AudioSource>();
        Assert.Equal(Scenes.Music, music.clip.name);
        Assert.True(music.isPlaying && music.loop && !music.mute && music.volume == 1);
        // A fresh save starts with 1000 money; while signed out, login is offered and the
        // leaderboard and achievements buttons are disabled.
        Assert.Equal(1000, Saves.money[2]);
        Assert.Contains(EngineHost.Log, line => line.StartsWith("MobileAds initialized"));
        Assert.NotNull(Find("LoginButton"));
        Assert.Null(Find("LogoutButton"));
        Assert.False(Interactable("LeaderboardButton"));
        Assert.False(Interactable("AchievementsButton"));
    }

    [Fact]
    public void MenuButtonTogglesMenuPanelAndEquipmentButton()
    {
        Click("MenuButton");
        Wait(0.3f);
        // When open, the menu panel sits at x 0 and pushes the upgrade button down from y 100 to
        // -150, while the settings panel stays hidden.
        At("MenuPanel", 0, 200);
        At("UpgradeButton", 0, -150);
        Assert.Equal(0, Find("SettingsPanel").GetComponent<CanvasGroup>().alpha);
        Click("MenuButton");
        Wait(0.3f);
        At("MenuPanel", -825, 200);
        At("UpgradeButton", 0, 100);

        // With the menu tutorial flag set, the menu button does nothing, so the panel stays
        // closed.
        Saves.tutorialMenu = true;
        Click("MenuButton");
        Wait(0.3f);
        At("MenuPanel", -825, 200);
        At("UpgradeButton", 0, 100);
    }

    [Fact]
    public void SettingsButtonSlidesPanelInThenOutAndCameraToMenuPoint()
    {
        Click("SettingsButton");
        Wait(0.3f);
        // The settings panel slides in to (0, 300) fully visible; closing it sends it to x -825
        // and moves the player camera to (0, 1).
        At("SettingsPanel", 0, 300);
        Assert.Equal(1, Find("SettingsPanel").GetComponent<CanvasGroup>().alpha);
        Click("SettingsButton");
        Wait(0.6f);
        At("SettingsPanel", -825, 300);
        At("PlayerCam", 0, 1);
    }

    static void SecondPanel(float x, bool social)
    {
        // Checks the shared second panel's x position and which of its two holders it shows;
        // exactly one is present.
        At("BottomSecondMenuPanel", x, 100);
        Assert.Equal(social, Find("SocialHolder") != null);
        Assert.Equal(!social, Find("GooglePlayHolder") != null);
    }

    [Fact]
    public void SocialAndGooglePlayOpenCloseAndSwapSecondPanel()
    {
        Click("SocialButton");
        Wait(0.3f);
        SecondPanel(0, true);
        Assert.Equal(1, Find("BottomSecondMenuPanel").GetComponent<CanvasGroup>().alpha);
        Click("SocialButton");
        Wait(0.3f);
        SecondPanel(-825, true);
        Click("GooglePlayButton");
        Wait(0.3f);
        SecondPanel(0, false);
        // Another button while the panel is open swaps its content and keeps it at x 0; pressing
        // the same button again closes it.
        Click("SocialButton");
        Wait(0.6f);
        SecondPanel(0, true);
        Click("SocialButton");
        Wait(0.3f);
        SecondPanel(-825, true);
    }

    [Fact]
    public void RateAndLikeOpenTheStore()
    {
        Click("SocialButton");
        Wait(0.3f);
        Click("RateButton");
        Assert.StartsWith("https://play.google.com/store/apps/details", EngineHost.LastOpenedUrl);
        // Clearing the last opened address proves the second click opened one of its own.
        EngineHost.LastOpenedUrl = null;
        Click("LikeButton");
        Assert.StartsWith("https://play.google.com/store/apps/details", EngineHost.LastOpenedUrl);
    }

    [Fact]
    public void UpgradeButtonSwapsToUpgradePanelsAndBackReturns()
    {
        Click("UpgradeButton");
        Wait(0.3f);
        // The upgrade view lowers the bottom menu to y -125, brings the upgrade panels to 0 and
        // the back button to x 0, and removes the menu button; Back reverses each move.
        At("BottomMenuPanel", 0, -125);
        At("UpgradeBottomPanel", 0, 0);
        At("WeaponsUpgradePanel", 0, 0);
        At("BackButton", 0, 500);
        Assert.Null(Find("MenuButton"));
        Click("BackButton");
        Wait(0.3f);
        At("BottomMenuPanel", 0, 0);
        At("UpgradeBottomPanel", 0, -125);
        At("WeaponsUpgradePanel", 825, 0);
        At("BackButton", -300, 500);
        Assert.NotNull(Find("MenuButton"));
    }

    // Buys the panel's remaining levels: MAX shown, the button disabled, the upgrader achievement reported
    static void UpgradeToMax(string panel, int purchases, int moneyLeft)
    {
        // A fixed start of 5000 makes moneyLeft equal to 5000 minus the prices paid.
        Saves.money[2] = 5000;
        for (int i = 0; i < purchases; i++)
            Click(panel + "Upgrade");
        Assert.Equal(moneyLeft, Saves.money[2]);
        Assert.Equal("LEVEL MAX", TextOf(panel + "Level"));
        Assert.Equal("MAX", TextOf(panel + "Price"));
        Assert.False(Interactable(panel + "Upgrade"));
        Assert.Contains("Achievement reported: achievement_upgrader", EngineHost.Log);
    }

    [Fact]
    public void PrimaryUpgradePaysRaisesLevelAndSaves()
    {
        Click("UpgradeButton");
        Click("PrimaryUpgrade");
        // The first upgrade costs 100, so 1000 becomes 900; the shown level is the stored level
        // plus one, and the next price is 200.
        Assert.Equal("900", TextOf("MoneyText"));
        Assert.Equal("LEVEL 2", TextOf("PrimaryLevel"));
        Assert.Equal("200", TextOf("PrimaryPrice"));
        Assert.Equal(1, OnDisk.currentGunWeapon.level);
        Assert.Equal(900, OnDisk.money[2]);
        Assert.DoesNotContain("Achievement reported: achievement_upgrader", EngineHost.Log);

        // With only 100 money the 200 price can't be paid, so money and level stay as they were.
        Saves.money[2] = 100;
        Click("PrimaryUpgrade");
        Assert.Equal(100, Saves.money[2]);
        Assert.Equal("LEVEL 2", TextOf("PrimaryLevel"));
        Assert.Equal(1, Saves.currentGunWeapon.level);

        // The remaining three buys cost 1400 in total (5000 - 3600) and leave the stored level at
        // 4.
        UpgradeToMax("Primary", 3, 3600);
        Assert.Equal(4, OnDisk.currentGunWeapon.level);
    }

    [Fact]
    public void SpecialUpgradePaysItsOwnLevelUpToMax()
    {
        Click("UpgradeButton");
        Click("SpecialUpgrade");
        Click("SpecialUpgrade");
        // Two buys cost 100 + 200 = 300, taking 1000 to 700, and raise only the special level;
        // armor keeps its own level at 0.
        Assert.Equal("700", TextOf("MoneyText"));
        Assert.Equal("LEVEL 3", TextOf("SpecialLevel"));
        Assert.Equal("400", TextOf("SpecialPrice"));
        Assert.Equal(2, OnDisk.playerProperties[2].specialWeaponLevel.level);
        Assert.Equal(0, OnDisk.playerProperties[2].armorLevel.level);

        // The two remaining buys cost 1200 in total (5000 - 3800).
        UpgradeToMax("Special", 2, 3800);
    }

    [Fact]
    public void SkinsShowPriceBuyAndEquip()
    {
        Renderer character = Find("Character").GetComponent<Renderer>();
        Click("UpgradeButton");
        Click("Skin1");
        // Selecting an unowned skin shows its price and a buy button; with 100 money the 300 price
        // fails and the character keeps Skin0.
        Assert.Equal("300", TextOf("SkinPrice"));
        Assert.NotNull(Find("BuySkinButton"));

        Saves.money[2] = 100;
        Click("BuySkinButton");
        Assert.Equal(100, Saves.money[2]);
        Assert.Equal(0, Saves.playerProperties[2].skinOwned[1]);
        Assert.Equal("Skin0", character.material.name);

        Saves.money[2] = 1000;
        // A successful buy charges 300, removes the buy button, equips the skin, saves its
        // ownership and the current skin, and reports the skin achievement.
        Click("BuySkinButton");
        Assert.Equal("700", TextOf("MoneyText"));
        Assert.Null(Find("BuySkinButton"));
        Assert.Equal("Skin1", character.material.name);
        Assert.Equal(1, OnDisk.playerProperties[2].skinOwned[1]);
        Assert.Equal(1, OnDisk.playerProperties[2].currentSkin.level);
        Assert.Contains("Achievement reported: achievement_beautifull", EngineHost.Log);

        // Selecting an owned skin equips it directly, with no buy button.
        Click("Skin0");
        Assert.Equal("Skin0", character.material.name);
        Assert.Equal(0, OnDisk.playerProperties[2].currentSkin.level);
        Assert.Null(Find("BuySkinButton"));
    }

    [Fact]
    public void SettingsPanelSoundControlsAndReplayTutorial()
    {
        AudioSource music = Find("SoundHolder").GetComponent<AudioSource>();
        SoundController sound = Get<SoundController>();
        Click("SettingsButton");
        Wait(0.3f);
        // Sound off mutes music and effects; only-FX keeps the music muted but turns effects on;
        // all-on unmutes both.
        Click("SoundOffButton");
        Assert.True(music.mute);
        Assert.False(Field<bool>(sound, "fxOn"));
        Click("OnlyFXButton");
        Assert.True(music.mute);
        Assert.True(Field<bool>(sound, "fxOn"));
        Click("SoundAllOnButton");
        Assert.False(music.mute);
        Assert.True(Field<bool>(sound, "fxOn"));
        Click("GameControlButton");
        Assert.NotNull(Find("GameControlPanel"));

        // The seen flag is saved as true first, so reading false back proves that confirming the
        // replay wrote it.
        Saves.tutorialSeen = true;
        GameController.current.GetGameStatus().SaveGameStatus();
        Click("ReplayTutorialButton");
        Click("YesTutorialButton");
        Assert.False(OnDisk.tutorialSeen);
        // Two seconds later the music has faded to zero and stopped, and the tutorial panel has
        // replaced the title screen.
        Wait(2);
        Assert.True(music.volume == 0 && !music.isPlaying);
        Assert.Null(Find("TitleScreen"));
        Assert.NotNull(Find("TutorialPanel"));
    }

    [Fact]
    public void PlayShowsLoadingPanelLoadsStage1AndEnablesHud()
    {
        Click("PlayButton");
        LoadingInterface loading = Get<LoadingInterface>();
        // The tips text must be one of the configured loading tips.
        Assert.Contains(loading.tipsText.text, loading.tipsOnLoading);
        Wait(0.45f);
        // At 0.45 seconds the loading panel covers the screen centre (960, 540) and the HUD has
        // already replaced the title screen; a second later the panel is gone and the HUD takes
        // input.
        At("LoadingInterface(Clone)", 960, 540);
        Assert.Null(Find("TitleScreen"));
        Assert.NotNull(Find("HUD"));
        Wait(1);
        Assert.Null(Get<LoadingInterface>());
        Assert.True(Open("HUD"));
    }

    [Fact]
    public void SavesReadBackAtNextStartAndDeleteDataWipesThem()
    {
        Click("UpgradeButton");
        Click("PrimaryUpgrade");
        // Restarting reads the saved upgrade back: level 2 and 900 money.
        StartGame();
        Assert.Equal("LEVEL 2", TextOf("PrimaryLevel"));
        Assert.Equal("900", TextOf("MoneyText"));

        // A hand-built scene with deleteData set on the controller wipes the save: money and
        // weapon level return to 1000 and 0, and the properties file no longer exists.
        EngineHost.Reset();
        Scenes.Register();
        using (EngineHost.Building())
        {
            GameObject controller = new GameObject("GameController");
            controller.AddComponent<GameController>().deleteData = true;
            controller.AddComponent<GameConfig>();
            new GameObject("SoundHolder").transform.SetParent(controller.transform);
            new GameObject("LoadingCanvas").AddComponent<Canvas>().transform.SetParent(controller.transform);
            new GameObject("Canvas").AddComponent<Canvas>();
        }
        Wait(0.2f);
        Assert.Equal(1000, Saves.money[2]);
        Assert.Equal(0, Saves.currentGunWeapon.level);
        Assert.False(File.Exists(Path.Combine(Application.persistentDataPath, SaveController.gameSavePath, SaveController.gamePropertiesFilename)));
        Assert.Equal(1000, OnDisk.money[2]);
        Assert.Equal(0, OnDisk.currentGunWeapon.level);
    }
}
