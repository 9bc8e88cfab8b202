/*
 * Offers a tappable power-up at random intervals of 300–720 seconds and announces each arrival
 * with "PowerUpIn". Update counts the interval down and then advances the boost timer. AddPower
 * raises "PowerUp" with the power value, hides the button, restarts the interval and starts a
 * 20-second boost that ends with a "PowerDown" event.
 */
using UnityEngine;
using UnityEngine.UI;

public class PowerUp : MonoBehaviour {
	private const float PowerUpMax = 20;
	public int power;
	public Animator animator;
	public float IntervalTime;
	public GameObject PowerUpButton;
	public Image Img;
	public Button Btn;
	public bool PowerUpState;
	public float PowerUpTime;

	void Awake()
	{
		// Needs a child named "Button" that has Image and Button components, since init uses them
		// straight away.
		PowerUpButton = transform.Find ("Button").gameObject;
		Img = PowerUpButton.GetComponent<Image> ();
		Btn = PowerUpButton.GetComponent<Button> ();
		init ();
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if (IntervalTime <= 0) {
			return;
		}
		IntervalTime -= Time.deltaTime;
		if (IntervalTime <= 0) {
			setPowerUp ();
		}
		// The boost timer advances only on frames where the interval is still positive; setPowerUp
		// resets the interval as soon as it expires.
		UpdatePowerUp ();
	}
	private void init(){
		SetIntervalTime ();
		Img.enabled = false;
		Btn.enabled = false;
		PowerUpState = false;
		PowerUpTime = PowerUpMax;
	}
	public void setPowerUp () {
		// The int overload excludes the upper bound, so rand is 1 or 2 and the default case never
		// runs.
		int rand = Random.Range (1, 3);
		switch (rand) {
		case 1:
			animator.SetTrigger ("moveLeft");
			break;
		case 2:
			animator.SetTrigger ("moveRight");
			break;
		default:
			break;
		}
		Img.enabled = true;
		Btn.enabled = true;

		// The next interval starts when the button appears, whether or not it is tapped.
		SetIntervalTime ();
		var ehEvent = new EHEvent ("PowerUp", "PowerUpIn", string.Empty);
		var gm = GameManager.Instance ();
		gm.AddEvent (ehEvent);
	}
	public void AddPower(){
		var ehEvent = new EHEvent ("PowerUpBall", "PowerUp", power.ToString() );
		var gm = GameManager.Instance ();
		gm.AddEvent (ehEvent);
		// init clears PowerUpState and resets the timer to 20, so the state must be set after it.
		init ();
		PowerUpState = true;
	}

	private void SetIntervalTime(){
		int min = 300;
		int max = 720;
		// The +1 makes 720 reachable, because the int overload excludes its maximum.
		IntervalTime = Random.Range (min, max + 1);
	}
	public void UpdatePowerUp(){
		if (PowerUpState) {
			PowerUpTime -= Time.deltaTime;
			// On expiry only the flag clears; PowerUpTime stays at zero or below until the next
			// AddPower calls init.
			if (PowerUpTime <= 0) {
				PowerUpState = false;

				var ehEvent = new EHEvent("PowerUpBall","PowerDown",string.Empty);
				var gm = GameManager.Instance ();
				gm.AddEvent (ehEvent);
			}
		}

	}
}
