/*
 * Opens the leaderboard screen when the attached button is clicked.
 */
using UnityEngine;

public class LeaderboardButton : MonoBehaviour
{
    public void HandleClick()
    {
        AchievementsGoogle.ShowLeaderbord();
    }
}
