// Stand-in for the Unity engine: the player loop that Unity runs (lifecycle calls, frames of 1/30 s,
// coroutines, end-of-frame destruction, scene loading), and the few hooks by which the host that
// plays Unity's and the phone's part drives it. Not part of Unity's API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		private static readonly List<Object> _toDestroy = new List<Object>();
		private static readonly Dictionary<(Type, string, int), MethodInfo> _methods = new Dictionary<(Type, string, int), MethodInfo>();
		internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
		internal static int frame;
		private static int? _levelToLoad;

		/// <summary>The scenes that the host builds, by build index.</summary>
		public static readonly Dictionary<int, Action> Scenes = new Dictionary<int, Action>();
		/// <summary>Keys held during the next frame.</summary>
		public static readonly HashSet<KeyCode> Keys = new HashSet<KeyCode>();
		/// <summary>The object under the pointer, which Physics.Raycast hits.</summary>
		public static GameObject PointerTarget;
		/// <summary>What the stand-in microphone hears; silence when empty.</summary>
		public static float[] MicrophoneInput = new float[0];
		/// <summary>What GUI calls drew in the last frame.</summary>
		public static readonly List<string> Drawn = new List<string>();
		/// <summary>Set by Application.Quit: the host stops.</summary>
		public static bool QuitRequested { get; private set; }

		/// <summary>The PlayerPrefs file, read at first use and written on Save.</summary>
		public static string PrefsFile { get => PlayerPrefs.path; set { PlayerPrefs.path = value; PlayerPrefs.prefs = null; } }
		public static IReadOnlyDictionary<string, object> Prefs => PlayerPrefs.All;

		/// <summary>Every object of the scene, inactive ones too.</summary>
		public static IEnumerable<GameObject> All() => objects.Where(g => g.InScene).ToList();
		public static IEnumerable<Component> Components(GameObject go) => go.components.Where(c => !c.destroyed).ToList();
		internal static IEnumerable<GameObject> Active() => objects.Where(g => g.activeInHierarchy).ToList();

		/// <summary>Forgets everything without callbacks, as a new start of the app does.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects) { go.destroyed = true; go.components.ForEach(c => c.destroyed = true); }
			objects.Clear(); coroutines.Clear(); _toDestroy.Clear(); resources.Clear(); Scenes.Clear(); Keys.Clear(); Drawn.Clear();
			frame = 0; _levelToLoad = null; PointerTarget = null; QuitRequested = false; Input.mousePosition = Vector3.zero;
			MicrophoneInput = new float[0]; Application.loadedLevel = 0;
		}

		/// <summary>A prefab: an object that stays out of the scene until it is instantiated.</summary>
		public static GameObject Prefab(string name) => new GameObject(name) { isPrefab = true };

		/// <summary>One frame: Start, Update, coroutines, OnGUI, then destruction and scene loads.</summary>
		public static void Frame()
		{
			// Only Start, Update, coroutines and OnGUI run in this stub's frame; Unity's player
			// loop also calls FixedUpdate and LateUpdate, which no script gets here.
			frame++;
			List<MonoBehaviour> behaviours = Behaviours().ToList();
			foreach (MonoBehaviour b in behaviours.Where(b => !b.started && Runs(b))) { b.started = true; Call(b, "Start"); }
			foreach (MonoBehaviour b in behaviours.Where(Runs)) Call(b, "Update");
			foreach (Coroutine c in coroutines.ToList())
				if (!c.done && frame > c.waitFrame && Time.time >= c.waitUntil - 1e-4) Step(c);
			coroutines.RemoveAll(c => c.done);
			Drawn.Clear();
			foreach (MonoBehaviour b in behaviours.Where(Runs)) Call(b, "OnGUI");
			foreach (Object o in _toDestroy.ToList()) DestroyNow(o);
			_toDestroy.Clear();
			if (_levelToLoad is int level) { _levelToLoad = null; LoadNow(level); }
		}

		/// <summary>OnApplicationFocus to every script, as the phone reports it.</summary>
		public static void Focus(bool focus)
		{
			foreach (MonoBehaviour b in Behaviours().ToList()) Call(b, "OnApplicationFocus", focus);
		}

		/// <summary>Calls a message such as OnMouseDown on each active script of the object.</summary>
		public static void Message(GameObject go, string method, params object[] args)
		{
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
				if (go.activeInHierarchy && !b.destroyed) Call(b, method, args);
		}

		private static IEnumerable<MonoBehaviour> Behaviours() => Active().SelectMany(g => g.components).OfType<MonoBehaviour>().Where(Runs);
		private static bool Runs(MonoBehaviour b) => !b.destroyed && b.awoken && b.enabled && b.gameObject.activeInHierarchy;

		/// <summary>The method of that name and parameter count, public or private, as messages find it.</summary>
		public static MethodInfo Method(Type type, string name, int argc)
		{
			if (_methods.TryGetValue((type, name, argc), out MethodInfo found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == argc);
			return _methods[(type, name, argc)] = found;
		}

		internal static bool Call(Component c, string name, params object[] args)
		{
			MethodInfo m = Method(c.GetType(), name, args.Length) ?? (args.Length == 1 ? Method(c.GetType(), name, 0) : null);
			if (m == null) return false;
			try { m.Invoke(m.IsStatic ? null : c, m.GetParameters().Length == 0 ? null : args); }
			catch (TargetInvocationException e) { Debug.Log(e.InnerException); }
			return true;
		}

		internal static bool Send(GameObject go, string name, object[] args)
		{
			bool received = false;
			foreach (Component c in go.components.ToList())
			{
				if (c.destroyed) continue;
				if (args.Length == 0 && Method(c.GetType(), name, 0) == null && Method(c.GetType(), name, 1) is MethodInfo m)
				{
					Type type = m.GetParameters()[0].ParameterType;
					received |= Call(c, name, new object[] { type.IsValueType ? Activator.CreateInstance(type) : null });
				}
				else
					received |= Call(c, name, args);
			}
			return received;
		}

		internal static void Wake(Component c)
		{
			if (!c.awoken) { c.awoken = true; Call(c, "Awake"); }
			if (c is Behaviour b && b.enabled && !c.destroyed && c.gameObject.activeInHierarchy) Call(c, "OnEnable");
		}

		private static List<GameObject> Tree(GameObject go) =>
			new[] { go }.Concat(go.transform.children.SelectMany(t => Tree(t.gameObject))).ToList();

		internal static void SetActive(GameObject go, bool value)
		{
			if (go.active == value) return;
			List<GameObject> tree = Tree(go);
			List<bool> before = tree.Select(g => g.activeInHierarchy).ToList();
			go.active = value;
			for (int i = 0; i < tree.Count; i++)
			{
				if (before[i] == tree[i].activeInHierarchy) continue;
				foreach (Component c in tree[i].components.ToList())
					if (value) { if (tree[i].activeInHierarchy) Wake(c); }
					else Disable(c);
			}
		}

		private static void Disable(Component c)
		{
			if (c is Behaviour b && b.enabled && c.awoken) Call(c, "OnDisable");
			coroutines.ForEach(co => { if (co.owner == c) co.done = true; });
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.Log("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = owner, routine = routine, methodName = methodName };
			coroutines.Add(c);
			Step(c);
			return c;
		}

		private static void Step(Coroutine c)
		{
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception e) { Debug.Log(e); more = false; }
			if (!more) { c.done = true; return; }
			c.waitFrame = frame;
			// Only WaitForSeconds delays a coroutine here; any other yielded value, a nested
			// coroutine or WaitForEndOfFrame included, resumes it the next frame, while Unity
			// waits for a yielded coroutine to finish.
			c.waitUntil = Time.time + (c.routine.Current is WaitForSeconds w ? w.seconds : 0);
		}

		internal static void Destroy(Object obj)
		{
			if (!(obj is null)) _toDestroy.Add(obj);
		}

		private static void DestroyNow(Object obj)
		{
			// No OnDestroy is called here, whether for a destroyed object, a component or a scene
			// unload; Unity calls it on each destroyed script whose object had been active.
			if (obj.destroyed) return;
			if (obj is Component c)
			{
				if (c.gameObject.activeInHierarchy) Disable(c);
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				return;
			}
			if (!(obj is GameObject go)) { obj.destroyed = true; return; }
			List<GameObject> tree = Tree(go);
			foreach (GameObject g in tree)
			{
				if (g.activeInHierarchy) g.components.ForEach(Disable);
				g.components.ForEach(k => k.destroyed = true);
			}
			tree.ForEach(g => g.destroyed = true);
			go.transform.SetParent(null, true);
			objects.RemoveAll(g => g.destroyed);
		}

		internal static GameObject Clone(GameObject original)
		{
			var map = new Dictionary<Object, Object>();
			GameObject copy = CloneTree(original, null, map);
			foreach (Component c in map.Values.OfType<Component>())
				foreach (FieldInfo f in Fields(c.GetType()))
					if (f.GetValue(c) is Object o && map.TryGetValue(o, out Object mapped)) f.SetValue(c, mapped);
			copy.name = original.name + "(Clone)";
			foreach (GameObject g in Tree(copy).Where(g => g.activeInHierarchy))
				foreach (Component c in g.components.ToList()) Wake(c);
			return copy;
		}

		private static GameObject CloneTree(GameObject original, Transform parent, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(original.name) { tag = original.tag, active = original.active };
			map[original] = copy;
			map[original.transform] = copy.transform;
			copy.transform.position = original.transform.position;
			copy.transform.rotation = original.transform.rotation;
			copy.transform.localScale = original.transform.localScale;
			copy.transform.SetParent(parent, true);
			foreach (Component c in original.components.Where(c => !(c is Transform)))
			{
				var k = (Component)Activator.CreateInstance(c.GetType(), true);
				foreach (FieldInfo f in Fields(c.GetType())) f.SetValue(k, f.GetValue(c));
				k.gameObject = copy;
				copy.components.Add(k);
				map[c] = k;
			}
			foreach (Transform child in original.transform.children.ToList()) CloneTree(child.gameObject, copy.transform, map);
			return copy;
		}

		private static IEnumerable<FieldInfo> Fields(Type type)
		{
			for (Type t = type; t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					yield return f;
		}

		internal static void LoadLevel(int level) => _levelToLoad = level;

		private static void Unload(bool all)
		{
			foreach (GameObject go in All().Where(g => g.transform.parent == null && (all || !g.keep)).ToList()) DestroyNow(go);
		}

		private static void LoadNow(int level)
		{
			Unload(false);
			Application.loadedLevel = level;
			Debug.Log("Loaded level " + level);
			if (Scenes.TryGetValue(level, out Action build)) build();
		}

		internal static void Quit()
		{
			// No OnApplicationQuit is sent before the unload, unlike Unity, which sends it to the
			// scripts first.
			Unload(true);
			PlayerPrefs.Save();
			QuitRequested = true;
		}
	}
}
