// Stand-in for the Unity engine: values, time, input, the screen, the application, PlayerPrefs,
// Resources and scene loading. No renderer is rebuilt: the camera maps screen to world as is.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 one => new Vector3(1, 1, 1);
		public static Vector3 forward => new Vector3(0, 0, 1);
		public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator *(float d, Vector3 a) => a * d;

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp(t, 0, 1);
		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z);
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity => new Quaternion(0, 0, 0, 1);

		// Unity's order: around z, then x, then y.
		public static Quaternion Euler(Vector3 euler)
		{
			double r = Math.PI / 360;
			double cx = Math.Cos(euler.x * r), sx = Math.Sin(euler.x * r), cy = Math.Cos(euler.y * r), sy = Math.Sin(euler.y * r);
			double cz = Math.Cos(euler.z * r), sz = Math.Sin(euler.z * r);
			return new Quaternion((float)(cy * sx * cz + sy * cx * sz), (float)(sy * cx * cz - cy * sx * sz),
				(float)(cy * cx * sz - sy * sx * cz), (float)(cy * cx * cz + sy * sx * sz));
		}

		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:0.###}, {1:0.###}, {2:0.###}, {3:0.###})", x, y, z, w);
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white => new Color(1, 1, 1, 1);
		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "RGBA({0:0.###}, {1:0.###}, {2:0.###}, {3:0.###})", r, g, b, a);
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0}, {1}, {2}, {3})", x, y, width, height);
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
		public Vector3 GetPoint(float distance) => origin + direction * distance;
	}

	public struct RaycastHit
	{
		public Transform transform { get; internal set; }
	}

	public static class Physics
	{
		// The host puts an object under the pointer; the ray hits it while it is active.
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			hit = new RaycastHit();
			if (Engine.PointerTarget == null || !Engine.PointerTarget.activeInHierarchy) return false;
			hit.transform = Engine.PointerTarget.transform;
			return true;
		}
	}

	public static class Mathf
	{
		public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
	}

	public static class Random
	{
		private static readonly System.Random _random = new System.Random();
		public static float Range(float min, float max) => min + (float)_random.NextDouble() * (max - min);
		public static int Range(int min, int max) => min >= max ? min : _random.Next(min, max);
	}

	public static class Time
	{
		/// <summary>
		/// Time follows the engine's frame count at a fixed 30 frames a second, and deltaTime is
		/// always 1/30, unlike Unity, which measures real time.
		/// </summary>
		public static float time => Engine.frame / 30f;
		public static float deltaTime => 1 / 30f;
		public static float smoothDeltaTime => 1 / 30f;
		public static float fixedDeltaTime => 0.02f;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public enum KeyCode { None, Escape }

	public static class Input
	{
		public static Vector3 mousePosition { get; set; }
		public static bool GetKey(KeyCode key) => Engine.Keys.Contains(key);
	}

	public enum ScreenOrientation { Portrait = 1 }

	public static class Screen
	{
		/// <summary>
		/// The screen is always 1080 by 1920, whatever display there is.
		/// </summary>
		public static int width => 1080;
		public static int height => 1920;
		public static int sleepTimeout { get; set; }
		public static ScreenOrientation orientation { get; set; }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public class Camera : Behaviour
	{
		public static Camera main => GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>();
		public Vector3 WorldToScreenPoint(Vector3 position) => position;
		public Vector3 ScreenToWorldPoint(Vector3 position) => position;
		public Ray ScreenPointToRay(Vector3 position) => new Ray(position, Vector3.forward);
	}

	public enum RuntimePlatform { OSXPlayer = 1, IPhonePlayer = 8, Android = 11 }

	public static class Application
	{
		/// <summary>
		/// These are fixed answers, never the editor and always Android, while Unity reports the
		/// platform it runs on.
		/// </summary>
		public static bool isEditor => false;
		public static RuntimePlatform platform => RuntimePlatform.Android;
		public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
		public static int loadedLevel { get; internal set; }
		public static void LoadLevel(int index) => Engine.LoadLevel(index);
		public static void Quit() => Engine.Quit();
	}

	public static class PlayerPrefs
	{
		internal static string path = "PlayerPrefs.txt";
		internal static Dictionary<string, object> prefs;

		internal static Dictionary<string, object> All
		{
			get
			{
				// Keys are read from a tab-separated text file once, on first use, and reach the
				// file only through Save, unlike Unity's platform store.
				if (prefs != null) return prefs;
				prefs = new Dictionary<string, object>();
				if (File.Exists(path))
					foreach (string[] p in File.ReadAllLines(path).Select(l => l.Split('\t')).Where(p => p.Length == 3))
						prefs[p[1]] = p[0] == "int" ? int.Parse(p[2], CultureInfo.InvariantCulture)
							: p[0] == "float" ? float.Parse(p[2], CultureInfo.InvariantCulture) : (object)p[2];
				return prefs;
			}
		}

		private static T Get<T>(string key, T defaultValue) => All.TryGetValue(key, out object v) && v is T t ? t : defaultValue;
		public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
		public static float GetFloat(string key, float defaultValue = 0) => Get(key, defaultValue);
		public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);
		public static void SetInt(string key, int value) => All[key] = value;
		public static void SetFloat(string key, float value) => All[key] = value;
		public static void SetString(string key, string value) => All[key] = value;
		public static bool HasKey(string key) => All.ContainsKey(key);

		public static void Save() => File.WriteAllLines(path, All.Select(p => string.Join("\t",
			p.Value is int ? "int" : p.Value is float ? "float" : "string", p.Key, Convert.ToString(p.Value, CultureInfo.InvariantCulture))));
	}

	public static class Resources
	{
		public static Object Load(string path) => Load(path, typeof(GameObject));

		// Missing art is a blank placeholder named after the path's last part; a GameObject is a
		// prefab that stays out of the scene until it is instantiated.
		public static Object Load(string path, Type systemTypeInstance)
		{
			string key = systemTypeInstance.Name + ":" + path;
			if (Engine.resources.TryGetValue(key, out Object loaded)) return loaded;
			string name = path.Substring(path.LastIndexOf('/') + 1);
			// Unity gives null for a path with no asset; here every path yields one, cached by
			// type and path so that later loads return the same object.
			Object asset = systemTypeInstance == typeof(GameObject) ? Engine.Prefab(name) : (Object)Activator.CreateInstance(systemTypeInstance, true);
			asset.name = name;
			return Engine.resources[key] = asset;
		}
	}

	public class WWW
	{
		public WWW(string url) { text = File.ReadAllText(url.StartsWith("file://") ? url.Substring(7) : url); }
		public bool isDone => true;
		public string text { get; }
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(int sceneBuildIndex) => Application.LoadLevel(sceneBuildIndex);
	}
}

namespace UnityScript.Lang
{
	/// <summary>Empty: nothing uses this namespace but a using line, and a namespace needs a type.</summary>
	public static class Placeholder { }
}
