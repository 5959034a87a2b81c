/*
 * Runs a banner that slides in from the bottom for the main-screen and in-game cases, or from the
 * top after a level, and slides out through OnColse. m_RankLevelLast, taken by updateDefaultValue,
 * and m_RankLevelCur, read from AspNetSave, feed a count-down in rankup when the level rank
 * improved. AspNetSave.instance.enablePost steers the flow: OnPost sets it, and callback_hidelayer
 * then opens PopUpRank_Cover for the main and in-game cases once the slide-out ends.
 */
using UnityEngine;

public class PopUpRankBanner : MonoBehaviour {

	private RankBannerType m_RankBannerType;

	private static PopUpRankBanner _instance;
	public static PopUpRankBanner instance {
		get {
			return _instance;
		}
	}

	/// <summary>
	/// int.MaxValue marks "no rank known"; the count-down runs only when neither value holds this
	/// mark.
	/// </summary>
	private int m_RankLevelLast = int.MaxValue;
	private int m_RankLevelCur = int.MaxValue;

	public BoxCollider m_BoxColliderColse;
	public GameObject m_gameObjectBanner;
	public GameObject m_GameObjectRankUp;
	public UIButton m_ButtonShare;
	public UILabel m_LabelRank;

	public GameObject m_GameObjectPost;
	public UIButton		m_ButtonPost;
	public UISprite		m_SpritePost;

	/// <summary>
	/// Step by which rankup lowers the shown rank on each tick; it is always at least 1.
	/// </summary>
	private int speed;
	private int rankcur;
	
	/// <summary>
	/// Duration in seconds of every slide and fade in this class.
	/// </summary>
	private const float TIME = 0.2f;
	
	void Awake() {
		_instance = this;

		UIEventListener.Get(m_ButtonShare.gameObject).onClick += OnShare;
		UIEventListener.Get(m_ButtonPost.gameObject).onClick += OnPost;
		UIEventListener.Get(m_BoxColliderColse.gameObject).onClick += OnColse;

		m_BoxColliderColse.gameObject.SetActive(false);
		m_gameObjectBanner.SetActive(false);


		if (GameConfig.nLanguage == GameConfig.Language.CN)
		{
			m_SpritePost.spriteName = "EnableToPost_CN";
		}
		else
		{
			m_SpritePost.spriteName = "EnableToPost_EN";
		}
	}
	
	private void OnShare(GameObject obj) {
		Debug.LogError ("这里需要调用分享");
	}
	
	private void OnPost(GameObject obj) {
		// Enabling post here lets the level-up case go on to count the ranks already stored;
		// the current one is read from the save, as showLayer does, and nothing is fetched again.
		AspNetSave.instance.enablePost = true;

		switch (m_RankBannerType) {
		case RankBannerType.OpenInMain:
			OnColse(null);
			break;
		case RankBannerType.OpenInGame:
			OnColse(null);
			break;
		case RankBannerType.LevelUpAuto :
		{
			m_RankLevelCur = AspNetSave.instance.getRankOfLevel (GameConfig.nLevel);
			if((m_RankLevelCur != int.MaxValue) && (m_RankLevelLast != int.MaxValue))
			{
				int dis = m_RankLevelLast - m_RankLevelCur;
				if(dis > 0)
				{
					speed = dis / 30;
					if(speed < 1)
						speed = 1;
					
					m_LabelRank.text = "" + m_RankLevelLast;
					rankcur = m_RankLevelLast;
					
					m_GameObjectRankUp.SetActive(true);
					m_GameObjectPost.SetActive(false);
					
					callback_showlayerRankUp();
				}
				else {
					OnColse(null);
				}
			}
			else {
				OnColse(null);
			}
		}
			break;
		}
	}
	
	public void OnColse(GameObject obj) {
		if(XQPlugins.XQMoreGame.instance)
			XQPlugins.XQMoreGame.instance.show();

		#region 关闭
		UIRoot root = transform.root.GetComponent<UIRoot>();
		
		// Slides the banner below the bottom edge for every banner type, and callback_hidelayer
		// runs when the tween finishes.
		TweenPosition p = TweenPosition.Begin (m_gameObjectBanner, TIME, new Vector3 (0, -root.activeHeight / 2 - 45, 0));
		p.eventReceiver = null;
		
		TweenAlpha a = TweenAlpha.Begin (m_BoxColliderColse.gameObject, TIME, 0f);
		
		p.eventReceiver = gameObject;
		p.callWhenFinished = "callback_hidelayer";
		#endregion
	}
	
	/// <summary>
	/// Call this before the new result is saved. If it runs after, last and current read the same
	/// stored rank, the difference is 0, and no count runs.
	/// </summary>
	public void updateDefaultValue() {
		m_RankLevelLast = AspNetSave.instance.getRankOfLevel (GameConfig.nLevel);		//取历史值
		m_RankLevelCur = int.MaxValue;
		Debug.LogError(" ------ m_RankLevelLast = " + GameConfig.nLevel + " " + m_RankLevelLast);
	}

	public void showLayer(RankBannerType type)
	{
		if (!this.gameObject.activeSelf) {
			this.gameObject.SetActive(true);
		}

		m_RankBannerType = type;

		switch (type) {
		case RankBannerType.OpenInMain:
		{
			{
				m_gameObjectBanner.SetActive(true);
				
				UIRoot root = transform.root.GetComponent<UIRoot>();
				m_gameObjectBanner.transform.localPosition = new Vector3(0, -root.activeHeight / 2 - 45, 0);
				
				// Moves from 45 below the bottom edge to 55 above it; for example, with
				// activeHeight 640 the y goes from -365 to -265.
				TweenPosition p1 = TweenPosition.Begin (m_gameObjectBanner, TIME, new Vector3 (0, -root.activeHeight / 2 + 45 + 10, 0));   	//头部控制板的滑动
				p1.from = new Vector3(0, -root.activeHeight / 2 - 45, 0);
				p1.eventReceiver = null;
				
				m_BoxColliderColse.gameObject.SetActive(true);
				m_BoxColliderColse.GetComponent<UISprite>().alpha = 0;
				TweenAlpha a = TweenAlpha.Begin (m_BoxColliderColse.gameObject, TIME, 1f);							//透明背景
				a.from = 0;
				p1.eventReceiver = null;
			}
			
			m_GameObjectRankUp.SetActive(false);
			m_GameObjectPost.SetActive(true);
		}
			break;
		case RankBannerType.OpenInGame:
		{
			{
				m_gameObjectBanner.SetActive(true);
				
				UIRoot root = transform.root.GetComponent<UIRoot>();
				m_gameObjectBanner.transform.localPosition = new Vector3(0, -root.activeHeight / 2 - 45, 0);
				
				TweenPosition p1 = TweenPosition.Begin (m_gameObjectBanner, TIME, new Vector3 (0, -root.activeHeight / 2 + 45 + 10, 0));
				p1.from = new Vector3(0, -root.activeHeight / 2 - 45, 0);
				p1.eventReceiver = null;
			}
			
			m_GameObjectRankUp.SetActive(false);
			m_GameObjectPost.SetActive(true);
		}
			break;
		case RankBannerType.LevelUpAuto:
		{
			// Before posting is enabled, the banner only offers the post button and slides in from
			// above the top edge.
			if(!AspNetSave.instance.enablePost)
			{
				m_gameObjectBanner.SetActive(true);
				
				UIRoot root = transform.root.GetComponent<UIRoot>();
				m_gameObjectBanner.transform.localPosition = new Vector3(0, root.activeHeight / 2 + 45, 0);
				
				TweenPosition p1 = TweenPosition.Begin (m_gameObjectBanner, TIME, new Vector3 (0, root.activeHeight / 2 - 45 + 10, 0));
				p1.from = new Vector3(0, root.activeHeight / 2 + 45, 0);
				p1.eventReceiver = null;
				
				m_GameObjectRankUp.SetActive(false);
				m_GameObjectPost.SetActive(true);
			}
			else
			{
				m_RankLevelCur = AspNetSave.instance.getRankOfLevel (GameConfig.nLevel);
				Debug.LogError(" m_RankLevelCur =" + m_RankLevelCur);
				Debug.LogError(" m_RankLevelLast =" + m_RankLevelLast);
				
				if((m_RankLevelCur != int.MaxValue) && (m_RankLevelLast != int.MaxValue))
				{
					// For example, a last rank of 100 and a current rank of 40 give dis 60 and
					// speed 2, while a dis of 10 gives 0, which is raised to 1. When dis is 0 or
					// less, nothing is shown.
					int dis = m_RankLevelLast - m_RankLevelCur;
					if(dis > 0)
					{
						speed = dis / 30;
						if(speed < 1)
							speed = 1;
						
						m_LabelRank.text = "" + m_RankLevelLast;
						rankcur = m_RankLevelLast;
						
						m_gameObjectBanner.SetActive(true);
						
						UIRoot root = transform.root.GetComponent<UIRoot>();
						m_gameObjectBanner.transform.localPosition = new Vector3(0, root.activeHeight / 2 + 45, 0);
						
						TweenPosition p1 = TweenPosition.Begin (m_gameObjectBanner, TIME, new Vector3 (0, root.activeHeight / 2 - 45 + 10, 0));
						p1.from = new Vector3(0, root.activeHeight / 2 + 45, 0);
						// The count-down starts only after the slide-in tween ends, through this
						// callback.
						p1.eventReceiver = this.gameObject;
						p1.callWhenFinished = "callback_showlayerRankUp";
						
						m_GameObjectRankUp.SetActive(true);
						m_GameObjectPost.SetActive(false);
					}
				}
			}
		}
			break;
		}
	}

	void callback_showlayerRankUp() {
		// Calls rankup after 0.1 s and then every 0.05 s until it cancels itself.
		InvokeRepeating ("rankup", 0.1f, 0.05f);
	}
	
	void callback_hidelayer() {
		m_BoxColliderColse.gameObject.SetActive(false);

		// Only a post request carries the main and in-game banners on to the rank cover;
		// LevelUpAuto closes without opening it.
		if (AspNetSave.instance.enablePost) {
			switch (m_RankBannerType) {
			case RankBannerType.OpenInMain:
				PopUpRank_Cover.instance.showLayer (m_RankBannerType);
				break;
			case RankBannerType.OpenInGame:
				PopUpRank_Cover.instance.showLayer (m_RankBannerType);
				break;
			}
		}
	}
	
	/// <summary>
	/// With rankcur 100, a target of 40 and speed 2, the label shows 98, 96, ... 40. A step that
	/// would pass the target is clamped to it before the repeat is cancelled.
	/// </summary>
	void rankup() {
		rankcur -= speed;
		if (rankcur <= m_RankLevelCur) {
			rankcur = m_RankLevelCur;
			CancelInvoke("rankup");
		}
		
		m_LabelRank.text = "" + rankcur;
	}
	
	/// <summary>
	/// Stored by showLayer in m_RankBannerType, so OnPost and callback_hidelayer can branch on the
	/// banner that is open.
	/// </summary>
	public enum RankBannerType {
		LevelUpAuto,		//过关
		OpenInMain,			//主界面
		OpenInGame,			//游戏内
	}
}
