/*
 * Reports an achievement as fully complete, with progress 100.0, under its enum member's name and
 * logs whether that succeeded, or opens the platform's achievements view.
 */
using UnityEngine;

/*	Reports the achievements to the social platform */
public class AchievementsManager : MonoBehaviour
{
    public void SubmitAchievement(AchievementName achievement)
    {
        Social.ReportProgress(achievement.ToString(), 100.0, success => Debug.Log(achievement + " reported: " + success));
    }

    public void CheckAchievements()
    {
        Social.ShowAchievementsUI();
    }
}
