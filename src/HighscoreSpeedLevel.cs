using UnityEngine;
using UnityEngine.UI;

public class HighscoreSpeedLevel : MonoBehaviour
{
    // Start is called before the first frame update
    public Text HighScoreTextB;

    void Start()
    {
        // Shows the saved highest speed once, at scene start; it does not refresh.
        HighScoreTextB.text = "HIGHEST SPEED: "+SaveManager.Instance.state.highscoreB;
    }
}
