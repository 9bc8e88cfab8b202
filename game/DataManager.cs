/*
 * Keeps one scene-wide DataManager that tallies record-screen statistics from game events, checks
 * voltage payments, and saves and loads progress as one CSV file. Awake stores the instance and
 * loads at once, so every owner gets its saved line first. Load gives each owner the first saved
 * line that begins with its prefix, or an empty string so it takes its defaults. Save writes the
 * lines in a fixed order: the game state, the hero, each support state, then each support area.
 * Saves happen on pause, on quit and on the DataReset event.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class DataManager : MonoBehaviour
{
	/*==============================*/
	/*			 変数定義			*/
	/*==============================*/
	private const string FileName = "SaveData.csv"; //セーブデータのファイル名

	/// <summary>
	/// Set only in Awake, so Instance returns null before any Awake has run, and a later Awake on a
	/// second DataManager replaces it.
	/// </summary>
	static DataManager dataManager; //シングルトンインスタンス
	/// <summary>
	/// Load and Save use these three references with no null check, so they must be assigned before
	/// Awake runs.
	/// </summary>
	public GameState gameState;
	public HeroManager heroManager;
	public SupportManager supportManager;

	/*==============================*/
	/*			初期処理			*/
	/*==============================*/
	//シングルトンインスタンスを得る
	public static DataManager Instance()
	{
		return dataManager;
	}

	//初めに呼び出される(各StartがデータをCSVから読む前にロードする)
	void Awake()
	{
		// The instance is stored before Load, so anything Load triggers can already reach
		// Instance().
		dataManager = this;
		Load ();
	}

	void OnApplicationPause(bool pauseStatus)
	{
		// Saves only when the app goes to the background (true); resuming (false) does nothing.
		if (pauseStatus) {
			Save ();
		}
	}

	void OnApplicationQuit()
	{
		Save ();
	}

	/*==============================*/
	/*			EPイベント処理		*/
	/*==============================*/
	//記録画面に出す値を数える
	public void ReceiveEvent(EHEvent ehEvent)
	{
		// Events with any other name fall through and change nothing.
		switch (ehEvent.name) {
		case "SimpleGenerate":
			// The value must be a plain integer string, or long.Parse throws. Every transmitter
			// adds to the total, but only Hero, UFO and Support senders get their own counts.
			long voltage = long.Parse (ehEvent.value);
			gameState.AddTotaScore (voltage);
			if (ehEvent.transmitter == "Hero") {
				gameState.AddHeroTapNum ();
				gameState.AddHeroScore (voltage);
			} else if (ehEvent.transmitter == "UFO") {
				gameState.AddUFOTapNum ();
			} else if (ehEvent.transmitter.StartsWith ("Support")) {
				addSupportScore (ehEvent.transmitter, voltage);
			}
			break;
		case "ReturnGenerate": //"電力,回数"
			// "3,4" splits into 3 and 4 and adds 12. The count is parsed as an int, and the
			// product is a long.
			string[] powValue = ehEvent.value.Split (',');
			long total = long.Parse (powValue [0]) * int.Parse (powValue [1]);
			gameState.AddTotaScore (total);
			addSupportScore (ehEvent.transmitter, total);
			break;
		case "PowerUp":
			gameState.AddPowerTapNum ();
			break;
		case "DataReset":
			// The best time is taken before RoundDataSet starts the next round, then the new round
			// is saved at once.
			gameState.UpdateBestTime ();
			gameState.RoundDataSet ();
			Save ();
			break;
		}
	}

	//送信元("Support"+ID)のサポートキャラの生産量に加算する
	private void addSupportScore(string transmitter, long voltage)
	{
		// "Support3" gives id 3, which is used directly as an index. This relies on SupportStates
		// being ordered by ID.
		int id = int.Parse (transmitter.Substring ("Support".Length));
		supportManager.SupportStates [id].TotalVoltage += voltage;
		gameState.AddSupportScore (voltage);
	}

	/// <summary>
	/// 電力を支払う。足りなければ支払わずにfalseを返す
	/// </summary>
	/// <param name="voltage">支払う電力</param>
	public bool PayVoltage(long voltage)
	{
		// Refuses only when the balance is below the price; 299 against 299 is paid. Nothing is
		// deducted here: the PayVoltage event goes to GameManager, and RuleTests sees the balance
		// drop only after a frame.
		if (gameState.JapanVoltage < voltage) {
			return false;
		}
		GameManager.Instance ().AddEvent (new EHEvent ("DataManager", "PayVoltage", voltage.ToString ()));
		return true;
	}

	/*==============================*/
	/*		セーブ・ロード処理		*/
	/*==============================*/
	private string savePath()
	{
		return Path.Combine (Application.persistentDataPath, FileName);
	}

	//セーブデータの各行を持ち主に渡す(なければ""でデフォルト設定)
	public void Load()
	{
		// With no save file every lookup finds nothing, so each owner receives an empty string and
		// sets its defaults.
		string[] lines = File.Exists (savePath ()) ? File.ReadAllLines (savePath ()) : new string[0];

		gameState.ImportCSV (findLine (lines, "GameState,"));
		heroManager.state.CSVImport (findLine (lines, "Hero,"));
		foreach (SupportState state in supportManager.SupportStates) {
			state.CSVImport (findLine (lines, DefineSupport.SupportName [state.ID] + "," + state.ID + ","));
		}
		foreach (SupportArea area in supportManager.SupportAreas) {
			// The trailing comma in "Area1," keeps it from matching a line that starts "Area10,".
			area.CSVImport (findLine (lines, "Area" + area.Pos + ","));
		}
	}

	public void Save()
	{
		List<string> lines = new List<string> ();
		lines.Add (gameState.ExportCSV ());
		lines.Add (heroManager.state.CSVExport ());
		foreach (SupportState state in supportManager.SupportStates) {
			lines.Add (state.CSVExport ());
		}
		foreach (SupportArea area in supportManager.SupportAreas) {
			lines.Add (area.CSVExport ());
		}
		// Ensures the folder exists before writing.
		Directory.CreateDirectory (Application.persistentDataPath);
		// Replaces the whole file with the current lines.
		File.WriteAllLines (savePath (), lines);
	}

	/// <summary>
	/// Returns the first line with the prefix, so a later duplicate is ignored. It returns an empty
	/// string when no line matches.
	/// </summary>
	private string findLine(string[] lines, string head)
	{
		foreach (string line in lines) {
			if (line.StartsWith (head)) {
				return line;
			}
		}
		return string.Empty;
	}
}
