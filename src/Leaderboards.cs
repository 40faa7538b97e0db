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

	void Start(){
		SignIn();
	}

	/// <summary>
	/// Signs the local user in; on success isInit is set and OnLoggedIn is called.
	/// </summary>
	void SignIn(){
		Social.localUser.Authenticate((bool success) => {
			if (success) {
				isInit = true;
				OnLoggedIn();
			}
		});
	}

	public void OnLoggedIn(){
		if(ShowLeaderbordsAfterLogin){
			ShowLeaderbordsAfterLogin = false;
			ShowLeaderboards();
		}
	}

	/// <summary>
	/// Before sign-in, the leaderboard is shown once OnLoggedIn is called.
	/// </summary>
	public void ShowLeaderboards(){
		if (isInit && Social.localUser.authenticated) {
			Social.ShowLeaderboardUI();
		} else {
			ShowLeaderbordsAfterLogin = true;
			SignIn();
		}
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
