using UnityEngine;
using System;
using BestHTTP;

/// <summary>
/// Leaderboard client: sends GETs to aspURL with an Action query. Created on first access and kept
/// across scene loads.
/// </summary>
public class AspNet : MonoBehaviour {

	public static string aspURL = "http://127.0.0.1:8090/Leaderboard.aspx";

	private static AspNet _instance = null;
	public static AspNet instance {
		get {
			if (_instance == null) {
				_instance = new GameObject("AspNet").AddComponent<AspNet>();
				DontDestroyOnLoad(_instance);
			}
			return _instance;
		}
	}

	/// <summary>
	/// False until a user is generated or checked; false again when any request fails.
	/// </summary>
	private bool m_UserIsValid = false;
	public bool UserIsValid {
		get {
			return m_UserIsValid;
		}
	}

	private void SendHttp(string action, OnRequestFinishedDelegate CB) {
		string nUrl = aspURL + "?Action=" + action;
		Debug.Log(nUrl);
		XQPlugins.XQADNet.instance.SendHttp(nUrl, CB);
	}

	/// <summary>
	/// The answer text of a finished request, or null after a failed one (the user is then no
	/// longer valid).
	/// </summary>
	private string answerOf(HTTPRequest request, HTTPResponse response) {
		if (request.State != HTTPRequestStates.Finished || response == null) {
			Debug.LogError("AspNet request failed: " + request.State);
			m_UserIsValid = false;
			return null;
		}
		return response.DataAsText.Trim();
	}

	public void TELDAVEL_GenerateUser() {
		SendHttp("generate_user", GenerateUserCB);
	}

	void GenerateUserCB(HTTPRequest request, HTTPResponse response) {
		string str = answerOf(request, response);
		int userID;
		if (str != null && int.TryParse(str, out userID) && userID > 0) {
			AspNetSave.instance.userID = userID;
			m_UserIsValid = true;
		}
	}

	/// <summary>
	/// A user the server does not know is replaced by a new one.
	/// </summary>
	public void TELDAVEL_CheckUser(int userID) {
		SendHttp("check_user&userid=" + userID, CheckUserCB);
	}

	void CheckUserCB(HTTPRequest request, HTTPResponse response) {
		string str = answerOf(request, response);
		if (str == null) {
			return;
		}
		if (str == "1") {
			m_UserIsValid = true;
		} else {
			TELDAVEL_GenerateUser();
		}
	}

	/// <summary>
	/// The banner takes the earlier rank before the new one is saved.
	/// </summary>
	public void TELDAVEL_RankOfLevel(int userID, int level) {
		SendHttp("rank_of_level&userid=" + userID + "&level=" + level, (request, response) => {
			string str = answerOf(request, response);
			if (str == null) {
				return;
			}
			if (PopUpRankBanner.instance) {
				PopUpRankBanner.instance.updateDefaultValue();
			}
			// 0 is the answer for an unknown user: no rank.
			int rank;
			if (int.TryParse(str, out rank) && rank > 0) {
				AspNetSave.instance.setRankOfLevel(level, rank);
			}
		});
	}

	/// <summary>
	/// type is global, country, province or city; the answer goes to the rank cover.
	/// </summary>
	public void TELDAVEL_RankOfGame(int userID, string type) {
		SendHttp("rank_of_game&userid=" + userID + "&type=" + type, (request, response) => {
			string str = answerOf(request, response);
			if (str == null) {
				return;
			}
			if (PopUpRank_Cover.instance) {
				PopUpRank_Cover.instance.callback_GameRank(str);
			}
		});
	}

	public void LSK_UpdateUser(int userID, string country, string province, string city, int score) {
		SendHttp("update_user&userid=" + userID
			+ "&country=" + Uri.EscapeDataString(country)
			+ "&province=" + Uri.EscapeDataString(province)
			+ "&city=" + Uri.EscapeDataString(city)
			+ "&score=" + score, (request, response) => {
			answerOf(request, response);
		});
	}
}
