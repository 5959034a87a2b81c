/*
 * Runs a leaderboard popup that slides up from below the screen, with two tab buttons that switch
 * between a list panel and a personal-info panel, plus a warning panel. showLayer first checks
 * AspNetSave.instance.enablePost and shows a banner instead when posting is off. Otherwise it
 * hides every panel and tab, slides the popup in, then either warns about the network or shows the
 * tabs and loads the global list. hideLayer slides the popup back down, and the tween's finish
 * callback deactivates it. Awake stores the static instance and wires the buttons, and Start hides
 * the popup.
 */
using UnityEngine;

public class PopUpRank_Cover:MonoBehaviour {
		#region component references
		public PopUpRankList m_PopUpRankList = null;
		public PopUpRankMyInfo m_PopUpRankMyInfo = null;
		public PopUpRankWarn m_PopUpRankWarn = null;
		#endregion
		#region UIButton Object:
		// This Region is Auto Generated. Do not Modify!!!
		public UIButton m_ButtonColse = null;
		public UIButton m_ButtonMyInfo = null;
		public UIButton m_ButtonList =null;
		#endregion
		/// <summary>
		/// Set in Awake to the most recently awakened popup; other code reaches the popup through
		/// instance.
		/// </summary>
		protected static PopUpRank_Cover _instance = null;
		public static PopUpRank_Cover instance {
			get{ return _instance; }
		}
		void Awake(){
				_instance = this;
				// UIButtons: (Auto generated API, Please don't modify.)
				UIEventListener.Get (m_ButtonColse.gameObject).onClick += OnClose;
				UIEventListener.Get (m_ButtonMyInfo.gameObject).onClick += OnMyInfo;
				UIEventListener.Get (m_ButtonList.gameObject).onClick += OnList;
	 }
		
		/// <summary>
		/// Start runs after Awake, so the button listeners are wired before the popup is hidden
		/// until showLayer activates it.
		/// </summary>
		void Start(){
				gameObject.SetActive (false);
	 }
		
		public void OnClose(GameObject obj){
				hideLayer ();
	 }
		
		/// <summary>
		/// The selected tab's button is disabled and the other one enabled, and the warning panel
		/// is hidden on every switch.
		/// </summary>
		public	void OnMyInfo(GameObject obj){
				setButtonEnable (m_ButtonList, true);
				setButtonEnable (m_ButtonMyInfo, false);
				m_PopUpRankList.gameObject.SetActive (false);
				m_PopUpRankMyInfo.gameObject.SetActive (true);
				m_PopUpRankWarn.gameObject.SetActive (false);
				PopUpRankMyInfo.instance.showLayer();
	 }
		
		public void OnList(GameObject obj){
				setButtonEnable (m_ButtonList, false);
				setButtonEnable (m_ButtonMyInfo, true);
				m_PopUpRankList.gameObject.SetActive (true);
				m_PopUpRankMyInfo.gameObject.SetActive (false);
				m_PopUpRankWarn.gameObject.SetActive (false);
				m_PopUpRankList.LoadData (PopUpRankList.RankType.Global);
	 }
	/// <summary>
	/// Passes the rank result string unchanged to the list panel.
	/// </summary>
	public	void callback_GameRank ( string result)
		{
			m_PopUpRankList.callback_GameRank(result);
		}
		public void showLayer(PopUpRankBanner.RankBannerType bannertype = PopUpRankBanner.RankBannerType.OpenInMain)
		{
				Debug.LogError("AspNetSave.instance.enablePost = "+AspNetSave.instance.enablePost);
		
		if(XQPlugins.XQMoreGame.instance){
				XQPlugins.XQMoreGame.instance.hide();
				}
		// When posting is off, only the banner is shown, and the popup's panels and tabs stay as
		// they were.
		if (!AspNetSave.instance.enablePost)
			{
					PopUpRankBanner.instance.showLayer(bannertype);
					return;
			}
		XQPlugins.XQDeviceInfo.instance.getAddress ();
			m_PopUpRankList.gameObject.SetActive (false);
			m_PopUpRankMyInfo.gameObject.SetActive (false);
			m_PopUpRankWarn.gameObject.SetActive (false);
			// The tabs stay hidden unless the user check below passes, so the warning path shows
			// no tabs.
			m_ButtonList.gameObject.SetActive (false);
			m_ButtonMyInfo.gameObject.SetActive (false);
			// Already visible: skip the slide-in and only refresh the content below. A hide still
			// sliding out is turned back, and its callback cleared so it cannot deactivate the popup.
			if (gameObject.activeSelf)
			{
				TweenPosition tw = TweenPosition.Begin(gameObject, 0.2f, Vector3.zero);
				tw.callWhenFinished = null;
			}
			else
			{
				gameObject.SetActive(true);
				UIRoot uiroot = transform.root.GetComponent<UIRoot>();
				// Starts one root height below center, so an activeHeight of 720 gives y = -720,
				// then tweens to zero over 0.2 s.
				transform.localPosition = new Vector3(0,-uiroot.activeHeight,0);
				TweenPosition tw = TweenPosition.Begin(gameObject, 0.2f, Vector3.zero);
				tw.from = new Vector3(0,-uiroot.activeHeight,0);
				// Clears the receiver and callback left by an earlier hideLayer so the finished
				// slide-in does not deactivate the popup.
				tw.eventReceiver = null;
				tw.callWhenFinished = null;
			}
		if (!AspNet.instance.UserIsValid)
		{
			m_PopUpRankWarn.Warn(LanguageLeaderboard.instance.WARN_NoNetwork);
		}
		else
		{
					m_ButtonList.gameObject.SetActive (true);
					m_ButtonMyInfo.gameObject.SetActive (true);
			// The list tab starts selected, which matches the global list loaded below.
			setButtonEnable (m_ButtonList, false);
			setButtonEnable (m_ButtonMyInfo, true);
			// Each label text is set only when the button has a child label.
			UILabel labelButtonMyInfo = m_ButtonMyInfo.GetComponentInChildren<UILabel>();
			if(labelButtonMyInfo){
					labelButtonMyInfo.text = LanguageLeaderboard.instance.TEXT_Me;
					}
			UILabel labelButtonList = m_ButtonList.GetComponentInChildren<UILabel>();
			if(labelButtonList){
					labelButtonList.text = LanguageLeaderboard.instance.TEXT_Leanderboard;
					}
			m_PopUpRankList.LoadData(PopUpRankList.RankType.Global);
		}
		}
		
		void setButtonEnable(UIButton button, bool enable)
		{
				button.isEnabled = enable;
		 }
		
		public void hideLayer()
		{
		// Shows the XQMoreGame instance that showLayer hid, if one exists.
		if(XQPlugins.XQMoreGame.instance){
				XQPlugins.XQMoreGame.instance.show();
				}
			UIRoot uiroot = transform.root.GetComponent<UIRoot>();
			transform.localPosition = new Vector3(0,0,0);
			// Slides down one root height over 0.2 s; when it finishes, the tween calls
			// callback_hideLayer on this object by name.
			TweenPosition tw = TweenPosition.Begin(gameObject, 0.2f, new Vector3(0,-uiroot.activeHeight,0));
			tw.from = new Vector3(0,0,0);
			tw.eventReceiver = gameObject;
			tw.callWhenFinished = "callback_hideLayer";
	 }
		
	/// <summary>
	/// Deactivating the popup makes the next showLayer take the inactive branch and play the full
	/// slide-in.
	/// </summary>
	private void callback_hideLayer()
		{
			gameObject.SetActive(false);
	 }
		
}
