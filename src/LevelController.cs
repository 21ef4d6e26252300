/*
 * Keeps level-wide state in static fields: the newest instance, score per level, the boss-wave
 * flag and the current boss, plus a score event raised through TriggerScoreChangedEvent. Awake
 * resets the score and the boss flag whenever a level starts.
 */
using UnityEngine;

public delegate void ScoreChanged(float score);

/*	State of the level that is being played */
public class LevelController : MonoBehaviour
{
    public static LevelController instance;

    public static event ScoreChanged onScoreChanged;

    public static void TriggerScoreChangedEvent(float score)
    {
        if (onScoreChanged != null)
            onScoreChanged(score);
    }

    public static int scorePerLevel;
    public static bool isBossWave;
    public static Enemy currentBoss;

    [SerializeField] private GameObject player;

    void Awake()
    {
        instance = this;
        scorePerLevel = 0;
        isBossWave = false;
    }

    public GameObject GetCurrentPlayer()
    {
        return player;
    }

    public void PauseGame()
    {
        // A timeScale of 0 stops scaled time; SoundController's fade uses unscaled time, so it
        // keeps running.
        Time.timeScale = 0;
    }
}
