using UnityEngine;

/// <summary>
/// The cover's buttons.
/// </summary>
public class CoverButtons : MonoBehaviour {

	private static CoverButtons _instance;
	public static CoverButtons instance {
		get {
			return _instance;
		}
	}

	public GameObject m_ButtonRemoveAD;

	void Awake() {
		_instance = this;
	}

	/// <summary>
	/// The ads are removed, so their button goes.
	/// </summary>
	public void callback_removeAD() {
		m_ButtonRemoveAD.SetActive(false);
	}
}
