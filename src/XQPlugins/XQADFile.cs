using System.IO;
using UnityEngine;

namespace XQPlugins
{
	/// <summary>
	/// Ad config files saved under Application.persistentDataPath/folder/name.
	/// </summary>
	public class XQADFile
	{
		static XQADFile _instance = null;

		public static XQADFile instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new XQADFile();
				}
				return _instance;
			}
		}

		string filePath(string folder, string name)
		{
			return Path.Combine(Application.persistentDataPath, folder, name);
		}

		public void createFile(string folder, string name, string text)
		{
			Directory.CreateDirectory(Path.Combine(Application.persistentDataPath, folder));
			File.WriteAllText(filePath(folder, name), text);
		}

		public bool haveFile(string folder, string name)
		{
			return File.Exists(filePath(folder, name));
		}

		/// <summary>
		/// The read runs in the background; the caller polls isDone.
		/// </summary>
		public WWW loadFile(string folder, string name)
		{
			return new WWW("file://" + filePath(folder, name));
		}
	}
}
