/*
 * Debug button that cycles an energy multiplier through 1, 10, 100, 1000, 10000 and back to 1, and
 * shows it on the button.
 */
using UnityEngine;
using UnityEngine.UI;

public class DebugBtn : MonoBehaviour {
    public Text BtnText;

    public int DebugMode;

	// Use this for initialization
	void Start ()
    {
        DebugMode = 1;
        BtnText.text = "デバッグ 電気" + DebugMode + "倍";
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    public void OnTapDebugBtn()
    {
        DebugMode *= 10;
        if (DebugMode > 10000)
            DebugMode = 1;
        BtnText.text = "デバッグ 電気"+DebugMode+"倍";
        // Only taps write DebugNum. Start sets the label and the field but not the game state.
        DataManager.Instance().gameState.DebugNum = DebugMode;
    }
}
