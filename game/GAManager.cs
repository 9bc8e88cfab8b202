/*
 * Turns game events into Google Analytics events. Start posts a start event through GameManager,
 * and ReceiveEvent maps start, coffee-break, support-unlock and achievement-unlock events to
 * category, action and label hits.
 */
using UnityEngine;

public class GAManager : MonoBehaviour {
    public GoogleAnalyticsV3 ga;

    // Use this for initialization
    void Start () {
		GameManager.Instance().AddEvent(new EHEvent("GAManager", "OnTapStart", string.Empty));
	}

	public void ReceiveEvent(EHEvent ehEvent)
	{
		int num = 0;
		switch (ehEvent.name) {
		case "OnTapStart":
			logEvent ("Button", "Push", "Start");
			break;
		case "OnTapCoffeeBreak":
			logEvent("Button", "Push", "CoffeeBreak");
			break;
		case "SupportReleas":
			// The event value is an index into the label table, so it must parse as an int within
			// the table's range.
			num = int.Parse (ehEvent.value);
			logEvent ("Member", "Unlock", DefineSupport.AnalyticsLabel [num]);
			break;
		case "GetAchievement":
			num = int.Parse (ehEvent.value);
			logEvent ("Achievement", "Unlock", DefineAchievement.AnalyticsLabel [num]);
			break;
		}
	}
	
	/// <summary>
	/// Logs the hit locally, then builds it and sends it through the assigned GoogleAnalyticsV3
	/// component.
	/// </summary>
	public void logEvent(string category, string action, string label)
	{
		Debug.Log ("GoogleAnalyticsに情報送信: " + category + " " +  action + " " +  label);
		EventHitBuilder b = new EventHitBuilder();
		b.SetEventCategory(category);
		b.SetEventAction(action);
		b.SetEventLabel(label);
		ga.LogEvent(b);
	}
}
