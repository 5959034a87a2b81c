/// <summary>
/// The achievements, in the order of IOS_GameCenter's ids.
/// </summary>
public class AchievementData {

	public enum Achievement {
		LoginDays_1,
		LoginDays_2,
		LoginDays_3,
		Share,
		Pass_1,
		Pass_ALL,
		Move_1,
		Move_2,
		Move_3,
		Time_1,
		Time_2,
		Time_3,
		PassInTime_1,
		PassInTime_2,
		PassInTime_3,
		PassInTime_4,
		PassInTime_5,
	}
}
