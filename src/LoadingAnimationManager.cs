/*
 * Slides a loading panel onto the loading canvas and off again, reporting each finished slide
 * through an event. StartInterfaceTransition instantiates the panel above the screen and tweens it
 * to half the canvas width and height. MakePositiveTransition then raises the positive event.
 * ContinueInterfaceTransition waits 0.1 seconds and tweens the panel downward.
 * MakeNegativeTransition then raises the negative event and destroys the panel.
 */
using UnityEngine;

public partial class LoadingAnimationManager : MonoBehaviour {

    TweenController tween;
    GameObject loadingPrefab;

    /// <summary>
    /// Half the canvas pixel size, set in LoadPrefab; the exit tween reuses these values, so
    /// LoadPrefab must run first. A 1920x1080 canvas gives 960 and 540.
    /// </summary>
    float textureDimensionX;
    float textureDimensionY;

    float timeForTween = 0.4F;

    iTween.EaseType easeAppearing = iTween.EaseType.easeOutCubic;
    iTween.EaseType easeDisappearing = iTween.EaseType.easeInCubic;

    public delegate void PositiveTransitionDone();
    public event PositiveTransitionDone onPositiveTransitionDone;

    public void TriggerPositiveTransitionDoneEvent()
    {
        if (onPositiveTransitionDone != null)
        {
            onPositiveTransitionDone();
        }
    }

    public delegate void NegativeTransitionDone();
    public event NegativeTransitionDone onNegativeTransitionDone;

    public void TriggerNegativeTransitionDoneEvent()
    {
        if (onNegativeTransitionDone != null)
        {
            onNegativeTransitionDone();
        }
    }

    public void LoadPrefab()
    {

        tween = GameController.current.GetTweenController();

        loadingPrefab = Instantiate(Resources.Load("Loading/LoadingInterface")) as GameObject;

        RectTransform characterPanel = loadingPrefab.GetComponent<RectTransform>();

        Rect actualResolution = GameController.current.GetCanvas().pixelRect;

        characterPanel.SetParent(GameController.current.GetLoadingCanvas().transform, false);
        characterPanel.localPosition = new Vector3(0, actualResolution.height * 1.5F, 0);

        textureDimensionX = actualResolution.width * 0.5F;
        textureDimensionY = actualResolution.height * 0.5F;

        // Replaces the position set above with twice the half-height, which is 1080 for a
        // 1080-pixel-tall canvas.
        characterPanel.localPosition = new Vector3(0, textureDimensionY * 2, 0);

        // Passes MakePositiveTransition with this gameObject as the completion target.
        tween.MakeTween(MoveTween.MoveTo, loadingPrefab,
            textureDimensionX, textureDimensionY, 0, timeForTween, easeAppearing, false, "MakePositiveTransition", gameObject, 0F, string.Empty);

    }

    public void StartInterfaceTransition()
    {

        LoadPrefab();

    }

    public void GetFinalPositionTween()
    {

        // Skips the exit tween if the panel was never loaded or is already destroyed.
        if (!loadingPrefab)
        {
            return;
        }

        tween.MakeTween(MoveTween.MoveTo, loadingPrefab,
            textureDimensionX, -textureDimensionY, 0, timeForTween, easeDisappearing, false, "MakeNegativeTransition", gameObject, 0F, string.Empty);

    }

    public void ContinueInterfaceTransition()
    {

        Invoke("GetFinalPositionTween", 0.1F);

    }

    void MakePositiveTransition()
    {
        TriggerPositiveTransitionDoneEvent();
    }

    void MakeNegativeTransition()
    {

        TriggerNegativeTransitionDoneEvent();
        // Runs after the listeners, so their handlers can still reach the panel.
        Destroy(loadingPrefab);

    }

}
