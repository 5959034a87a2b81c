using UnityEngine;

namespace XQPlugins
{
	/// <summary>
	/// The native bridge: every plug-in call goes to one static method of the plug-in's Java class.
	/// </summary>
	public class AndroidHandle
	{
		public const string JavaClassName = "com.xq.plugins.AndroidHandle";

		static AndroidJavaClass _javaClass = null;

		public static void Call(string method, params object[] args)
		{
			if (_javaClass == null)
			{
				_javaClass = new AndroidJavaClass(JavaClassName);
			}
			_javaClass.CallStatic(method, args);
		}
	}
}
