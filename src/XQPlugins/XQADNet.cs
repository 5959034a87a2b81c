/*
 * Issues GET requests through BestHTTP to the ad server. GetADNetConfig and GetMoreGamesUrl build
 * query URLs from XQADConfig.aspURL and the configured language. SendHttp sends them, and BestHTTP
 * invokes the caller's delegate when the request ends.
 */
using UnityEngine;
using System;
using BestHTTP;

namespace XQPlugins
{
	public class XQADNet : MonoBehaviour
	{
		private static XQADNet _instance = null;

		public static XQADNet instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new GameObject("XQADNet").AddComponent<XQADNet>();
					DontDestroyOnLoad(_instance);
				}
				
				return _instance; 
			}
		}

		public void SendHttp(string url,OnRequestFinishedDelegate CB)
		{
			HTTPRequest request = new HTTPRequest(new Uri(url));
			request.MethodType = HTTPMethods.Get;
			request.DisableCache = false;
			request.IsKeepAlive = true;
			// TimeSpan(0, 1, 0) is hours, minutes and seconds, so this is a one-minute limit.
			request.Timeout = new TimeSpan(0, 1, 0);
			request.Callback = CB;
			request.Send();
		}

		public void GetADNetConfig (XQADConfig.ADType type, OnRequestFinishedDelegate CB)
		{
			string platform = "android";

			// Both enums are lowercased, so with language CN and type Vedio the table name ends in
			// "_normal_cn_vedio".
			string tabel = "parking3d_"+platform+"_normal_" + XQPluginsConfig.nLanguage.ToString().ToLower() +"_"+ type.ToString().ToLower();
			Debug.Log ("tabel = " + tabel);
			
			string nUrl = XQADConfig.aspURL;
			
			// The first parameter is joined with '?', so aspURL must not already carry a query
			// string.
			nUrl += "?Action=get_ad_config";
			nUrl = nUrl + "&table="+tabel;
			
			Debug.Log (nUrl);
			
			SendHttp(nUrl, CB);	
		}
		
		public void GetMoreGamesUrl (OnRequestFinishedDelegate CB)
		{
			string platform = "android";

			string nUrl = XQADConfig.aspURL;
			
			nUrl += "?Action=moregame";
			nUrl += "&name=parking3d";
			nUrl = nUrl + "&system="+platform;
			nUrl += "&version=6.2.1";
			nUrl = nUrl + "&language="+XQPluginsConfig.nLanguage.ToString().ToLower();
			nUrl += "&channel=normal";

			Debug.Log (nUrl);
			
			SendHttp(nUrl, CB);		
		}

	}
}
