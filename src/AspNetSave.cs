using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// The leaderboard's saved data. Values are read from ObscuredPrefs on each get, and each setter
/// writes through and saves straight away.
/// </summary>
public class AspNetSave {

	private struct AspNetSaveKey {
		public const string nKeyUserID = "UserID";
		public const string nKeyEnablePost = "EnablePost";
		public const string nKeyRankOfLevel = "RankOfLevel_";
	}

	private static AspNetSave _instance = null;
	public static AspNetSave instance {
		get {
			if (_instance == null) {
				_instance = new AspNetSave();
			}
			return _instance;
		}
	}

	/// <summary>
	/// 0 means no user is saved yet.
	/// </summary>
	public int userID {
		get {
			return ObscuredPrefs.GetInt(AspNetSaveKey.nKeyUserID, 0);
		}
		set {
			ObscuredPrefs.SetInt(AspNetSaveKey.nKeyUserID, value);
			ObscuredPrefs.Save();
		}
	}

	/// <summary>
	/// Whether the player agreed to post scores to the leaderboard.
	/// </summary>
	public bool enablePost {
		get {
			return ObscuredPrefs.GetBool(AspNetSaveKey.nKeyEnablePost, false);
		}
		set {
			ObscuredPrefs.SetBool(AspNetSaveKey.nKeyEnablePost, value);
			ObscuredPrefs.Save();
		}
	}

	/// <summary>
	/// int.MaxValue when no rank of that level is known.
	/// </summary>
	public int getRankOfLevel(int level) {
		return ObscuredPrefs.GetInt(AspNetSaveKey.nKeyRankOfLevel + level, int.MaxValue);
	}

	public void setRankOfLevel(int level, int rank) {
		ObscuredPrefs.SetInt(AspNetSaveKey.nKeyRankOfLevel + level, rank);
		ObscuredPrefs.Save();
	}
}
