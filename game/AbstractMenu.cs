/*
 * Base for menu panels: subclasses override the empty setup and value hooks, and setVisible shows
 * or hides the whole GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

public class AbstractMenu : MonoBehaviour
{
	public string title;

	public virtual void setUpMenu(MenuManager menuData)
	{

	}

	public virtual void setValue(string valueText)
	{

	}

	public void setVisible(bool isVisible)
	{
		gameObject.SetActive (isVisible);
	}
}
