/*
 * Adds an AudioSource to a given holder for each sound, loads the clip by resource path and starts
 * playing it at once, muted according to the current music or effects switch. Music and effect
 * sources are kept in separate lists so ChangeFxState and ChangeMusicState can mute them all
 * again. Both switches start off, so sources added before InitializeSoundManager stay muted until
 * a Change call.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/*	Plays the music loops and the sound effects, the clips come from Resources */
public class SoundController : MonoBehaviour
{
    bool fxOn;
    bool musicOn;
    List<AudioSource> musicSources = new List<AudioSource>();
    List<AudioSource> fxSources = new List<AudioSource>();
    float fadeOutTime = 1f;

    // 1 turns a channel on and 0 turns it off
    public void InitializeSoundManager(int fxState, int musicState)
    {
        fxOn = fxState == 1;
        musicOn = musicState == 1;
    }

    public void AddLoopSound(GameObject holder, string clip, bool loop, bool isMusic)
    {
        AudioSource source = AddSource(holder, clip, loop);
        // isMusic picks both the switch that sets mute and the list the source joins.
        source.mute = isMusic ? !musicOn : !fxOn;
        (isMusic ? musicSources : fxSources).Add(source);
    }

    public void AddFxSound(GameObject holder, string clip, bool loop)
    {
        AudioSource source = AddSource(holder, clip, loop);
        source.mute = !fxOn;
        fxSources.Add(source);
        // A single effect removes its source when the clip is over
        if (!loop)
        {
            // Destroy with a delay equal to the clip's length removes the source once the clip is
            // over; a missing clip gives a delay of 0, and the destroyed source stays in fxSources
            // until Mute clears it.
            Destroy(source, source.clip != null ? source.clip.length : 0);
        }
    }

    AudioSource AddSource(GameObject holder, string clip, bool loop)
    {
        AudioSource source = holder.AddComponent<AudioSource>();
        source.clip = Resources.Load<AudioClip>(clip);
        source.loop = loop;
        source.Play();
        return source;
    }

    public void ChangeFxState(int state)
    {
        fxOn = state == 1;
        Mute(fxSources, !fxOn);
    }

    public void ChangeMusicState(int state)
    {
        musicOn = state == 1;
        Mute(musicSources, !musicOn);
    }

    void Mute(List<AudioSource> sources, bool mute)
    {
        // Unity reports destroyed components as null, so this drops effect sources already removed
        // after playing.
        sources.RemoveAll(source => source == null);
        foreach (AudioSource source in sources)
        {
            source.mute = mute;
        }
    }

    // Fades the music loops out, then stops them
    public void FadeOutLoop()
    {
        StartCoroutine(FadeOut());
    }

    IEnumerator FadeOut()
    {
        // The copy keeps sources added during the fade out of it; unscaled time lets the fade run
        // even while timeScale is 0. Halfway, at elapsed 0.5 of 1 second, each volume is 0.5.
        List<AudioSource> sources = new List<AudioSource>(musicSources);
        for (float elapsed = 0; elapsed < fadeOutTime; elapsed += Time.unscaledDeltaTime)
        {
            foreach (AudioSource source in sources)
            {
                if (source != null)
                    source.volume = 1 - elapsed / fadeOutTime;
            }
            yield return null;
        }
        foreach (AudioSource source in sources)
        {
            if (source != null)
            {
                source.Stop();
                source.volume = 0;
            }
        }
    }
}
