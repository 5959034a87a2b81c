// Stand-in for Stan's Assets (SA): the Singleton base, the Result model, Game Center (a sign-in
// and leaderboard service: it records and prints what it is sent) and StoreKit's PaymentManager
// (the App Store: it answers unpaid; only a test's own ApprovePurchase makes a purchase succeed).
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace SA.Common.Pattern
{
	/// <summary>Instance creates an object named after T holding a T whenever there is none (or it was destroyed).</summary>
	public abstract class Singleton<T> : MonoBehaviour where T : MonoBehaviour
	{
		static T _instance;

		public static T Instance
		{
			get
			{
				if (_instance == null)
					_instance = new GameObject(typeof(T).Name).AddComponent<T>();
				return _instance;
			}
		}
	}
}

namespace SA.Common.Models
{
	public class Result
	{
		public bool IsSucceeded;
		public bool IsFailed => !IsSucceeded;
		public string Error;
	}
}

public static class GameCenterManager
{
	/// <summary>Every line sent, e.g. "gamecenter: ReportScore(120, grp.X.Time_Level5)"; cleared on Host.OnReset.</summary>
	public static List<string> Sent = new List<string>();

	static GameCenterManager()
	{
		Host.OnReset += () => { lock (Sent) Sent.Clear(); };
	}

	public static void Init() { Send("Init()"); }
	public static void ShowLeaderboards() { Send("ShowLeaderboards()"); }
	public static void ShowAchievements() { Send("ShowAchievements()"); }
	public static void ResetAchievements() { Send("ResetAchievements()"); }

	public static void ReportScore(long score, string leaderboardId, long context = 0)
	{
		Send("ReportScore(" + score + ", " + leaderboardId + ")");
	}

	public static void SubmitAchievement(float percent, string achievementId, bool isCompleteNotification = true)
	{
		Send("SubmitAchievement(" + percent.ToString(CultureInfo.InvariantCulture) + ", " + achievementId + ")");
	}

	static void Send(string call)
	{
		string line = "gamecenter: " + call;
		lock (Sent) Sent.Add(line);
		Host.Print(line);
	}
}

namespace SA.IOSNative.StoreKit
{
	using SA.Common.Models;
	using SA.Common.Pattern;

	public enum PurchaseState { Purchased, Restored, Deferred, Failed }

	public class PurchaseResult : Result
	{
		public string ProductIdentifier;
		public PurchaseState State;
	}

	public class RestoreResult : Result { }

	public class PaymentManager : Singleton<PaymentManager>
	{
		public static event Action<PurchaseResult> OnTransactionComplete;
		public static event Action<RestoreResult> OnRestoreComplete;

		static PaymentManager()
		{
			Host.OnReset += () =>
			{
				OnTransactionComplete = null;
				OnRestoreComplete = null;
			};
		}

		readonly List<string> productIds = new List<string>();

		public void AddProductId(string id)
		{
			if (!productIds.Contains(id))
				productIds.Add(id);
		}

		/// <summary>The products need no loading here.</summary>
		public void LoadStore()
		{
		}

		/// <summary>Next frame: OnTransactionComplete, Failed with Error "unpaid" (no one pays here).</summary>
		public void BuyProduct(string id)
		{
			Host.Post(() => OnTransactionComplete?.Invoke(new PurchaseResult
			{
				ProductIdentifier = id, State = PurchaseState.Failed, IsSucceeded = false, Error = "unpaid"
			}));
		}

		/// <summary>Next frame: OnRestoreComplete, not succeeded (nothing to restore).</summary>
		public void RestorePurchases()
		{
			Host.Post(() => OnRestoreComplete?.Invoke(new RestoreResult { IsSucceeded = false, Error = "nothing to restore" }));
		}

		/// <summary>
		/// For a test's own call only: at once, OnTransactionComplete Purchased for a registered id.
		/// An id never added with AddProductId is ignored.
		/// </summary>
		public void ApprovePurchase(string id)
		{
			if (!productIds.Contains(id))
				return;
			OnTransactionComplete?.Invoke(new PurchaseResult
			{
				ProductIdentifier = id, State = PurchaseState.Purchased, IsSucceeded = true
			});
		}
	}
}
