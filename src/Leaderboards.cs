using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

/// <summary>
/// Single persistent instance; extra copies stay alive but are never assigned to current.
/// </summary>
public class Leaderboards : MonoBehaviour {

	public static Leaderboards current;

	string LeaderbordId = "LEADERBOARD_ID";
	bool ShowLeaderbordsAfterLogin = false;
	bool isInit = false;

	static Action<bool> anw;

	void Awake(){
		if (current == null) {
			current = this;
			DontDestroyOnLoad (this);
		}
	}

	public void OnLoggedIn(){
		if(ShowLeaderbordsAfterLogin){
			ShowLeaderbordsAfterLogin = false;
			ShowLeaderboards();
		}
	}

	public void ShowLeaderboards(){
	}

	/// <summary>
	/// Reports only on iOS with a signed-in local user, and only once isInit is true.
	/// </summary>
	public void SubmitLeaderBoardScore(){

		if(!isInit) return;

		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			if (Social.localUser.authenticated) {
				Social.ReportScore(ScoreManager.instance ().GetTotalCollectedStars (), LeaderbordId, (bool success) => { });
			}
		}
	}
}
