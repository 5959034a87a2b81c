/*
 * Keeps the game's progress in ObscuredPrefs: unlocking a level writes a per-level flag and saves
 * at once, and the total score is read back from prefs on each call.
 */
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// The game's saves: unlocked levels and the total score.
/// </summary>
public class GameSave_NGUI {

	private struct GameSaveKey {
		public const string nKeyLevelUnLock = "LevelUnLock_";
		public const string nKeyTotleScore = "TotleScore";
	}

	private static GameSave_NGUI _instance = null;
	public static GameSave_NGUI instance {
		get {
			if (_instance == null) {
				_instance = new GameSave_NGUI();
			}
			return _instance;
		}
	}

	public void setLevelUnLock(int level) {
		// The key ends in the level number, so level 3 writes "LevelUnLock_3".
		ObscuredPrefs.SetBool(GameSaveKey.nKeyLevelUnLock + level, true);
		ObscuredPrefs.Save();
	}

	public int getTotleScore() {
		// 0 until a total score has been saved.
		return ObscuredPrefs.GetInt(GameSaveKey.nKeyTotleScore, 0);
	}
}
