/*
 * Loads native ads once. initAD asks XQADNet for the Native config, and GetADNetConfigCB turns
 * each valid line into a NativeInfo that joins m_NativeList at once, with a coroutine that fills
 * in its texture later. ramdonData picks only among entries whose texture has arrived. The
 * GameObject is kept across scene loads so those coroutines keep running.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using BestHTTP;

namespace XQPlugins
{
	/// <summary>
	/// Native ads from the server, one "imageURL|clickURL" line each; their images load in the
	/// background.
	/// </summary>
	public class XQNative : MonoBehaviour
	{
		private static XQNative _instance = null;

		public static XQNative instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new GameObject("XQNative").AddComponent<XQNative>();
					DontDestroyOnLoad(_instance.gameObject);
				}
				return _instance;
			}
		}

		private List<XQNativeItemGroup.NativeInfo> m_NativeList = new List<XQNativeItemGroup.NativeInfo>();
		private bool init = false;

		public void initAD()
		{
			if (init)
			{
				return;
			}
			// init is set before the request is made, so after a failed request a second initAD
			// does not ask again.
			init = true;
			XQADNet.instance.GetADNetConfig(XQADConfig.ADType.Native, GetADNetConfigCB);
		}

		void GetADNetConfigCB(HTTPRequest request, HTTPResponse response)
		{
			if (request.State != HTTPRequestStates.Finished)
			{
				GUILog.instance.Log("Native - 获取广告失败");
				return;
			}

			foreach (string line in response.DataAsText.Split('\n'))
			{
				// Trim drops a trailing \r from CRLF text. A blank line, a line with no bar or one
				// with two bars does not split into two parts and is skipped.
				string[] item = line.Trim().Split('|');
				if (item.Length != 2)
				{
					continue;
				}
				XQNativeItemGroup.NativeInfo info = new XQNativeItemGroup.NativeInfo();
				info.url = item[1];
				m_NativeList.Add(info);
				StartCoroutine(loadImage(info, item[0]));
			}
		}

		IEnumerator loadImage(XQNativeItemGroup.NativeInfo info, string imageURL)
		{
			WWW www = new WWW(imageURL);
			while (!www.isDone)
			{
				yield return 1;
			}

			// On error tex stays null, so the entry stays in m_NativeList but ramdonData never
			// picks it.
			if (www.error != null)
			{
				GUILog.instance.Log("Native - 载入图片出错:" + imageURL + "\n" + www.error);
			}
			else
			{
				info.tex = www.texture;
			}
		}

		/// <summary>
		/// A random ad whose image is loaded, or null when there is none.
		/// </summary>
		public XQNativeItemGroup.NativeInfo ramdonData
		{
			get
			{
				List<XQNativeItemGroup.NativeInfo> loaded = m_NativeList.FindAll(info => info.tex != null);
				if (loaded.Count == 0)
				{
					return null;
				}
				// The upper bound is exclusive: with 3 loaded entries the index is 0, 1 or 2.
				return loaded[Random.Range(0, loaded.Count)];
			}
		}

		public void onClick(XQNativeItemGroup.NativeInfo info)
		{
			Application.OpenURL(info.url);
		}
	}
}
