using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the game as the start program does, in a save folder of its own, and keeps what it writes out.
public sealed class Play : IDisposable
{
	readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;
	readonly string folder = Path.Combine(Path.GetTempPath(), "electric-heroes-test-" + Guid.NewGuid());

	public Play(string save = null)
	{
		Directory.CreateDirectory(folder);
		if (save != null) {
			// Written before the game starts, so the start loads it.
			File.WriteAllText(SavePath, save);
		}
		// The path is set before Game.Start, because the game reads and writes its save there from
		// the start.
		Application.persistentDataPath = folder;
		// Console output is shared by the whole process, which is why tests never run side by
		// side.
		Console.SetOut(output);
		Game.Start();
	}

	// A save whose GameState line holds these values, and the lines given after it.
	public static string Save(long voltage, int stage = 0, int supportStage = 0, int round = 0, params string[] lines) =>
		$"GameState,0 0,{voltage},0,0,0,0,0,0,{stage},{supportStage},0,0,{round},0 0,0 0,1,1,\n" + string.Join("\n", lines);

	public string SavePath => Path.Combine(folder, "SaveData.csv");
	public string Output => output.ToString();
	public GameState State => Get<GameState>("GameState");

	public void Run(params string[] commands)
	{
		foreach (var command in commands) {
			Game.Run(command);
		}
	}

	public T Get<T>(string name) where T : class => MainScene.Find(name).GetComponent<T>();
	public bool Active(string name) => MainScene.Find(name).activeInHierarchy;

	// Quits, and starts again on the same save.
	public void Restart()
	{
		Run("quit");
		Game.Start();
	}

	public void Dispose()
	{
		Console.SetOut(console);
		Application.platform = RuntimePlatform.LinuxPlayer;
		// The folder goes before the assert, so it is removed even when the output holds an
		// exception.
		Directory.Delete(folder, true);
		Assert.DoesNotContain("Exception", Output);
	}
}
