/*
 * Shows the player's own row from a PlayerData: the name, the rank as "No." plus the number, and
 * the score. The location widgets are left untouched.
 */
using UnityEngine;

public class MyLeaderboard : MonoBehaviour {
	
	private static string _NormalBG = "Num";
	private static string _MyBG = "NumMy";
	
	public UILabel _LabelIndex;
	public UILabel _LabelName;
	public UILabel _LabelScore;
	public UILabel _LabelLoc;
	public UISprite _SpriteLoc;
	
	public void updateLine(LeaderboardPanel.PlayerData mydata)
	{
		_LabelName.text = mydata.name;
		
		_LabelIndex.text = "No." + mydata.rank;
		
		_LabelScore.text = string.Empty + mydata.score;
	}
}
