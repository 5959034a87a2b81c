/*
 * Tracks which main screen (cover, level or game) is current; Awake makes this component the
 * static instance.
 */
using UnityEngine;

public class MainUIManager : MonoBehaviour {

	public enum MainUIState {
		Cover,
		Level,
		Game,
	}

	private static MainUIManager _instance;
	public static MainUIManager instance {
		get {
			return _instance;
		}
	}

	public MainUIState _MainUIState = MainUIState.Cover;

	void Awake() {
		_instance = this;
	}
}
