// Stand-in for the Unity engine: the components, assets and devices that the scripts use. Nothing is
// drawn or heard: each keeps the state that the scripts set, for the host to show.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Texture : Object { }

	public class Material : Object
	{
		public Texture mainTexture { get; set; }
		public Color color { get; set; } = Color.white;
	}

	public class Renderer : Component
	{
		private Material _material;
		public bool enabled { get; set; } = true;
		// One material per renderer, made when first asked for.
		public Material material { get => _material ?? (_material = new Material { name = name + ".material" }); set => _material = value; }
	}

	public class MeshRenderer : Renderer { }

	public class TextMesh : Component
	{
		public string text { get; set; }
	}

	public class Collider : Component { }

	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		/// <summary>
		/// The force goes whole into velocity at once in this stub; Unity's default AddForce
		/// applies it over the physics step, scaled by mass and time.
		/// </summary>
		public void AddForce(Vector3 force) => velocity += force;
		public void AddForce(float x, float y, float z) => AddForce(new Vector3(x, y, z));
	}

	public class ParticleSystem : Component
	{
		public bool enableEmission { get; set; }
	}

	public class ScriptableObject : Object { }

	public struct AnimatorStateInfo { }

	public class StateMachineBehaviour : ScriptableObject
	{
		public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
	}

	public class Animator : Behaviour
	{
		public readonly Dictionary<string, int> parameters = new Dictionary<string, int>();
		private readonly List<(string state, StateMachineBehaviour behaviour)> _behaviours = new List<(string, StateMachineBehaviour)>();

		public string state { get; private set; }

		/// <summary>Attaches a behaviour to a state, as the animator controller does.</summary>
		public void AddBehaviour(string stateName, StateMachineBehaviour behaviour) => _behaviours.Add((stateName, behaviour));

		public void Play(string stateName)
		{
			state = stateName;
			foreach (var b in _behaviours.Where(b => b.state == stateName).ToList())
				b.behaviour.OnStateEnter(this, new AnimatorStateInfo(), 0);
		}

		/// <summary>
		/// An unknown name is simply added here; Unity warns that the parameter does not exist and
		/// changes nothing.
		/// </summary>
		public void SetInteger(string name, int value) => parameters[name] = value;
	}

	public class AudioClip : Object
	{
		private float[] _data = new float[0];

		public int samples { get; private set; }
		public int channels { get; private set; } = 1;

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool _3D, bool stream) =>
			new AudioClip { name = name, samples = lengthSamples, channels = channels, _data = new float[lengthSamples * channels] };

		public bool GetData(float[] data, int offsetSamples)
		{
			for (int i = 0; i < data.Length && offsetSamples + i < _data.Length; i++) data[i] = _data[offsetSamples + i];
			return true;
		}

		public bool SetData(float[] data, int offsetSamples)
		{
			for (int i = 0; i < data.Length && offsetSamples + i < _data.Length; i++) _data[offsetSamples + i] = data[i];
			return true;
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// isPlaying stays true until Stop in this stub; in Unity it turns false by itself when a
		/// non-looping clip ends.
		/// </summary>
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
	}

	public class Microphone
	{
		// The clip is filled from what the stand-in device hears (Engine.MicrophoneInput).
		public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency)
		{
			AudioClip clip = AudioClip.Create(deviceName, lengthSec * frequency, 1, frequency, false, false);
			float[] heard = Engine.MicrophoneInput;
			clip.SetData(Enumerable.Range(0, clip.samples).Select(i => heard.Length == 0 ? 0 : heard[i % heard.Length]).ToArray(), 0);
			return clip;
		}

		/// <summary>
		/// Does nothing here; Unity's Microphone.End stops that device's recording.
		/// </summary>
		public static void End(string deviceName) { }
	}

	public class GUIStyle { }

	public class GUISkin : ScriptableObject
	{
		public GUIStyle textArea { get; set; } = new GUIStyle();
	}

	public static class GUI
	{
		public static string TextArea(Rect position, string text, GUIStyle style)
		{
			Engine.Drawn.Add(position + " " + text);
			return text;
		}
	}

	// The Android side (ads, analytics, notifications) is not rebuilt: a call is printed.
	public class AndroidJavaObject : IDisposable
	{
		public T GetStatic<T>(string fieldName) => (T)(object)new AndroidJavaObject();
		public void Call(string methodName, params object[] args) => Console.WriteLine("android: " + methodName + "(" + string.Join(", ", args) + ")");
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) { }
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text { get; set; }
	}

	public class Image : Behaviour { }

	public class Toggle : Behaviour
	{
		private bool _isOn;
		/// <summary>The scene's listener, called when isOn changes.</summary>
		public Action<bool> onValueChanged;

		public bool isOn
		{
			get => _isOn;
			set { if (_isOn == value) return; _isOn = value; onValueChanged?.Invoke(value); }
		}
	}
}

namespace UnityEngine.Audio
{
	public class AudioMixer : Object
	{
		private readonly Dictionary<string, float> _values = new Dictionary<string, float>();
		public bool SetFloat(string name, float value) { _values[name] = value; return true; }
		public bool GetFloat(string name, out float value) => _values.TryGetValue(name, out value);
	}
}
