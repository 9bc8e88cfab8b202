// Stand-in for the Unity engine's player loop: what Unity does to load a scene and run its frames.
// It calls the engine's messages on each MonoBehaviour by name, private or public, as Unity does.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly HashSet<MonoBehaviour> awoken = new HashSet<MonoBehaviour>();
		static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static bool loaded;

		public static IReadOnlyList<GameObject> Objects => objects;

		internal static void Add(GameObject gameObject) => objects.Add(gameObject);

		// Unloads the scene: the objects made after this are the next scene's.
		public static void Reset()
		{
			objects.Clear();
			awoken.Clear();
			started.Clear();
			loaded = false;
		}

		// The scene is loaded: Awake on every script of every active object.
		public static void Load()
		{
			loaded = true;
			foreach (var gameObject in objects.ToArray()) {
				Awaken(gameObject);
			}
		}

		// An object activated in a loaded scene is awoken at once, with its children.
		internal static void Awaken(GameObject gameObject)
		{
			if (!loaded || !gameObject.activeInHierarchy) {
				return;
			}
			foreach (var script in gameObject.GetComponents<MonoBehaviour>()) {
				if (awoken.Add(script)) {
					Call(script, "Awake");
				}
			}
			for (int i = 0; i < gameObject.transform.childCount; i++) {
				Awaken(gameObject.transform.GetChild(i).gameObject);
			}
		}

		// One frame: Start for the scripts that have not started, then Update, then LateUpdate.
		public static void Frame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			foreach (var script in Scripts().Where(s => s.enabled && !started.Contains(s)).ToArray()) {
				started.Add(script);
				Call(script, "Start");
			}
			foreach (var script in Running()) {
				Call(script, "Update");
			}
			foreach (var script in Running()) {
				Call(script, "LateUpdate");
			}
			Input.EndFrame();
		}

		// A message to every script of the active objects, as OnApplicationPause or OnApplicationQuit.
		public static void Broadcast(string methodName, object value = null)
		{
			foreach (var script in Scripts().ToArray()) {
				Call(script, methodName, value);
			}
		}

		// SendMessage: the method on each script of the object; the count of scripts that had it.
		public static int Send(GameObject gameObject, string methodName, object value = null)
		{
			int received = 0;
			foreach (var script in gameObject.GetComponents<MonoBehaviour>()) {
				if (Call(script, methodName, value)) {
					received++;
				}
			}
			return received;
		}

		static IEnumerable<MonoBehaviour> Scripts() =>
			objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<MonoBehaviour>()).Where(awoken.Contains);

		static MonoBehaviour[] Running() => Scripts().Where(s => s.enabled && started.Contains(s)).ToArray();

		// Calls the method if the script has it; an exception is written out, as Unity's console does, and the game goes on.
		static bool Call(MonoBehaviour script, string methodName, object value = null)
		{
			var method = Method(script.GetType(), methodName);
			if (method == null) {
				return false;
			}
			try {
				var parameters = method.GetParameters();
				object[] args = null;
				if (parameters.Length == 1) {
					var type = parameters[0].ParameterType;
					args = new[] { value is string text && type != typeof(string) ? Convert.ChangeType(text, type, CultureInfo.InvariantCulture) : value };
				}
				method.Invoke(script, args);
			} catch (Exception e) {
				var error = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
				Console.WriteLine(error.GetType().Name + ": " + error.Message + " (" + script.GetType().Name + "." + methodName + ")\n" + error.StackTrace);
			}
			return true;
		}

		static MethodInfo Method(Type type, string methodName)
		{
			if (methods.TryGetValue((type, methodName), out var found)) {
				return found;
			}
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (var t = type; t != null && found == null; t = t.BaseType) {
				found = t.GetMethods(flags).FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length <= 1);
			}
			return methods[(type, methodName)] = found;
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
	}

	public enum KeyCode { Escape = 27 }

	public static class Input
	{
		static KeyCode? held;

		// The start program's key: held during the next frame, and let go at its end.
		public static void Hold(KeyCode key) => held = key;

		public static bool GetKey(KeyCode key) => held == key;
		public static bool GetKeyUp(KeyCode key) => held == key;

		internal static void EndFrame() => held = null;
	}
}
