using System.Collections.Generic;
using SA.IOSNative.StoreKit;

namespace XQPlugins
{
	/// <summary>
	/// The App Store side of IOS_InAppPurchase: registers the products, buys them and hands each
	/// finished transaction back.
	/// </summary>
	public class IOS_InAppPurchaseManager
	{
		public static void init(List<string> productIDs)
		{
			foreach (string id in productIDs)
			{
				PaymentManager.Instance.AddProductId(id);
			}
			// Removed first so a second init does not hand on each transaction twice.
			PaymentManager.OnTransactionComplete -= OnTransactionComplete;
			PaymentManager.OnTransactionComplete += OnTransactionComplete;
			PaymentManager.Instance.LoadStore();
		}

		public static void buyItem(string id)
		{
			PaymentManager.Instance.BuyProduct(id);
		}

		static void OnTransactionComplete(PurchaseResult result)
		{
			switch (result.State)
			{
			case PurchaseState.Purchased:
			case PurchaseState.Restored:
				IOS_InAppPurchase.instance.UnlockProducts(result.ProductIdentifier);
				break;
			case PurchaseState.Failed:
				IOS_InAppPurchase.instance.FailedProducts(result.ProductIdentifier);
				break;
			}
		}
	}
}
