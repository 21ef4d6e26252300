using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/*	Class that contains the generic methods that will have every popup in the game 
	such as buttons and sounds*/
public abstract partial class GenericPopup : MonoBehaviour {
    /// <summary>
    /// Duration in seconds, shared by the open slide, the close slide and the fades.
    /// </summary>
    float timeForTween = 0.4f;
	// VARIABLES
	ButtonsController buttonsController; // necessary for the generic popup to detect when a button was pressed
	protected AssetsController assetsController;
	TweenController tween;
	RectTransform rectTransform;
	RectTransform canvas;
	GameObject lastInterface; // the interface that opened the popup

	public bool isOnSceneStart = false;

	// METHODS	

	protected GenericPopup () { }

	/***************************
	 *
	 *      UNITY METHODS
	 * 
	*/

	public virtual void Awake()
	{
		// Instantiate runs Awake before LoadPopup sets the parent. The wait inside Initialize lets
		// the scale reset and resizing happen after the popup is under the canvas.
		StartCoroutine (Initialize());
	}

	public virtual void Start()
    {
        if (isOnSceneStart)
        {
        }
    }

	IEnumerator Initialize()
	{
		yield return new WaitForEndOfFrame();
		tween = GameController.current.GetTweenController();
		buttonsController = GameController.current.GetButtonsController(); // get the reference to the buttons controller script

		assetsController = GameController.current.GetAssetsController(); 

		rectTransform = transform as RectTransform;
		canvas = GameController.current.GetCanvas().transform as RectTransform;

		// SetParent keeps the world scale, so the local scale is reset after parenting.
		rectTransform.localScale = new Vector3 (1, 1, 1);
		SetSize (new Vector2(canvas.rect.width, canvas.rect.height));

		// Popups placed in the scene skip the slide-in. Nothing here calls EnablePopup for them.
		if (!isOnSceneStart) {
			SetPositionOfPopup ();

			// EnablePopup is passed by name, so renaming it breaks this link. Buttons stay
			// inactive until it runs.
			tween.MakeTween (MoveTween.MoveTo, this.gameObject, 
				0, 0,
				0,
				timeForTween, iTween.EaseType.easeInOutCubic,
				true, "EnablePopup", this.gameObject, 0, string.Empty);
		}
	}

	/// <summary>
	/// Resizes the popup around its pivot. With pivot (0.5, 0.5), going from 800x600 to 1080x1920
	/// gives a delta of (280, 1320), so offsetMin shifts by -(140, 660) and offsetMax by +(140,
	/// 660).
	/// </summary>
	private void SetSize(Vector2 newSize)
    {
        Vector2 oldSize = rectTransform.rect.size;

        Vector2 deltaSize = newSize - oldSize;

        rectTransform.offsetMin = rectTransform.offsetMin - new Vector2(deltaSize.x * rectTransform.pivot.x, deltaSize.y * rectTransform.pivot.y);

        rectTransform.offsetMax = rectTransform.offsetMax + new Vector2(deltaSize.x * (1f - rectTransform.pivot.x), deltaSize.y * (1f - rectTransform.pivot.y));
    }

	public virtual void SetPositionOfPopup ()
	{
		// try to make it the same position for all resolutions
		rectTransform.localPosition = new Vector3 (0, canvas.rect.height, 0);
	}

	private void UpdatePivot(Vector2 newPos)
    {
        rectTransform.pivot = newPos;
    }

	public void SetLastInterf(GameObject _parent)
	{
		lastInterface = _parent;
	}

	public virtual void EnablePopup () 
	{
		buttonsController.onButtonDown += PerformClickActions;
		transform.GetComponent<CanvasGroup> ().interactable = true;
	}

	public virtual void DisablePopup () 
	{
		buttonsController.onButtonDown -= PerformClickActions;
		transform.GetComponent<CanvasGroup> ().interactable = false;
	}

    /// <summary>
    /// Removing a handler that was never added does nothing, so this is harmless if EnablePopup
    /// never ran. Before Initialize has run there is no buttons controller yet, and nothing to
    /// remove.
    /// </summary>
    void OnDestroy()
    {
        if (buttonsController != null)
            DisablePopup();
    }

    public virtual void PerformClickActions (GameObject button) {

    }

    /*
	 * 	When the close is pressed, if there is no background it moves the entire popup,
	 * 	if it has a vignette it makes a tween for each element, the background tweens alone
	 * 	and its content flies together.
	 */
    public virtual void ClosePopup () {
		// Without a "Vignette" child, the whole popup slides off screen.
		if (!transform.Find ("Vignette"))
        {
			tween.MakeTween (MoveTween.MoveTo, GetComponent<RectTransform> ().gameObject, 
							0, canvas.rect.height, 0,	
							timeForTween, iTween.EaseType.easeInCubic,
							true, "DestroyPopup", this.gameObject, 0, string.Empty);
		} else {
			GameObject vignette = transform.Find ("Vignette").gameObject;
			vignette.GetComponent<Image> ().CrossFadeAlpha (0, timeForTween, false); // fade up the background
			GetComponent<Image> ().CrossFadeAlpha (0, timeForTween, false); // fade up the background

			// The content must be the child at index 1.
			GameObject content = transform.GetChild (1).gameObject;	
			tween.MakeTween (MoveTween.MoveTo, content, 
				1, canvas.rect.height, 0,		// render the content first then the background, so the content doesn't overlap the background
				timeForTween, iTween.EaseType.easeInCubic,
				true, "DestroyPopup", this.gameObject, 0, string.Empty);
		}
	}

	void DestroyPopup ()
	{
		Destroy (this.gameObject);
		assetsController.TriggerPopupWasClosedEvent (lastInterface);
	}
}
