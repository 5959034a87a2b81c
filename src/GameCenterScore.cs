/// <summary>
/// The leaderboards, in the order of IOS_GameCenter's ids.
/// </summary>
public enum GameCenterScore {
	LevelPassed,
	Level,
}
