/*
 * Pops up a generated voltage both as text and as sprite digits, and clears both when the
 * animation calls AnimationFinish. The sprite form shows up to four leading digits plus a unit
 * sprite for each power of 10,000, followed by a fixed final sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class VoltageText : MonoBehaviour {

    public Text text;
    public Animator animator;

	public GameObject NumImg;
	public Sprite[] NumberImage;
	public Sprite[] TextImage;
	public int Digit;

	public Image[] Numbers;
	public GameObject NumbersParent;
	public RectTransform NumbersTransform;
    // Use this for initialization
	void Awake()
	{
		text.text = string.Empty;
	}

    // Update is called once per frame
	void Update() {
	}

	public void generateVoltage(long voltage)
	{
		text.text = voltage.ToString () + "V";
        animator.SetTrigger("genarate");
		NumbersParent.SetActive (true);

		Digit = voltage.ToString ().Length;

		int[] imageNums = getImageIndexs (voltage, Digit);

		float t = 0;
		for(int i = 0; i < 6; i++){
			if (imageNums [i] >= 0) {
				Numbers [i].gameObject.SetActive (true);
				Numbers [i].sprite = NumberImage [imageNums [i]];
				t++;
			}else{
				Numbers [i].gameObject.SetActive (false);
			}
		}
		// The pivot moves half a unit to the left for each visible digit, so placement follows the
		// row's width. For example, four digits give -2.
		NumbersTransform.pivot = new Vector2(-t * 0.5f, 0);
	}

    public void AnimationFinish()
    {
		text.text = string.Empty;
		NumbersParent.SetActive (false);
	}

	private int[] getImageIndexs(long voltage, int digit)
	{
		// Slot 5 always holds sprite 10. Slot 4 holds the unit sprite when there is one, and -1
		// marks a hidden slot.
		int[] num = { -1, -1, -1, -1, -1, 10 };

		ulong nVoltage = (ulong)voltage;
		 
		string str = nVoltage.ToString ();

		if (digit <= 4) {

		}else if (digit <= 8) {
			num [4] = 11;
			// Example: 123456789 has 9 digits, so unit 12 is used and the last 8 digits are
			// dropped. That leaves 1, shown in slot 3 next to unit 12.
			nVoltage = ulong.Parse (str.Substring (0, str.Length - 4));
		}else if (digit <= 12) {
			num [4] = 12;
			nVoltage = ulong.Parse (str.Substring (0, str.Length - 8));
		}else if (digit <= 16) {
			num [4] = 13;
			nVoltage = ulong.Parse (str.Substring (0, str.Length - 12));
		}else if (digit <= 20) {
			num [4] = 14;
			nVoltage = ulong.Parse (str.Substring (0, str.Length - 16));
		}else if (digit <= 24) {
			num [4] = 15;
			nVoltage = ulong.Parse (str.Substring (0, str.Length - 20));
		}

		// Without a unit, the digits fill slots 4 down to 0 from the right. For example, 1234
		// fills slots 1–4. With a unit, they fill slots 3 down to 0.
		int idx = num[4] >= 0 ? 3 : 4;
		str = nVoltage.ToString ();
		for (int i = str.Length-1; i >= 0 && idx >= 0; idx--, i--) {
			num [idx] = int.Parse (str [i].ToString ());
		}

		return num;
	}
}
