// The scenes and resources the engine's scene files and prefabs would hold, built in code.
using System;
using System.Reflection;
using Opsive.ThirdPersonController;
using Opsive.ThirdPersonController.Integration.FinalIK;
using RootMotion.FinalIK;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Resource path of the menu music; Register puts a silent clip under this exact path so that
    /// loading it by name finds a clip.
    /// </summary>
    public const string Music = "MainSounds/Main Menu/IAO - Main Menu";

    /// <summary>
    /// Scene and prefab names must match the strings the game code passes to LoadScene and
    /// Resources.Load, for example "Screens/TitleScreen" in MainMenu below.
    /// </summary>
    public static void Register()
    {
        EngineHost.RegisterScene("1_MainMenu", MainMenu);
        EngineHost.RegisterScene("Stage1", Stage1);
        EngineHost.RegisterPrefab("Screens/TitleScreen", TitleScreen);
        EngineHost.RegisterPrefab("Popups/ExitPopup", ExitPopup);
        EngineHost.RegisterPrefab("Loading/LoadingInterface", LoadingInterface);
        // Each clip has zero samples, one channel and 44100 Hz, so its length is 0 and it plays
        // nothing.
        foreach (string clip in new[] { Music, "ButtonSound" })
            EngineHost.RegisterResource(clip, AudioClip.Create(clip, 0, 1, 44100, false));
    }

    /// <summary>
    /// Every object gets a RectTransform; SetParent with worldPositionStays false, followed by
    /// localPosition, makes x and y relative to the parent, so Obj("MenuPanel", screen, -825, 200)
    /// sits 825 left of and 200 above screen, while parentless objects use world coordinates.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0)
    {
        GameObject obj = new GameObject(name, typeof(RectTransform));
        if (parent != null)
            obj.transform.SetParent(parent.transform, false);
        obj.transform.localPosition = new Vector3(x, y, 0);
        return obj;
    }

    /// <summary>
    /// Each call makes a new child object to carry the component, rather than adding the component
    /// to the parent itself.
    /// </summary>
    static T Add<T>(string name, GameObject parent = null, float x = 0, float y = 0) where T : Component
    {
        return Obj(name, parent, x, y).AddComponent<T>();
    }

    static Text Label(string name, GameObject parent)
    {
        return Add<Text>(name, parent);
    }

    /// <summary>
    /// The listeners come after the optional coordinates, so a caller that wants listeners must
    /// also pass x and y, as in Btn("LeftButton", hud, -100, -400, game.LeftInventoryButton); they
    /// are added in the order given.
    /// </summary>
    static Button Btn(string name, GameObject parent, float x = 0, float y = 0, params UnityAction[] onClick)
    {
        Button button = Add<Button>(name, parent, x, y);
        foreach (UnityAction action in onClick)
            button.onClick.AddListener(action);
        return button;
    }

    // Fills the named fields, private ones too, as the engine fills the serialized fields.
    static T Set<T>(T target, params object[] pairs)
    {
        // pairs alternates a field name at i with its value at i + 1, so it must have an even
        // length.
        for (int i = 0; i < pairs.Length; i += 2)
        {
            // The search restarts from the runtime type for each pair, because the loop below
            // moves type up the hierarchy.
            Type type = target.GetType();
            FieldInfo field;
            // DeclaredOnly checks one class at a time, so the loop climbs BaseType until it
            // reaches the class that declares the field; this also reaches private fields of base
            // classes, which GetField on the derived type does not return.
            while ((field = type.GetField((string)pairs[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) == null)
                type = type.BaseType;
            // The boxed value has to fit the field's type, which is why callers pass the int i for
            // skinIndex and 5f, not 5, for duration.
            field.SetValue(target, pairs[i + 1]);
        }
        return target;
    }

    // A screen-sized canvas
    static GameObject Canvas(string name, GameObject parent = null)
    {
        GameObject canvas = Obj(name, parent);
        canvas.AddComponent<Canvas>();
        canvas.AddComponent<CanvasGroup>();
        RectTransform rect = (RectTransform)canvas.transform;
        // Offsets of ±960 and ±540 around the anchors give a 1920 by 1080 rectangle.
        rect.offsetMin = new Vector2(-960, -540);
        rect.offsetMax = new Vector2(960, 540);
        return canvas;
    }

    /// <summary>
    /// Builds the menu scene: a GameController object with GameConfig, plus SoundHolder and
    /// LoadingCanvas as its children, a screen canvas holding the title screen prefab, and a camera
    /// carrying MenuCamera.
    /// </summary>
    static void MainMenu()
    {
        GameObject controller = Obj("GameController");
        controller.AddComponent<GameController>();
        controller.AddComponent<GameConfig>();
        Obj("SoundHolder", controller);
        Canvas("LoadingCanvas", controller);
        GameObject canvas = Canvas("Canvas");
        // Instantiate names the copy with a "(Clone)" suffix, so it is renamed to keep the plain
        // name that lookups by name expect.
        UnityEngine.Object.Instantiate(Resources.Load("Screens/TitleScreen"), canvas.transform).name = "TitleScreen";
        GameObject camera = Obj("PlayerCam", null, 0, 5);
        camera.AddComponent<Camera>();
        // mainMenuPoint is private, so it is filled through Set; the point is made at y 1 while
        // the camera starts at y 5.
        Set(camera.AddComponent<MenuCamera>(), "mainMenuPoint", Obj("MainMenuPoint", null, 0, 1).transform);
    }

    static GameObject TitleScreen()
    {
        GameObject screen = Obj("TitleScreen");
        // The whole title screen starts with its CanvasGroup not interactable.
        screen.AddComponent<CanvasGroup>().interactable = false;
        TitleScreenController title = screen.AddComponent<TitleScreenController>();

        TopInfoPanel top = Add<TopInfoPanel>("TopInfoPanel", screen, 0, 500);
        // The back button starts at local x -300, the same x that BackButtonOutScene tweens it to.
        Button back = Btn("BackButton", top.gameObject, -300);
        // backButton is declared as a Transform, so the button's transform is passed rather than
        // the Button itself.
        Set(top, "moneyText", Label("MoneyText", top.gameObject), "backButton", back.transform);

        GameObject bottom = Obj("BottomMenuPanel", screen);
        GameObject menu = Obj("MenuPanel", screen, -825, 200);
        menu.AddComponent<CanvasGroup>();
        GameObject second = Obj("BottomSecondMenuPanel", screen, -825, 100);
        second.AddComponent<CanvasGroup>();
        GameObject googlePlay = Obj("GooglePlayHolder", second);
        GameObject social = Obj("SocialHolder", second);

        GameObject settings = Obj("SettingsPanel", screen, -825, 300);
        settings.AddComponent<CanvasGroup>();
        GameObject confirm = Obj("TutorialConfirmPanel", settings);
        // The confirm panel is nested in the settings panel, and YesTutorialButton is made inside
        // confirm, so it is shown or hidden together with that panel.
        Set(settings.AddComponent<SettingsPopup>(), "soundOffButton", Btn("SoundOffButton", settings),
            "onlyFXButton", Btn("OnlyFXButton", settings), "soundAllOn", Btn("SoundAllOnButton", settings),
            "gameControlButton", Btn("GameControlButton", settings), "replyTutorialButton", Btn("ReplayTutorialButton", settings),
            "yesTutorialConfirmButton", Btn("YesTutorialButton", confirm), "tutorialConfirmPanel", confirm,
            "gameControlPanel", Obj("GameControlPanel", settings));

        GameObject upgrade = Obj("UpgradeScreen", screen);
        GameObject upgradeBottom = Obj("UpgradeBottomPanel", upgrade, 0, -125);
        GameObject weapons = Obj("WeaponsUpgradePanel", upgrade, 825);
        GameObject skins = Obj("SecondPanel", upgrade, 825, -200);
        // Set returns its target, so the controller is kept here for the title screen's fields and
        // the back button's listeners further down.
        UpgradeScreenController upgradeScreen = Set(upgrade.AddComponent<UpgradeScreenController>(), "selectButtons", Obj("SelectButtons", weapons),
            "bottomMenuPanel", upgradeBottom.transform, "weaponsUpgradePanel", weapons.transform, "secondPanel", skins.transform,
            "thirdPanel", Obj("ThirdPanel", upgrade, 825, -400).transform);
        // Both panel types use one builder, and the prefix keeps child names apart, for example
        // "PrimaryTab" and "SpecialTab".
        WeaponPanel(Add<PrimaryWeaponPanel>("PrimaryWeaponPanel", weapons), "Primary", top);
        WeaponPanel(Add<SpecialWeaponPanel>("SpecialWeaponPanel", weapons), "Special", top);

        // Three materials Skin0 to Skin2, matching the three entries of skinPrice in GameConfig
        // and of skinOwned in GameSaves; button Skin i carries material i and index i.
        Material[] materials = new Material[3];
        for (int i = 0; i < materials.Length; i++)
        {
            materials[i] = new Material { name = "Skin" + i };
            Set(Btn("Skin" + i, skins).gameObject.AddComponent<SkinProperties>(), "skinMaterial", materials[i], "skinIndex", i);
        }
        // The same materials array becomes playerMaterial, so skinIndex i and playerMaterial[i]
        // always name the same material.
        Set(skins.AddComponent<SkinController>(), "characterMaterial", Add<Renderer>("Character", screen, 0, -300),
            "buyButton", Btn("BuySkinButton", skins), "skinPriceText", Label("SkinPrice", skins), "topInfoPanel", top,
            "playerMaterial", materials);

        // Each button is created inline under the panel it belongs to: settings, social and Google
        // Play under the menu panel, menu and play under the bottom panel, upgrade on the screen
        // itself, and leaderboard, achievements, login and logout under GooglePlayHolder.
        Set(title, "bottomMenuPanel", bottom.transform, "bottomSecondMenuPanel", second.transform, "menuPanel", menu.transform,
            "settingsPanel", settings.transform, "settingsButton", Btn("SettingsButton", menu), "menuButton", Btn("MenuButton", bottom),
            "socialButton", Btn("SocialButton", menu), "googlePlayButton", Btn("GooglePlayButton", menu),
            "upgradeButton", Btn("UpgradeButton", screen, 0, 100), "playButton", Btn("PlayButton", bottom),
            "leaderboardButton", Btn("LeaderboardButton", googlePlay), "achievementsButton", Btn("AchievementsButton", googlePlay),
            "logoutButton", Btn("LogoutButton", googlePlay), "loginButton", Btn("LoginButton", googlePlay),
            "likeButton", Btn("LikeButton", social), "rateButton", Btn("RateButton", social),
            "topInfoPanelController", top, "upgradeScreenController", upgradeScreen,
            "googlePlayHolder", googlePlay, "socialHolder", social);

        // The back button's listeners: the way back from the upgrade screen to the title screen
        back.onClick.AddListener(title.BottomMenuPanelIn);
        back.onClick.AddListener(title.ActivateMenuButton);
        back.onClick.AddListener(top.BackButtonOutScene);
        // UnityEvent listeners run in the order they were added, so the upgrade screen's panels
        // are moved out after the title panel, the menu button and the back button have been
        // handled.
        back.onClick.AddListener(upgradeScreen.BottomMenuPanelOut);
        back.onClick.AddListener(upgradeScreen.WeaponsUpgradePanelOut);
        return screen;
    }

    // PrimaryWeaponPanel and SpecialWeaponPanel have the same fields
    static void WeaponPanel(MonoBehaviour panel, string prefix, TopInfoPanel top)
    {
        GameObject obj = panel.gameObject;
        Set(panel, "tabButton", Btn(prefix + "Tab", obj), "upgradeLevelText", Label(prefix + "Level", obj),
            "upgradeButton", Btn(prefix + "Upgrade", obj), "upgradePriceText", Label(prefix + "Price", obj), "topInfoPanel", top);
    }

    static GameObject LoadingInterface()
    {
        LoadingInterface loading = Add<LoadingInterface>("LoadingInterface");
        // tipsText and tipsOnLoading are public, so they are assigned directly, without Set.
        loading.tipsText = Label("TipsText", loading.gameObject);
        loading.tipsOnLoading = new[] { "Upgrade your weapons between games", "Pick the ammo bonus when you run low", "The special weapon needs time to cool down" };
        return loading.gameObject;
    }

    /// <summary>
    /// ExitPopup.PerformClickActions matches its buttons by the names "YesButton" and "NoButton",
    /// so these names have to stay as they are; each button carries ButtonTriggers to pass its
    /// clicks to the buttons controller.
    /// </summary>
    static GameObject ExitPopup()
    {
        GameObject popup = Obj("ExitPopup");
        // The popup root starts with its CanvasGroup not interactable.
        popup.AddComponent<CanvasGroup>().interactable = false;
        popup.AddComponent<Image>();
        Add<Image>("Vignette", popup);
        GameObject content = Obj("Content", popup);
        Btn("YesButton", content, -200).gameObject.AddComponent<ButtonTriggers>();
        Btn("NoButton", content, 200).gameObject.AddComponent<ButtonTriggers>();
        // The ExitPopup component is added last, after all of its children exist.
        popup.AddComponent<ExitPopup>();
        return popup;
    }

    static void Stage1()
    {
        GameObject player = Obj("Player");
        player.AddComponent<Animator>();
        GameObject hands = Obj("Hands", player);
        Obj("LeftHand", hands);
        Obj("RightHand", hands);
        Inventory inventory = player.AddComponent<Inventory>();
        player.AddComponent<RigidbodyCharacterController>();
        player.AddComponent<AimIK>();
        player.AddComponent<LookAtIK>();
        player.AddComponent<FullBodyBipedIK>();
        GameObject container = Obj("ItemContainer", player);
        // The shoulder weapon lives under ItemContainer and starts with 30 ammo, the same as the
        // default maxAmmo in PlayerControllerNew.
        SecondaryWeaponController shoulder = Add<SecondaryWeaponController>("ShoulderWeapon", container);
        shoulder.ammo = 30;
        // Three items, each with Grip and Muzzle children and the shared hands transform; each
        // gets a fresh ItemType, which PickupItem needs, so the type is set before the pickup with
        // 60.
        Item[] items = new Item[3];
        string[] itemNames = { "Rifle", "Pistol", "Secondary" };
        for (int i = 0; i < items.Length; i++)
        {
            items[i] = Add<Item>(itemNames[i], player);
            Obj("Grip", items[i].gameObject);
            Obj("Muzzle", items[i].gameObject);
            items[i].ItemName = itemNames[i];
            items[i].HandTransform = hands.transform;
            items[i].ItemType = new ItemType();
            inventory.PickupItem(items[i].ItemType, 60);
        }
        PlayerControllerNew playerController = player.AddComponent<PlayerControllerNew>();
        playerController.inventory = inventory;
        // The Rifle, items[0], is the primary weapon; all these fields are public and are assigned
        // directly.
        playerController.primaryWeapon = items[0];
        playerController.secondaryWeaponController = shoulder;
        playerController.hasShoulderWeapon = true;
        // GameSaves.currentSecondaryWeapon indexes the children of this container, and
        // ShoulderWeapon is its first child.
        playerController.itemContainer = container;
        // The secondary AimIK is a separate component on its own child, apart from the AimIK on
        // the player.
        player.AddComponent<FinalIKControllerBridge>().secondaryAimIk = Add<AimIK>("SecondaryAim", player);

        GameObject level = Obj("LevelController");
        // player is a private field of LevelController, so it is filled through Set;
        // GetCurrentPlayer returns it.
        Set(level.AddComponent<LevelController>(), "player", player);
        level.AddComponent<WavesController>();
        TutorialController tutorialController = level.AddComponent<TutorialController>();
        // ItemInventory gets the same items array, so its selectedItem index lines up with the HUD
        // images made below in the same order.
        level.AddComponent<ItemInventory>().items = items;

        GameObject camera = Obj("Main Camera", null, 0, 2);
        // Obj has already put the camera at local (0, 2, 0); setting position then moves it to (0,
        // 2, -10), 10 units back.
        camera.transform.position = new Vector3(0, 2, -10);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.AddComponent<AmplifyColorEffect>();
        camera.AddComponent<CameraController>();

        Light light = Add<Light>("Directional Light", null, 0, 10);
        light.type = LightType.Directional;
        // Rotating 90 degrees about x points the directional light straight down.
        light.transform.rotation = Quaternion.Euler(90, 0, 0);
        light.gameObject.AddComponent<UnifiedShadow>();
        light.gameObject.AddComponent<AttachedLightMgrShell>();
        Add<RandOSC>("Pickup", null, 3, 1);

        GameObject canvas = Canvas("Canvas");
        GameObject hud = Obj("HUD", canvas);
        hud.AddComponent<CanvasGroup>().interactable = false;
        InGameController game = hud.AddComponent<InGameController>();
        Slider wave = Add<Slider>("WaveSlider", hud, 0, 500);
        Obj("Background", wave.gameObject);
        Add<Image>("Fill", Obj("Fill Area", wave.gameObject));
        // These HUD fields are private and are filled through Set; the public ones that follow are
        // assigned directly.
        Set(game, "xpText", Label("LevelText", hud), "xpValues", Label("XpText", hud), "xpSlider", Add<Slider>("XpSlider", hud),
            "lifeBar", Add<Slider>("LifeBar", hud), "waveSlider", wave, "waveText", Label("WaveText", hud),
            "primaryWeaponBulletNumber", Label("PrimaryAmmoText", hud), "secondaryWeaponMaxBulletNumber", Label("SecondaryMaxAmmoText", hud));
        game.infoText = Label("InfoText", hud);
        game.secondaryAmmoText = Label("SecondaryAmmoText", hud);
        game.specialButton = Btn("SpecialButton", hud);
        Set(game.specialButton.gameObject.AddComponent<ButtonsEventTriggers>(), "inGameController", game);
        Btn("PauseButton_InGame", hud).gameObject.AddComponent<ButtonTriggers>();
        // The inventory and secondary weapon listeners go through Btn's params, so these buttons
        // also pass explicit coordinates.
        Btn("LeftButton", hud, -100, -400, game.LeftInventoryButton);
        Btn("RightButton", hud, 100, -400, game.RightInventoryButton);
        Btn("InventoryButton", hud, 0, -400, game.InventoryButton);
        Btn("SecondaryButton", hud, 400, -400, game.ActivateSecondaryWeapon);
        game.inventoryImageContainer = Obj("InventoryImages", hud, 0, -300).transform;
        // There is one image per item, named after ItemName, and only the first is active,
        // matching ItemInventory's starting selectedItem of 0; ItemInventory.Select then keeps
        // child i active for item i.
        foreach (Item item in items)
            Add<Image>(item.ItemName + "Image", game.inventoryImageContainer.gameObject).gameObject.SetActive(item == items[0]);
        game.missionImage = Add<Image>("MissionImage", hud, 0, 400);
        game.missionSprites = new[] { Sprite.Create(null, new Rect(), Vector2.zero), Sprite.Create(null, new Rect(), Vector2.zero) };
        game.lutGameOver = new Texture2D(1, 1) { name = "GameOverLut" };
        game.panelGetBackToFight = Obj("GetBackToFightPanel", hud);
        // The get-back-to-fight panel starts hidden.
        game.panelGetBackToFight.SetActive(false);

        GameObject tutorial = Obj("TutorialPanel", hud);
        tutorial.SetActive(false);
        Transform[] steps = new Transform[3];
        for (int i = 0; i < steps.Length; i++)
            steps[i] = Obj("TutorialStep" + i, tutorial).transform;
        Btn("NextButton", tutorial, 200, 0, tutorialController.NextTutorialStep);
        Btn("CloseTutorialButton", tutorial, 400, 0, game.CloseTutorial);
        // TutorialProperties is a plain object, not a component; Set works on it too, because it
        // only uses reflection.
        game.tutorialProperties = Set(new TutorialProperties(), "tutorialSteps", steps, "tutorialPanel", tutorial);

        GameObject bonus = Obj("BonusPanel", canvas);
        bonus.SetActive(false);
        Button health = Btn("HealthButton", bonus, -200);
        health.gameObject.AddComponent<Animator>();
        Button ammo = Btn("AmmoButton", bonus, 200);
        ammo.gameObject.AddComponent<Animator>();
        // duration is passed as 5f so the boxed value is a float; the bonus panel starts inactive
        // and its two buttons carry Animators.
        game.popupBetweenWaves = Set(new PopupBetweenWaves(), "panel", bonus, "titleText", Label("BonusTitle", bonus),
            "scoreNumberText", Label("BonusScore", bonus), "healthButton", health, "ammoButton", ammo, "duration", 5f,
            "imageSlider", Add<Image>("BonusFill", bonus));

        // y 1080 places the pause panel one full canvas height above the canvas centre.
        game.pausePanel = Obj("PausePopup", canvas, 0, 1080);
        game.pausePanel.AddComponent<CanvasGroup>();
        Btn("ExitButton", game.pausePanel, 0, 0, game.ShowExitPopup);
    }
}
