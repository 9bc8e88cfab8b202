/*
 * Letterboxes the main camera once at wake so a 640×1136 portrait layout keeps its aspect ratio on
 * any screen.
 */
using UnityEngine;

public class CameraManager : MonoBehaviour {
	public Camera MainCamera;
	public Rect GameRect = new Rect(0, 0, 640, 1136);
	// Use this for initialization
	void Awake () {
		setCameraViewPort ();
	}

	//常に縦横比を保持
	private void setCameraViewPort () {
		//端末の縦横比を取得
		float r_height = GameRect.height / GameRect.width;
		float g_height = (float)Screen.height/ (float)Screen.width;
		// rate compares screen to layout aspect: a 1080×1920 screen gives 1.778/1.775 ≈ 1.002,
		// slightly taller than the layout.
		float rate = g_height / r_height;

		if (rate < 1.0f)
		{
			// Relatively wider screen: the viewport width shrinks to rate and is centred
			// horizontally.
			MainCamera.rect = new Rect((1.0f - rate) / 2.0f, 0, rate, 1.0f);
		}
		else
		{
			// Taller screen: the viewport height becomes r_height/g_height, anchored to the top
			// edge.
			float r_width = r_height / g_height;
			MainCamera.rect = new Rect(0, 1.0f - r_width, 1.0f, r_width);
		}
	}
}
