using UnityEngine;

/*	Builds the iTween calls of the interfaces */
public class TweenController : MonoBehaviour
{
    /// <summary>
    /// The callbacks are found by name on onCompleteTarget. UI tweens run on unscaled time, so they
    /// also play while the game is paused.
    /// </summary>
    public void MakeTween(MoveTween tweenType, GameObject target, float x, float y, float z, float time, iTween.EaseType easeType,
        bool isLocal, string onComplete, GameObject onCompleteTarget, float delay, string onStart)
    {
        switch (tweenType)
        {
            case MoveTween.MoveTo:
                iTween.MoveTo(target, iTween.Hash("x", x, "y", y, "z", z,
                                                  "time", time,
                                                  "delay", delay,
                                                  "easetype", easeType,
                                                  "islocal", isLocal,
                                                  "ignoretimescale", true,
                                                  "onstart", onStart,
                                                  "onstarttarget", onCompleteTarget,
                                                  "oncomplete", onComplete,
                                                  "oncompletetarget", onCompleteTarget));
                break;
        }
    }
}
