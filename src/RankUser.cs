using UnityEngine;

/// <summary>
/// One leaderboard row as the server sends it: rank|name|score|country|province|city.
/// </summary>
public class RankUser {
	public string name;
	public int score;
	public int rank;
	public string country;
	public string province;
	public string city;

	/// <summary>
	/// Null when the line is not a row (too few parts, or a rank or score that is not a number).
	/// </summary>
	public static RankUser Parse(string line) {
		string[] strArray = line.Trim().Split('|');
		if (strArray.Length < 6) {
			return null;
		}

		RankUser user = new RankUser();
		if (!int.TryParse(strArray[0], out user.rank) || !int.TryParse(strArray[2], out user.score)) {
			return null;
		}
		user.name = strArray[1];
		user.country = strArray[3];
		user.province = strArray[4];
		user.city = strArray[5];
		return user;
	}
}
