/*
 * Freezes game time once LoseCollider.lost equals 1 and sets GameIsPaused; Start and OnDestroy set
 * the time scale back to 1.
 */
using UnityEngine;

public class LoseMenu : MonoBehaviour
{
    public static bool GameIsPaused = false;

    void Start()
    {
        GameIsPaused = false;
        Time.timeScale = 1f;
    }

    void Update()
    {
        if (LoseCollider.lost == 1)
        {
            GameIsPaused = true;
            Time.timeScale = 0f;
        }
    }

    void OnDestroy()
    {
        Time.timeScale = 1f;
    }
}
