/*
 * Runs the area takeover. Each StopUFO call freezes the animation, steps AreaNum down from 9, sets
 * the shared JapanVoltage to a ceiling from the achievement tables and raises "VoltageDrain".
 * While stopped, Update drains that voltage each frame toward the area's release threshold. The
 * drain ends, and the animation restarts, once the voltage falls below the threshold or, in the
 * last area, reaches zero.
 */
using UnityEngine;

public class Evil_UFO : MonoBehaviour {
	public const int AreaMax = 9;
	public Animator animator;
	public const float AnimSpeed = 0.5f;
	/// <summary>
	/// Set to AreaMax at Start; the first StopUFO makes it 8, the row used in Personality.
	/// </summary>
	public int AreaNum;
	public bool isStop;
	public const int DrainNum = 1;
	public long ReleaseVol;
	public long NextVoltage;
	public long NowVoltage;


	// Use this for initialization
	void Start () {
		AreaNum = AreaMax;
		init ();
	}
	
	// Update is called once per frame
	void Update () {
		if (isStop) {
			VoltageDrain ();
		}
	}
	private void init(){
		animator.speed = AnimSpeed;
		isStop = false;
	}
	public void StopUFO(){
		animator.speed = 0;
		isStop = true;
		AreaNum--;

		// ReleaseVol is the target for the area just reached; NowVoltage below is the previous
		// area's target, or a fixed large value on the first stop.
		ReleaseVol = DefineAchievement.AchievmentReleasVoltage [(int)AchievementID.Scholar] * DefineAchievement.Personality [AreaNum,0];
		if (AreaNum != 8) {
			NowVoltage = DefineAchievement.AchievmentReleasVoltage [(int)AchievementID.Scholar] * DefineAchievement.Personality [AreaNum+1,0];
		} else {
			NowVoltage = 999999999999999;
		}
		DataManager.Instance().gameState.JapanVoltage = NowVoltage;
		// Drain step per frame; with DrainNum at 1, a single frame covers the whole gap from
		// NowVoltage down to ReleaseVol.
		NextVoltage = NowVoltage - ReleaseVol;
		var ehEvent = new EHEvent ("Evil_UFO", "VoltageDrain",  AreaNum.ToString ());
		GameManager.Instance().AddEvent(ehEvent);
	}
	private void VoltageDrain(){
		var JapanVoltage = DataManager.Instance ().gameState.JapanVoltage;
		// Draining continues while JapanVoltage is at least ReleaseVol, or at any voltage in area
		// 0; otherwise the UFO resumes.
		if (ReleaseVol <= JapanVoltage || AreaNum == 0) {
			// Outside area 0, the first frame lands exactly on ReleaseVol, the second clamps to
			// ReleaseVol-1, and the third fails the check above and calls init.
			NowVoltage -= NextVoltage/DrainNum;
			// In area 0 the voltage is floored at 1 rather than left at zero or below.
			if (NowVoltage <= 0 && AreaNum == 0) {
				DataManager.Instance().gameState.JapanVoltage = 1;
				init ();
				return;
			}
			if (NowVoltage < ReleaseVol && AreaNum != 0) {
				NowVoltage = ReleaseVol-1;
			}

			DataManager.Instance().gameState.JapanVoltage = NowVoltage;
		} else {
			init ();
		}
	}
	private void PopEndingWindow(){
		//ゲームを終わっていいかどうかのポップを出す
		var ehEvent = new EHEvent ("Evil_UFO", "Ending_PopUp", string.Empty);
		GameManager.Instance().AddEvent(ehEvent);
		animator.speed = 0;
	}
}
