using System;
using System.IO;
using UnityEngine;
using Xunit;

// The scripts keep static state, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test: its own PlayerPrefs file and a fresh room scene, started as the example starts it.</summary>
public abstract class Game : IDisposable
{
	protected readonly StringWriter Out = new StringWriter();
	protected Host Host;
	private readonly string _prefsFile = Path.GetTempFileName();

	protected Game()
	{
		Console.SetOut(Out);
		Engine.Reset();
		Engine.PrefsFile = _prefsFile;
	}

	/// <summary>Starts the game; the saved keys, if any, are set first.</summary>
	protected void Start(params (string key, object value)[] saved)
	{
		foreach (var (key, value) in saved)
			if (value is int i) PlayerPrefs.SetInt(key, i);
			else if (value is float f) PlayerPrefs.SetFloat(key, f);
			else PlayerPrefs.SetString(key, (string)value);
		Host = new Host();
	}

	protected void Do(params string[] commands)
	{
		foreach (string command in commands) Host.Execute(command);
	}

	protected static GameObject Obj(string name) => Host.Find(name);
	protected static T Get<T>(string name) => Obj(name).GetComponent<T>();
	protected static string Text(string name) => Get<UnityEngine.UI.Text>(name)?.text ?? Get<TextMesh>(name).text;

	public void Dispose()
	{
		Console.SetOut(new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true });
		File.Delete(_prefsFile);
	}
}
