/*
 * Runs an endless wave loop in a coroutine started from Start. Each pass shows PREPARE and waits
 * prepareTime seconds, then shows the wave number, zeroes InGameController's kill and spawn
 * counters and raises its wave-changed event. It then checks once a frame until enemyKills reaches
 * enemiesOnCurrentWave, raises the between-waves popup and waits out that popup's duration.
 * StopGeneratingWaves ends the loop by stopping every coroutine on this component.
 */
using System.Collections;
using UnityEngine;

public delegate void InfoTextWave(string text, bool destroy);

/*	Generates the waves until StopGeneratingWaves; the enemies count the kills */
public class WavesController : MonoBehaviour
{
    public static event InfoTextWave onInfoTextWave;

    public static void TriggerInfoTextWaveEvent(string text, bool destroy)
    {
        if (onInfoTextWave != null)
            onInfoTextWave(text, destroy);
    }

    public int currentWave;
    public float prepareTime = 3f;

    void Start()
    {
        StartCoroutine(GenerateWaves());
    }

    IEnumerator GenerateWaves()
    {
        while (true)
        {
            // currentWave starts at 0 and is raised before each PREPARE, so the first wave shows
            // as WAVE 1.
            currentWave++;
            TriggerInfoTextWaveEvent("PREPARE", false);
            yield return new WaitForSeconds(prepareTime);

            TriggerInfoTextWaveEvent("WAVE " + currentWave, true);
            InGameController.enemyKills = 0;
            InGameController.totalEnemyOnWave = 0;
            InGameController.TriggerWaveChangedEvent();

            // With enemiesOnCurrentWave at 0, the popup is raised in the same frame as the wave
            // text.
            while (InGameController.enemyKills < InGameController.enemiesOnCurrentWave)
            {
                yield return null;
            }

            InGameController.TriggerShowPopupBetweenWavesEvent(currentWave);
            yield return new WaitForSeconds(FindObjectOfType<InGameController>().popupBetweenWaves.duration);
        }
    }

    public void StopGeneratingWaves()
    {
        StopAllCoroutines();
    }
}
