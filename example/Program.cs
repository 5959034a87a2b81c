// The start: does Unity's part for the project's two test screens. It builds a screen's objects,
// runs the frames and takes a user's commands; after each it prints what OnGUI drew.
//   dotnet run --project example -- Example | ExampleRank
using System;
using System.Collections.Generic;
using UnityEngine;

string screen = args.Length > 0 ? args[0] : "Example";
if (screen == "Example")
{
	Screens.BuildExample();
}
else if (screen == "ExampleRank")
{
	Screens.BuildExampleRank();
}
else
{
	Console.WriteLine("usage: dotnet run --project example -- Example | ExampleRank");
	return 2;
}
Console.WriteLine("commands: a button's number | click NAME | tap X Y | wait S | quit");
Host.Settle();
PrintScreen();

string line;
while ((line = Console.ReadLine()) != null)
{
	string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
	if (words.Length == 0)
	{
		continue;
	}
	Console.WriteLine("> " + line.Trim());
	if (words[0] == "quit")
	{
		break;
	}
	else if (int.TryParse(words[0], out int number))
	{
		Host.Press(number);
		Host.Settle();
	}
	else if (words[0] == "click" && words.Length == 2)
	{
		Click(words[1]);
		Host.Settle();
	}
	else if (words[0] == "tap" && words.Length == 3)
	{
		Vector2 spot = new Vector2(float.Parse(words[1]), float.Parse(words[2]));
		Host.Touch(spot, TouchPhase.Began);
		Host.Frame();
		Host.Touch(spot, TouchPhase.Ended);
		Host.Settle();
	}
	else if (words[0] == "wait" && words.Length == 2)
	{
		Host.Run(float.Parse(words[1]));
	}
	else
	{
		Console.WriteLine("unknown command");
		continue;
	}
	PrintScreen();
}
PlayerPrefs.Save();
return 0;

// A click as NGUI's camera or uGUI's event system would deliver it to the named object.
static void Click(string name)
{
	GameObject go = GameObject.Find(name);
	if (go == null)
	{
		Console.WriteLine("no active object named " + name);
		return;
	}
	UIButton nguiButton = go.GetComponent<UIButton>();
	if (nguiButton != null && !nguiButton.isEnabled)
	{
		Console.WriteLine(name + " is disabled");
		return;
	}
	UnityEngine.UI.Button button = go.GetComponent<UnityEngine.UI.Button>();
	if (button != null)
	{
		button.onClick.Invoke();
	}
	else
	{
		go.SendMessage("OnClick");
	}
}

static void PrintScreen()
{
	Console.WriteLine("---- screen ----");
	foreach (string item in Host.Drawn)
	{
		Console.WriteLine(item.StartsWith("[") ? "    " + item : item);
	}
	foreach (string item in Screens.Shown())
	{
		Console.WriteLine(item);
	}
	Console.WriteLine("----------------");
}
