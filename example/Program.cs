// The start: `dotnet run --project example`, one command a line on standard input (see README).
using System;
using System.IO;
using UnityEngine;

Engine.PrefsFile = Path.Combine(Environment.CurrentDirectory, "PlayerPrefs.txt");
var host = new Host();
string line;
while ((line = Console.ReadLine()) != null)
	if (!host.Execute(line))
		return;
Application.Quit();
