using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Renders the statistics rows. Start writes every title once and hides the last three rows until a
/// round has been cleared. setUpMenu writes every value and reapplies the locked support titles
/// each time the menu opens. Rows are matched to Titles by position, so DataLines and Titles must
/// stay in the same order with at least 18 entries. All values are read from DataManager's
/// gameState and supportManager.
/// </summary>
public class DataMenu : AbstractMenu {
	public DataLine[] DataLines;
	public ScrollRect scrool;

	/// <summary>
	/// Row count, and the upper bound of the title loop and the hiding loop.
	/// </summary>
	private const int DataNum = 18;
	/// <summary>
	/// Placeholder title for support rows that are not yet unlocked.
	/// </summary>
	private const string UnLockMessage = "?????が生み出した総電力生産量";
	private const int SupportNum = 4;
	/// <summary>
	/// First row hidden before any clear; rows 15–17 hold the clear count, total play time and best
	/// clear time.
	/// </summary>
	private const int SecletNum = 15;
	/// <summary>
	/// Hour and Minute index the two-element play-time arrays.
	/// </summary>
	private const int Hour = 0;
	private const int Minute = 1;
	/// <summary>
	/// Unit per row (W for power, 回 for counts, 分 for minutes); setUpMenu uses only entries 0, 1
	/// and 2, chosen by the kind of value.
	/// </summary>
	public static string[] Suffix = new string[]{
		"W","回","分",
		"W","W","W","W","W","W","W","W","W","W","回","回","回","分","分"};
	/// <summary>
	/// Support rows 4–12 join DefineSupport.SupportName_Data entries 0–8 with a fixed phrase, so
	/// that array needs at least nine names.
	/// </summary>
	public static string[] Titles = new string[]{
		"総電力生産量","タップ回数","プレイ時間",
		"タップで生み出した総電力生産量",
		DefineSupport.SupportName_Data[0]+"が生み出した総電力生産量",
		DefineSupport.SupportName_Data[1]+"が生み出した総電力生産量",
		DefineSupport.SupportName_Data[2]+"が生み出した総電力生産量",
		DefineSupport.SupportName_Data[3]+"が生み出した総電力生産量",
		DefineSupport.SupportName_Data[4]+"が生み出した総電力生産量",
		DefineSupport.SupportName_Data[5]+"が生み出した総電力生産量",
		DefineSupport.SupportName_Data[6]+"が生み出した総電力生産量",
		DefineSupport.SupportName_Data[7]+"が生み出した総電力生産量",
		DefineSupport.SupportName_Data[8]+"が生み出した総電力生産量",
		"UFOをタップした回数",
		"エナジーをタップした回数",
		"ゲームクリア回数",
		"今までの総プレイ時間",
		"ゲームクリアまでの最短記録"
	};

	void Start() {
		init();
	}
	private void init(){
		//表記ゆれのため、ここで表示タイトルを書き換えます
		for (int i = 0; i < DataNum; i++) {
			DataLines [i].TitleText.text = Titles [i];
		}
		var SupportStage = DataManager.Instance().gameState.SupportStage;
		// Row i shows support i-4 and stays locked while i > SupportStage+4: with SupportStage 2,
		// rows 4–6 show names and rows 7–12 show the placeholder.
		for (int i = 4; i < 13; i++) {
			if (i > SupportStage+4) {
				DataLines [i].TitleText.text = UnLockMessage;
			} else {
				DataLines [i].TitleText.text = Titles [i];
			}
		}
		// Round 0 means no clear yet, so rows 15–17 are deactivated.
		if (DataManager.Instance ().gameState.Round == 0) {
			for (int i = SecletNum; i < DataNum; i++) {
				DataLines [i].gameObject.SetActive (false);
			}
		}

	}
	//各記録の値を表示
	public override void setUpMenu(MenuManager menuData){
		// i advances one row per assignment, so the order of these statements must match the order
		// of Titles.
		int i = 0;
		var SupportStage = DataManager.Instance().gameState.SupportStage;
		DataLines [i++].DataText.text = DataManager.Instance().gameState.TotalScore.ToString () + Suffix[0];
		DataLines [i++].DataText.text = DataManager.Instance().gameState.TotalHeroTapNum.ToString () + Suffix[1];
		// Current-round play time, shown as hours from RoundPlayTime[0] followed by minutes from
		// RoundPlayTime[1].
		DataLines [i++].DataText.text = DataManager.Instance().gameState.RoundPlayTime[Hour].ToString () + "時間"+DataManager.Instance().gameState.RoundPlayTime[Minute].ToString () + Suffix[2];

		DataLines [i++].DataText.text = DataManager.Instance().gameState.HeroScore.ToString () + Suffix[0];
		// Each support's TotalVoltage goes to row 4 plus its index.
		DataLines [i++].DataText.text = DataManager.Instance().supportManager.SupportStates[0].TotalVoltage.ToString () + Suffix[0];
		DataLines [i++].DataText.text = DataManager.Instance().supportManager.SupportStates[1].TotalVoltage.ToString () + Suffix[0];
		DataLines [i++].DataText.text = DataManager.Instance().supportManager.SupportStates[2].TotalVoltage.ToString () + Suffix[0];
		DataLines [i++].DataText.text = DataManager.Instance().supportManager.SupportStates[3].TotalVoltage.ToString () + Suffix[0];
		DataLines [i++].DataText.text = DataManager.Instance().supportManager.SupportStates[4].TotalVoltage.ToString () + Suffix[0];
		DataLines [i++].DataText.text = DataManager.Instance().supportManager.SupportStates[5].TotalVoltage.ToString () + Suffix[0];
		DataLines [i++].DataText.text = DataManager.Instance().supportManager.SupportStates[6].TotalVoltage.ToString () + Suffix[0];
		DataLines [i++].DataText.text = DataManager.Instance().supportManager.SupportStates[7].TotalVoltage.ToString () + Suffix[0];
		DataLines [i++].DataText.text = DataManager.Instance().supportManager.SupportStates[8].TotalVoltage.ToString () + Suffix[0];
		DataLines [i++].DataText.text = DataManager.Instance().gameState.TotalUFOTapNum.ToString () + Suffix[1];
		DataLines [i++].DataText.text = DataManager.Instance().gameState.TotalPowerTapNum.ToString () + Suffix[1];
		// Round doubles as the clear count shown in row 15.
		DataLines [i++].DataText.text = DataManager.Instance().gameState.Round.ToString () + Suffix[1];
		DataLines [i++].DataText.text = DataManager.Instance().gameState.TotalPlayTime[Hour].ToString () + "時間" +DataManager.Instance().gameState.TotalPlayTime[Minute].ToString () + Suffix[2];
        DataLines[i++].DataText.text = DataManager.Instance().gameState.BestPlayTime[Hour] + "時間" + DataManager.Instance().gameState.BestPlayTime[Minute].ToString () + Suffix[2];



        // Repeats the lock check from init so titles follow SupportStage changes made after Start.
        for (int j = 4; j < 13; j++) {
			if (j > SupportStage+4) {
				DataLines [j].TitleText.text = UnLockMessage;
			} else {
				DataLines [j].TitleText.text = Titles [j];
			}
		}
		scrool.verticalNormalizedPosition = 1;
		return;
	}
}
