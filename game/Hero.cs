/*
 * Player character that turns taps into voltage and animation speed. Each tap posts a
 * SimpleGenerate event through GameManager, doubled while powered up, shows the amount in the
 * radial text and adds 0.5 to the animator speed. Update takes 1 off the speed every 0.8 s, and
 * the speed is clamped to 0–10. The bicycle tier set by SetState (NameNum) decides which body and
 * blaze effects appear.
 */
using UnityEngine;
using UnityEngine.UI;

public class Hero : MonoBehaviour
{
	const float DecelerationMax = 0.8f;

	const float MaxSpeed = 10F;
	const float MinSpeed = 0F;

	const float PowerUpMax = 20F;

	public long Voltage;

	public int Level;
	
	public Animator animator;

	public float decelerationTime;

	public bool PowerUpState;
	public float PowerUpTime;

	public Image Aura;

	public HeroState State;

	public GameObject Turbo;
	public GameObject Boost;
	public GameObject TurboBlaze;
	public GameObject BoostBlaze;
	public int NameNum;

	public VoltageTextRadial voltageText;
	// Use this for initialization
	void Start ()
	{
		init();
	}

	private void init()
	{
		decelerationTime = DecelerationMax;
		animator.speed = 0f;

		PowerUpState = false;
		PowerUpTime = PowerUpMax;
	}

	// Update is called once per frame
	void Update ()
	{
		UpdateSpeed ();
		UpdatePowerUp ();
	}

	public void OnTapHero()
	{
		addVoltage ();
		addSpeed (0.5f);
	}

	public void addSpeed(float speed)
	{
		float nextSpeed = animator.speed;

		nextSpeed += speed;
		if (nextSpeed > MaxSpeed) {
			nextSpeed = MaxSpeed;
		}
		if (nextSpeed < MinSpeed){
			nextSpeed = MinSpeed;
		}

		animator.speed = nextSpeed;

		// Example: from speed 1.5 a tap gives 2.0, so tier 2 shows TurboBlaze and tier 1 shows
		// BoostBlaze. Tier 0 has no blaze.
		if (nextSpeed >= 2) {
			if (NameNum > 1) {
				TurboBlaze.SetActive (true);
			} else if (NameNum > 0) {
				BoostBlaze.SetActive (true);
			}
		}
	}

	public void UpdatePowerUp()
	{
		if (PowerUpState) {
			Aura.rectTransform.Rotate (0, 0, 3f);
		}
	}

	private void addVoltage()
	{
		long voltage = Voltage;
		if (PowerUpState) {
			voltage *= 2;
		}

		EHEvent ehEvent = new EHEvent ("Hero", "SimpleGenerate", voltage.ToString());
		GameManager.Instance().AddEvent(ehEvent);

		voltageText.generateVoltage (voltage);
	}

	private void UpdateSpeed()
	{
		// Decay example: at speed 3 one tick drops it to 2. At 0.4 it clamps to 0, and the blaze
		// for the current tier is hidden.
		decelerationTime -= Time.deltaTime; 
		if (decelerationTime <= 0) {
			decelerationTime = DecelerationMax;

			addSpeed (-1f);

			if (animator.speed <= 0.5f) {
				if (NameNum > 1) {
					TurboBlaze.SetActive (false);
				} else if(NameNum > 0) {
					BoostBlaze.SetActive (false);
				}
			}
		}
	}

	public void PowerUp()
	{
		// The aura rotation in UpdatePowerUp runs only while PowerUpState is true.
		PowerUpState = true;
		Aura.enabled = true;
		PowerUpTime = PowerUpMax;
	}

	public void PowerDown()
	{
		PowerUpState = false;
		Aura.enabled = false;
	}

	public void SetState(HeroState state)
	{
		Voltage = state.Voltage;
		Level = state.Level;
		NameNum = state.nameNum;

		if (NameNum > 1) {
			Turbo.SetActive (true);
			Boost.SetActive (false);
		} else if (NameNum > 0) {
			Turbo.SetActive (false);
			Boost.SetActive (true);
		} else {
			Boost.SetActive (false);
			Turbo.SetActive (false);
		}
		// Blazes are cleared on every state change and reappear only when a tap lifts the speed to
		// 2 or more.
		BoostBlaze.SetActive (false);
		TurboBlaze.SetActive (false);
	}
}
