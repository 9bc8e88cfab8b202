/*
 * Pairs a title label with a value label for one row of the statistics screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class DataLine : MonoBehaviour {
	public Text TitleText;
	public Text DataText;
}
