using UnityEngine;

/*	Asks before leaving the game: yes loads the main menu, no closes the popup */
public class ExitPopup : GenericPopup
{
    public override void PerformClickActions(GameObject button)
    {
        if (button.name == "YesButton")
        {
            DisablePopup();
            assetsController.LoadNewScene(SceneNames.MainMenu);
        }
        else if (button.name == "NoButton")
        {
            DisablePopup();
            ClosePopup();
        }
    }
}
