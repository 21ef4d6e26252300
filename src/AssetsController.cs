using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;

public delegate void InterfaceWasLoaded(InterfacesName screen);
public delegate void MiddleTransitionReached();
public delegate void PopupWasClosed(GameObject parent);

/*	Class that manage the loading of assets and interfaces */
public partial class AssetsController : MonoBehaviour
{
    //VARIABLES
    public static bool isLoading;
    public static GenericInterfaceController currentInterface;
    LoadingAnimationManager loadingAnimation;
    string levelToLoad;
    InterfacesName interfaceToLoad;
    GameObject interfaceToDestroy;
    public GameObject currentLoadingInterface;
    bool loadInterface;
    bool continueTransition;

    // EVENTS
    public event MiddleTransitionReached onMiddleTransitionReached;
    public event InterfaceWasLoaded onInterfaceWasLoaded;
    public event PopupWasClosed onPopupWasClosed;

    // METHODS

    /***************************
     *
     *      UNITY METHODS
     *
     */

    void Start ()
    {
        //Instantiate the loading script
        loadingAnimation = gameObject.AddComponent<LoadingAnimationManager>();
    }

    /***************************
     *
     *      CUSTOM METHODS
     *
     */

    public void TriggerMiddleTransitionReachedEvent()
    {
        if (onMiddleTransitionReached != null)
        {
            this.onMiddleTransitionReached();  // raise middle transition reached event
        }
    }

    public void TriggerInterfaceWasLoadedEvent(InterfacesName currentLoadedScreen)
    {
        if (onInterfaceWasLoaded != null)
        {
            isLoading = false;
            this.onInterfaceWasLoaded(currentLoadedScreen); // raise interface was loaded event
        }
    }

    public void TriggerPopupWasClosedEvent(GameObject parent)
    {
        if (onPopupWasClosed != null)
        {
            isLoading = false;
            this.onPopupWasClosed(parent); // raise popup was closed event
        }
    }

    /// <summary>
    /// Starts the cover animation now. The screen is swapped only when onPositiveTransitionDone
    /// fires, after the screen is fully covered.
    /// </summary>
    public void LoadInterface(InterfacesName screen, GameObject _interfaceToDestroy, bool autotransition = true)
    {
        Debug.Log("1 LoadNewInterface" + screen);

        loadingAnimation.StartInterfaceTransition();
        // start the passive animation
        interfaceToLoad = screen;
        interfaceToDestroy = _interfaceToDestroy;
        continueTransition = autotransition; // set continuetransition to true as default, to change levels automatically
        // BeginLoadingInterfaceProcess removes itself when it runs, so this subscription lasts for
        // one transition only.
        loadingAnimation.onPositiveTransitionDone += BeginLoadingInterfaceProcess;
    }

    public void LoadNewInterface(InterfacesName screen, GameObject _interfaceToDestroy, bool autotransition = true)
    {
        Debug.Log("1 LoadNewInterface" + screen);

        loadingAnimation.StartInterfaceTransition();
        // start the passive animation
        interfaceToLoad = screen;
        interfaceToDestroy = _interfaceToDestroy;
        continueTransition = autotransition; // set continuetransition to true as default, to change levels automatically
        loadingAnimation.onPositiveTransitionDone += BeginLoadingInterfaceProcess;
    }

    public void LoadNewScene(SceneNames scene, bool autoTransition = true) // Call this function from inside the interface to load a new one
    {
        isLoading = true;

        // Disable the canvas when we start loading a new Scene
        GameController.current.GetCanvas().GetComponent<CanvasGroup>().interactable = false;

        loadingAnimation.StartInterfaceTransition();
        // start the passive animation

        if (scene != SceneNames.Game)
            levelToLoad = "1_MainMenu";
        else
            levelToLoad = "Stage1";

        continueTransition = autoTransition; // set continuetransition to true as default, to change levels automatically
        loadingAnimation.onPositiveTransitionDone += BeginLoadingLevelProcess;
    }

    public void StartLoadingCoroutine(SceneNames scene, float waitTime, bool autoTransition = true)
    {
        StartCoroutine(LoadNewSceneCoroutine(scene, waitTime, autoTransition));
    }

    IEnumerator LoadNewSceneCoroutine(SceneNames scene, float waitTime, bool autoTransition = true)
    {
        // The canvas stays interactive during this wait. It is locked only once the transition
        // begins.
        yield return new WaitForSeconds(waitTime); 

        isLoading = true;

        // Disable the canvas when we start loading a new Scene
        GameController.current.GetCanvas().GetComponent<CanvasGroup>().interactable = false;

        loadingAnimation.StartInterfaceTransition();
        // start the passive animation

        if (scene != SceneNames.Game)
            levelToLoad = "1_MainMenu";
        else
            levelToLoad = "Stage1";

        continueTransition = autoTransition; // set continuetransition to true as default, to change levels automatically
        loadingAnimation.onPositiveTransitionDone += BeginLoadingLevelProcess;
    }

    public void Loading()
    {
        loadingAnimation.StartInterfaceTransition();
        // Invoked by method name, so renaming FinishLoading silently breaks this call.
        Invoke("FinishLoading", 1);
    }

    void FinishLoading()
    {
        loadingAnimation.GetFinalPositionTween();
    }

    public void LoadInterfaceInNewScene(SceneNames scene, InterfacesName screen, bool autotransition = true)
    {
        loadingAnimation.StartInterfaceTransition(); // start the passive animation

        Debug.Log(levelToLoad);

        // Unlike LoadNewScene, the enum member name is used directly as the scene name, so the two
        // must match exactly.
        levelToLoad = scene.ToString();
        interfaceToLoad = screen;
        continueTransition = autotransition; // set continuetransition to true as default, to change levels automatically
        // This tells ContinueLevelTransition to instantiate interfaceToLoad once the new scene is
        // in.
        loadInterface = true;
        loadingAnimation.onPositiveTransitionDone += BeginLoadingLevelProcess;
    }

    public void LoadPopup(PopupNames popUp, GameObject lastInterface) // Call this function from inside the interface to load a new popup
    {
        // The prefab must sit at Resources/Popups/ under the enum member's name. If it is missing,
        // newPopup is null and the following lines throw.
        GameObject newPopup = Instantiate(Resources.Load("Popups/" + popUp)) as GameObject;
        newPopup.name = popUp.ToString ();
        Transform canvas = GameController.current.GetCanvas().transform;
        newPopup.GetComponent<GenericPopup>().SetLastInterf(lastInterface);
        newPopup.transform.SetParent(canvas); // set the canvas as the parent of the instance
    }

    void BeginLoadingInterfaceProcess()
    {
        // Unsubscribe first, so that a later transition done event does not run this again.
        loadingAnimation.onPositiveTransitionDone -= BeginLoadingInterfaceProcess;

        // Destroy takes effect at the end of the frame, so the old interface still exists while
        // the new one is instantiated.
        Destroy(interfaceToDestroy);
        // loads the interface that was selected in the menu
        currentLoadingInterface = Instantiate(Resources.Load("Screens/" + interfaceToLoad)) as GameObject;  // instance the object into the scene

        currentLoadingInterface.name = interfaceToLoad.ToString();

        if (continueTransition)
        {
            // if continue transition is true, the script will finish the transition
            ContinueInterfaceTransition();
        }
        else
        {
            // if is false the script will only display the screen, some events are lost
            TriggerMiddleTransitionReachedEvent();
        }
    }

    void ContinueInterfaceTransition() // Ends the Interface Transition
    {
        loadingAnimation.ContinueInterfaceTransition();
        // start the active animation
        loadingAnimation.onNegativeTransitionDone += LoadingInterfaceComplete;
        // end of transition, the screen is loaded already
    }

    /*	Delegate Triggered when the interface is completly loaded and de transitions is done */
    void LoadingInterfaceComplete()
    {
        isLoading = false;

        Debug.Log("5 LoadingInterfaceComplete");

        loadingAnimation.onNegativeTransitionDone -= LoadingInterfaceComplete;

        // Runs after the old interface has been destroyed, so its assets can be released.
        Resources.UnloadUnusedAssets();
        Debug.Log("-----------------------------------------------------------------");
        TriggerInterfaceWasLoadedEvent(interfaceToLoad); // notify that the interface and transition were completed
    }

    void LoadingDelay()
    {
    }

    void BeginLoadingLevelProcess()
    {
        // Set to default the time scale for the new scene
        Time.timeScale = 1;

        // activate the activity indicator of the device
        Handheld.StartActivityIndicator();

        // Load the new level with the value set in the load level variable
        SceneManager.LoadScene(levelToLoad);

        loadingAnimation.onPositiveTransitionDone -= BeginLoadingLevelProcess;
    }

    
    /// <summary>
    /// Unity calls this after each scene load. It reaches this object because GameController keeps
    /// its GameObject alive with DontDestroyOnLoad.
    /// </summary>
    void OnLevelWasLoaded(int iLevel)
    {
        isLoading = false;

        // Stops the activity indicator when the scene is loaded
        Handheld.StopActivityIndicator();

        // The previous Canvas was destroyed with the old scene, so the reference has to be looked
        // up again.
        GameController.current.ReinitializeEveryScene();

        if (continueTransition)
        {
            ContinueLevelTransition();
        }
        else
        {
            // With autoTransition false, the cover animation stays up until someone calls
            // ContinueLevelTransition.
            TriggerMiddleTransitionReachedEvent();
        }
    }

    public void ContinueLevelTransition() // Ends the Level Transition
    {
        if (loadInterface)
        {
            loadInterface = false;
            // The interface path is reused to instantiate the screen in the new scene. With
            // continueTransition set, it also starts the reveal animation; only the level
            // completion handler then raises the loaded event, so it is raised once.
            BeginLoadingInterfaceProcess();
            loadingAnimation.onNegativeTransitionDone -= LoadingInterfaceComplete;
            loadingAnimation.onNegativeTransitionDone += LoadingLevelComplete;
        }
        else
        {
            loadingAnimation.ContinueInterfaceTransition();
            // start the active animation
            loadingAnimation.onNegativeTransitionDone += LoadingLevelComplete;
        }

    }

    /*	Delegate Triggered when the level is completly loaded and de transitions is done */
    void LoadingLevelComplete()
    {
        isLoading = false;

        loadingAnimation.onNegativeTransitionDone -= LoadingLevelComplete;
        // Runs after the reveal finishes, once the previous scene's objects are gone.
        Resources.UnloadUnusedAssets(); // free RAM memory
        TriggerInterfaceWasLoadedEvent(interfaceToLoad); // notify that the interface and transition were completed
    }
}
