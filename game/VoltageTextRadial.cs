/*
 * Spreads consecutive voltage pop-ups over five VoltageText slots, following a shuffled order so
 * successive numbers appear in varied positions.
 */
using UnityEngine;

public class VoltageTextRadial : MonoBehaviour
{
	public VoltageText[] voltageTexts;

	int index;
	int[] indexArray = new int[]{0, 1, 2, 3, 4};
	// Use this for initialization
	void Awake()
	{

	}

	// Update is called once per frame
	void Update() {

	}

	public void generateVoltage(long voltage)
	{
		// Once position 4 of the order has been used, the index goes back to 0 and the order is
		// reshuffled with a Fisher–Yates pass.
		if (++index > 4) {
			ResetTexts ();
		}
		voltageTexts [indexArray[index]].generateVoltage (voltage);
	}

	public void ResetTexts()
	{
		index = 0;
		Shuffl ();
	}

	public void Shuffl()
	{
		var rng = new System.Random();
		var n = indexArray.Length;
		while (n > 1) {
			n--;
			var k = rng.Next(n + 1);
			var tmp = indexArray[k];
			indexArray[k] = indexArray[n];
			indexArray[n] = tmp;
		}
	}
}
