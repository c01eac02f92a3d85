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
		Launch();
	}

	/// <summary>A fresh process: an empty engine on this test's keys, and the game's static fields as
	/// they are at launch.</summary>
	private void Launch()
	{
		Engine.Reset();
		Engine.PrefsFile = _prefsFile;
		adsUnity.No_ads = 0;
		adsUnity.IMA_rewardVideo = false;
		Stroksi.StrokaLevel = 0;
		ShowerController._ShowerAttach = false;
		ParticleCollider._ParticleCollider = false;
		Loading.isFocus1 = false;
		MicControlC.SoundSave = 0;
		MiniGames.OpenMini = 0;
	}

	/// <summary>Quits, then starts again from the saved keys, after the optional change to them.</summary>
	protected void Restart(System.Action whileStopped = null)
	{
		Do("quit");
		whileStopped?.Invoke();
		PlayerPrefs.Save();
		Launch();
		Host = new Host();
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

	protected bool Printed(string line) => Out.ToString().Contains(line);
	protected void ClearOutput() => Out.GetStringBuilder().Clear();
	protected static string Title => Text("GameManagers.itemTitle");
	protected static string Texture(string name) => Get<MeshRenderer>(name).material.mainTexture?.name;
	protected static int Coins => Managers.Coin.value;
	protected static GameObject Obj(string name) => Host.Find(name);
	protected static bool Active(string name) => Obj(name).activeSelf;
	protected static T Get<T>(string name) => Obj(name).GetComponent<T>();
	protected static string Text(string name) => Get<UnityEngine.UI.Text>(name)?.text ?? Get<TextMesh>(name).text;

	public void Dispose()
	{
		Console.SetOut(new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true });
		File.Delete(_prefsFile);
	}
}
