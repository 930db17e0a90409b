using UnityEngine;
using UnityEngine.Advertisements;

public class LoseCollider : MonoBehaviour
{
    public static int hehe;
    private int adsShower;

    void Start()
    {
        hehe = 0;
        if (!PlayerPrefs.HasKey("Goal"))
        {
            PlayerPrefs.SetInt("Goal", Random.Range(6, 8));
        }
    }

    void OnTriggerEnter2D(Collider2D trigger)
    {
        if (trigger.CompareTag("spikes-ball"))
        {
            hehe = 1;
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
