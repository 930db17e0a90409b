using UnityEngine;
using UnityEngine.UI;

public class ScoreTemp : MonoBehaviour
{
    // Start is called before the first frame update
    public Text starsText;

    void Start()
    {
        starsText.text = SaveManager.Instance.state.stars.ToString();
        // Saving at scene start stores stars collected earlier.
        SaveManager.Instance.Save();
    }
}
