/*
 * One field slot where a support character generates voltage for a limited life. SetCharacter
 * copies voltage and life from a SupportState and starts the animation. While the slot is active,
 * Update drains life in seconds, posts a SimpleGenerate event every 3 s (doubled while powered up)
 * and fills the gauge with remaining over base life. When life runs out, the lights go off and the
 * slot resets to empty (characterId -1). The slot saves its character, remaining life and a
 * timestamp to CSV, and on the next Start it credits the time spent away.
 */
using UnityEngine;
using UnityEngine.UI;

public class SupportArea : MonoBehaviour {
	const float interval = 3;

	const float PowerUpMax = 20F;
	
	public GameObject character;
	public int characterId;
	
	public Animator animator;
	public Animator LightAnimator;
	public Animator SparkAnimator;
	public Animator Spark_minAnimator;

	public long voltage;
	public VoltageText voltageText;

	/// <summary>
	/// Remaining seconds of activity. BaseLife holds the full life at assignment and is the gauge
	/// denominator.
	/// </summary>
	public double life;
	private double BaseLife;

	//キャラクターによる発電
	private float generateTime;

	public bool isAnim;

	public bool PowerUpState;
	public float PowerUpTime;

	public Image Gage;

	public int Pos;

	/// <summary>
	/// Tick timestamp read from save data and compared with the current time in ReturnCharacterSet.
	/// </summary>
	public long LoadTime;
	// Use this for initialization
	void Awake()
	{
		PowerUpState = false;

		animator.SetInteger ("characterId", -1);
		animator.SetTrigger ("OnCharacterSet");
	}
	
	// Update is called once per frame
	void Update ()
	{
		updateState ();
		updateVoltage ();
		updateGage ();
	}

	void Start()
	{
		// Restoration happens only if characterId was already set, for instance by CSVImport,
		// before Start.
		if (characterId != -1) {
			ReturnCharacterSet ();
		}
	}

	protected virtual void init()
	{
		characterId = -1;
		voltage = 0;
		life = 0;

		PowerUpTime = PowerUpMax;

		setState (false);
	}
	
	protected void setState(bool animstate)
	{
		switch (animstate) {
		case true:
			animator.SetBool ("isActive", true);
			break;
		case false:
			animator.SetBool("isActive", false);
			break;
		}
		
		isAnim = animstate;
	}

	public void SetCharacter(SupportState supportState)
	{
		// Flash and spark effects start only when an empty slot is filled. Replacing a character
		// leaves them running.
		if (characterId == -1) {
			Spark_minAnimator.SetTrigger ("Spark_on");
			LightAnimator.SetTrigger ("isFlash");
		}

		characterId = supportState.ID;

		life = supportState.Life;
		voltage = supportState.Voltage;

		BaseLife = supportState.Life;

		generateTime = interval;
		animator.SetInteger("characterId", characterId);
		animator.SetTrigger("OnCharacterSet");

		setState(true);
	}

	private void updateState()
	{
		if (isAnim)
		{
			life -= Time.deltaTime;
			// The lights go off before init, which clears the slot and calls setState(false)
			// again.
			if (life <= 0)
			{
				setState(false);

				LightAnimator.SetTrigger ("isLightOff");
				Spark_minAnimator.SetTrigger("Spark_off");

				init();
			}
		}
	}
	private void updateVoltage()
	{
		if (isAnim) {
			generateTime -= Time.deltaTime; 
			if (generateTime <= 0) {
				generateTime = interval;
				generate ();
			}
		}
	}

	private void updateGage()
	{
		// Example: 30 of 120 seconds left fills a quarter of the gauge.
		Gage.fillAmount = (float)(life/BaseLife);
	}

	private void generate()
	{
		long voltage = this.voltage;
		if (PowerUpState) {
			voltage *= 2;
		}

		EHEvent ehEvent = new EHEvent ("Support"+characterId, "SimpleGenerate", voltage.ToString());
		Debug.Log ("null か　" + (GameManager.Instance()==null));
		GameManager.Instance().AddEvent(ehEvent);

		voltageText.generateVoltage (voltage);
	}

	public void PowerUp()
	{
		PowerUpTime = PowerUpMax;
		if (!PowerUpState) {
			PowerUpState = true;
			SparkAnimator.SetTrigger ("Spark_on");
		}
	}

	public void PowerDown()
	{
		PowerUpState = false;
		SparkAnimator.SetTrigger ("Spark_off");
	}
	
	public string CSVExport()
	{
		// Format: Area<Pos>,<characterId>,<life>,<ticks>, where ticks is the save time.
		string str = "Area" + Pos + "," + characterId + "," + life + "," + System.DateTime.Now.Ticks;

		return str;
	}

	public void CSVImport(string csvData)
	{
		// Reset first, so a short record leaves an empty slot.
		init ();

		string[] info = csvData.Split(new char[] {','});
		if (info.Length < 4) {
			return;
		}

		characterId = int.Parse (info [1]);
		if (characterId == -1) {
			return;
		}

		life = double.Parse (info [2]);
		LoadTime = long.Parse (info [3]);
	}

	private void ReturnCharacterSet()
	{
		// Whole seconds since the save. Example: life 100 and 250 s away gives 100 credited
		// seconds and life 0, then 100 / 3 = 33 generations.
		long time = (System.DateTime.Now.Ticks - LoadTime)/System.TimeSpan.TicksPerSecond;

		if (life >= time) {
			life -= time;
		} else {
			time = (long)life;
			life = 0;

		}

		GameManager gameManager = GameManager.Instance ();

		SupportState supportState = gameManager.supportManager.GetState (characterId);
		SetCharacter_Return (supportState);

		int count = (int)(time/interval);

		EHEvent ehEvent = new EHEvent ("Support"+characterId, "ReturnGenerate", voltage.ToString() + "," +  count.ToString());
		GameManager.Instance().AddEvent(ehEvent);

		if (life == 0) {
			init ();
		}
	}

	public void SetCharacter_Return(SupportState supportState)
	{
		voltage = supportState.Voltage;
		// When the saved life is used up, only the voltage is kept for the ReturnGenerate value
		// and the slot is not animated. init clears the slot afterwards.
		if (life == 0) {
			return;
		}

		Spark_minAnimator.SetTrigger ("Spark_on");
		LightAnimator.SetTrigger ("isFlash");

		voltage = supportState.Voltage;

		BaseLife = supportState.Life;

		generateTime = interval;
		animator.SetInteger ("characterId", characterId);
		animator.SetTrigger ("OnCharacterSet");

		setState (true);
	}

	/// <summary>
	/// Updates the voltage only and leaves the remaining life alone, as after a level-up.
	/// </summary>
	public void SetState(SupportState state)
	{
		voltage = state.Voltage;
	}
}
