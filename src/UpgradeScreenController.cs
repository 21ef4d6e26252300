using UnityEngine;

/*	Slides the panels of the upgrade screen, as the title screen slides its own */
public class UpgradeScreenController : MonoBehaviour
{
    public GameObject selectButtons;

    [SerializeField] private Transform bottomMenuPanel;
    [SerializeField] private Transform weaponsUpgradePanel;
    [SerializeField] private Transform secondPanel;
    [SerializeField] private Transform thirdPanel;

    private float timeForTween = 0.2f;

    // y 0 shows the bottom menu and y -125 hides it
    public void BottomMenuPanelIn()
    {
        Slide(bottomMenuPanel, "y", 0f);
    }

    public void BottomMenuPanelOut()
    {
        Slide(bottomMenuPanel, "y", -125f);
    }

    // x 0 shows a side panel and x 825 hides it to the right
    public void WeaponsUpgradePanelIn()
    {
        selectButtons.SetActive(true);
        Slide(weaponsUpgradePanel, "x", 0f);
    }

    public void WeaponsUpgradePanelOut()
    {
        Slide(weaponsUpgradePanel, "x", 825f);
    }

    public void SecondPanelOut()
    {
        Slide(secondPanel, "x", 825f);
    }

    public void ThirdPanelOut()
    {
        Slide(thirdPanel, "x", 825f);
    }

    void Slide(Transform panel, string axis, float value)
    {
        iTween.MoveTo(panel.gameObject, iTween.Hash(axis, value, "time", timeForTween, "easetype", iTween.EaseType.linear));
    }
}
