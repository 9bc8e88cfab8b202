/*
 * Shows the detail of one achievement. setValue parses the ID, and setUpMenu then leaves only that
 * achievement's image active, fills in its text and scrolls back to the top.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchievementDetailMenu : AbstractMenu
{
	public int AchievementID;
	public GameObject[] AchievementImages;
	public ScrollRect scrool;
	public Text InfoText;
		
	public override void setUpMenu(MenuManager menuData)
	{
		showAchievmentDetail ();

		// 1 is the top of a vertical scroll range, so the detail always opens at its beginning.
		scrool.verticalNormalizedPosition = 1F;
	}

	public override void setValue(string valueText)
	{
		AchievementID = int.Parse (valueText);
	}

	private void showAchievmentDetail()
	{
		for (int i= 0; i < 9; ++i) {
			AchievementImages [i].gameObject.SetActive (i == AchievementID);
		}

		InfoText.text = DefineAchievement.AchievmentDitailText [AchievementID];
	}
}
