using UnityEngine;

/// <summary>
/// Shows support icons 1–8 only up to the unlocked SupportStage, leaving icon 0 as it is in the
/// scene. A tap raises "ShowDetailSupport" carrying the icon index.
/// </summary>
public class SupportMenu : AbstractMenu {
	private const int IconNum = 9;
	public bool[] isActivess;
	public int[] thumbnailIds;
	public GameObject[] SupportIcons;
	// Use this for initialization
	private void Awake () {
	}

	public void OnTapBtnSupportSelect (int selectIndex) {
		var gm = GameManager.Instance ();
		gm.AddEvent (new EHEvent ("SupportMenu", "ShowDetailSupport", selectIndex.ToString()));
	}
	public override void setUpMenu(MenuManager menuData){
		// With SupportStage 3, icons 1–3 are shown and 4–8 hidden.
		for (int i = 1; i < IconNum; i++) {
			bool openFlg = (i <= DataManager.Instance ().gameState.SupportStage);
			SupportIcons [i].SetActive (openFlg);
		}
	}

}
