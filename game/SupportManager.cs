/*
 * Routes support events to the field slots. SelectSupport places a state into a slot, PowerUp and
 * PowerDown go out to every slot, and SupportLevelUp levels up a state and then refreshes the
 * slots showing that character. States are looked up by 0-based ID.
 */
using UnityEngine;

public class SupportManager : MonoBehaviour {
	public SupportArea[] SupportAreas;
	public SupportState[] SupportStates;

	// Use this for initialization
	void Awake()
	{
	}

	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void ReceiveEvent(EHEvent ehEvent)
	{
		switch (ehEvent.name) {
		case "SelectSupport":
			// The value is "pos,id": for example "1,3" puts SupportStates[3] into slot 1.
			// Positions past the slot count are ignored.
			string[] valueList = ehEvent.value.Split (new char[]{ ',' });
			int pos = int.Parse (valueList [0]);
			int id = int.Parse (valueList [1]);
			selectCharacter (pos, id);
			break;
		case "PowerUp":
			PowerUp ();
			break;
		case "PowerDown":
			PowerDown ();
			break;
		case "SupportLevelUp":
			int SupportID = int.Parse (ehEvent.value);
			// The state levels up first, so LevelUp copies the new voltage into the matching
			// slots.
			SupportStates[SupportID].LevelUp();
		
			LevelUp (SupportID);
			break;
		}
	}

	private void selectCharacter(int pos, int selectID)
	{
		if (pos < SupportAreas.Length) {
			SupportAreas [pos].SetCharacter (SupportStates[selectID]);
		}
	}

	public void PowerUp()
	{
		for (int i = 0; i < SupportAreas.Length; i++) {
			SupportAreas[i].PowerUp ();
		}
	}

	public void PowerDown()
	{
		for (int i = 0; i < SupportAreas.Length; i++) {
			SupportAreas[i].PowerDown ();
		}
	}

	public void LevelUp(int id)
	{
		for (int i = 0; i < SupportAreas.Length; i++) {
			// A character can sit in several slots, and each match gets the new voltage.
			if(SupportAreas[i].characterId == id){
				SupportAreas[i].SetState(SupportStates[id]);
			}
		}
	}

	public SupportState GetState(int id)
	{
		return SupportStates [id];
	}
}
