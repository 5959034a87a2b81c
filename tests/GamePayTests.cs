/*
 * Checks the iOS Game Center and in-app purchase wrappers, the pay manager, device info, saved
 * settings, swipe messages, and the relive and unlock callbacks. Each test calls a plugin
 * singleton directly. It then checks printed device lines, the recorded Game Center calls or saved
 * prefs. Some tests call Host.Reset and read a value again, to show it is kept in storage rather
 * than in memory.
 */
using System.Collections.Generic;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using SA.IOSNative.StoreKit;
using UnityEngine;
using XQPlugins;
using Xunit;

public class GamePayTests : World
{
	const string ProductCN = "com.AlraTo.Parking3DCN.RemoveAD";

	// The only Game Center test: its static IsInitialized survives Host.Reset, so a second world has no ids.
	[Fact]
	public void GameCenterInitsOnceAndSendsScoresAndAchievementsSkippingIndexesPastItsIds()
	{
		// GameConfig.nLevel is static, so it is restored in finally for the tests that follow.
		int level = GameConfig.nLevel;
		GameConfig.nLevel = 4;
		try
		{
			IOS_GameCenter gc = IOS_GameCenter.instance;
			// A second component of the same type must not add a second Init.
			new GameObject("Another").AddComponent<IOS_GameCenter>();
			gc.showLeaderBoard();
			gc.showAchievements();
			gc.reportScore(120, GameCenterScore.LevelPassed, 0);
			gc.reportScore(120, GameCenterScore.Level, 0);
			// Score kind 2 and achievement 17 lie past the known ids and send nothing. The Level
			// score for nLevel 4 goes to Time_Level5, and 0.25 progress is sent as 25.
			gc.reportScore(120, (GameCenterScore)2, 0);
			gc.submitAchievement(0.25f, AchievementData.Achievement.Share);
			gc.submitAchievement(AchievementData.Achievement.PassInTime_5);
			gc.submitAchievement((AchievementData.Achievement)17);
			gc.resetAchievements();
		}
		finally { GameConfig.nLevel = level; }
		Assert.Equal(new[] {
			"gamecenter: Init()", "gamecenter: ShowLeaderboards()", "gamecenter: ShowAchievements()",
			"gamecenter: ReportScore(120, grp.Parking3dCN_HD.LevelPassed)",
			"gamecenter: ReportScore(120, grp.Parking3dCN_HD.Time_Level5)",
			"gamecenter: SubmitAchievement(25, grp.Parking3D.Share)",
			"gamecenter: SubmitAchievement(100, grp.Parking3D.PassInTime_5)",
			"gamecenter: ResetAchievements()" }, GameCenterManager.Sent);
	}

	[Theory]
	[InlineData(XQPluginsConfig.ConfigLanguage.CN, ProductCN)]
	[InlineData(XQPluginsConfig.ConfigLanguage.EN, "com.AlraTo.Parking3DEN.RemoveAD")]
	public void BuyItemInRangeReachesTheStoreWhichAnswersUnpaidAndRestoreFindsNothing(XQPluginsConfig.ConfigLanguage language, string id)
	{
		var language0 = XQPluginsConfig.nLanguage;
		XQPluginsConfig.nLanguage = language;
		try
		{
			var answers = new List<PurchaseResult>();
			bool? restored = null;
			IOS_InAppPurchase iap = IOS_InAppPurchase.instance;
			// PaymentManager's events are static, so the handlers catch every answer.
			PaymentManager.OnTransactionComplete += answers.Add;
			PaymentManager.OnRestoreComplete += r => restored = r.IsSucceeded;
			// Indexes -1 and 1 are out of range; only 0 reaches the store, which answers with one
			// Failed result.
			iap.BuyItem(-1);
			iap.BuyItem(1);
			iap.BuyItem(0);
			iap.BuyRestore();
			Host.Settle();
			PurchaseResult answer = Assert.Single(answers);
			Assert.Equal(id, answer.ProductIdentifier);
			Assert.Equal(PurchaseState.Failed, answer.State);
			Assert.False(restored);
			Assert.True(XQADSave.instance.enableAD);
			Assert.False(Printed("android: Banner_hide()"));
		}
		finally { XQPluginsConfig.nLanguage = language0; }
	}

	[Fact]
	public void ApprovedPurchaseHidesBannerSavesAdsOffAndHidesTheCoversRemoveADButton()
	{
		GameObject cover = new GameObject("CoverButtons");
		// The cover starts inactive, so CoverButtons gets no Awake from AddComponent. Its Awake
		// runs on SetActive(true), after m_ButtonRemoveAD is set.
		cover.SetActive(false);
		GameObject button = new GameObject("ButtonRemoveAD");
		button.transform.parent = cover.transform;
		cover.AddComponent<CoverButtons>().m_ButtonRemoveAD = button;
		cover.SetActive(true);
		// Touching the instance creates the purchase wrapper before the store approves.
		_ = IOS_InAppPurchase.instance;
		PaymentManager.Instance.ApprovePurchase(ProductCN);
		Assert.True(Printed("android: Banner_hide()"));
		Assert.False(button.activeSelf);
		// After the reset, enableAD is read from storage, showing that ads-off was saved.
		Host.Reset();
		Assert.False(XQADSave.instance.enableAD);
	}

	[Fact]
	public void PayManagerInitsOncePaysByTypeAndIndexAndOnlyIndexZeroRemovesAds()
	{
		PayManager pay = PayManager.instance;
		pay.initPay();
		pay.OnPay(PayManager.PayType.UNLOCK);
		// UNLOCK prints payGold(1), the same call as index 1.
		pay.OnPay(3);
		pay.callback_payScuccess("1");
		Assert.True(XQADSave.instance.enableAD);
		pay.callback_payScuccess("0");
		Assert.False(XQADSave.instance.enableAD);
		Assert.Equal(new[] { "android: Pay_init()", "android: Pay_payGold(1)", "android: Pay_payGold(3)", "android: Banner_hide()" },
			Host.Output.Where(l => l.StartsWith("android: ")));
	}

	[Fact]
	public void DeviceInfoAsksTheAddressOnlyWhenOnlineAndOpensEmail()
	{
		XQDeviceInfo info = XQDeviceInfo.instance;
		Application.internetReachability = NetworkReachability.NotReachable;
		info.getAddress();
		Assert.False(Printed("android: Other_getAddress()"));
		Application.internetReachability = NetworkReachability.ReachableViaCarrierDataNetwork;
		info.getAddress();
		info.openEmail("help@example.com");
		Assert.True(Printed("android: Other_getAddress()"));
		Assert.True(Printed("android: Info_openEmail(help@example.com)"));
	}

	[Fact]
	public void MemoryWarningSavesItAndFreesMemoryOnce()
	{
		XQDeviceInfo info = XQDeviceInfo.instance;
		GameObject.Find("XQDeviceInfo").SendMessage("callback_DidReceiveMemoryWarning");
		// The second warning must not free memory again or change the saved count of 1.
		GameObject.Find("XQDeviceInfo").SendMessage("callback_DidReceiveMemoryWarning");
		Assert.Equal(1, PlayerPrefs.GetInt("MemoryWarn", 0));
		Assert.Single(Host.Output, l => l == "didReceiveMemoryWarning");
		Assert.True(info.isMemoryWarning);
	}

	[Fact]
	public void OtherSaveReadsBackRatedAndVersionWithDefault621()
	{
		// 6.2.1 is the default when no version has been saved.
		Assert.Equal("6.2.1", XQOtherSave.instance.version);
		XQOtherSave.instance.rated = true;
		XQOtherSave.instance.version = "7.0.0";
		Host.Reset();
		Assert.True(XQOtherSave.instance.rated);
		Assert.Equal("7.0.0", XQOtherSave.instance.version);
	}

	[Fact]
	public void SwipeMessageRaisesOnSwipeWithItsDirection()
	{
		ISN_SwipeDirection? got = null;
		ISN_GestureRecognizer.Instance.OnSwipe += d => got = d;
		// The direction arrives as the string "2" and must come out as Up.
		ISN_GestureRecognizer.Instance.gameObject.SendMessage("OnSwipeAction", "2");
		Assert.Equal(ISN_SwipeDirection.Up, got);
	}

	[Fact]
	public void FinishedReliveVideoHidesTheLayerAndPlaysOn()
	{
		GameUIManager ui = new GameObject("GameUIManager").AddComponent<GameUIManager>();
		ui.gameState = GameState.Crash;
		GameObject layer = new GameObject("CrashOrTimeOutLayer");
		layer.AddComponent<CrashOrTimeOutLayer>();
		XQVedioManager.instance.callback_FinishOfRelive(XQADConfig.ADMode.Unity);
		Assert.False(layer.activeSelf);
		Assert.Equal(GameState.Playing, ui.gameState);
	}

	[Fact]
	public void UnlockVideoAndInsertShownForALevelSaveItUnlockedAndShowLevelPanel()
	{
		GameObject panel = new GameObject("LevelPanel");
		panel.AddComponent<LevelPanel>();
		panel.SetActive(false);
		XQVedioManager.instance.initAD();
		XQInsertManager.instance.initAD();
		Host.Settle();
		XQVedioManager.instance.playADOfUnLock(3);
		Host.Settle();
		Assert.True(ObscuredPrefs.GetBool("LevelUnLock_3", false));
		Assert.True(panel.activeSelf);
		panel.SetActive(false);
		XQInsertManager.instance.showAD(5);
		Host.Settle();
		Assert.True(ObscuredPrefs.GetBool("LevelUnLock_5", false));
		Assert.True(panel.activeSelf);
		// Any exception printed by the callbacks would show up as a line starting "Error:
		// System.".
		Assert.DoesNotContain(Host.Output, l => l.StartsWith("Error: System."));
	}
}
