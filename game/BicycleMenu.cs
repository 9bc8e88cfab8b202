/*
 * Fills the hero panel from the shared hero state and enables level-up only when the cost is
 * affordable. A tap pays the hero's EXP cost and raises "HeroLevelUp" only when the payment
 * succeeds.
 */
using UnityEngine;
using UnityEngine.UI;

public class BicycleMenu : AbstractMenu {
	public Image BicycleImage;
	public Text NameText;
	public Text VoltageText;
	public Text EXPText;
	public Text LevelText;
	public Text InfoText;
	public  Button LevelUpButton;
	public ScrollRect scrool;


	public override void setUpMenu(MenuManager menuData){
		var heroState = DataManager.Instance().heroManager.state;

		NameText.text = "名前:"+heroState.Name;
		LevelText.text = "LV:"+heroState.Level;
		VoltageText.text = "発電量:"+heroState.Voltage+"W";
		EXPText.text = "次のレベルまで:" + heroState.EXP+"W";
		// Level 30 is treated as the cap here and in the button check below, so the cost line
		// reads MAX.
		if (heroState.Level == 30) {
			EXPText.text = "次のレベルまで:MAX";
		} 
		InfoText.text = heroState.Info;
		var JapanVoltage = DataManager.Instance().gameState.JapanVoltage;
		// EXP is the cost of the next level: the button is enabled only when that cost is no more
		// than the current JapanVoltage and the level is below 30.
		if (heroState.EXP > JapanVoltage || heroState.Level >= 30 ) {
			LevelUpButton.interactable = false;
		} else {
			LevelUpButton.interactable = true;
		}
		// A value of 1 scrolls the panel back to its top each time it opens.
		scrool.verticalNormalizedPosition = 1;
	}

	public void OnTapBtnLevelUP () {
		var needExp = DataManager.Instance ().heroManager.state.EXP;
		// The event depends on PayVoltage's result, not only on the button state.
		if (DataManager.Instance ().PayVoltage(needExp)) {
			GameManager.Instance ().AddEvent(new EHEvent ("BicycleMenu", "HeroLevelUp", string.Empty));
		}
	}
}
