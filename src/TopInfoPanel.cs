using UnityEngine;
using UnityEngine.UI;

/*	Top bar of the menus: the player's money and the back button */
public class TopInfoPanel : MonoBehaviour
{
    [SerializeField] private Text moneyText;
    [SerializeField] private Transform backButton;

    private float timeForTween = 0.2f;

    void Start()
    {
        UpdateMoney();
    }

    public void UpdateMoney()
    {
        GameSaves gameSaves = GameController.current.GetGameStatus().gameSaves;
        moneyText.text = gameSaves.money[gameSaves.currentPlayer].ToString();
    }

    // x 0 is the shown position of the back button and x -300 the hidden one
    public void BackButtonInScene()
    {
        iTween.MoveTo(backButton.gameObject, iTween.Hash("x", 0f, "time", timeForTween, "easetype", iTween.EaseType.linear, "islocal", true));
    }

    public void BackButtonOutScene()
    {
        iTween.MoveTo(backButton.gameObject, iTween.Hash("x", -300f, "time", timeForTween, "easetype", iTween.EaseType.linear, "islocal", true));
    }
}
