/*
 * Stores the hero's level and derives voltage, EXP, bicycle tier, name and info from the
 * DefineHero tables. init must run after Level changes. The level is saved as "Hero,<level>" and
 * restored from that CSV, falling back to level 1 when the field is missing.
 */
using UnityEngine;

public class HeroState : MonoBehaviour
{
	public int Level;
	public long Voltage;
	public long EXP;
	public long Release;

	public string Name;
	public string Info;
	public int nameNum;
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	public void init()
	{
		nameNum = getBicycleNumber ();

		// Level is 1-based, so the tables are read at Level - 1.
		EXP = DefineHero.BicycleEXP[Level - 1];

		Voltage = CreateVoltage();

		Name = DefineHero.BicycleName [nameNum];
		Info = DefineHero.BicycleInfo [nameNum];
	}

	private int getBicycleNumber()
	{
		// The tier is the highest release threshold reached: 2 at or above the second threshold, 1
		// at or above the first, otherwise 0.
		if (Level >= DefineHero.BicycleRelease [1]) {
			return 2;
		}
		if (Level >= DefineHero.BicycleRelease [0]) {
			return 1;
		}
		return 0;
	}

	public long CreateVoltage()
	{
		return DefineHero.BicycleVoltage [Level - 1];
	}

	public void LevelUp()
	{
		// The level is capped at 30, and at the cap nothing is recomputed.
		if (Level >= 30) {
			return;
		}

		Level++;

		init ();
	}

	public string CSVExport()
	{
		string str = "Hero," + Level;

		return str;
	}

	public void CSVImport(string csvData)
	{
		string[] info = csvData.Split(new char[] {','});

		if (info.Length < 2) {
			Level = 1;

			init ();

			return;
		}

		Level = int.Parse (info [1]);

		init ();
	}
}
