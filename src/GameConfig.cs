using UnityEngine;

/// <summary>
/// Game-wide settings: the level being played (0-based) and the language of the texts.
/// </summary>
public class GameConfig {

	public static int nLevel = 0;

	public static Language nLanguage = Language.CN;

	public enum Language {
		CN,
		EN,
		JP,
		KR,
	}
}
