/*
 * Sends a UFO across at random intervals of 300–720 seconds, with a reward picked from the current
 * JapanVoltage band. A tap raises "SimpleGenerate" with that reward, shows the amount, plays the
 * exit animation and restarts the timer. "UFOIn" and "UFOOut" events announce arrival and
 * departure.
 */
using UnityEngine;
using System;

public class UFO : MonoBehaviour {
	public Animator animator;
	public long voltage;
	public VoltageText voltageText;
	public float IntervalTime;

	// Use this for initialization
	void Start () {
		init ();
	}
	
	// Update is called once per frame
	void Update () {
		if (IntervalTime <= 0) {
			return;
		}
		IntervalTime -= Time.deltaTime;
		if (IntervalTime <= 0) {
			setUFO ();
		}
	}
	private void init(){
		// Until the first arrival, the reward is UFOVoltage[0].
		voltage = DefineSupport.UFOVoltage[0];
		SetIntervalTime ();
	}
	public void setUFO () {
		// The reward is fixed when the UFO arrives; later changes to JapanVoltage do not affect
		// it.
		voltage = GetUFOVoltage ();
		int rand = UnityEngine.Random.Range (1, 3);
		switch (rand) {
		case 1:
			animator.SetTrigger ("work1");
			break;
		case 2:
			animator.SetTrigger ("work2");
			break;
		default:
			break;
		}
		var ehEvent = new EHEvent ("UFO", "UFOIn", string.Empty);
		var gm = GameManager.Instance ();
		gm.AddEvent (ehEvent);

		SetIntervalTime ();
	}

	public long GetUFOVoltage(){
		var JapanVoltage = DataManager.Instance ().gameState.JapanVoltage;
		int rank = 0;
		// rank is the first band whose UFOStage threshold exceeds JapanVoltage: a voltage of at
		// least UFOStage[1] but below UFOStage[2] gives 2. If no threshold exceeds it, rank ends
		// at 9, so UFOVoltage needs ten entries.
		for (rank = 0; rank < 9; rank++) {
			if (JapanVoltage < DefineSupport.UFOStage [rank]) {
				break;
			}
		}
		return DefineSupport.UFOVoltage[rank];
	}


	public void OnTapUFO()
	{
		generate ();
		animator.SetTrigger ("end");
		var ehEvent = new EHEvent ("UFO", "UFOOut", string.Empty);
		var gm = GameManager.Instance ();
		gm.AddEvent (ehEvent);
		// The tap restarts the interval, so the next UFO comes 300–720 seconds after the tap.
		SetIntervalTime ();
	}

	private void generate(){
		var ehEvent = new EHEvent ("UFO", "SimpleGenerate", voltage.ToString() );
		var gm = GameManager.Instance ();
		gm.AddEvent (ehEvent);
		voltageText.generateVoltage (voltage);
	}

	private void SetIntervalTime(){
		int min = 300;
		int max = 720;
		// The +1 makes 720 reachable, because the int overload excludes its maximum.
		IntervalTime = UnityEngine.Random.Range (min, max + 1);
	}
}
