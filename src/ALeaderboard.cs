/*
 * Fills one leaderboard row from a RankUser: name, score and rank go into labels, and one location
 * widget is chosen by the rank type. Both location widgets are disabled first. Then Global may
 * enable the flag sprite, Country may enable the label with the province, and any other type may
 * enable the label with the city. updateLine also tints the background grey for the player's own
 * row and white otherwise. updateSelfLine fills the same fields but leaves the background colour
 * unchanged.
 */
using UnityEngine;

public class ALeaderboard : MonoBehaviour {
	public UISprite _SpriteBG;
	public UILabel _LabelIndex;
	public UILabel _LabelName;
	public UILabel _LabelScore;
	public UILabel _LabelLoc;
	public UISprite _SpriteLoc;

	public UISprite _SpriteIndex;
	
	// Use this for initialization
	void Start () {
	
	}
	
	/// <summary>
	/// Has an empty body; calling it changes nothing.
	/// </summary>
	public void setDragScrollViewEnable(bool enable)
	{
	}
	
	/// <summary>
	/// Activates the row on each call, so a hidden row becomes visible again when it is filled.
	/// </summary>
	public void updateLine(RankUser user, PopUpRankList.RankType rankType, bool self = false) {

		this.gameObject.SetActive (true);
		
		_LabelName.text = user.name;
		_LabelScore.text = string.Empty + user.score;
		_LabelIndex.text = string.Empty + user.rank;


		
		_SpriteLoc.enabled = false;
		_LabelLoc.enabled = false;
		
		if (self) {
			_SpriteBG.color = Color.gray;
		} else {
			_SpriteBG.color = Color.white;
		}
		
		switch (rankType) {
		case PopUpRankList.RankType.Global:
			// A null, empty or literal "NULL" country hides the flag. Only a two-character value
			// is used as spriteName, so a value of any other length also hides it.
			if(!string.IsNullOrEmpty(user.country) && !user.country.Equals("NULL")) {
				if( user.country.Length == 2)		//还有种情况 "?"
				{
					_SpriteLoc.enabled = true;
					_SpriteLoc.spriteName = user.country;
				}
				else 
				{
					_SpriteLoc.enabled = false;
				}
			}
			else
			{
				_SpriteLoc.enabled = false;
			}
			break;
		case PopUpRankList.RankType.Country:
			if(!string.IsNullOrEmpty(user.province) && !user.province.Equals("NULL")) {
				_LabelLoc.enabled = true;
				_LabelLoc.text = user.province;
			}
			else 
			{
				_LabelLoc.enabled = false;
			}
			break;
		// Any rank type other than Global and Country falls here and shows the city.
		default :
			if(!string.IsNullOrEmpty(user.city) && !user.city.Equals("NULL")) {
				_LabelLoc.enabled = true;
				_LabelLoc.text = user.city;
			}
			else 
			{
				_LabelLoc.enabled = false;
			}
			break;
		}
	}

	public void updateSelfLine(RankUser user, PopUpRankList.RankType rankType) {

		Debug.Log("user.= " + user.city);

		this.gameObject.SetActive (true);
		
		_LabelName.text = user.name;
		_LabelScore.text = string.Empty + user.score;
		_LabelIndex.text = string.Empty + user.rank;

		_SpriteLoc.enabled = false;
		_LabelLoc.enabled = false;
		
		_LabelName.text = user.name;

		switch (rankType) {
		case PopUpRankList.RankType.Global:
			if(!string.IsNullOrEmpty(user.country) && !user.country.Equals("NULL")) {
				if( user.country.Length == 2)		//还有种情况 "?"
				{
					_SpriteLoc.enabled = true;
					_SpriteLoc.spriteName = user.country;
				}
				else 
				{
					_SpriteLoc.enabled = false;
				}
			}
			else
			{
				_SpriteLoc.enabled = false;
			}
			break;
		case PopUpRankList.RankType.Country:
			if(!string.IsNullOrEmpty(user.province) && !user.province.Equals("NULL")) {
				_LabelLoc.enabled = true;
				_LabelLoc.text = user.province;
			}
			else 
			{
				_LabelLoc.enabled = false;
			}
			break;
		default :
			if(!string.IsNullOrEmpty(user.city) && !user.city.Equals("NULL")) {
				_LabelLoc.enabled = true;
				_LabelLoc.text = user.city;
			}
			else 
			{
				_LabelLoc.enabled = false;
			}
			break;
		}
	}
}
