using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Lists supports that can be placed and marks those already assigned to any of the first four
/// areas as busy. Taps on busy supports are ignored; other taps raise "SelectSupport" with the ID.
/// </summary>
public class SupportSetMenu : AbstractMenu {

	private const int IconNum = 9;
	public SupportBtn[] SupportBtns;
	/// <summary>
	/// Rebuilt in each setUpMenu, so SelectCharacter needs setUpMenu to have run first.
	/// </summary>
	private bool[] isBusy;

	public void SelectCharacter(int selectId){
		if (!isBusy [selectId]) {
			GameManager.Instance().AddEvent(new EHEvent ("SupportSetMenu", "SelectSupport",selectId.ToString()));
		}
	}

	public override void setUpMenu(MenuManager menuData){
		isBusy = new bool[IconNum];
		for (int i = 0; i < 4; i++) {
			int id = DataManager.Instance ().supportManager.SupportAreas [i].characterId;
			// IDs outside 1–8, including 0, are never marked busy.
			if (id >= 1 && id < IconNum) {
				isBusy [id] = true;
			}

		}
		// Same unlock rule as SupportMenu; the busy overlay is set only on buttons that are
		// visible.
		for(int i = 1;i < IconNum;i++){
			bool openFlg = (i <= DataManager.Instance ().gameState.SupportStage);
			SupportBtns[i].gameObject.SetActive (openFlg);
			if (openFlg) {
				SupportBtns [i].BusyImage.gameObject.SetActive (isBusy [i]);
			}
		}
	}

}
