/*
 * On start, clears the shared light center's lights and then fills them again.
 */
using UnityEngine;
using AUXSummer;

public class AttachedLightMgrShell : MonoBehaviour {
    void Start() {
        LightCenter.Instance.ClearLights();
        LightCenter.Instance.FillLights();
    }
}
