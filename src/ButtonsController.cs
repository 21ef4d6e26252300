/*
 * Relays UI input to listeners: callers invoke the Trigger methods, and each raises its matching
 * event only when a handler is attached, so firing with no listeners does nothing.
 */
using UnityEngine;

public delegate void ButtonDown(GameObject button);
public delegate void ButtonUp(GameObject button);

// raised when a button is pressed and then released
public delegate void ButtonPressed(GameObject button);

public delegate void SwipeLeft();
public delegate void SwipeRight();

public class ButtonsController : MonoBehaviour
{
	// EVENTS
	public event ButtonDown onButtonDown;
	public event ButtonUp onButtonUp;
	public event ButtonPressed onButtonPressed;

    public event SwipeLeft onSwipeLeft;
    public event SwipeRight onSwipeRight;

    // Varibles
    private float gestureDist;
    private float gestureTime;

    // Methods

    public void TriggerSwipeLeftEvent()
    {
        // The null check avoids a NullReferenceException when nothing is subscribed.
        if (onSwipeLeft != null)
        {
            this.onSwipeLeft();
        }
    }

    public void TriggerSwipeRightEvent()
    {
        if (onSwipeRight != null)
        {
            this.onSwipeRight();
        }
    }

    public void TriggerButtonPressed (GameObject button)
	{
		if (onButtonPressed != null) 
		{
			this.onButtonPressed (button);		// raise button pressed event
		}
	}

	/// <summary>
	/// GenericInterfaceController and GenericPopup attach PerformClickActions to this event, so one
	/// press reaches every one of them that is currently subscribed.
	/// </summary>
	public void TriggerButtonDown(GameObject button)
	{
		if (onButtonDown != null) 
		{
            this.onButtonDown(button);		// raise button down event
		}
	}

	public void TriggerButtonUp(GameObject button)
	{
		if (onButtonUp != null) 
		{
			this.onButtonUp (button);		// raise button up event
		}
	}
}
