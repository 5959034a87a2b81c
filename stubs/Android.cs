// Stand-in for the Android device (Unity's AndroidJavaClass and the XQ Java plug-in behind it):
// each call is printed as "android: method(args)"; the ad calls are answered as the device would,
// by messages to a named object in a later frame (UnitySendMessage). The ad networks always fill;
// billing and everything else answer nothing.
using System;
using UnityEngine;

public class AndroidJavaClass
{
	/// <summary>The plug-in's Java class; there is only one device here, so the name is not kept.</summary>
	public AndroidJavaClass(string className)
	{
	}

	public void CallStatic(string method, params object[] args)
	{
		if (args == null)
			args = new object[0];
		Host.Print("android: " + method + "(" + string.Join(", ", args) + ")");
		string mode = args.Length > 0 && args[0] != null ? args[0].ToString() : "";
		switch (method)
		{
			case "Other_getAddress":
				string address = Environment.GetEnvironmentVariable("DEVICE_ADDRESS");
				if (!string.IsNullOrEmpty(address))
					Answer("XQDeviceInfo", address, "callback_AddressInfo");
				break;
			case "Insert_request": Answer("XQInsertLayer", mode, "callback_request", "callback_receivesuccess"); break;
			case "Insert_show": Answer("XQInsertLayer", mode, "callback_shown", "callback_close"); break;
			case "Vedio_checkRelive": Answer("XQVedioLayer", mode, "callback_HaveRelive"); break;
			case "Vedio_checkUnLock": Answer("XQVedioLayer", mode, "callback_HaveUnLock"); break;
			case "Vedio_playRelive": Answer("XQVedioLayer", mode, "callback_FinishOfRelive"); break;
			case "Vedio_playUnLock": Answer("XQVedioLayer", mode, "callback_FinishOfUnLock"); break;
		}
	}

	/// <summary>Next frame, sends each message in order to the object of that name, if there is one.</summary>
	static void Answer(string objectName, string text, params string[] messages)
	{
		Host.Post(() =>
		{
			foreach (string message in messages)
			{
				GameObject go = GameObject.Find(objectName);
				if (go != null)
					go.SendMessage(message, text);
			}
		});
	}
}
