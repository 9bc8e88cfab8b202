/*
 * Scrolls the rules text back to the top each time the menu is set up.
 */
using UnityEngine;
using UnityEngine.UI;

public class RuleMenu : AbstractMenu {
	public ScrollRect scrool;
	public override void setUpMenu(MenuManager menuData){
		scrool.verticalNormalizedPosition = 1;
	}
}
