using UnityEngine;
using System;

/// <summary>
/// The cover's list: four tabs (global, country, province, city), the rows and the own line.
/// </summary>
public class PopUpRankList : MonoBehaviour {

	public ALeaderboard[] m_Lines;
	public ALeaderboard m_LineSelf;
	/// <summary>
	/// In RankType order; the label of each is set from TAB_Names.
	/// </summary>
	public UIButton[] m_ButtonTabs;

	private RankType m_RankType = RankType.Global;

	void Awake() {
		for (int i = 0; i < m_ButtonTabs.Length; ++i) {
			UIEventListener.Get(m_ButtonTabs[i].gameObject).onClick += OnTab;
		}
	}

	private void OnTab(GameObject obj) {
		int index = Array.FindIndex(m_ButtonTabs, b => b.gameObject == obj);
		if (index >= 0) {
			LoadData((RankType)index);
		}
	}

	/// <summary>
	/// Shows the list (the cover hides it before loading). The disabled tab is the selected one,
	/// as on the cover.
	/// </summary>
	public void LoadData(RankType type) {
		gameObject.SetActive(true);
		m_RankType = type;

		for (int i = 0; i < m_ButtonTabs.Length; ++i) {
			m_ButtonTabs[i].isEnabled = (i != (int)type);
			UILabel label = m_ButtonTabs[i].GetComponentInChildren<UILabel>();
			if (label) {
				label.text = LanguageLeaderboard.instance.TAB_Names(i);
			}
		}

		AspNet.instance.TELDAVEL_RankOfGame(AspNetSave.instance.userID, type.ToString().ToLower());
	}

	/// <summary>
	/// First line the own row, then the list; rows past the data are hidden.
	/// </summary>
	public void callback_GameRank(string result) {
		string[] strArray = result.Split('\n');

		RankUser self = RankUser.Parse(strArray[0]);
		if (self != null) {
			m_LineSelf.updateSelfLine(self, m_RankType);
		} else {
			m_LineSelf.gameObject.SetActive(false);
		}

		int count = 0;
		for (int i = 1; i < strArray.Length && count < m_Lines.Length; ++i) {
			RankUser user = RankUser.Parse(strArray[i]);
			if (user == null) {
				continue;
			}
			m_Lines[count].updateLine(user, m_RankType, self != null && user.rank == self.rank);
			++count;
		}
		for (; count < m_Lines.Length; ++count) {
			m_Lines[count].gameObject.SetActive(false);
		}
	}

	public enum RankType {
		Global,
		Country,
		Province,
		City,
	}
}
