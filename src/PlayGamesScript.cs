/*
 * Wraps Google Play Games sign-in, achievements and leaderboards in static calls. Awake configures
 * and activates the platform, then starts authentication, only if the user is unauthenticated and
 * the saved loggedIn flag is false. The achievement and leaderboard methods act only when the
 * local user is authenticated; the two UI methods start sign-in instead.
 */
using UnityEngine;

using GooglePlayGames;
using GooglePlayGames.BasicApi;

using UnityEngine.UI;

public class PlayGamesScript : MonoBehaviour {

	// Use this for initialization
	void Awake () {

		if (!Social.localUser.authenticated && !SaveManager.Instance.state.loggedIn) {

			PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().Build ();

			PlayGamesPlatform.InitializeInstance (config);
			PlayGamesPlatform.DebugLogEnabled = true;
			// Activating makes Play Games the Social platform, so the Social calls below go
			// through it.
			PlayGamesPlatform.Activate ();

			Social.localUser.Authenticate (SignInCallback);

			// Set when authentication is requested, not on success, so later Awake calls skip
			// setup whatever the result.
			SaveManager.Instance.state.loggedIn = true;
		}
	}


	public static void SignIn(){
		if (!Social.localUser.authenticated) {

			Social.localUser.Authenticate (SignInCallback);
		} 
	}
	public static void SignInCallback(bool success) {
		if (success) {
			Debug.Log ("RYou've successfully logged in");
		} else {
			Debug.Log ("Login failed for some reason");
		}
	}

	public static void UnlockAchivements(string id){
		if (PlayGamesPlatform.Instance.localUser.authenticated) {

			// Reporting 100 percent progress unlocks the achievement; the result is ignored.
			Social.ReportProgress (id, 100.0f, (bool success) => {
			});
		}

	}

	public static void IncrementAchivement(string id, int stepsToIncrement){
		if(PlayGamesPlatform.Instance.localUser.authenticated){

			// Adds steps to an incremental achievement's progress; the result is ignored.
			PlayGamesPlatform.Instance.IncrementAchievement(id, stepsToIncrement, (bool success) => {
			});
			
		}
	}
		
	public static void ShowAchivementsUI(){
		if (PlayGamesPlatform.Instance.localUser.authenticated) {
			PlayGamesPlatform.Instance.ShowAchievementsUI ();
		} else {
			SignIn ();
		}
	}

	public static void AddScoreToLeaderboard(string leaderboardId, long score){
		if(PlayGamesPlatform.Instance.localUser.authenticated){

			Social.ReportScore (score, leaderboardId, (bool success) => {
				if(success){
					Debug.Log ("Reported score successfully");
				} else {
					Debug.Log ("Failed to report score");
				}				
			});
		
		}
	}

	public static void ShowLeaderboardsUI(){
		if (PlayGamesPlatform.Instance.localUser.authenticated) {
			Social.ShowLeaderboardUI ();
		} else {
			SignIn ();
		}
	}
}
