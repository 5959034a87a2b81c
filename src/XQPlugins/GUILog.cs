/*
 * Plug-in log behind one lazily created instance; each message goes straight to Unity's Debug.Log
 * with nothing added.
 */
using UnityEngine;

namespace XQPlugins
{
	/// <summary>
	/// The plug-ins' log.
	/// </summary>
	public class GUILog
	{
		static GUILog _instance = null;

		public static GUILog instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new GUILog();
				}
				return _instance;
			}
		}

		public void Log(string msg)
		{
			Debug.Log(msg);
		}
	}
}
