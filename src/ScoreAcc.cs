/*
 * Shows the ball's shared speed as a four-decimal score every 0.01 s once a 2.6 s start delay has
 * passed, raises the saved highscoreB when it is beaten, and unlocks speed achievements at
 * thresholds 3, 5, 7, 9, 11 and 13. The rounded value is also published through the static score
 * field.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ScoreAcc : MonoBehaviour
{
    private static float scoreAcc;
    public Text ScoreText;
    private static float speed;
    bool AfterCorutine;

    private float timer = 0f;

    /// <summary>
    /// Highscore read from saved state at start, before this run can raise it.
    /// </summary>
    public static float tempHigh;
    public static float score;

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(WaitForIt());
        tempHigh = SaveManager.Instance.state.highscoreB;
    }

    void Update()
    {
        speed = Ball.velocity;
        timer += Time.deltaTime;

        if (timer > 0.01f && AfterCorutine)
        {
            scoreAcc = speed;
            // Rounds to four decimals, so 2.345678 becomes 2.3457.
            scoreAcc = Mathf.Round(scoreAcc * 10000.0f) / 10000.0f;
            ScoreText.text = scoreAcc.ToString("F4");
            timer = 0f;
        }

        // scoreAcc only changes inside the timed block above, so the checks below use the last
        // displayed value.
        if (scoreAcc > SaveManager.Instance.state.highscoreB)
        {
            SaveManager.Instance.state.highscoreB = scoreAcc;
        }

        if(scoreAcc > 3){
            PlayGamesScript.UnlockAchivements("ACHIEVEMENT_ID_SPEED_3");
        }
        if(scoreAcc > 5){
            
            PlayGamesScript.UnlockAchivements("ACHIEVEMENT_ID_SPEED_5");
        }
        if(scoreAcc > 7){
            
            PlayGamesScript.UnlockAchivements("ACHIEVEMENT_ID_SPEED_7");
        }
        if(scoreAcc > 9){
            
            PlayGamesScript.UnlockAchivements("ACHIEVEMENT_ID_SPEED_9");
        }
        if(scoreAcc > 11){
            
            PlayGamesScript.UnlockAchivements("ACHIEVEMENT_ID_SPEED_11");
        }
        if(scoreAcc > 13){
            PlayGamesScript.UnlockAchivements("ACHIEVEMENT_ID_SPEED_13");
        }
        score = scoreAcc;
    }

    IEnumerator WaitForIt()
    {
        yield return new WaitForSeconds(2.6f);
        AfterCorutine = true;
    }
}
