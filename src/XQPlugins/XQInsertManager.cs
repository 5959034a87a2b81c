/*
 * Loads the interstitial ad configuration and drives each configured entry through load, show and
 * close. initAD fetches the config through XQADNet and saves a finished, non-empty result with
 * XQADFile. If the fetch fails or is empty, the saved file is parsed, and failing that a Resources
 * asset. initFinish initializes the entries once, then requestAD picks one by weight and asks
 * XQInsertLayer to load it. The layer reports back through the callback_ methods, which update
 * ready, failCount and enable and keep m_curADData as the next ad to show.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using XQPlugins;
using BestHTTP;

namespace XQPlugins
{
	public class XQInsertManager : MonoBehaviour
	{
		/// <summary>
		/// Number of receive failures in a row after which an entry is disabled and removed from
		/// m_adArray. A successful receive resets the count.
		/// </summary>
		public const int FaultTolerant = 5;
		
		private static XQInsertManager _instance = null;
		
		public static XQInsertManager instance
		{
			get
			{
				// Created on first access, on its own GameObject that survives scene loads.
				if (_instance == null)
				{
					_instance = new GameObject("XQInsertManager").AddComponent<XQInsertManager>();
					
					DontDestroyOnLoad(_instance.gameObject);
				}
				
				return _instance;
			}
		}
		
		public List<XQADConfig.ADData> m_adArray = new List<XQADConfig.ADData>();
		
		public void initAD()
		{
			XQADNet.instance.GetADNetConfig(XQADConfig.ADType.Insert, GetADNetConfigCB);
		}
		
		void GetADNetConfigCB(HTTPRequest request, HTTPResponse response)
		{
			if (request.State == HTTPRequestStates.Finished)
			{
				string xml = response.DataAsText;
				
				XQADParser parser = new XQADParser();
				m_adArray = new List<XQADConfig.ADData>(parser.startParseConfigNet(xml));
				
				// An empty parse result does not overwrite the saved copy; it falls back to the
				// local config, as a failed request does.
				if (m_adArray.Count == 0)
				{
					GetADLocConfig();
					return;
				}
				
				XQADFile.instance.createFile("ADConfig",XQADConfig.ADType.Insert.ToString(),xml);
				
				initFinish();
			}
			else
			{
				GetADLocConfig();
			}
		}
		
		void GetADLocConfig()
		{
			if (XQADFile.instance.haveFile("ADConfig",XQADConfig.ADType.Insert.ToString()))
			{
				GUILog.instance.Log("Insert - 有本地文件，则载入本地文件");
				StartCoroutine(loadLocConfig());
			}
			else
			{
				GUILog.instance.Log("Insert - 没有本地文件，则载入Resources下文件");
				loadLocConfigInResource();
			}
		}
		
		void loadLocConfigInResource()
		{
			// The resource path is ADConfig/<language>_Android/Insert. If the asset is missing,
			// m_adArray keeps its current contents and initFinish still runs.
			string platFormStr = "Android";
			
			GUILog.instance.Log("Insert - 从Resource总载入配置文件："+"ADConfig/"+XQPluginsConfig.nLanguage + "_" + platFormStr+"/"+XQADConfig.ADType.Insert.ToString());	
			
			TextAsset textAsset = (TextAsset)Resources.Load("ADConfig/"+XQPluginsConfig.nLanguage + "_" + platFormStr+"/"+XQADConfig.ADType.Insert.ToString(), typeof(TextAsset));
			
			if (textAsset != null)
			{
				XQADParser parser = new XQADParser();
				m_adArray = new List<XQADConfig.ADData>(parser.startParseConfigNet(textAsset.text));
			}
			initFinish();
		}
		
		WWW wwwLoc;
		IEnumerator loadLocConfig()
		{
			wwwLoc = XQADFile.instance.loadFile("ADConfig",XQADConfig.ADType.Insert.ToString());
			
			Debug.Log("ADFile : "+wwwLoc.url);
			// Polls once per frame until the saved file has loaded. On error, the Resources asset
			// is used instead.
			while (!wwwLoc.isDone)
			{
				yield return 1;
			}
			
			if (wwwLoc.error != null)
			{
				GUILog.instance.Log("Insert - 载入本地文件出错:"+wwwLoc.url+"\n"+wwwLoc.error);
				loadLocConfigInResource();
			}
			else
			{
				GUILog.instance.Log("Insert - 载入本地文件完成:"+wwwLoc.url);
				
				XQADParser parser = new XQADParser();
				m_adArray = new List<XQADConfig.ADData>(parser.startParseConfigNet(wwwLoc.text));
				
				initFinish();
			}
			wwwLoc.Dispose();
		}
		
		/// <summary>
		/// Set once the entries are initialized, so later initFinish calls only request an ad.
		/// </summary>
		bool init = false;
		void initFinish()
		{
			if (m_adArray == null)
			{
				m_adArray = new List<XQADConfig.ADData>();
			}
			
			if (!init)
			{
				// An empty list returns before init is set, so no ad is requested and a later call
				// tries initialization again.
				if (m_adArray.Count == 0)
				{
					return;
				}
				
				
				string msg = null;

				for (int i=0;i<m_adArray.Count;i++)
				{
					// Entries the layer initializes are marked enabled for randomAD. Each result
					// is also sent to statistics.
					if (XQInsertLayer.instance.init(m_adArray[i]))
					{
						m_adArray[i].enable = true;
						XQADStatistics.instance.SendStatistics(m_adArray[i].adMode, XQADConfig.ADType.Insert, XQADStatistics.ADState.initsuccess);
					}
					else
					{
						XQADStatistics.instance.SendStatistics(m_adArray[i].adMode, XQADConfig.ADType.Insert, XQADStatistics.ADState.initfail);
					}

					// msg starts as null, which concatenation treats as empty, so the result reads
					// like "<mode>,30 | <mode>,70 | ".
					msg +=m_adArray[i].adMode.ToString()+","+m_adArray[i].percent+" | ";
				}
				
				if (!string.IsNullOrEmpty(msg))
				{
					GUILog.instance.Log("Insert - 当前广告配置:"+msg);
				}
				
				init = true;
			}
			requestAD();
		}
		
		public XQADConfig.ADData m_curADData=null;
		public void requestAD()
		{
			// A current ad that has already loaded is kept, and no new request is made.
			if (m_curADData != null)
			{
				if (m_curADData.ready == true)
				{				
					GUILog.instance.Log("Insert - 请求广告(当前有广告成功接收，不用掉用请求)"+m_curADData.adMode.ToString());
					return;
				}
			}
			
			XQADConfig.ADData addata = randomAD();
			refreshAD(addata);
		}
		
		XQADConfig.ADData randomAD()
		{
			int total = 0;
			
			XQADConfig.ADData bestADData = null;
			
			for (int i=0;i<m_adArray.Count;i++)
			{
				XQADConfig.ADData addata = m_adArray[i];
				if (addata.enable)
				{
					// An enabled entry marked first wins outright, ahead of all weights.
					if (addata.first)
					{
						bestADData = addata;
						return bestADData;
					}
					else
					{
						total+=addata.percent;
					}
				}
			}
			
			// Total is zero when no entry is enabled or every enabled weight is zero. Then null is
			// returned, and refreshAD does nothing.
			if (total == 0)
			{
				return bestADData;
			}
			
			// Weighted pick: with enabled A at 30 and B at 70, total is 100. For ran 45, A fails
			// (45 >= 30), which leaves 15; that is under 70, so B is chosen.
			int ran = UnityEngine.Random.Range(0,total);
			for (int i=0;i<m_adArray.Count;i++)
			{
				XQADConfig.ADData addata = m_adArray[i];
				if (addata.enable)
				{
					if (ran < addata.percent)
					{
						bestADData = addata;
						break;
					}
					else
					{
						ran-=addata.percent;
					}
				}
			}
			
			return bestADData;
		}
		
		void refreshAD(XQADConfig.ADData addata)
		{
			if (addata == null)
			{
				return;
			}
			
			// An entry that is already loaded becomes current at once. Otherwise m_curADData is
			// set later, by callback_receivesuccess.
			if (addata.ready)
			{
				m_curADData = addata;
				GUILog.instance.Log("Insert - 请求广告(当前有广告成功接收，不用掉用请求)"+addata.adMode.ToString());
			}
			else
			{
				XQInsertLayer.instance.requestAD(addata);
				GUILog.instance.Log("Insert - 请求广告"+addata.adMode.ToString());
			}
		}
		
		public int m_unlockLevel=0;
		public enum InsertState
		{
			UnLockLevel,
			OnCrash,
		}
		
		InsertState m_insertState = InsertState.OnCrash;
		public void showAD()
		{
			// Resetting to OnCrash means callback_shown unlocks no level for this show.
			m_unlockLevel = 0;
			m_insertState = InsertState.OnCrash;
			
			if (m_curADData == null)
			{
				GUILog.instance.Log("Insert - 请求展示广告：没有广告");
				onCloseAD();
				return;
			}
			
			// When nothing is ready, a new load starts and the caller still gets onCloseAD, so
			// play resumes as if an ad had closed.
			if ((m_curADData.ready == false) || (m_curADData.enable == false))
			{
				GUILog.instance.Log("Insert - 请求展示广告："+m_curADData.adMode.ToString()+ " 还没有请求成功");
				
				requestAD();
				onCloseAD();
			}
			else
			{
				GUILog.instance.Log("Insert - 请求展示广告："+m_curADData.adMode.ToString());
				XQInsertLayer.instance.showAD(m_curADData);
				// Cleared so the next requestAD loads a fresh ad instead of reusing the one just
				// shown.
				m_curADData = null;
			}
		}
		
		public void showAD(int level)
		{
			// Kept until callback_shown, which unlocks this level only once the ad is actually
			// shown.
			m_unlockLevel = level;
			m_insertState = InsertState.UnLockLevel;
			
			if (m_curADData == null)
			{
				GUILog.instance.Log("Insert - 请求展示广告：没有广告");
				onCloseAD();
				return;
			}

			if ((m_curADData.ready == false) || (m_curADData.enable == false))
			{
				GUILog.instance.Log("Insert - 请求展示广告："+m_curADData.adMode.ToString()+ " 还没有请求成功");

				requestAD();
				onCloseAD();
			}
			else
			{
				GUILog.instance.Log("Insert - 请求展示广告："+m_curADData.adMode.ToString());
				XQInsertLayer.instance.showAD(m_curADData);
				m_curADData = null;
			}
		}
		
		public void onCloseAD()
		{
			// Invoke calls the method by name, so the string must match resumeGame.
			Invoke("resumeGame",0.5f);
		}
		
		void resumeGame()
		{
			Debug.Log("resumeGame");
		}
		
		XQADConfig.ADData convertToADData(XQADConfig.ADMode admode)
		{
			XQADConfig.ADData addata = null;
			for (int i=0;i<m_adArray.Count;i++)
			{
				XQADConfig.ADData tmpadData = m_adArray[i];
				// Finds the first entry with this mode. An entry removed after repeated failures
				// is no longer found, so its callbacks are ignored.
				if (tmpadData.adMode == admode)
				{
					addata = tmpadData;
					break;
				}
			}
			return addata;
		}
		
		public void callback_request(XQADConfig.ADMode admode)
		{
			XQADConfig.ADData addata = convertToADData (admode);
			if (addata == null)
			{
				return;
			}
			GUILog.instance.Log("Insert - 回调 请求广告"+addata.adMode.ToString());
			XQADStatistics.instance.SendStatistics(addata.adMode, XQADConfig.ADType.Insert, XQADStatistics.ADState.request);
		}
		
		public void callback_receivesuccess(XQADConfig.ADMode admode)
		{
			XQADConfig.ADData addata = convertToADData (admode);
			if (addata == null)
			{
				return;
			}
			GUILog.instance.Log("Insert - 回调 请求成功广告"+addata.adMode.ToString());
			// The loaded entry becomes current even if another entry was current before.
			m_curADData = addata;
			
			GUILog.instance.Log("Insert - 当前使用广告"+m_curADData.adMode.ToString()+" 失败统计 = 0");
			addata.failCount = 0;
			XQADStatistics.instance.SendStatistics(addata.adMode, XQADConfig.ADType.Insert, XQADStatistics.ADState.receivesuccess);
			
			addata.ready = true;
			
		}
		
		public void callback_receivefail(XQADConfig.ADMode admode)
		{
			XQADConfig.ADData addata = convertToADData (admode);
			if (addata == null)
			{
				return;
			}
			XQADStatistics.instance.SendStatistics(addata.adMode, XQADConfig.ADType.Insert, XQADStatistics.ADState.receivefail);
			
			addata.ready = false;
			
			addata.failCount++;
			
			GUILog.instance.Log("Insert - 回调 请求失败广告"+addata.adMode.ToString()+" 失败统计="+addata.failCount);
			
			// On the fifth failure in a row the entry is dropped, so the requestAD below picks
			// among the remaining entries.
			if (addata.failCount >= FaultTolerant)
			{
				GUILog.instance.Log("Insert - 从广告列表中去除"+addata.adMode.ToString());
				addata.enable = false;
				m_adArray.Remove(addata);
			}
			
			requestAD();
		}
		
		public void callback_close(XQADConfig.ADMode admode)
		{
			XQADConfig.ADData addata = convertToADData (admode);
			if (addata == null)
			{
				return;
			}
			XQADStatistics.instance.SendStatistics(addata.adMode, XQADConfig.ADType.Insert, XQADStatistics.ADState.close);
			
			Time.timeScale = 1.0f;

			// Marked not ready so that requestAD loads a new ad for this entry or another one.
			addata.ready = false;
			
			GUILog.instance.Log("Insert - 回调 关闭广告"+addata.adMode.ToString());
			requestAD();
			onCloseAD();
		}
		
		public void callback_click(XQADConfig.ADMode admode)
		{
			XQADConfig.ADData addata = convertToADData (admode);
			if (addata == null)
			{
				return;
			}
			GUILog.instance.Log("Insert - 回调 点击广告"+addata.adMode.ToString());
			XQADStatistics.instance.SendStatistics(addata.adMode, XQADConfig.ADType.Insert, XQADStatistics.ADState.click);
			
		}
		
		public void callback_shown(XQADConfig.ADMode admode)
		{
			XQADConfig.ADData addata = convertToADData (admode);
			if (addata == null)
			{
				return;
			}
			GUILog.instance.Log("Insert - 回调 展示成果"+addata.adMode.ToString());
			XQADStatistics.instance.SendStatistics(addata.adMode, XQADConfig.ADType.Insert, XQADStatistics.ADState.shown);
			// Only a show started through showAD(level) unlocks a level. The level panel is
			// re-enabled if it exists.
			if (m_insertState == InsertState.UnLockLevel)
			{
				GameSave_NGUI.instance.setLevelUnLock(m_unlockLevel);
				
				if (LevelPanel.instance)
				{
					LevelPanel.instance.setEnbled(true);
				}
			}
		}
	}
}
