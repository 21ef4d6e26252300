/*
 * Passes its own component to SkinController.TriggerSkinSelectEvent when the Button on the same
 * object is clicked, carrying skinMaterial and skinIndex along.
 */
using UnityEngine;

public class SkinProperties : MonoBehaviour
{


    [SerializeField] internal Material skinMaterial;
    [SerializeField] internal int skinIndex;

    void Awake()
    {
        transform.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(delegate { Click(); });
    }

    void Click()
    {
        SkinController.TriggerSkinSelectEvent(transform.GetComponent<SkinProperties>());

    }
}
