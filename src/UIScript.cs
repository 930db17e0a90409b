/*
 * Exposes the static Play Games screens as instance methods other components can call.
 */
using UnityEngine;

public class UIScript : MonoBehaviour
{

	public void ShowAchivements(){
		PlayGamesScript.ShowAchivementsUI();
	}

	public void ShowLeaderboards(){
			PlayGamesScript.ShowLeaderboardsUI ();
	}
}
