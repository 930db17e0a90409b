/*
 * Keeps the first music object alive across scenes if saved volume is on; every other copy
 * destroys itself.
 */
using UnityEngine;

public class MusicPlayer : MonoBehaviour
{
    static MusicPlayer instance = null;
    
    void Awake()
    {
        if(instance == null && SaveManager.Instance.state.volume == true)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }
}
