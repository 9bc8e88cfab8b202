/*
 * Chooses share buttons by runtime platform at start. Android shows LINE and Twitter, iPhone shows
 * only the generic SNS button, and any other platform, such as the editor, shows all three.
 */
using UnityEngine;
using UnityEngine.UI;

public class SNSBtns : MonoBehaviour {
	public Button SNSBtn;
	public Button LineBtn;
	public Button TwitterBtn;
	

	// Use this for initialization
	void Start () {
		SetBtnsVisible ();
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Each branch sets all three buttons, so calling this again gives the same result as at Start.
	/// </summary>
	public void SetBtnsVisible(){
		if (Application.platform == RuntimePlatform.Android) {
				SNSBtn.gameObject.SetActive (false);
				LineBtn.gameObject.SetActive (true);
				TwitterBtn.gameObject.SetActive (true);
		} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
				SNSBtn.gameObject.SetActive (true);
				LineBtn.gameObject.SetActive (false);
				TwitterBtn.gameObject.SetActive (false);
		} else {
				SNSBtn.gameObject.SetActive (true);
				LineBtn.gameObject.SetActive (true);
				TwitterBtn.gameObject.SetActive (true);
		}
	}
}
