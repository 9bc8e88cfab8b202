/*
 * Holds an icon's ID and sprite, and on tap forwards that ID to the parent menu's detail request;
 * a tap does nothing when no parent is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchievementIcon : MonoBehaviour {
	public int ID;
	public bool IsAchievement;
	public Image Thumbnail;
	public AchievementMenu parent;


	public void SetID(int id){
		ID = id;
	}
	public void SetThumbnail(Sprite sprite){
		Thumbnail.sprite = sprite;
	}
	public void OnIconTap(){
		if (parent != null) {
			parent.OnTapAchievement (ID);
		}
	}
}
