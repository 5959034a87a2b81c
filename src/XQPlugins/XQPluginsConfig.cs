namespace XQPlugins
{
	/// <summary>
	/// Settings shared by the plug-ins: the language of the ad and store configs, and whether
	/// debug lines are shown.
	/// </summary>
	public class XQPluginsConfig
	{
		public enum ConfigLanguage
		{
			CN,
			EN,
		}

		public static ConfigLanguage nLanguage = ConfigLanguage.CN;

		public static bool bDebugView = false;
	}
}
