/*
 * Opens the achievement screen when the attached button is clicked.
 */
using UnityEngine;

public class AchievementButton : MonoBehaviour
{
    public void HandleClick()
    {
        AchievementsGoogle.ShowAchievements();
    }
}
