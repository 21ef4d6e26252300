/*
 * Declares SuitPanel, an empty MonoBehaviour with no fields or behaviour.
 */
using UnityEngine;

public class SuitPanel : MonoBehaviour
{

}
