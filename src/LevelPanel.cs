/*
 * Makes itself the static instance on waking; setEnbled shows or hides the panel's whole
 * GameObject.
 */
using UnityEngine;

/// <summary>
/// The level select panel.
/// </summary>
public class LevelPanel : MonoBehaviour {

	private static LevelPanel _instance;
	public static LevelPanel instance {
		get {
			return _instance;
		}
	}

	void Awake() {
		_instance = this;
	}

	public void setEnbled(bool enable) {
		gameObject.SetActive(enable);
	}
}
