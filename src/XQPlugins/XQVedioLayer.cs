/*
 * Passes rewarded-video calls to AndroidHandle for two uses, relive and unlock. Each use has a
 * check call and a play call, and each call carries the entry's ad mode as its enum name. The
 * device answers through the callback_ methods: each mode string is parsed back into
 * XQADConfig.ADMode and handed to the XQVedioManager method of the same name. The one instance
 * lives on a GameObject kept across scene loads.
 */
using System;
using UnityEngine;

namespace XQPlugins
{
	/// <summary>
	/// The rewarded videos' native side: calls go to the device, and the device's answers
	/// (messages to the object XQVedioLayer) go to XQVedioManager.
	/// </summary>
	public class XQVedioLayer : MonoBehaviour
	{
		private static XQVedioLayer _instance = null;

		public static XQVedioLayer instance
		{
			get
			{
				if (_instance == null)
				{
					// Keep this object's name as XQVedioLayer: the device addresses its answers to
					// an object of this name, so a renamed object would get no callbacks.
					_instance = new GameObject("XQVedioLayer").AddComponent<XQVedioLayer>();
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
			// Only init sends the key; the check and play calls name the network by its mode
			// alone.
			AndroidHandle.Call("Vedio_init", addata.adMode.ToString(), addata.key);
			return true;
		}

		public void check_VedioRelive(XQADConfig.ADData addata)
		{
			AndroidHandle.Call("Vedio_checkRelive", addata.adMode.ToString());
		}

		public void check_VedioUnLock(XQADConfig.ADData addata)
		{
			AndroidHandle.Call("Vedio_checkUnLock", addata.adMode.ToString());
		}

		public void playADOfRelive(XQADConfig.ADData addata)
		{
			AndroidHandle.Call("Vedio_playRelive", addata.adMode.ToString());
		}

		public void playADOfUnLock(XQADConfig.ADData addata)
		{
			AndroidHandle.Call("Vedio_playUnLock", addata.adMode.ToString());
		}

		static XQADConfig.ADMode toADMode(string mode)
		{
			// Enum.Parse is case-sensitive and throws ArgumentException for a name outside ADMode.
			// Such an answer stops here and never reaches XQVedioManager.
			return (XQADConfig.ADMode)Enum.Parse(typeof(XQADConfig.ADMode), mode);
		}

		//----------------------callBack--------------------------
		public void callback_HaveRelive(string mode)
		{
			XQVedioManager.instance.callback_HaveRelive(toADMode(mode));
		}

		public void callback_HaveUnLock(string mode)
		{
			XQVedioManager.instance.callback_HaveUnLock(toADMode(mode));
		}

		public void callback_HaveNoRelive(string mode)
		{
			XQVedioManager.instance.callback_HaveNoRelive(toADMode(mode));
		}

		public void callback_HaveNoUnLock(string mode)
		{
			XQVedioManager.instance.callback_HaveNoUnLock(toADMode(mode));
		}

		public void callback_FinishOfRelive(string mode)
		{
			XQVedioManager.instance.callback_FinishOfRelive(toADMode(mode));
		}

		public void callback_FinishOfUnLock(string mode)
		{
			XQVedioManager.instance.callback_FinishOfUnLock(toADMode(mode));
		}

		public void callback_FailOfRelive(string mode)
		{
			XQVedioManager.instance.callback_FailOfRelive(toADMode(mode));
		}

		public void callback_FailOfUnLock(string mode)
		{
			XQVedioManager.instance.callback_FailOfUnLock(toADMode(mode));
		}

		public void callback_LegalRelive(string mode)
		{
			XQVedioManager.instance.callback_LegalRelive(toADMode(mode));
		}

		public void callback_LegalUnLock(string mode)
		{
			XQVedioManager.instance.callback_LegalUnLock(toADMode(mode));
		}
	}
}
