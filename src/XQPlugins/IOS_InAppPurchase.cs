/*
 * Sets up in-app purchasing through a lazily created singleton. Awake picks the product ID list
 * for the configured language and hands it to IOS_InAppPurchaseManager. Purchases are requested by
 * list index, and UnlockProducts maps a returned product ID back to that same index for
 * PayManager.
 */
using UnityEngine;
using System.Collections.Generic;

namespace XQPlugins
{
	public class IOS_InAppPurchase : MonoBehaviour {
		
		private static IOS_InAppPurchase _instance;
		
		public static IOS_InAppPurchase instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new GameObject("IOS_InAppPurchase").AddComponent<IOS_InAppPurchase>();
					DontDestroyOnLoad(_instance);
				}
				
				return _instance;
			}
		}

		private List<string> nProductIDs = new List<string>();
		
		void Awake()
		{
			if(XQPluginsConfig.nLanguage == XQPluginsConfig.ConfigLanguage.CN)
				nProductIDs = new List<string>(){"com.AlraTo.Parking3DCN.RemoveAD"};
			else
				nProductIDs = new List<string>(){"com.AlraTo.Parking3DEN.RemoveAD"};
			
			IOS_InAppPurchaseManager.init(nProductIDs);	
		}
		
		public void BuyItem(int index)
		{
			Debug.LogError("index = " + index + " nProductIDs.Length = " + nProductIDs.Count);
			
			// Negative indices and indices past the list end are ignored.
			if(index >= nProductIDs.Count || index<0)
				return;

			Debug.Log("nProductIDs[index] = " + nProductIDs[index]);
			IOS_InAppPurchaseManager.buyItem(nProductIDs[index]);
		}

		public void BuyRestore()
		{
			SA.IOSNative.StoreKit.PaymentManager.Instance.RestorePurchases ();
		}

		public void UnlockProducts(string id)
		{
			// The position of the ID in nProductIDs is the index PayManager receives, and IDs not
			// in the list are ignored.
			if(nProductIDs.Contains(id))
				PayManager.instance.callback_payScuccess(nProductIDs.IndexOf(id));
		}
		
		public void FailedProducts(string id)
		{
		}
		
	}

}
