/*
 * Forwards pointer down, pointer up and click on its own object to the buttons controller held by
 * GameController.current, passing the object itself so a handler can tell buttons apart by it.
 */
using UnityEngine;
using UnityEngine.EventSystems;

// Raises the buttons controller events for the button it sits on
public class ButtonTriggers : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
{
    public void OnPointerDown(PointerEventData data)
    {
        GameController.current.GetButtonsController().TriggerButtonDown(gameObject);
    }

    public void OnPointerUp(PointerEventData data)
    {
        GameController.current.GetButtonsController().TriggerButtonUp(gameObject);
    }

    public void OnPointerClick(PointerEventData data)
    {
        GameController.current.GetButtonsController().TriggerButtonPressed(gameObject);
    }
}
