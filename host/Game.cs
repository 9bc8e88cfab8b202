// The start program: does the engine's part. It builds the main scene, wakes it, runs its frames
// and delivers the player's typed commands (see README.md), one a line, writing a line for each.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Reads one command a line from standard input and hands each to Run. The loop stops when Run
/// returns false or when input ends.
/// </summary>
public static class Game
{
	/// <summary>
	/// Seconds per frame, 1/30. The wait command divides by it: wait 1 runs 30 frames, and wait
	/// 0.01 gives 0.3, which rounds to 0 frames.
	/// </summary>
	public const float FrameTime = 1f / 30f;

	public static void Main()
	{
		Start();
		string line;
		while ((line = Console.ReadLine()) != null) {
			if (!Run(line)) {
				return;
			}
		}
		// End of input counts as quit, so OnApplicationQuit is still broadcast. A typed quit has
		// already returned and never gets here.
		Run("quit");
	}

	// The scene is built and loaded (Awake), and its first frame runs (Start).
	public static void Start()
	{
		MainScene.Build();
		Engine.Load();
		Engine.Frame(FrameTime);
	}

	// One command; false once the game has quit.
	public static bool Run(string line)
	{
		// A null separator array splits on any whitespace, and empty entries are dropped. A blank
		// line therefore gives no words, and FirstOrDefault yields null, which does nothing.
		string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		switch (words.FirstOrDefault()) {
		case null:
			break;
		// The invariant culture makes "1.5" parse the same on every machine. A number that won't
		// parse falls through to the unknown-command reply. Negative seconds give a negative frame
		// count, so no frame runs.
		case "wait" when words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds):
			int frames = (int)Math.Round(seconds / FrameTime);
			for (int i = 0; i < frames; i++) {
				Engine.Frame(FrameTime);
			}
			Console.WriteLine("waited " + words[1] + " s (" + frames + " frames)");
			break;
		case "send" when words.Length >= 3:
			// GameObject.Find only sees objects active in the hierarchy. The print command uses
			// MainScene.Find, which also finds inactive ones.
			var target = GameObject.Find(words[1]);
			if (target == null) {
				Console.WriteLine("no active object " + words[1]);
				break;
			}
			// The words after the method name are rejoined with single spaces into one string
			// argument. Engine.Send converts a string to the method's parameter type. received
			// counts the scripts on the object that had the method.
			int received = Engine.Send(target, words[2], words.Length > 3 ? string.Join(" ", words.Skip(3)) : null);
			// One frame runs before the reply, so whatever the message set off in Update has
			// happened by the time the line is written.
			Engine.Frame(FrameTime);
			Console.WriteLine(received > 0 ? "sent " + string.Join(" ", words.Skip(2)) + " to " + words[1] : words[1] + " has no " + words[2]);
			break;
		case "print" when words.Length == 2:
			var found = MainScene.Find(words[1]);
			Console.WriteLine(found == null ? "no object " + words[1] : Print(found));
			break;
		// Enum.TryParse is case-sensitive here, so "Escape" works and "escape" does not. A numeric
		// string such as 27 also parses.
		case "key" when words.Length == 2 && Enum.TryParse(words[1], out KeyCode key):
			Input.Hold(key);
			Engine.Frame(FrameTime);
			Console.WriteLine("key " + key + " held for a frame");
			break;
		case "pause":
		case "resume":
			// The single argument is true for pause and false for resume.
			Engine.Broadcast("OnApplicationPause", words[0] == "pause");
			Console.WriteLine(words[0] == "pause" ? "paused" : "resumed");
			break;
		case "quit":
			Engine.Broadcast("OnApplicationQuit");
			Console.WriteLine("quit");
			return false;
		default:
			Console.WriteLine("unknown command: " + line.Trim());
			break;
		}
		return true;
	}

	// The object's components, a public field a line; a Text by its text, a script that a field holds by its own fields, a sprite or a sound by its name.
	public static string Print(GameObject gameObject)
	{
		// The first line is the object's name. After it comes each component except the Transform,
		// with its members indented beneath it.
		var lines = new List<string> { Name(gameObject) };
		foreach (var component in gameObject.GetComponents<Component>().Where(c => !(c is Transform))) {
			lines.Add("  " + component.GetType().Name + ":");
			lines.AddRange(Members(component).Select(member => "    " + member.Key + " = " + Show(member.Value, 0)));
		}
		return string.Join("\n", lines);
	}

	/// <summary>
	/// Gives the public instance fields of any component. It gives public properties only for
	/// components that are not MonoBehaviours, leaving out those declared on Object or Component
	/// (name, gameObject, transform). A Text therefore also shows enabled and preferredWidth, while
	/// a script shows only its fields.
	/// </summary>
	static IEnumerable<KeyValuePair<string, object>> Members(Component component)
	{
		var type = component.GetType();
		foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public)) {
			yield return new KeyValuePair<string, object>(field.Name, field.GetValue(component));
		}
		foreach (var property in type.GetProperties(BindingFlags.Instance | BindingFlags.Public)) {
			if (property.DeclaringType != typeof(UnityEngine.Object) && property.DeclaringType != typeof(Component) && !(component is MonoBehaviour)) {
				yield return new KeyValuePair<string, object>(property.Name, property.GetValue(component));
			}
		}
	}

	/// <summary>
	/// depth stops endless nesting. A game script held in a field is expanded one level, from depth
	/// 0 to 1. At depth 1 it falls to the Component case and prints only its object's name, so
	/// scripts that point at each other don't recurse.
	/// </summary>
	static string Show(object value, int depth)
	{
		switch (value) {
		case null:
			return "null";
		// This case must come before IEnumerable, which a string also is; otherwise a string would
		// print as a list of characters.
		case string text:
			return text.Replace("\n", "\\n");
		case Text text:
			return "\"" + text.text.Replace("\n", "\\n") + "\"";
		case GameObject gameObject:
			return Name(gameObject);
		// Scripts from the same assembly as Engine are named, not expanded.
		case MonoBehaviour script when depth == 0 && script.GetType().Assembly != typeof(Engine).Assembly:
			return Name(script.gameObject) + " {" + string.Join(", ", Members(script).Select(m => m.Key + "=" + Show(m.Value, 1))) + "}";
		case Component component:
			return Name(component.gameObject);
		case UnityEngine.Object asset:
			return asset.name;
		case IEnumerable list:
			var items = list.Cast<object>().Select(item => Show(item, depth)).ToList();
			// If any item is an expanded script, meaning it ends with "}", every item goes on its
			// own indented line. Otherwise the items form a bracketed list such as [1, 2].
			return items.Any(item => item.EndsWith("}")) ? string.Concat(items.Select(item => "\n      " + item)) : "[" + string.Join(", ", items) + "]";
		// Numbers use the invariant culture, so a half prints as 0.5 on every machine.
		case IFormattable number:
			return number.ToString(null, CultureInfo.InvariantCulture);
		default:
			return value.ToString();
		}
	}

	static string Name(GameObject gameObject) => gameObject.name + (gameObject.activeInHierarchy ? "" : " (inactive)");
}
