namespace XQPlugins
{
	/// <summary>
	/// Ad statistics: each state of an ad is sent as one UMeng event, the ad type as its id and
	/// mode_state as its label.
	/// </summary>
	public class XQADStatistics
	{
		public enum ADState
		{
			initsuccess,
			initfail,
			request,
			receivesuccess,
			receivefail,
			close,
			click,
			shown,
		}

		public enum ADVedioState
		{
			play_relive,
			play_unlock,
			fail_relive,
			fail_unlock,
			finish_relive,
			finish_unlock,
			legal_relive,
			legal_unlock,
		}

		static XQADStatistics _instance = null;

		public static XQADStatistics instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new XQADStatistics();
				}
				return _instance;
			}
		}

		public void SendStatistics(XQADConfig.ADMode admode, XQADConfig.ADType adtype, ADState state)
		{
			XQUmengStatistics.instance.onEvent(adtype.ToString(), admode + "_" + state);
		}

		public void SendVedioStatistics(XQADConfig.ADMode admode, ADVedioState state)
		{
			XQUmengStatistics.instance.onEvent(XQADConfig.ADType.Vedio.ToString(), admode + "_" + state);
		}
	}
}
