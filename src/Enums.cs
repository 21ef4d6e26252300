// Names of the screens under Resources/Screens/
public enum InterfacesName
{
    TitleScreen
}

// Names of the popups under Resources/Popups/
public enum PopupNames
{
    ExitPopup
}

// Achievement ids reported to the social platform
public enum AchievementName
{
    achievement_upgrader,
    achievement_beautifull
}

public enum MoveTween
{
    MoveTo
}

// Game loads "Stage1" and any other member "1_MainMenu" through LoadNewScene; LoadInterfaceInNewScene
// loads the scene named exactly as the member.
public enum SceneNames
{
    MainMenu,
    Game,
    Stage1
}
