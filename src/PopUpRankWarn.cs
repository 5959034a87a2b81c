using UnityEngine;

/// <summary>
/// The cover's warning line, e.g. when there is no network.
/// </summary>
public class PopUpRankWarn : MonoBehaviour {

	public UILabel m_LabelWarn;

	public void Warn(string text) {
		gameObject.SetActive(true);
		m_LabelWarn.text = text;
	}
}
