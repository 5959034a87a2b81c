using UnityEngine;

/// <summary>
/// Shown when the car crashes or the time runs out.
/// </summary>
public class CrashOrTimeOutLayer : MonoBehaviour {

	private static CrashOrTimeOutLayer _instance;
	public static CrashOrTimeOutLayer instance {
		get {
			return _instance;
		}
	}

	void Awake() {
		_instance = this;
	}

	/// <summary>
	/// A finished relive video: the layer hides and the round goes on.
	/// </summary>
	public void callback_Relive() {
		gameObject.SetActive(false);
		GameUIManager.instance.gameState = GameState.Playing;
	}
}
