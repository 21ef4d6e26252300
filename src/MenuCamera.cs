using UnityEngine;

/*	Camera of the menus, it moves between the points of the screens */
public class MenuCamera : MonoBehaviour
{
    [SerializeField] private Transform mainMenuPoint;

    private float timeForTween = 0.5f;

    public void MainMenu()
    {
        iTween.MoveTo(gameObject, iTween.Hash("x", mainMenuPoint.position.x, "y", mainMenuPoint.position.y, "z", mainMenuPoint.position.z,
                                              "time", timeForTween, "easetype", iTween.EaseType.easeInOutCubic));
    }
}
