using UnityEngine;

/*	Moves the HUD's tutorial one step on, and closes it after the last step */
public class TutorialController : MonoBehaviour
{
    public void NextTutorialStep()
    {
        InGameController inGameController = FindObjectOfType<InGameController>();

        if (!inGameController.tutorialProperties.tutorialPanel.activeSelf)
            return;

        if (inGameController.tutorialStep + 1 < inGameController.tutorialProperties.tutorialSteps.Length)
            inGameController.ShowTutorialNextStep();
        else
            inGameController.CloseTutorial();
    }
}
