// Stand-in for the iTween tweening library: MoveTo really moves an object over time and calls back by SendMessage.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    /// <summary>
    /// Only four ease types in this stub; iTween defines many more.
    /// </summary>
    public enum EaseType
    {
        linear,
        easeInCubic,
        easeOutCubic,
        easeInOutCubic
    }

    private Hashtable args; // the running tween; null when idle
    private bool started, local;
    private float delayLeft, elapsed;
    private Vector3 from, to;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            table[args[i]] = args[i + 1];
        }
        return table;
    }

    // Replaces a tween still running on the object: its callbacks never fire.
    public static void MoveTo(GameObject target, Hashtable args)
    {
        iTween tween = target.GetComponent<iTween>();
        if (tween == null)
        {
            tween = target.AddComponent<iTween>();
        }
        tween.args = args;
        tween.started = false;
        tween.elapsed = 0f;
        tween.delayLeft = tween.Number("delay", 0f);
    }

    private void Update()
    {
        Hashtable current = args;
        if (current == null)
        {
            return;
        }
        float dt = Flag("ignoretimescale") ? Time.unscaledDeltaTime : Time.deltaTime;
        if (!started)
        {
            delayLeft -= dt;
            if (delayLeft > 0f)
            {
                return;
            }
            started = true;
            local = Flag("islocal");
            from = local ? transform.localPosition : transform.position;
            to = new Vector3(Number("x", from.x), Number("y", from.y), Number("z", from.z));
            Call(current, "onstart");
            if (args != current)
            {
                return; // the callback started another tween
            }
        }
        elapsed += dt;
        float duration = Number("time", 1f);
        float t = duration > 0f ? Mathf.Clamp01(elapsed / duration) : 1f;
        Vector3 p = t >= 1f ? to : Vector3.Lerp(from, to, Ease(t));
        if (local)
        {
            transform.localPosition = p;
        }
        else
        {
            transform.position = p;
        }
        if (t >= 1f)
        {
            args = null; // idle; a callback may start a new tween
            Call(current, "oncomplete");
        }
    }

    private float Ease(float t)
    {
        EaseType ease = args["easetype"] is EaseType e ? e : EaseType.easeOutCubic;
        switch (ease)
        {
            case EaseType.linear: return t;
            case EaseType.easeInCubic: return t * t * t;
            case EaseType.easeInOutCubic: return t < 0.5f ? 4f * t * t * t : 1f - 4f * (1f - t) * (1f - t) * (1f - t);
            default: return 1f - (1f - t) * (1f - t) * (1f - t);
        }
    }

    private float Number(string key, float fallback)
    {
        return args[key] == null ? fallback : Convert.ToSingle(args[key]);
    }

    private bool Flag(string key)
    {
        return args[key] is bool b && b;
    }

    private void Call(Hashtable a, string key)
    {
        string name = a[key] as string;
        if (string.IsNullOrEmpty(name))
        {
            return;
        }
        GameObject target = a[key + "target"] as GameObject ?? gameObject;
        target.SendMessage(name, a[key + "params"]);
    }
}
