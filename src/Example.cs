/*
 * Builds an on-screen test panel whose buttons each call one method on a plugin singleton reached
 * through its static instance property. Awake reads the statistics and social singletons once at
 * startup. OnGUI then redraws five side-by-side columns every GUI event: banner, interstitial,
 * video, share, and rating or other actions. Nothing is stored between frames, so a button acts
 * only during the event in which it is clicked.
 */
using XQPlugins;
using UnityEngine;

public class Example : MonoBehaviour {
	
	/// <summary>
	/// Awake runs before OnGUI, so both instance properties have been read before any button can be
	/// pressed.
	/// </summary>
	void Awake () {
		XQUmengStatistics um = XQUmengStatistics.instance;
		XQUMengSocial sm = XQUMengSocial.instance;
	}

	/// <summary>
	/// Unity can call OnGUI several times per frame. GUILayout.Button returns true only for the
	/// event that completes a click, so each plugin call runs once per press.
	/// </summary>
	void OnGUI () {

		// ---------banner area----------
		GUILayout.BeginArea(new Rect(Screen.width*0, Screen.height * 0, Screen.width * 0.2f, Screen.height * 0.5f));	
		// Each column is a fifth of the screen wide and starts at 0, 0.2, 0.4, 0.6 or 0.8 of the
		// width. On a 1000-pixel-wide screen this one spans x 0 to 200, and it is half the screen
		// tall.
		GUILayout.Label("Banner", GUILayout.MinWidth(Screen.width * 0.1f),GUILayout.MinHeight(Screen.height*0.1f));
		if(GUILayout.Button("初始化", GUILayout.MinWidth(Screen.width * 0.1f),GUILayout.MinHeight(Screen.height*0.1f))){
			XQBanner.instance.initAD();	
		}
		if(GUILayout.Button("展示", GUILayout.MinWidth(Screen.width * 0.1f),GUILayout.MinHeight(Screen.height*0.1f))){
			XQBanner.instance.showAD();
		}
		if (GUILayout.Button ("隐藏", GUILayout.MinWidth (Screen.width * 0.1f), GUILayout.MinHeight (Screen.height * 0.1f))) {
			XQBanner.instance.hideAD();
		}
		GUILayout.EndArea();


		// The interstitial's init, request and show calls are separate buttons, so the tester
		// chooses when each runs.
		GUILayout.BeginArea(new Rect(Screen.width * 0.2f, Screen.height * 0, Screen.width * 0.2f, Screen.height * 0.5f));	
		GUILayout.Label("Insert", GUILayout.MinWidth(Screen.width * 0.1f),GUILayout.MinHeight(Screen.height*0.1f));
		if(GUILayout.Button("初始化", GUILayout.MinWidth(Screen.width * 0.1f),GUILayout.MinHeight(Screen.height*0.1f))){
			XQInsert.instance.initAD();	}
		if(GUILayout.Button("请求", GUILayout.MinWidth(Screen.width * 0.1f),GUILayout.MinHeight(Screen.height*0.1f))){
			XQInsert.instance.requestAD();
		}
		if(GUILayout.Button("展示", GUILayout.MinWidth(Screen.width * 0.1f),GUILayout.MinHeight(Screen.height*0.1f))){
			XQInsert.instance.showAD();
		}
		GUILayout.EndArea();

		GUILayout.BeginArea(new Rect(Screen.width * 0.4f, Screen.height * 0, Screen.width * 0.2f, Screen.height * 0.5f));	
		GUILayout.Label("Vedio", GUILayout.MinWidth(Screen.width * 0.1f),GUILayout.MinHeight(Screen.height*0.1f));
		if(GUILayout.Button("初始化", GUILayout.MinWidth(Screen.width * 0.1f),GUILayout.MinHeight(Screen.height*0.1f))){
			XQVedio.instance.initAD();
		}
		if (GUILayout.Button ("展示Reilve", GUILayout.MinWidth (Screen.width * 0.1f), GUILayout.MinHeight (Screen.height * 0.1f))) {
			XQVedio.instance.playADOfRelive();
		}
		if (GUILayout.Button ("展示Unlock", GUILayout.MinWidth (Screen.width * 0.1f), GUILayout.MinHeight (Screen.height * 0.1f))) {
			XQVedio.instance.playADOfUnLock(1);
		}
		GUILayout.EndArea();


		// The share and Other columns use the full screen height rather than half, leaving room
		// for more buttons.
		GUILayout.BeginArea(new Rect(Screen.width * 0.6f, Screen.height * 0, Screen.width * 0.2f, Screen.height));
		GUILayout.Label("UMeng", GUILayout.MinWidth(Screen.width * 0.1f),GUILayout.MinHeight(Screen.height*0.1f));
		if(GUILayout.Button("打开分享面板", GUILayout.MinWidth(Screen.width * 0.1f),GUILayout.MinHeight(Screen.height*0.1f))){
			XQUMengSocial.instance.openShare("面板分享测试",false);
		}
		if(GUILayout.Button("分享-QQ", GUILayout.MinWidth(Screen.width * 0.1f),GUILayout.MinHeight(Screen.height*0.1f))){
			// openShareWithType picks the share target from a SocialType value and passes the same
			// text for every target.
			XQUMengSocial.instance.openShareWithType(SocialType.Type_QQ,"分享测试");	
		}
		if(GUILayout.Button("分享-Wechat", GUILayout.MinWidth(Screen.width * 0.1f),GUILayout.MinHeight(Screen.height*0.1f))){
			XQUMengSocial.instance.openShareWithType(SocialType.Type_WeChat,"分享测试");
		}
		if(GUILayout.Button("分享-Facebook", GUILayout.MinWidth(Screen.width * 0.1f),GUILayout.MinHeight(Screen.height*0.1f))){
			XQUMengSocial.instance.openShareWithType(SocialType.Type_Facebook,"分享测试");
		}
		if(GUILayout.Button("分享-Twitter", GUILayout.MinWidth(Screen.width * 0.1f),GUILayout.MinHeight(Screen.height*0.1f))){
			XQUMengSocial.instance.openShareWithType(SocialType.Type_Twitter,"分享测试");
		}

		GUILayout.EndArea();

		GUILayout.BeginArea(new Rect(Screen.width * 0.8f, Screen.height * 0, Screen.width * 0.2f, Screen.height));
		GUILayout.Label("Other", GUILayout.MinWidth(Screen.width * 0.1f),GUILayout.MinHeight(Screen.height*0.1f));
		if(GUILayout.Button("评价", GUILayout.MinWidth(Screen.width * 0.1f),GUILayout.MinHeight(Screen.height*0.1f))){
			XQPopUpRate.instance.openRate();
		}
		if(GUILayout.Button("打开itunes链接", GUILayout.MinWidth(Screen.width * 0.1f),GUILayout.MinHeight(Screen.height*0.1f))){
			XQPopUpRate.instance.openiTunesLink("YOUR_ITUNES_APP_ID");
		}
		if(GUILayout.Button("MoreGames", GUILayout.MinWidth(Screen.width * 0.1f),GUILayout.MinHeight(Screen.height*0.1f))){
			XQPopUpRate.instance.openMoreGame("www.baidu.com");
		}
		// Every BeginArea must be closed by EndArea before the next one opens, or GUILayout's area
		// stack is left unbalanced.
		GUILayout.EndArea();
	}
}
