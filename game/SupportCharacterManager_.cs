/*
 * Holds support areas and states, and answers GetState events with a 1-based lookup into
 * SupportStates. SetStateTest builds three SupportSaveData records with fixed values.
 */
using UnityEngine;

public class SupportCharacterManager_ : MonoBehaviour {
    public SupportArea[] SupportCharacters;
	public SupportState[] SupportStates;

	public DataManager dataManager;

	// Use this for initialization
	void Start () {
		for (int i = 0; i < SupportStates.Length; i++) {
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void ReceiveEvent(EHEvent ehEvent)
	{
		switch (ehEvent.name) {
		case "GetState":
			GetState (int.Parse (ehEvent.value));
			break;
		}
	}

	public SupportState GetState(int id)
	{
		// IDs are 1-based here: id 1 returns SupportStates[0].
		return SupportStates [id - 1];
	}

	public void SetStateTest()
	{
		SupportSaveData[] data = new SupportSaveData[3];
		for (int i = 0; i < 3; i++) {
			data[i] = new SupportSaveData();
		}

		data [0].setTestData (0, 1, 4, 0);
		data [1].setTestData (1, 2, 5, 0);
		data [2].setTestData (2, 3, 12, 0);
            

		for (int i = 0; i < SupportStates.Length; i++) {
        }
	}
}
