using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows one support's stats and level-up button. setValue stores the support index parsed from the
/// menu's value text, and setUpMenu then reads that support's state. The index must be set before
/// setup, because every lookup uses SupportID. A level-up tap pays the support's EXP and raises
/// "SupportLevelUp" only when the payment succeeds.
/// </summary>
public class SupportDetailMenu : AbstractMenu {
	public int SupportID;
	public Sprite[] SupportImages;
	public Image SupportImage;
	public Text NameText;
	public Text VoltageText;
	public Text LifeText;
	public Text EXPText;
	public Text LevelText;
	public Text InfoText;
	public  Button LevelUpButton;
	public ScrollRect scrool;


	public override void setUpMenu(MenuManager menuData){
		showSupportDetail ();
		scrool.verticalNormalizedPosition = 1;
	}

	public override void setValue(string valueText){
		// Non-numeric text throws here; an index outside SupportStates or SupportImages throws
		// later, at setup.
		SupportID = int.Parse (valueText);
	}
	public void OnTapBtnLevelUP () {
		var supportData = DataManager.Instance().supportManager.SupportStates[SupportID];
		// Only levels above LevelMax are refused here; PayVoltage's result then decides whether
		// the event is raised.
		if (supportData.Level <= DefineSupport.LevelMax) {
			if (DataManager.Instance ().PayVoltage (supportData.EXP)) {
				GameManager.Instance ().AddEvent (new EHEvent ("SupportDetailMenu", "SupportLevelUp", SupportID.ToString())); 
			}
		}
	}
	void showSupportDetail(){
		var supportData = DataManager.Instance().supportManager.SupportStates[SupportID];

		SupportImage.sprite = SupportImages [SupportID];
		NameText.text = "名前:"+DefineSupport.SupportName[SupportID];
		LevelText.text = "レベル:"+supportData.Level;
		VoltageText.text = "発電量:"+supportData.Voltage+"W";
		LifeText.text = "活動時間:"+supportData.Life+"秒";
		EXPText.text = "次のレベルまで:" + supportData.EXP+"W";
		// At LevelMax the cost line reads MAX.
		if (supportData.Level == DefineSupport.LevelMax) {
			EXPText.text = "NEXTレベル:MAX";
		} 
		// The leading newline moves the info text down one line.
		InfoText.text = "\n" + DefineSupport.SupportInfoText[SupportID];
		var JapanVoltage = DataManager.Instance().gameState.JapanVoltage;
		// Enabled only when the EXP cost is no more than JapanVoltage and the level is below
		// LevelMax.
		if (supportData.EXP > JapanVoltage  || supportData.Level >= DefineSupport.LevelMax) {
			LevelUpButton.interactable = false;
		} else {
			LevelUpButton.interactable = true;
		}
	}
}
