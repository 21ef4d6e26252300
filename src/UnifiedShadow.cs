/*
 * Pushes a ground height, a light position and a shadow alpha to the global shadow utility on
 * start and every frame. Start takes the first directional light in the scene, and the light
 * position is then placed far back along that light's forward direction from a point at ground
 * height. The position is recomputed only when the light's direction changes.
 */
using UnityEngine;
using AUXSummer;

public class UnifiedShadow : MonoBehaviour {
    // ground height
    public float GroundHeight;

    // light pos
    public Vector3 LightPos;

    // shadow mapping
    public float ShadowAlpha;
    private Vector3 m_dirMainLight;
    private Light m_MainLight;
    private const float c_fLightDistance = 1000f;

    public UnifiedShadow() {
        LightPos = new Vector3(0, 10, 0);
        ShadowAlpha = 0.5f;
        // No light direction yet, so the first update always places the light.
        m_dirMainLight = Vector3.zero;
    }

    void updateLightPos() {
        // Boxed Vector3 values compare exactly here, so any change in direction triggers a
        // recompute. With no directional light found, LightPos keeps its constructor value.
        if (m_MainLight != null && !object.Equals(m_MainLight.transform.forward, m_dirMainLight)) {
            m_dirMainLight = m_MainLight.transform.forward;

            Vector3 v3NewLightPos = Vector3.zero;
            v3NewLightPos.y = GroundHeight;
            // Example: forward (0, -1, 0) with GroundHeight 2 gives LightPos (0, 1002, 0),
            // straight above the origin.
            LightPos = v3NewLightPos - c_fLightDistance * m_dirMainLight;
        }
    }

    // Use this for initialization
    void Start() {
        Light[] allLights = GameObject.FindObjectsOfType<Light>();
        foreach (Light light in allLights) {
            // Only the first directional light returned by the scene search is used.
            if (m_MainLight == null && light.type == LightType.Directional) {
                m_MainLight = light;
                break;
            }
        }

        updateLightPos();
        ShadowUtil.SetGlobalShadow(GroundHeight, LightPos, ShadowAlpha, 0);
    }

    // Update is called once per frame
    void Update() {
        updateLightPos();
        ShadowUtil.SetGlobalShadow(GroundHeight, LightPos, ShadowAlpha, 0);
    }
};
