using System;
using System.Collections.Generic;
using System.Xml;

namespace XQPlugins
{
	/// <summary>
	/// Reads an ad config: &lt;ADConfig&gt;&lt;AD mode="Admob" percent="60" first="false" key="..."/&gt;...&lt;/ADConfig&gt;.
	/// </summary>
	public class XQADParser
	{
		/// <summary>
		/// One entry per AD element with a known mode; bad XML or none gives an empty result.
		/// </summary>
		public XQADConfig.ADData[] startParseConfigNet(string xml)
		{
			List<XQADConfig.ADData> list = new List<XQADConfig.ADData>();
			if (string.IsNullOrEmpty(xml))
			{
				return list.ToArray();
			}

			XmlDocument doc = new XmlDocument();
			try
			{
				doc.LoadXml(xml);
			}
			catch (XmlException)
			{
				return list.ToArray();
			}

			foreach (XmlElement node in doc.GetElementsByTagName("AD"))
			{
				string mode = node.GetAttribute("mode");
				if (!Enum.IsDefined(typeof(XQADConfig.ADMode), mode))
				{
					continue;
				}

				XQADConfig.ADData addata = new XQADConfig.ADData();
				addata.adMode = (XQADConfig.ADMode)Enum.Parse(typeof(XQADConfig.ADMode), mode);
				int.TryParse(node.GetAttribute("percent"), out addata.percent);
				bool.TryParse(node.GetAttribute("first"), out addata.first);
				addata.key = node.GetAttribute("key");
				list.Add(addata);
			}
			return list.ToArray();
		}
	}
}
