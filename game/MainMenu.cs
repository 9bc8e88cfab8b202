/*
 * Titles the menu "MENU", activates the Adcrops button on each setup, and turns a menu button tap
 * into "SelectMainMenu" carrying the tapped index.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenu : AbstractMenu {
	public GameObject AdcropsBtn;

	private void Awake () {
		title = "MENU";
	}

	private void Start()
	{
	}

	public void OnTapBtnMenuSelect (int selectIndex) {
		var gm = GameManager.Instance ();
		// The index is sent as text for the event's receiver to interpret.
		gm.AddEvent (new EHEvent ("MainMenu", "SelectMainMenu", selectIndex.ToString()));
	}
	public override void setUpMenu(MenuManager menuData){
		AdcropsBtn.SetActive (true);
	}
}
