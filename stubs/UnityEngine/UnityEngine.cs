// Stand-in for the Unity engine (UnityEngine): only the members that the game's scripts call,
// plus what the start program needs to build a scene. No rendering, physics, audio or animation
// playback: what a player would see or hear is kept in fields or written to standard output.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
	}

	public sealed class GameObject : Object
	{
		readonly List<Component> components = new List<Component>();
		bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			// Every object gets a RectTransform here; in Unity a new GameObject gets a plain
			// Transform.
			transform = AddComponent<RectTransform>();
			Engine.Add(this);
		}

		public Transform transform { get; }
		public GameObject gameObject => this;
		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			active = value;
			Engine.Awaken(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add(component);
			if (component is ParticleSystem) {
				AddComponent<Renderer>();
			}
			return component;
		}

		public T[] GetComponents<T>() where T : class => components.OfType<T>().ToArray();

		public T GetComponent<T>() where T : class
		{
			foreach (var component in components) {
				if (component is T found) {
					return found;
				}
			}
			return null;
		}

		/// <summary>
		/// This compares whole names only. Unity's GameObject.Find also treats a name containing
		/// '/' as a path through the hierarchy.
		/// </summary>
		public static GameObject Find(string name)
		{
			foreach (var gameObject in Engine.Objects) {
				if (gameObject.name == name && gameObject.activeInHierarchy) {
					return gameObject;
				}
			}
			return null;
		}

		public void SendMessage(string methodName, object value = null)
		{
			if (Engine.Send(this, methodName, value) == 0) {
				Debug.Log("SendMessage " + methodName + " has no receiver!");
			}
		}
	}

	public class Transform : Component
	{
		readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Vector3 localEulerAngles;

		public Transform parent { get; private set; }
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];

		public void SetParent(Transform newParent)
		{
			parent?.children.Remove(this);
			parent = newParent;
			newParent?.children.Add(this);
		}

		public Transform Find(string childName) => children.Find(child => child.name == childName);

		public void Translate(float x, float y, float z)
		{
			localPosition = new Vector3(localPosition.x + x, localPosition.y + y, localPosition.z + z);
		}

		public void Rotate(float x, float y, float z)
		{
			localEulerAngles = new Vector3(localEulerAngles.x + x, localEulerAngles.y + y, localEulerAngles.z + z);
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition;
		public Vector2 pivot;
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public override string ToString() => FormattableString.Invariant($"({x}, {y})");
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public override string ToString() => FormattableString.Invariant($"({x}, {y}, {z})");
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public override string ToString() => FormattableString.Invariant($"(x:{x}, y:{y}, width:{width}, height:{height})");
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public override string ToString() => FormattableString.Invariant($"RGBA({r}, {g}, {b}, {a})");
	}

	public class Camera : Behaviour
	{
		public Rect rect = new Rect(0, 0, 1, 1);
	}

	public class Renderer : Component
	{
		public int sortingOrder;
	}

	public class ParticleSystem : Component
	{
		public float emissionRate;
		public float gravityModifier;
		public Color startColor = new Color(1f, 1f, 1f);
		public bool isPlaying { get; private set; }
		public void Play() => isPlaying = true;
		public void Pause() => isPlaying = false;
	}

	// Keeps its speed; plays no animation.
	public class Animator : Behaviour
	{
		public float speed = 1f;
		public void SetTrigger(string name) { }
		public void SetInteger(string name, int value) { }
		public void SetBool(string name, bool value) { }
	}

	public class Sprite : Object
	{
	}

	public class AudioClip : Object
	{
	}

	// Plays nothing: writes what it would play, so that a person running the game can follow the sound.
	public class AudioSource : Behaviour
	{
		public float volume = 1f;
		public bool isPlaying { get; private set; }
		public void PlayOneShot(AudioClip clip) => Console.WriteLine("Sound " + name + ": " + clip?.name);
		public void Play() { isPlaying = true; Console.WriteLine("Sound " + name + ": play"); }
		public void Pause() { isPlaying = false; Console.WriteLine("Sound " + name + ": pause"); }
		public void Stop() { isPlaying = false; Console.WriteLine("Sound " + name + ": stop"); }
	}

	public class TextAsset : Object
	{
		public TextAsset(string text) { this.text = text; }
		public string text { get; }
	}

	// Reads the files of the Resources folder that ships beside the game's assembly.
	public static class Resources
	{
		public static Object Load(string path)
		{
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			string[] files = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*") : new string[0];
			return files.Length == 0 ? null : new TextAsset(File.ReadAllText(files[0]));
		}
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	// Kept in memory for the run.
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, string> values = new Dictionary<string, string>();
		public static void SetString(string key, string value) => values[key] = value;
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		// As in Unity: the upper bound is exclusive, and min is returned when max is not above it.
		public static int Range(int min, int max) => max <= min ? min : random.Next(min, max);
	}

	public static class Mathf
	{
		public static int FloorToInt(float f) => (int)Math.Floor(f);
	}

	public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }

	public static class Application
	{
		// A desktop player unless UNITY_PLATFORM names another (Android, IPhonePlayer).
		public static RuntimePlatform platform { get; set; } =
			Enum.TryParse(Environment.GetEnvironmentVariable("UNITY_PLATFORM"), out RuntimePlatform p) ? p : RuntimePlatform.LinuxPlayer;

		// The save folder: UNITY_PERSISTENT_DATA_PATH, else the user's local application data.
		public static string persistentDataPath { get; set; } =
			Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH")
			?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ElectricHeroes");

		/// <summary>
		/// Only writes the level's name. Unity would replace the current scene, but here the scene
		/// and its objects stay as they are.
		/// </summary>
		public static void LoadLevel(string name) => Console.WriteLine("Application.LoadLevel: " + name);
		/// <summary>
		/// Opens nothing and only writes the URL; Unity would hand it to the system to open.
		/// </summary>
		public static void OpenURL(string url) => Console.WriteLine("Application.OpenURL: " + url);
	}

	public static class Screen
	{
		// 640x1136 unless UNITY_SCREEN gives another WIDTHxHEIGHT.
		static readonly string[] size = (Environment.GetEnvironmentVariable("UNITY_SCREEN") ?? "640x1136").Split('x');
		public static int width { get; set; } = int.Parse(size[0]);
		public static int height { get; set; } = int.Parse(size[1]);
	}

	public class WWW
	{
		public static string EscapeURL(string s) => EscapeURL(s, Encoding.UTF8);
		public static string EscapeURL(string s, Encoding e) => System.Web.HttpUtility.UrlEncode(s, e);
	}

	// Stand-in for Unity's bridge to Android's Java classes: writes the call instead of making it.
	public class AndroidJavaClass
	{
		readonly string className;
		public AndroidJavaClass(string className) { this.className = className; }
		public void CallStatic(string methodName, params object[] args) =>
			Console.WriteLine("AndroidJavaClass " + className + "." + methodName + "(" + string.Join(", ", args) + ")");
	}
}
