using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/*	Class that contains the generic methods that will have every interface in the game 
	such as buttons, nav handler, sounds and popups*/
public abstract class GenericInterfaceController : MonoBehaviour
{

    // VARIABLES
    protected AssetsController assetsController;
    protected bool viewIsEnabled;
    bool allWasLoaded;
    ButtonsController buttonsController;

    // METHODS

    /***************************
	 *
	 *      UNITY METHODS
	 * 
	 */

    protected GenericInterfaceController() { }

	public virtual void Start()
	{

	}

	/// <summary>
	/// Runs on every enable, and each run adds its event handlers again; OnDisable removes them.
	/// </summary>
	void OnEnable () 
	{
        StartCoroutine(InitializeGenericInterfaceController());
    }

    public virtual IEnumerator InitializeGenericInterfaceController()
    {
        // Waits until the end of the frame, so this runs after the Awake and Start calls of that
        // frame.
        yield return new WaitForEndOfFrame();

        Debug.Log("INITIALIZE MORTII MASII " + gameObject.name);
        buttonsController = GameController.current.GetButtonsController();
        assetsController = GameController.current.GetAssetsController();

        while (buttonsController == null)
        {
            buttonsController = GameController.current.GetButtonsController();
            if (buttonsController == null)
            {
                buttonsController = GameController.current.GetButtonsController();
                yield return null; // wait until the script enable the motherclass controller for the interface
            }
        }

        while (assetsController == null) // wait until the GameControlerScript is completely initialized
        {
            assetsController = GameController.current.GetAssetsController();
            if (assetsController == null)
            {
                assetsController = GameController.current.GetAssetsController();
                yield return null; // wait until the script enable the motherclass controller for the interface
            }
        }

        buttonsController.onButtonDown += PerformClickActions;
        assetsController.onInterfaceWasLoaded += AllWasLoaded;
        assetsController.onPopupWasClosed += EnableInterface;

        // The most recently enabled interface becomes the current one.
        AssetsController.currentInterface = this;
    }

    /***************************
	 *
	 *      CUSTOM METHODS
	 * 
	 */

    public void Enable()
    {
        EnableInterface(gameObject);
    }

    void EnableInterface(GameObject lastInterface)
	{
        Debug.Log(lastInterface + " " + gameObject);

        // onPopupWasClosed reaches every interface. Only the one that opened the popup turns its
        // buttons back on.
        if (lastInterface == gameObject)
        {
            EnableButtons();
        }
	}

    public void DisableInterface()
	{
		DisableButtons ();
	}

	/*	Delegate triggered when the interface is completly loaded*/
	public virtual void AllWasLoaded(InterfacesName currentScreen)
	{
		// This is a one-shot handler, so later loads do not re-enable this interface.
		assetsController.onInterfaceWasLoaded -= AllWasLoaded;
		EnableButtons ();
    }

	/*	Enable the buttons of the actual interface*/
	public virtual void EnableButtons()
	{
		// viewIsEnabled keeps repeat calls from touching the CanvasGroup. The object must have a
		// CanvasGroup.
		if (!viewIsEnabled) 
		{
			transform.GetComponent<CanvasGroup> ().interactable = true;

            viewIsEnabled = true;
		}
	}

    /*	Disable the buttons of the actual interface*/
    public void Disable()
    {
        DisableButtons();
    }

    public virtual void DisableButtons()
	{
		if (viewIsEnabled) 
		{
            transform.GetComponent<CanvasGroup> ().interactable = false;
			viewIsEnabled = false;
		}
	}

    /// <summary>
    /// Removes the handlers that the enable added, so a disabled or destroyed interface takes no
    /// clicks and no events. Nothing was added if the enable's wait had not finished.
    /// </summary>
    void OnDisable () 
	{
		if (buttonsController != null)
			buttonsController.onButtonDown -= PerformClickActions;
		if (assetsController != null)
		{
			assetsController.onInterfaceWasLoaded -= AllWasLoaded;
			assetsController.onPopupWasClosed -= EnableInterface;
		}
	}

	public virtual void OnDestroy()
	{
		DisableInterface ();
	}

    public virtual void PerformClickActions(GameObject button)
    {

    }

    public virtual void LoadNewInterface(InterfacesName screen, GameObject interfaceToDestroy, bool autotransition = true)
    {
        assetsController.LoadNewInterface(screen, interfaceToDestroy, autotransition);
    }

    public virtual void LoadNewScene(SceneNames scene, bool autotransition = true)
    {
        assetsController.LoadNewScene(scene, autotransition);
    }

    public virtual void LoadInterfaceInNewScene(SceneNames scene, InterfacesName screen, bool autotransition = true)
    {
        assetsController.LoadInterfaceInNewScene(scene, screen, autotransition);
    }

	public virtual void LoadPopup(PopupNames popUp)
	{
        // Locks this interface before the popup appears, so taps do not reach it underneath.
        DisableButtons();
        Debug.Log(assetsController.name);
        if (gameObject)
        {
            assetsController.LoadPopup (popUp, gameObject);
        }
	}
}
