/*
 * Holds the current round state in one component, which makes itself the static instance when it
 * wakes.
 */
using UnityEngine;

/// <summary>
/// The states of a round.
/// </summary>
public enum GameState
{
	Ready,
	Playing,
	Pause,
	Crash,
	TimeOut,
	Pass,
}

public class GameUIManager : MonoBehaviour {

	private static GameUIManager _instance;
	public static GameUIManager instance {
		get {
			return _instance;
		}
	}

	public GameState gameState = GameState.Ready;

	void Awake() {
		_instance = this;
	}
}
