/*
 * Holds one support character's ID, level and lifetime voltage total, and derives life, voltage,
 * EXP, name and info from the DefineSupport tables indexed by ID and level. init must run after ID
 * or Level changes. LevelUp stops at DefineSupport.LevelMax. The state saves as
 * "Name,ID,Level,TotalVoltage" and restores level and total from that CSV.
 */
using UnityEngine;

public class SupportState : MonoBehaviour {
    public int ID;
    public int Level;
    public double Life;
    public long Voltage;

    public string Name;

	public long EXP;
	public string Info;

	public long TotalVoltage;

	public bool isRelease;
	// Use this for initialization
	void Start ()
    {
        
    }
	
	// Update is called once per frame
	void Update () {
	
	}

	public void init()
	{
		Life = CreateLife();
		Voltage = CreateVoltage();

		Name = DefineSupport.SupportName [ID];
		EXP = DefineSupport.SupportEXP [ID, Level - 1];

		Info = DefineSupport.SupportInfoText [ID];
	}

	public float CreateLife()
	{
		float life = DefineSupport.SupportLife [ID, Level - 1];

		// Life is the table value times the level times the personality factor. For example, a
		// table value of 20 at level 3 with factor 1.5 gives 90.
		life = (life * Level) * DefineSupport.Personality[ID, 0];

		return life;
	}

	public long CreateVoltage()
	{
		return DefineSupport.SupportVoltage[ID, Level - 1];
	}

	public void LevelUp()
	{
		if (Level >= DefineSupport.LevelMax) {
			return;
		}

		Level++;

		init ();
	}

	public string CSVExport()
	{
		string str = Name + "," + ID + "," + Level + "," + TotalVoltage;
		return str;
	}

	public void CSVImport(string csvData)
	{
		string[] info = csvData.Split(new char[] {','});

		// Short records reset to level 1 with a total of zero. The CSV's ID field is not read, so
		// ID must already be set.
		if (info.Length < 4) {
			Level = 1;
			TotalVoltage = 0;

			init ();

			return;
		}

		Level = int.Parse (info [2]);
		// Levels below 1 are raised to 1, so the Level - 1 table index stays non-negative.
		if(Level < 1){
			Level = 1;
		}
		TotalVoltage = long.Parse (info [3]);

		init ();
	}
}
