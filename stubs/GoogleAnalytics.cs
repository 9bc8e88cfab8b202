// Stand-in for Google Analytics for Unity (GoogleAnalyticsV3): sends no hit; writes the event it would send.
using System;
using UnityEngine;

public class EventHitBuilder
{
	public string category, action, label;
	public EventHitBuilder SetEventCategory(string value) { category = value; return this; }
	public EventHitBuilder SetEventAction(string value) { action = value; return this; }
	public EventHitBuilder SetEventLabel(string value) { label = value; return this; }
}

public class GoogleAnalyticsV3 : MonoBehaviour
{
	public void LogEvent(EventHitBuilder builder) =>
		Console.WriteLine("Google Analytics event: " + builder.category + " / " + builder.action + " / " + builder.label);
}
