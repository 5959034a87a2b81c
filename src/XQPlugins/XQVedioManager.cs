/*
 * Manages rewarded video ads for two uses, reviving and unlocking a level. initAD fetches the ad
 * configuration from the server and falls back to a saved copy and then to a bundled Resources
 * copy. initFinish then registers each entry with XQVedioLayer. The layer reports readiness per ad
 * mode through the callback_Have* methods, which maintain two pools of ready entries. The play
 * methods draw a weighted random entry from a pool, remove it and ask the layer to check it again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using BestHTTP;

namespace XQPlugins
{
	public class XQVedioManager : MonoBehaviour
	{

		public const int FaultTolerant = 5;

		private static XQVedioManager _instance = null;

		public static XQVedioManager instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new GameObject("XQVedioManager").AddComponent<XQVedioManager>();
					DontDestroyOnLoad(_instance.gameObject);
				}

				return _instance;
			}
		}

		private WWW wwwLoc;
		private bool init = false;

		public List<XQADConfig.ADData> m_adArray = new List<XQADConfig.ADData>();
		/// <summary>
		/// Ready pools for revive and unlock: callback_Have* adds an entry at most once, and it is
		/// removed when played or reported unavailable.
		/// </summary>
		private List<XQADConfig.ADData> m_adListRelive = new List<XQADConfig.ADData>();
		private List<XQADConfig.ADData> m_adListUnLock = new List<XQADConfig.ADData>();

		private XQADConfig.ADData m_curADDataRelive;
		private XQADConfig.ADData m_curADDataUnlock;

		/// <summary>
		/// Level passed to the last unlock play that found an ad; callback_FinishOfUnLock unlocks
		/// this level.
		/// </summary>
		private int m_unLockLevel;
		private bool m_unLockRoad = false;
		private bool m_unLockExam = false;

		//--------------------------------------------------------------------------------

		public void initAD ()
		{
			XQADNet.instance.GetADNetConfig (XQADConfig.ADType.Vedio, GetADNetConfigCB);
		}

		/// <summary>
		/// The server copy is used first. An empty parse is not saved and falls back to the saved or
		/// bundled copy, as a failed request does.
		/// </summary>
		private void GetADNetConfigCB(HTTPRequest request, HTTPResponse response)
		{
			if (request.State == HTTPRequestStates.Finished)
			{
				string text = response.DataAsText;
				m_adArray = new List<XQADConfig.ADData>(new XQADParser().startParseConfigNet(text));
				if(m_adArray.Count == 0)
				{
					GetADLocConfig();
					return;
				}
				// The raw text is saved rather than the parsed list, so a later load goes through
				// the same parser.
				XQADFile.instance.createFile("ADConfig", XQADConfig.ADType.Vedio.ToString(), text); 
				initFinish();
			}
			else
			{
				GetADLocConfig();
			}
		}

		private void GetADLocConfig()
		{
			if(XQADFile.instance.haveFile("ADConfig", XQADConfig.ADType.Vedio.ToString()))
			{
				GUILog.instance.Log("Vedio - 有本地文件，则载入本地文件");
				StartCoroutine(loadLocConfig());
			}
			else
			{
				GUILog.instance.Log("Vedio - 没有本地文件，则载入Resources下文件");
				loadLocConfigInResource();
			}
		}

		private void loadLocConfigInResource()
		{
			string platform = "Android";
			
			GUILog.instance.Log("Vedio - 从Resource总载入配置文件：ADConfig/" + XQPluginsConfig.nLanguage + "_" + platform + "/" + XQADConfig.ADType.Vedio.ToString());
			// The path is ADConfig/<language>_Android/Vedio. If the asset is missing, m_adArray
			// keeps its previous contents and initFinish still runs.
			TextAsset text = Resources.Load ("ADConfig/" + XQPluginsConfig.nLanguage + "_" + platform + "/" + XQADConfig.ADType.Vedio.ToString(), typeof(TextAsset)) as TextAsset;
			Debug.Log ("text=" + (text != null ? text.text : ""));
			if (text != null)
			{
				XQADParser par = new XQADParser();
				m_adArray = new List<XQADConfig.ADData>(par.startParseConfigNet (text.text));
			}
			initFinish();
		}

		private IEnumerator loadLocConfig () 
		{
			wwwLoc = XQADFile.instance.loadFile("ADConfig", XQADConfig.ADType.Vedio.ToString());
			
			Debug.Log("ADFile : " + wwwLoc.url);	
			while (!wwwLoc.isDone) 
			{
				yield return 1;
			}
			
			// A failed read of the saved file falls back to the bundled Resources copy.
			if (wwwLoc.error != null)
			{	
				GUILog.instance.Log("Insert - 载入本地文件出错:"+wwwLoc.url + "\n" + wwwLoc.error);
				loadLocConfigInResource();
			}
			else
			{				
				GUILog.instance.Log("Insert - 载入本地文件完成:"+wwwLoc.url);
				XQADParser par = new XQADParser();
				m_adArray = new List<XQADConfig.ADData>(par.startParseConfigNet (wwwLoc.text));
				initFinish();
			}
			wwwLoc.Dispose();
		}

		public void initFinish()
		{
			if (m_adArray == null)
				m_adArray = new List<XQADConfig.ADData> ();
			if (!init) 
			{
				// With no entries, init stays false, so a later call after a successful load can
				// still register ads.
				if(m_adArray.Count == 0)
					return;
				string msg = null;
				for (int i = 0; i < m_adArray.Count; i++)
				{
					// Entries the layer accepts are marked enabled and checked for both uses;
					// randomAD only considers enabled entries.
					if(XQVedioLayer.instance.init(m_adArray[i]))
					{
						m_adArray[i].enable = true;
						XQVedioLayer.instance.check_VedioRelive(m_adArray[i]);
						XQVedioLayer.instance.check_VedioUnLock(m_adArray[i]);
					}
					// msg starts as null, and C# string concatenation treats null as empty, so the
					// first append works.
					msg += m_adArray[i].adMode + "," + m_adArray[i].percent + " | ";
				}
				if(!string.IsNullOrEmpty(msg))
					GUILog.instance.Log("Vedio - 当前广告配置:" + msg);
				init = true;
			}
		}
		//--------------------------------------

		public XQADConfig.ADData randomAD(List<XQADConfig.ADData> datalist)
		{
			// An enabled entry flagged first wins at once. Otherwise an enabled entry is chosen
			// with probability proportional to its percent. Example: enabled weights 30 and 70
			// give a total of 100; a roll of 45 fails 45<30 and drops to 15, and then 15<70 picks
			// the second entry.
			int total = 0;
			XQADConfig.ADData bestADData = null;

			for (int i = 0; i<datalist.Count; i++)
			{
				XQADConfig.ADData d = datalist[i];
				if(d.enable)
				{
					if(d.first)
					{
						bestADData = d;
						return bestADData;
					}
					total += d.percent;
				}
			}

			if (total == 0)
				return bestADData;

			Debug.Log ("countPercent = " + total);
			// The integer overload excludes the maximum, so the roll is 0..total-1.
			int ran = Random.Range (0, total);
			Debug.Log ("randomType = " + ran);

			for(int i = 0; i < datalist.Count; i ++)
			{
				XQADConfig.ADData d = datalist[i];
				if(d.enable)
				{
					// Subtracting each passed weight walks the cumulative ranges, so the roll
					// lands in exactly one enabled entry.
					if(ran < d.percent)
					{
						bestADData = d;
						break;
					}
					ran -= d.percent;
				}
			}

			return bestADData;
		}

		//复活---------------------------------------------------------------------------------

		public void playADOfRelive()
		{
			Debug.Log ("m_adListRelive.Count = " + m_adListRelive.Count);
			// randomAD gives null for an empty pool and for one whose entries all weigh zero.
			XQADConfig.ADData addata = this.randomAD(m_adListRelive);
			if(addata == null)
			{
				XQPopUpRate.instance.showToast("视频还没有准备好,请稍后再试");
				callback_FailOfRelive();
				return;
			}
			
			XQVedioLayer.instance.playADOfRelive(addata);
			XQADStatistics.instance.SendVedioStatistics(addata.adMode,XQADStatistics.ADVedioState.play_relive);

			// The played entry stays out of the pool until callback_HaveRelive adds it back; the
			// check call below asks the layer about it again.
			addata.ready = false;
			if (m_adListRelive.Contains (addata))
				m_adListRelive.Remove (addata);
			
			XQVedioLayer.instance.check_VedioRelive(addata);
		}

		//解锁---------------------------------------------------------------------------------

		public void playADOfUnLock(bool road, int level, bool exam)
		{
			m_unLockRoad = road;
			m_unLockExam = exam;
			this.playADOfUnLock (level);
		}

		public void playADOfUnLock(int level)
		{
			Debug.Log ("m_adListUnLock.Count = " + m_adListUnLock.Count);
			XQADConfig.ADData addata = this.randomAD(m_adListUnLock);
			if(addata == null)
			{
				XQPopUpRate.instance.showToast("视频还没有准备好,请稍后再试");
				callback_FailOfUnLock();
				return;
			}

			// Set only after an ad is picked, so a failed attempt leaves the stored level
			// unchanged.
			m_unLockLevel = level;

			XQVedioLayer.instance.playADOfUnLock(addata);
			
			XQADStatistics.instance.SendVedioStatistics(addata.adMode,XQADStatistics.ADVedioState.play_unlock);

			addata.ready = false;
			if (m_adListUnLock.Contains (addata))
				m_adListUnLock.Remove (addata);
			
			XQVedioLayer.instance.check_VedioUnLock(addata);
		}

		public bool haveMediaOfRelive
		{
			get{
				// True whenever the pool holds an entry. randomAD can still return null if every
				// pooled entry weighs zero and none is flagged first.
				if (m_adListRelive.Count == 0)
					return false;
				else
						return true;
			}
		}

		public bool haveMediaOfUnLock
		{
			get{
				if (m_adListUnLock.Count == 0)
					return false;
				else
						return true;
			}
		}

		/// <summary>
		/// Called by playADOfRelive when no ad could be drawn; statistics for a failed playback go
		/// through the overload that takes an ad mode.
		/// </summary>
		public void callback_FailOfRelive()
		{

		}

		public void callback_FailOfUnLock()
		{
			
		}

		public void callback_FailOfRelive(XQADConfig.ADMode admode)
		{
			Debug.Log ("relive 非正常结束");
			//本地统计
			XQADStatistics.instance.SendVedioStatistics(admode,XQADStatistics.ADVedioState.fail_relive);
		}

		public void callback_FailOfUnLock(XQADConfig.ADMode admode)
		{
			XQADStatistics.instance.SendVedioStatistics(admode,XQADStatistics.ADVedioState.fail_unlock);
			Debug.Log ("unlock 非正常结束");
		}


		public void callback_FinishOfRelive(XQADConfig.ADMode admode)
		{
			Debug.Log ("relive 正常结束");
			//本地统计
			XQADStatistics.instance.SendVedioStatistics(admode,XQADStatistics.ADVedioState.finish_relive);
			XQUmengStatistics.instance.onEvent("Pay_YiJie", "0-Media");
			// Unity's null check skips the revive when that layer does not exist.
			if(CrashOrTimeOutLayer.instance)
				CrashOrTimeOutLayer.instance.callback_Relive();
		}

		public void callback_FinishOfUnLock(XQADConfig.ADMode admode)
		{
			XQADStatistics.instance.SendVedioStatistics(admode,XQADStatistics.ADVedioState.finish_unlock);
			Debug.Log ("unlock 正常结束");
			
			// Unlocks the level stored by playADOfUnLock, then re-enables the level panel if one
			// exists.
			GameSave_NGUI.instance.setLevelUnLock(m_unLockLevel);
			
			if(LevelPanel.instance)
				LevelPanel.instance.setEnbled(true);
		}


		//遍历列表，查找符合规格的类型
		public void callback_HaveRelive(XQADConfig.ADMode admode)
		{
			// Maps the mode to its configuration entry; modes not found in m_adArray are ignored.
			XQADConfig.ADData data = convertToADData (admode);
			if (data == null)
				return;

			data.ready = true;
			// Contains keeps the pool free of duplicates when the layer reports readiness more
			// than once.
			if (!m_adListRelive.Contains (data))
				m_adListRelive.Add (data);
		}

		public void callback_HaveUnLock(XQADConfig.ADMode admode)
		{
			XQADConfig.ADData data = convertToADData (admode);
			if (data == null)
				return;
			
			data.ready = true;
			if (!m_adListUnLock.Contains (data))
				m_adListUnLock.Add (data);
		}

		public void callback_HaveNoRelive(XQADConfig.ADMode admode)
		{
			XQADConfig.ADData data = convertToADData (admode);
			if (data == null)
				return;
			
			data.ready = false;
			if (m_adListRelive.Contains (data))
				m_adListRelive.Remove (data);
		}

		public void callback_HaveNoUnLock(XQADConfig.ADMode admode)
		{
			XQADConfig.ADData data = convertToADData (admode);
			if (data == null)
				return;
			
			data.ready = false;
			if (m_adListUnLock.Contains (data))
				m_adListUnLock.Remove (data);
		}

		public void callback_LegalUnLock (XQADConfig.ADMode admode)
		{
			XQADStatistics.instance.SendVedioStatistics(admode,XQADStatistics.ADVedioState.legal_unlock);
		}

		public void callback_LegalRelive (XQADConfig.ADMode admode)
		{
			XQADStatistics.instance.SendVedioStatistics(admode,XQADStatistics.ADVedioState.legal_relive);
		}

		//-----------------------------------------------中介函数

		private XQADConfig.ADData convertToADData(XQADConfig.ADMode admode)
		{
			// Returns the first entry with a matching mode, or null. The pools hold these same
			// objects, so changes to ready and enable flags are seen through m_adArray too.
			XQADConfig.ADData tempData = null;
			for(int i=0; i<m_adArray.Count; i++)
			{
				XQADConfig.ADData data = m_adArray[i];
				if(data.adMode == admode)
				{
					tempData = data;
					break;
				}
			}
			return tempData;
		}
	}
}
