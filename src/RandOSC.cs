/*
 * Spins an object about a random axis and bobs it up and down on a sine wave, both driven by time
 * since level load. Start draws random parameters from the static ranges and records the starting
 * height, then Update reapplies both motions each frame.
 */
using UnityEngine;

public class RandOSC : MonoBehaviour {
    // rotation
    Vector3 m_v3RotAxis;
    float m_fRotSpeed;
    /// <summary>
    /// AngleAxis takes degrees, so this gives roughly 31 to 63 degrees per second.
    /// </summary>
    static Vector2 s_RotSpeedRange = new Vector2(Mathf.PI * 10, Mathf.PI * 20);

    // animation on Y axis
    float m_fOSCFrequency;
    float m_fOSCAmplitude;
    static Vector2 s_OSCFreqRange = new Vector2(1, 3);
    static Vector2 s_OSCAmpRange = new Vector2(0.1f, 0.2f);
    float m_fInitY;

    // Use this for initialization
    void Start() {
        // rotation
        m_v3RotAxis = Random.onUnitSphere;
        m_fRotSpeed = Random.Range(s_RotSpeedRange.x, s_RotSpeedRange.y);

        // animation on Y axis
        m_fOSCFrequency = Random.Range(s_OSCFreqRange.x, s_OSCFreqRange.y);
        m_fOSCAmplitude = Random.Range(s_OSCAmpRange.x, s_OSCAmpRange.y);
        // Bobbing is measured from this height, so the object oscillates around where it started
        // instead of drifting.
        m_fInitY = transform.position.y;

        updateRot();
        updateOSC();
    }


    void updateRot() {
        float fXRot = Time.timeSinceLevelLoad * m_fRotSpeed;
        // The angle is absolute time times speed, not an increment, so the rotation never builds
        // up frame-to-frame error.
        transform.rotation = Quaternion.AngleAxis(fXRot, m_v3RotAxis);
    }


    void updateOSC() {
        // With amplitude 0.15 and frequency 2, the height swings 0.15 above and below the start
        // height over a period of about 3.14 seconds.
        float y_osc = m_fOSCAmplitude * Mathf.Sin(m_fOSCFrequency * Time.timeSinceLevelLoad);
        Vector3 v3Pos = transform.position;
        v3Pos.y = m_fInitY + y_osc;
        transform.position = v3Pos;
    }

    // Update is called once per frame
    void Update() {
        updateRot();
        updateOSC();
    }
};
