using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

// Fires the special weapon as soon as the button is touched
[RequireComponent(typeof(Button))]
public class ButtonsEventTriggers : MonoBehaviour, IPointerDownHandler
{
    /// <summary>
    /// Must be assigned in the inspector. It is null otherwise.
    /// </summary>
    [SerializeField]
    InGameController inGameController;

    /// <summary>
    /// Acts on touch down rather than on click, so firing does not wait for release.
    /// </summary>
    public void OnPointerDown(PointerEventData data)
    {
        inGameController.FireSpecialWeapon();
    }
}
