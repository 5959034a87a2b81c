namespace XQPlugins
{
	/// <summary>
	/// Ad server address, ad kinds, ad networks and one network's entry of an ad config.
	/// </summary>
	public class XQADConfig
	{
		/// <summary>
		/// The game server's ad page; the start and the tests may point it elsewhere.
		/// </summary>
		public static string aspURL = "http://127.0.0.1:8090/ADConfig.aspx";

		public enum ADType
		{
			Banner,
			Insert,
			Vedio,
			Native,
		}

		public enum ADMode
		{
			Admob,
			Unity,
			Vungle,
		}

		public class ADData
		{
			public ADMode adMode;
			public int percent;
			public bool first;
			public string key;
			public bool enable = false;
			public bool ready = false;
			public int failCount = 0;
		}
	}
}
