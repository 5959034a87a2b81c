/*
 * Drives a test screen for the ranking flow. On wake it looks up the device address, then either
 * creates a new server user when the saved userID is still 0, or checks the saved one. Its OnGUI
 * buttons request the level rank and the global game rank, show the rank-up banner, or open the
 * rank cover in its main-screen or in-game mode.
 */
using UnityEngine;
using XQPlugins;

public class ExampleRank : MonoBehaviour {

	void Awake() {
		XQDeviceInfo.instance.getAddress ();

		Debug.LogError("AspNetSave.instance.userID = " + AspNetSave.instance.userID);
		if(AspNetSave.instance.userID == 0) {	//start with no data
			AspNet.instance.TELDAVEL_GenerateUser();
		} else {
			AspNet.instance.TELDAVEL_CheckUser(AspNetSave.instance.userID);
		}
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnGUI() {
		if(GUI.Button(new Rect(Screen.width * 0.5f - 100, Screen.height * 0.1f, 200, 30), "进入游戏")) {
			AspNet.instance.TELDAVEL_RankOfLevel(AspNetSave.instance.userID, GameConfig.nLevel);
			AspNet.instance.TELDAVEL_RankOfGame(AspNetSave.instance.userID, "global");
		}
		
		// This button has an empty body and does nothing when pressed.
		if(GUI.Button(new Rect(Screen.width * 0.5f - 100, Screen.height * 0.2f, 200, 30), "游戏过关,得分随机")) {
		}

		if(GUI.Button(new Rect(Screen.width * 0.5f - 100, Screen.height * 0.3f, 200, 30), "排名上升！！！")) {
			PopUpRankBanner.instance.showLayer(PopUpRankBanner.RankBannerType.LevelUpAuto);
		}
		
		if(GUI.Button(new Rect(Screen.width * 0.5f - 100, Screen.height * 0.4f, 200, 30), "(主界面 - 点击排行榜)")) {
			PopUpRank_Cover.instance.showLayer(PopUpRankBanner.RankBannerType.OpenInMain);
		}
		
		if(GUI.Button (new Rect (Screen.width * 0.5f - 100, Screen.height * 0.5f, 200, 30), "(游戏中 - 点击排行榜)")){
			PopUpRank_Cover.instance.showLayer(PopUpRankBanner.RankBannerType.OpenInGame);
		}
	}
}
