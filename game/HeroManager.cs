/*
 * Owns the hero's persistent HeroState and pushes it to the Hero at Start and after each
 * HeroLevelUp event. PowerUp and PowerDown events are passed straight to the hero.
 */
using UnityEngine;

public class HeroManager : MonoBehaviour {
    public Hero hero;
	public HeroState state;
	
	// Use this for initialization
	void Awake () {
	}

	void Start()
    {
		init ();
    }
	
	// Update is called once per frame
	void Update () {
	    
	}

	private void init()
	{
		hero.SetState (state);
	}

	public void ReceiveEvent(EHEvent ehEvent)
	{
		switch (ehEvent.name) {
		case "HeroLevelUp":
			LevelUp ();
			break;
		case "PowerUp":
			hero.PowerUp ();
			break;
		case "PowerDown":
			hero.PowerDown ();
			break;
		}
	}

	public void LevelUp()
	{
		// The state levels up first, so SetState sees the new voltage and bicycle tier.
		state.LevelUp ();
		hero.SetState (state);
	}

	public void PowerUp()
	{
		hero.PowerUp ();
	}

	public Hero GetHeroState()
	{
		return hero;
	}
}
