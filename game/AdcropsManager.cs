/*
 * Bridges to a static Android Java class. Start binds the class. A button tap posts an event
 * through GameManager and calls the class's adcrops method. App pause and resume are forwarded to
 * matching static calls.
 */
using UnityEngine;

public class AdcropsManager : MonoBehaviour {

	static AndroidJavaClass plugin;

	// Use this for initialization
	void Start () {
		plugin = new AndroidJavaClass("net.adcrops.adcropsmultidemounity.MainActivity");
	}
	
	public void OnTapCoffeeBreak()
	{
		GameManager.Instance().AddEvent(new EHEvent("AdcropsManager", "OnTapCoffeeBreak", string.Empty));

		Debug.Log("コーヒーブレイクボタンタップ");
		plugin.CallStatic("adcrops");
	}

	void OnApplicationPause(bool pauseStatus)
	{
		if (pauseStatus)
		{
			Debug.Log("applicationWillResignActive or onPause");
			plugin.CallStatic("adcOnPause");
		}
		else
		{
			Debug.Log("applicationDidBecomeActive or onResume");
			plugin.CallStatic("adcOnResume");
		}
	}
}
