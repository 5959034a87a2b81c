/*
 * Drives the leaderboard end to end through the example rank scene. Each test builds the scene,
 * presses numbered host buttons or sends OnClick to named objects, lets the host settle, and then
 * checks labels, positions and saved state against the printed output and the server that World
 * points at. The constructor fakes the device address. Dispose restores that address, together
 * with the language and level captured when the fixture was created, so a test that changes them
 * leaves the next one unaffected. Started and Restart stand for a first launch and a relaunch over
 * the same saved prefs.
 */
using System;
using System.Linq;
using System.Net.Http;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

public class LeaderboardTests : World, IDisposable
{
	/// <summary>
	/// Used as a total score so the player's row ranks high; Top + 1 and Top + 2 still fit in an
	/// int, whose maximum is 2147483647.
	/// </summary>
	const int Top = 2000000000;
	/// <summary>
	/// Read when the fixture is created, before any test changes them, so Dispose can put them
	/// back.
	/// </summary>
	readonly string address = Environment.GetEnvironmentVariable("DEVICE_ADDRESS");
	readonly GameConfig.Language language = GameConfig.nLanguage;
	readonly int level = GameConfig.nLevel;

	/// <summary>
	/// The game reads its location from this variable, so every test starts from the same known
	/// country, province and city.
	/// </summary>
	public LeaderboardTests() => Environment.SetEnvironmentVariable("DEVICE_ADDRESS", "CN|Guangdong|Shenzhen");

	void IDisposable.Dispose()
	{
		Environment.SetEnvironmentVariable("DEVICE_ADDRESS", address);
		GameConfig.nLanguage = language;
		GameConfig.nLevel = level;
		// Runs World.Dispose, which resets the host; this explicit interface method is the one
		// xUnit calls, so the base reset would not run otherwise.
		Dispose();
	}

	// First start; with a score, a second start sends it with the device's address.
	static int Started(int score = 0)
	{
		Screens.BuildExampleRank();
		Host.Settle();
		if (score > 0)
		{
			// Stored through the anti-cheat prefs under the key the game reads its total score
			// from.
			ObscuredPrefs.SetInt("TotleScore", score);
			Restart();
		}
		return AspNetSave.instance.userID;
	}

	static void Restart()
	{
		// Saves before the host reset so the relaunch reads the prefs this run wrote, including
		// the user id and any ranks.
		PlayerPrefs.Save();
		Host.Reset();
		Screens.BuildExampleRank();
		Host.Settle();
	}

	static void Press(int n)
	{
		Host.Press(n);
		// Settling after the press lets the frames and requests it started finish before the
		// caller asserts.
		Host.Settle();
	}

	static void Click(string name)
	{
		// GameObject.Find only returns active objects, so this fails if the named button is
		// hidden.
		GameObject.Find(name).SendMessage("OnClick");
		Host.Settle();
	}

	/// <summary>
	/// Queries the leaderboard endpoint directly and blocks on the result. The action may carry
	/// extra parameters joined with '&amp;', as Other does.
	/// </summary>
	static string Ask(string action) => new HttpClient().GetStringAsync(AspNet.aspURL + "?Action=" + action).Result;

	static PopUpRankList List => PopUpRank_Cover.instance.m_PopUpRankList;

	/// <summary>
	/// Rows hidden in the list are skipped, so the result holds only the names shown.
	/// </summary>
	static string[] Names() => List.m_Lines.Where(r => r.gameObject.activeSelf).Select(r => r._LabelName.text).ToArray();

	[Fact]
	public void StartGeneratesAUserThenChecksTheSavedOneAndReplacesAnUnknownOne()
	{
		int id = Started();
		Assert.True(id > 0 && AspNet.instance.UserIsValid);
		Restart();
		// On relaunch the saved id is checked with check_user and not generated again.
		Assert.True(Printed(AspNet.aspURL + "?Action=check_user&userid=" + id));
		Assert.DoesNotContain(Host.Output, l => l.Contains("generate_user"));
		Assert.True(id == AspNetSave.instance.userID && AspNet.instance.UserIsValid);
		// 1 << 30 is 1073741824, far above any id these tests create, so the check fails and the
		// next start falls back to generate_user.
		AspNetSave.instance.userID = 1 << 30;
		Restart();
		Assert.True(Printed(AspNet.aspURL + "?Action=generate_user"));
		Assert.True(AspNetSave.instance.userID > id && AspNet.instance.UserIsValid);
	}

	[Fact]
	public void EnterGameSavesTheLevelRankAndFillsTheGlobalList()
	{
		GameConfig.nLevel = 3;
		int id = Started();
		// Button 1 enters the game, which requests the level's rank and stores it for level 3.
		Press(1);
		Assert.True(Printed(AspNet.aspURL + "?Action=rank_of_level&userid=" + id + "&level=3"));
		Assert.Equal(List.m_LineSelf._LabelIndex.text, AspNetSave.instance.getRankOfLevel(3).ToString());
		Assert.Equal("Player" + id, List.m_LineSelf._LabelName.text);
		Assert.Equal("1", List.m_Lines[0]._LabelIndex.text);
	}

	[Theory]
	[InlineData(4, true)]
	[InlineData(5, false)]
	public void RankButtonOffersPostingUntilPostingIsOnThenOpensTheCover(int button, bool main)
	{
		Started();
		PopUpRankBanner banner = PopUpRankBanner.instance;
		GameObject cover = PopUpRank_Cover.instance.gameObject, backdrop = banner.m_BoxColliderColse.gameObject;
		Press(button);
		// With posting off, the banner stops at -265 to offer posting. Only the main button (4)
		// also shows the backdrop collider.
		Assert.Equal(-265f, banner.m_gameObjectBanner.transform.localPosition.y);
		Assert.True(banner.m_GameObjectPost.activeSelf);
		Assert.Equal(main, backdrop.activeSelf);
		Assert.False(cover.activeSelf);
		// Turning posting on moves the banner to -365 and opens the cover in the same click.
		Click("ButtonPost");
		Assert.True(AspNetSave.instance.enablePost);
		Assert.Equal(-365f, banner.m_gameObjectBanner.transform.localPosition.y);
		Assert.True(cover.activeSelf && !backdrop.activeSelf);
		Click("ButtonClose");
		Assert.False(cover.activeSelf);
		// A single frame is enough here: with posting already on, the button opens the cover
		// directly.
		Host.Press(button);
		Host.Frame();
		Assert.True(cover.activeSelf);
		Assert.Equal(-365f, banner.m_gameObjectBanner.transform.localPosition.y);
	}

	[Fact]
	public void CoverShowsTheGlobalListMyInfoAndClosesInTheChosenLanguage()
	{
		GameConfig.nLanguage = GameConfig.Language.EN;
		int id = Started(Top);
		AspNetSave.instance.enablePost = true;
		Press(4);
		PopUpRank_Cover cover = PopUpRank_Cover.instance;
		Assert.Equal("EnableToPost_EN", PopUpRankBanner.instance.m_SpritePost.spriteName);
		Assert.False(cover.m_ButtonList.isEnabled);
		Assert.Equal("Leaderboard", cover.m_ButtonList.GetComponentInChildren<UILabel>().text);
		Assert.Equal("Me", cover.m_ButtonMyInfo.GetComponentInChildren<UILabel>().text);
		// Tabs are in global, country, province, city order. Only the current tab, global, is
		// disabled.
		Assert.Equal(new[] { "GLOBAL", "COUNTRY", "PROVINCE", "CITY" }, List.m_ButtonTabs.Select(b => b.GetComponentInChildren<UILabel>().text));
		Assert.Equal(new[] { false, true, true, true }, List.m_ButtonTabs.Select(b => b.isEnabled));
		// The player's own row is tinted gray and every other visible row is white.
		foreach (ALeaderboard row in List.m_Lines.Where(r => r.gameObject.activeSelf))
			Assert.Equal(row._LabelName.text == "Player" + id ? Color.gray : Color.white, row._SpriteBG.color);
		Assert.Contains("Player" + id, Names());
		Assert.Equal("Player" + id, List.m_LineSelf._LabelName.text);
		Click("ButtonMyInfo");
		PopUpRankMyInfo me = PopUpRankMyInfo.instance;
		Assert.False(List.gameObject.activeSelf);
		Assert.Equal(new[] { id.ToString(), "CN Guangdong Shenzhen", Top.ToString() }, new[] { me.m_LabelID.text, me.m_LabelLocation.text, me.m_LabelScore.text });
		Click("ButtonClose");
		Assert.False(cover.gameObject.activeSelf);
	}

	[Fact]
	public void TabsListOnlyUsersOfTheSameCountryProvinceOrCity()
	{
		string own = "Player" + Started(Top);
		// Creates a user through the server and posts its location and score, returning the name
		// the list shows for it.
		string Other(string place, int score)
		{
			string u = Ask("generate_user");
			Ask("update_user&userid=" + u + "&" + place + "&score=" + score);
			return "Player" + u;
		}
		// b shares country and province but not city; c shares nothing. Their higher scores keep
		// both near the top.
		string b = Other("country=CN&province=Guangdong&city=Guangzhou", Top + 1);
		string c = Other("country=US&province=California&city=LA", Top + 2);
		AspNetSave.instance.enablePost = true;
		Press(4);
		Assert.Contains(c, Names());
		for (int tab = 1; tab <= 3; tab++)
		{
			Click("Tab" + tab);
			Assert.Contains(own, Names());
			Assert.DoesNotContain(c, Names());
			// Tabs 1 and 2 (country, province) include b; tab 3 (city) leaves it out.
			Assert.Equal(tab < 3, Names().Contains(b));
		}
	}

	[Fact]
	public void AFailedRequestLeavesTheUserNotValidAndTheCoverOnlyWarns()
	{
		Started();
		// Nothing listens on port 1, so every request from here on fails.
		PointAt("http://127.0.0.1:1/");
		AspNetSave.instance.enablePost = true;
		Press(1);
		Assert.False(AspNet.instance.UserIsValid);
		// int.MaxValue is the level rank kept when no rank arrived.
		Assert.Equal(int.MaxValue, AspNetSave.instance.getRankOfLevel(0));
		Press(4);
		PopUpRank_Cover cover = PopUpRank_Cover.instance;
		Assert.True(cover.gameObject.activeSelf && cover.m_PopUpRankWarn.gameObject.activeSelf);
		Assert.Equal("网络不给力", cover.m_PopUpRankWarn.m_LabelWarn.text);
		Assert.False(List.gameObject.activeSelf || cover.m_ButtonList.gameObject.activeSelf || cover.m_ButtonMyInfo.gameObject.activeSelf);
		// The failure must not surface as a logged .NET exception.
		Assert.DoesNotContain(Host.Output, l => l.StartsWith("Error: System."));
	}

	[Fact]
	public void RankUpOffersPostingOrCountsDownFromTheEarlierRank()
	{
		Started();
		PopUpRankBanner banner = PopUpRankBanner.instance;
		Press(3);
		// Button 3 with posting off shows the post offer at 285 instead of the rank-up view.
		Assert.Equal(285f, banner.m_gameObjectBanner.transform.localPosition.y);
		Assert.True(banner.m_GameObjectPost.activeSelf && !banner.m_GameObjectRankUp.activeSelf);
		AspNetSave.instance.enablePost = true;
		// Rank 100000 is the earlier rank; entering the game then saves a better one from the
		// server.
		AspNetSave.instance.setRankOfLevel(0, 100000);
		Press(1);
		int rank = AspNetSave.instance.getRankOfLevel(0);
		Host.Press(3);
		Host.Frame();
		Assert.Equal("100000", banner.m_LabelRank.text);
		Assert.True(banner.m_GameObjectRankUp.activeSelf && !banner.m_GameObjectPost.activeSelf);
		Host.Run(0.5f);
		// Half a second in, the label is still counting down, so it lies strictly between the new
		// rank and 100000.
		Assert.InRange(int.Parse(banner.m_LabelRank.text), rank + 1, 99999);
		Host.Settle();
		Assert.Equal(rank.ToString(), banner.m_LabelRank.text);
	}

	/// <summary>
	/// An earlier rank of 1 cannot improve, and int.MaxValue means no earlier rank, so neither case
	/// shows the banner.
	/// </summary>
	[Theory]
	[InlineData(1)]
	[InlineData(int.MaxValue)]
	public void RankUpShowsNothingUnlessTheRankImproved(int earlier)
	{
		Started();
		AspNetSave.instance.enablePost = true;
		AspNetSave.instance.setRankOfLevel(0, earlier);
		Press(1);
		Press(3);
		Assert.False(PopUpRankBanner.instance.m_gameObjectBanner.activeSelf);
	}

	[Fact]
	public void AddressIsSavedAndSentWithTheTotalScoreButAnOddCountryIsIgnored()
	{
		int id = Started(1234);
		Assert.Equal("CN Guangdong Shenzhen", Location.instance.GetCountry() + " " + Location.instance.GetProvince() + " " + Location.instance.GetCity());
		// The first line of the city ranking ends with the player's fields joined by '|'.
		Assert.EndsWith("|Player" + id + "|1234|CN|Guangdong|Shenzhen", Ask("rank_of_game&userid=" + id + "&type=city").Split('\n')[0]);
		// A three-letter country code is ignored, so the country stays CN and no update_user is
		// sent.
		Environment.SetEnvironmentVariable("DEVICE_ADDRESS", "CHN|Hunan|Changsha");
		Restart();
		Assert.True(Printed("callback_AddressInfo = CHN|Hunan|Changsha"));
		Assert.Equal("CN", Location.instance.GetCountry());
		Assert.DoesNotContain(Host.Output, l => l.Contains("update_user"));
	}

	[Fact]
	public void LeaderboardPanelFadesInKeepsRowsPerTypeShowsTheListAndCloses()
	{
		GameObject go = new GameObject("LeaderboardPanel"), scroll = new GameObject("Scroll");
		// Kept inactive while the children and fields are assigned, so the panel's start code sees
		// them all.
		go.SetActive(false);
		scroll.transform.parent = go.transform;
		T Add<T>(GameObject parent, string name) where T : Component
		{
			GameObject child = new GameObject(name);
			child.transform.parent = parent.transform;
			return child.AddComponent<T>();
		}
		LeaderboardPanel panel = go.AddComponent<LeaderboardPanel>();
		panel._SpriteShade = Add<UISprite>(go, "Shade");
		panel._ButtonClose = Add<UIImageButton>(go, "Close");
		panel._LabelWarn = Add<UILabel>(go, "Warn");
		panel._Panel = Add<UIPanel>(scroll, "Panel");
		panel._Panel.gameObject.AddComponent<SpringPanel>();
		panel._Grid = Add<UIGrid>(panel._Panel.gameObject, "Grid");
		for (int i = 0; i < 2; i++)
			Add<ALeaderboard>(panel._Grid.gameObject, "Line" + i)._LabelIndex = Add<UILabel>(panel._Grid.gameObject, "Index" + i);
		go.SetActive(true);
		Host.Frame();
		// The grid's lines are numbered from 1 on the first frame.
		Assert.Equal(new[] { "No.1", "No.2" }, panel._LeaderboardLines.Select(l => l._LabelIndex.text));
		panel.setEnbaled(false);
		Assert.False(go.activeSelf);
		panel.setEnbaled(true);
		// Enabling resets the shade to transparent; it reaches full alpha within 0.6 seconds.
		Assert.True(go.activeSelf && panel._SpriteShade.alpha == 0);
		Host.Run(0.6f);
		Assert.Equal(1f, panel._SpriteShade.alpha);
		var row = new LeaderboardPanel.PlayerData { rank = 7, name = "Ann", score = 90 };
		panel.setRank(0, new[] { row, row });
		panel.setRank(1, new[] { row });
		panel.setRank(0, new[] { row });
		panel.setRank(3, new[] { row });
		// Each setRank replaces the rows of its type, so type 0 keeps one row, type 2 has none,
		// and type 3, with no list of its own, changes nothing.
		Assert.Equal(new[] { 1, 1, 0 }, panel._ArrayDatas.Select(a => a.Count));
		scroll.SetActive(false);
		// Updating reactivates the scroll, hides the warning and removes the SpringPanel.
		panel.updatePanel();
		Assert.True(scroll.activeSelf && !panel._LabelWarn.enabled);
		Assert.Null(panel._Panel.GetComponent<SpringPanel>());
		Click("Close");
		Assert.False(go.activeSelf);
		MyLeaderboard my = go.AddComponent<MyLeaderboard>();
		my._LabelIndex = Add<UILabel>(go, "Index");
		// A single label serves as both name and score, since only the index is checked.
		my._LabelName = my._LabelScore = Add<UILabel>(go, "Name");
		my.updateLine(row);
		Assert.Equal("No.7", my._LabelIndex.text);
	}
}
