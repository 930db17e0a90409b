/*
 * Replaces the current scene with the one whose name is passed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelManager : MonoBehaviour {

	public LevelManager(){
	}

	public void LoadLevel (string name){
		SceneManager.LoadScene (name);
	}
}
