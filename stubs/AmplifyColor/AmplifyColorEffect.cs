// Stand-in for the Amplify Color post effect: a component that keeps its look-up texture and blend (no rendering here).
using UnityEngine;

public class AmplifyColorEffect : MonoBehaviour
{
    public Texture LutTexture;
    public float BlendAmount;
}
