/*
 * Shows stage progress as a percentage and reveals one achievement button per four Japan stages,
 * and turns a button tap into a "ShowDetailAchievement" event for the game manager.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchievementMenu : AbstractMenu {
	public Button[] AchievementBtn;
	public Text PercentText;

	public override void setUpMenu(MenuManager menuData){
		setAchievementThumbnail ();
	}

	//選択した実績の詳細表示を依頼する
	public void OnTapAchievement(int selectIndex){
		Debug.Log("AchievementMenuSelect:"+selectIndex);
		var gm = GameManager.Instance ();
		gm.AddEvent (new EHEvent ("AchievementMenu", "ShowDetailAchievement", selectIndex.ToString()));
	}

	///進捗パーセンテージ表示
	void setAchievementThumbnail(){
		var japanStage = DataManager.Instance ().gameState.JapanStage;
		var round = DataManager.Instance ().gameState.Round;
		// After any cleared round, progress is forced to the full 36 stages, so every button shows
		// and the text reads 100%.
		if (round > 0) {
			japanStage = 36;
		}
		// Floors stage/4: stage 13 gives 3, so buttons 0–2 are shown and 3–8 hidden.
		var worldStage = Mathf.FloorToInt (japanStage / 4);
		// The float divisor keeps the fraction until the cast: stage 13 gives 36.11, shown as
		// "36%".
		var percent = (int)((japanStage / 36f) * 100);
		PercentText.text = percent.ToString ()+"%";

		// The fixed bound of 9 needs AchievementBtn to hold at least nine buttons.
		for(int i = 0;i < 9;i++){
			AchievementBtn [i].gameObject.SetActive (i < worldStage);
		}

	}

}
