/*
 * Passes each interstitial call to AndroidHandle with the entry's ad mode as its enum name. Each
 * device callback's mode string is turned back into XQADConfig.ADMode and handed to the
 * XQInsertManager method of the same name. The one instance lives on a GameObject that is kept
 * across scene loads.
 */
using System;
using UnityEngine;

namespace XQPlugins
{
	/// <summary>
	/// The interstitial ads' native side: calls go to the device, and the device's answers
	/// (messages to the object XQInsertLayer) go to XQInsertManager.
	/// </summary>
	public class XQInsertLayer : MonoBehaviour
	{
		private static XQInsertLayer _instance = null;

		public static XQInsertLayer instance
		{
			get
			{
				if (_instance == null)
				{
					// Keep this object's name as XQInsertLayer: the device addresses its answers
					// to an object of this name, so a renamed object would get no callbacks.
					_instance = new GameObject("XQInsertLayer").AddComponent<XQInsertLayer>();
					DontDestroyOnLoad(_instance.gameObject);
				}
				return _instance;
			}
		}

		/// <summary>
		/// An entry without a key cannot be set up.
		/// </summary>
		public bool init(XQADConfig.ADData addata)
		{
			if (string.IsNullOrEmpty(addata.key))
			{
				return false;
			}
			AndroidHandle.Call("Insert_init", addata.adMode.ToString(), addata.key);
			return true;
		}

		public void requestAD(XQADConfig.ADData addata)
		{
			AndroidHandle.Call("Insert_request", addata.adMode.ToString());
		}

		public void showAD(XQADConfig.ADData addata)
		{
			AndroidHandle.Call("Insert_show", addata.adMode.ToString());
		}

		static XQADConfig.ADMode toADMode(string mode)
		{
			// Enum.Parse is case-sensitive and throws ArgumentException for a name outside ADMode.
			// Such an answer stops here and never reaches XQInsertManager.
			return (XQADConfig.ADMode)Enum.Parse(typeof(XQADConfig.ADMode), mode);
		}

		//----------------------callBack--------------------------
		public void callback_request(string mode)
		{
			XQInsertManager.instance.callback_request(toADMode(mode));
		}

		public void callback_receivesuccess(string mode)
		{
			XQInsertManager.instance.callback_receivesuccess(toADMode(mode));
		}

		public void callback_receivefail(string mode)
		{
			XQInsertManager.instance.callback_receivefail(toADMode(mode));
		}

		public void callback_close(string mode)
		{
			XQInsertManager.instance.callback_close(toADMode(mode));
		}

		public void callback_click(string mode)
		{
			XQInsertManager.instance.callback_click(toADMode(mode));
		}

		public void callback_shown(string mode)
		{
			XQInsertManager.instance.callback_shown(toADMode(mode));
		}
	}
}
