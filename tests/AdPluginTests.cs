/*
 * Drives the ad, share and link plugins through the example screens. Each test presses numbered
 * host buttons, lets pending loads and frames settle, then checks the device calls printed to
 * Host.Output or the values saved to prefs and files. Some tests skip the screens: they set a
 * manager's ad pool directly, so picking and failure counting can be checked without any network.
 * ServeConfigs swaps the Insert and Vedio configs for a second local server that serves a
 * temporary folder. That server is started once and shared by every test that needs it.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using XQPlugins;
using Xunit;
using AD = XQPlugins.XQADConfig.ADData;
using M = XQPlugins.XQADConfig.ADMode;

public class AdPluginTests : World
{
	/// <summary>
	/// Counts matching output lines, so a call made twice can be told apart from one made once,
	/// which Printed cannot do.
	/// </summary>
	static int Count(string prefix) => Host.Output.Count(l => l.StartsWith(prefix));

	/// <summary>
	/// Static, so the folder and the server outlive each test; later calls only rewrite the files
	/// the server reads.
	/// </summary>
	static readonly string configs = Directory.CreateTempSubdirectory("game-configs").FullName;
	static GameServer configServer;

	// Points the settings at a second server stand-in whose Insert and Vedio configs hold only these entries.
	static void ServeConfigs(string entries)
	{
		// Both files get the same entries, so the Insert and Vedio pools are built from the same
		// list.
		foreach (string name in new[] { "cn_insert.xml", "cn_vedio.xml" })
			File.WriteAllText(Path.Combine(configs, name), "<ADConfig>" + entries + "</ADConfig>");
		if (configServer == null)
		{
			configServer = new GameServer(configs);
			configServer.Start(0);
		}
		// The settings are re-pointed on every call, even when the running server is reused.
		PointAt(configServer.BaseUrl);
	}

	/// <summary>
	/// Each press settles before the next, so any load or frame it starts finishes first.
	/// </summary>
	static void Press(params int[] buttons)
	{
		foreach (int n in buttons)
		{
			Host.Press(n);
			Host.Settle();
		}
	}

	[Fact]
	public void BannerButtonsReachTheDevice()
	{
		Screens.BuildExample();
		Press(1, 2, 3);
		Assert.True(Printed("android: Banner_init()") && Printed("android: Banner_show()") && Printed("android: Banner_hide()"));
	}

	[Fact]
	public void InsertInitLoadsSavesEnablesKeyedAndRequestsThenShowClosesRequestsAndResumes()
	{
		Screens.BuildExample();
		Press(4);
		XQInsert.instance.initAD();
		Host.Settle();
		Assert.Contains("admob-insert-key", File.ReadAllText(Path.Combine(Application.persistentDataPath, "ADConfig", "Insert")));
		Assert.True(Printed("android: Insert_init(Admob, admob-insert-key)") && Printed("android: Insert_init(Unity, unity-insert-key)"));
		Assert.Equal(0, Count("android: Insert_init(Vungle"));
		Assert.Equal(1, Count("android: Insert_request("));
		// The request's mode comes from a weighted pick, so it is read back and the later checks
		// follow it. Splitting "android: Insert_request(Admob)" on '(' and ')' gives "Admob" at
		// index 1.
		string mode = Host.Output.First(l => l.StartsWith("android: Insert_request(")).Split('(', ')')[1];
		// Two plain frames instead of Settle, so the timed resume is not run early.
		Host.Press(6);
		Host.Frame();
		Host.Frame();
		Assert.True(Printed("android: Insert_show(" + mode + ")") && Printed("android: Umeng_onEvent(Insert, " + mode + "_shown)"));
		Assert.True(Printed("android: Umeng_onEvent(Insert, " + mode + "_close)"));
		// Closing the ad starts a second request.
		Assert.Equal(2, Count("android: Insert_request("));
		// No resume after 0.4 s and one after 0.6 s, so the resume falls between the two.
		Host.Run(0.4f);
		Assert.False(Printed("resumeGame"));
		Host.Run(0.2f);
		Assert.True(Printed("resumeGame"));
	}

	[Fact]
	public void InsertWithNoAdOnlyResumesAndAnAdShownForALevelUnlocksIt()
	{
		Screens.BuildExample();
		// Before any init there is no ad, so this press only resumes.
		Press(6);
		Assert.True(Printed("resumeGame"));
		Assert.Equal(0, Count("android: Insert_show"));
		Press(4);
		XQInsertManager.instance.showAD(3);
		Host.Settle();
		Assert.True(Count("android: Insert_show(") == 1 && ObscuredPrefs.GetBool("LevelUnLock_3", false));
	}

	[Fact]
	public void VedioInitFillsPoolsAndPlaysReliveAndUnlock()
	{
		Screens.BuildExample();
		GameObject crash = new GameObject("CrashOrTimeOutLayer");
		crash.AddComponent<CrashOrTimeOutLayer>();
		GameObject levels = new GameObject("LevelPanel");
		levels.AddComponent<LevelPanel>();
		levels.SetActive(false);
		// The Crash state lets the test check that a finished relive video returns to Playing.
		GameUIManager.instance.gameState = GameState.Crash;
		// What button 7 does: XQVedio's plain-class init flag lets only the first press in the process reach the manager.
		XQVedioManager.instance.initAD();
		Host.Settle();
		Assert.True(Printed("android: Vedio_init(Unity, unity-video-key)") && Printed("android: Vedio_checkUnLock(Admob)"));
		Assert.True(XQVedioManager.instance.haveMediaOfRelive && XQVedioManager.instance.haveMediaOfUnLock);
		Press(8);
		Assert.True(Printed("android: Vedio_playRelive(Unity)") && Printed("android: Umeng_onEvent(Vedio, Unity_finish_relive)"));
		Assert.True(Printed("android: Umeng_onEvent(Pay_YiJie, 0-Media)"));
		Assert.False(crash.activeSelf);
		Assert.Equal(GameState.Playing, GameUIManager.instance.gameState);
		Press(9);
		Assert.True(Printed("android: Umeng_onEvent(Vedio, Unity_play_unlock)") && Printed("android: Umeng_onEvent(Vedio, Unity_finish_unlock)"));
		Assert.True(ObscuredPrefs.GetBool("LevelUnLock_1", false));
		Assert.True(levels.activeSelf);
	}

	[Fact]
	public void UMengShareButtonsReachTheDeviceWithTextAndType()
	{
		Screens.BuildExample();
		Press(10, 11, 12, 13, 14);
		Assert.True(Printed("android: Social_openShare(面板分享测试, False)"));
		foreach (string type in new[] { "QQ", "WeChat", "Facebook", "Twitter" })
			Assert.True(Printed("android: Social_shareWithType(Type_" + type + ", 分享测试)"));
	}

	[Fact]
	public void OtherButtonsRateAndOpenTheirUrls()
	{
		Screens.BuildExample();
		Press(15, 16, 17);
		Assert.True(ObscuredPrefs.GetBool("Rated", false));
		Assert.True(Printed("open url: market://details?id=" + Application.identifier));
		Assert.True(Printed("open url: https://itunes.apple.com/app/idYOUR_ITUNES_APP_ID"));
		Assert.True(Printed("open url: www.baidu.com"));
	}

	[Fact]
	public void NativeAdViewShowsANativeImageAndATapOnItOpensItsLink()
	{
		Screens.BuildExample();
		Host.Settle();
		Host.Run(5);
		string image = GameObject.Find("AD3DView1").GetComponent<Renderer>().material.mainTexture.name;
		// The dot matches any character; the texture name must end in native1.png or native2.png.
		Assert.Matches("native[12].png$", image);
		for (int i = 0; i < 2; i++)
		{
			// The first tap lands off the ad and must open nothing; the second hits the first
			// ad-view spot and must open exactly one link.
			Vector2 spot = i == 0 ? new Vector2(480, 600) : Screens.AdViewSpots[0];
			Host.Touch(spot, TouchPhase.Began);
			Host.Frame();
			Host.Touch(spot, TouchPhase.Ended);
			Host.Frame();
			Assert.Equal(i, Count("open url:"));
		}
		// The character five from the end is the digit before ".png", e.g. "native2.png" gives
		// '2', so the link is .../ad2.
		Assert.True(Printed("open url: http://example.com/ad" + image[image.Length - 5]));
	}

	[Fact]
	public void MoreGamesButtonShowsOnCoverOpensItsLinkAndHidesUnderTheCover()
	{
		Screens.BuildExampleRank();
		Host.Settle();
		Assert.Equal("http://example.com/moregames", XQMoreGame.url);
		Assert.True(GameObject.Find("ImageCN") != null && GameObject.Find("ImageEN") == null);
		GameObject.Find("ButtonMoreGame").GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
		Assert.True(Printed("open url: http://example.com/moregames"));
		Press(4);
		// Find returns only objects active in the hierarchy, so null here means the button is
		// hidden or destroyed.
		Assert.Null(GameObject.Find("ButtonMoreGame"));
	}

	[Fact]
	public void ParserSkipsBadXmlAndUnknownModes()
	{
		XQADParser parser = new XQADParser();
		// Truncated XML gives an empty array rather than an exception.
		Assert.Empty(parser.startParseConfigNet("<ADConfig><AD mode="));
		AD[] ads = parser.startParseConfigNet("<ADConfig><AD mode=\"Foo\" percent=\"5\"/><AD mode=\"Unity\" percent=\"7\" first=\"true\" key=\"k\"/></ADConfig>");
		// The entry with the unknown mode "Foo" is dropped, which leaves a single ad.
		Assert.Equal(M.Unity, Assert.Single(ads).adMode);
		Assert.True(ads[0].percent == 7 && ads[0].first && ads[0].key == "k");
	}

	[Fact]
	public void InsertPickFollowsFirstThenWeightAmongEnabled()
	{
		string Pick(params AD[] ads)
		{
			// The pool is replaced and the output cleared, so only this request's line is found.
			XQInsertManager.instance.m_adArray = new List<AD>(ads);
			Host.Output.Clear();
			XQInsertManager.instance.requestAD();
			return Host.Output.FirstOrDefault(l => l.StartsWith("android: Insert_request"));
		}
		AD Ad(M mode, int percent, bool enable = true, bool first = false) => new AD { adMode = mode, percent = percent, enable = enable, first = first };
		// A first entry wins even at weight 0 over one at 90.
		Assert.Equal("android: Insert_request(Vungle)", Pick(Ad(M.Admob, 90), Ad(M.Vungle, 0, first: true)));
		// Vungle is first but disabled and Admob weighs 0, so Unity must win. The pick is random,
		// so it is repeated 20 times.
		for (int i = 0; i < 20; i++)
			Assert.Equal("android: Insert_request(Unity)", Pick(Ad(M.Admob, 0), Ad(M.Vungle, 90, false, true), Ad(M.Unity, 1)));
	}

	[Fact]
	public void FiveReceiveFailuresInARowDropANetwork()
	{
		XQInsertManager manager = XQInsertManager.instance;
		manager.m_adArray = new List<AD> { new AD { adMode = M.Admob, percent = 60, enable = true }, new AD { adMode = M.Unity, percent = 40, enable = true } };
		void Fail(int times)
		{
			for (int i = 0; i < times; i++)
				XQInsertLayer.instance.callback_receivefail("Admob");
		}
		Fail(4);
		// A success resets the failure run, so the four failures after it are not enough to drop
		// Admob.
		XQInsertLayer.instance.callback_receivesuccess("Admob");
		Fail(4);
		Assert.Contains(manager.m_adArray, a => a.adMode == M.Admob);
		Fail(2);
		// The fifth failure in a row removes the network from the pool.
		Assert.DoesNotContain(manager.m_adArray, a => a.adMode == M.Admob);
		// Ten failures are sent but nine events are expected, so the failure after the drop is not
		// logged.
		Assert.Equal(9, Count("android: Umeng_onEvent(Insert, Admob_receivefail)"));
	}

	[Theory]
	[InlineData(true, false)]
	[InlineData(false, false)]
	[InlineData(false, true)]
	public void AdConfigsWithServerDownOrEmptyUseSavedFileElseBundledFile(bool saved, bool empty)
	{
		// Either a server that serves empty configs, or port 1 on loopback, where nothing answers.
		if (empty)
			ServeConfigs("");
		else
			PointAt("http://127.0.0.1:1/");
		if (saved)
			XQADFile.instance.createFile("ADConfig", "Insert", "<ADConfig><AD mode=\"Vungle\" percent=\"1\" key=\"saved-key\"/></ADConfig>");
		Screens.BuildExample();
		Press(4);
		Assert.Equal(saved, Printed("android: Insert_init(Vungle, saved-key)"));
		Assert.Equal(!saved, Printed("android: Insert_init(Admob, admob-insert-bundled)"));
		Assert.Equal(1, Count("android: Insert_request("));
		XQVedioManager.instance.initAD();
		Host.Settle();
		// No Vedio file is saved, so the video keys always come from the bundled config.
		Assert.True(Printed("android: Vedio_init(Unity, unity-vedio-bundled)"));
	}

	[Fact]
	public void AdsOffKeepBannerHiddenAndInsertUnloaded()
	{
		// Ads are turned off before the screens are built, so the banner and insert never start.
		XQADSave.instance.enableAD = false;
		Screens.BuildExample();
		Press(2, 4);
		Assert.Equal(0, Count("android: Banner_show"));
		Assert.Equal(0, Count("android: Insert_"));
		Assert.False(Printed("tabel = parking3d_android_normal_cn_insert"));
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void EmptyOrZeroWeightVideoPoolToastsAndPlaysNothing(bool zeroWeight)
	{
		Screens.BuildExample();
		if (zeroWeight)
		{
			// A weight-0 entry still counts as media being present, yet nothing may play; presses
			// 8 and 9 each give a toast instead.
			ServeConfigs("<AD mode=\"Unity\" percent=\"0\" key=\"k\"/>");
			XQVedioManager.instance.initAD();
			Host.Settle();
			Assert.True(XQVedioManager.instance.haveMediaOfRelive && XQVedioManager.instance.haveMediaOfUnLock);
		}
		Press(8, 9);
		Assert.Equal(2, Count("android: Other_showToast(视频还没有准备好,请稍后再试)"));
		Assert.Equal(0, Count("android: Vedio_play"));
		Assert.False(ObscuredPrefs.GetBool("LevelUnLock_1", false));
	}
}
