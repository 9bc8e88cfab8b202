/*
 * Exposes a selection button's busy overlay so SupportSetMenu can mark supports already placed in
 * an area.
 */
using UnityEngine;
using UnityEngine.UI;

public class SupportBtn : MonoBehaviour {
	public Image BusyImage;
}
