using UnityEngine;

/// <summary>
/// The cover's "Me" page: the user id, the location and the total score.
/// </summary>
public class PopUpRankMyInfo : MonoBehaviour {

	public UILabel m_LabelID;
	public UILabel m_LabelLocation;
	public UILabel m_LabelScore;

	private static PopUpRankMyInfo _instance;
	public static PopUpRankMyInfo instance {
		get {
			return _instance;
		}
	}

	void Awake() {
		_instance = this;
	}

	public void showLayer() {
		m_LabelID.text = string.Empty + AspNetSave.instance.userID;
		m_LabelLocation.text = Location.instance.GetCountry() + " " + Location.instance.GetProvince() + " " + Location.instance.GetCity();
		m_LabelScore.text = string.Empty + GameSave_NGUI.instance.getTotleScore();
	}
}
