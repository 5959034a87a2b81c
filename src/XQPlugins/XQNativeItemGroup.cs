using UnityEngine;

namespace XQPlugins
{
	public class XQNativeItemGroup
	{
		/// <summary>
		/// One native ad: its image, once loaded, and the link a click opens.
		/// </summary>
		public class NativeInfo
		{
			public Texture2D tex;
			public string url;
		}
	}
}
