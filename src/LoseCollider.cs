/*
 * Ends a run when a spikes-ball object enters this trigger: it posts the best speed to a
 * leaderboard, resets the point spawner, saves state and counts runs toward a goal picked at
 * random as 6 or 7, showing a video ad when that goal is reached and an ad is ready.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class LoseCollider : MonoBehaviour
{
    public static int lost;
    private int adsShower;

    void Start()
    {
        lost = 0;
        if (!PlayerPrefs.HasKey("Goal"))
        {
            PlayerPrefs.SetInt("Goal", Random.Range(6, 8));
        }
    }

    void OnTriggerEnter2D(Collider2D trigger)
    {
        if (trigger.CompareTag("spikes-ball"))
        {
            lost = 1;
            // Scaling by 10000 before the int cast keeps about four decimals of the speed.
            PlayGamesScript.AddScoreToLeaderboard("LEADERBOARD_ID_SPEED", (int)(SaveManager.Instance.state.highscoreB*10000));

            adsShower = PlayerPrefs.GetInt("Ads", adsShower);
            adsShower++;
            PlayerPrefs.SetInt("Ads", adsShower);

            PointsSpawner.maxPoints = 0;
            FollowBall.areaEnter = false;

            SaveManager.Instance.Save();

            if (adsShower >= PlayerPrefs.GetInt("Goal") && Advertisement.IsReady("video"))
            {
                adsShower = 0;
                PlayerPrefs.SetInt("Goal", Random.Range(6, 8));
                PlayerPrefs.SetInt("Ads", adsShower);
                Advertisement.Show("video");
                
            }
        }
    }
}
