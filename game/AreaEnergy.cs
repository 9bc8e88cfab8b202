/*
 * Turns an area's accumulated energy into particle output. EnergyMax is a release voltage
 * multiplied by this area's personality factor. Energy is compared with EnergyMax and mapped to an
 * emission rate. Going over the maximum switches the particles to the finished colour and shows a
 * light background, and dropping back restores the normal look. setAllFinish adds a separate
 * colour and an upward drift, applied once until setNormal clears it.
 */
using UnityEngine;
using UnityEngine.UI;

public class AreaEnergy : MonoBehaviour
{
	public int id;
	public ParticleSystem particle;
	long Energy;

	public long EnergyMax;

	public Image LightBG;

	public bool isFinished;
	bool isAllFinished;

	int EnergyIconCountMax = 100;
	float EnergyIconSizeMax = 10F;
	// Use this for initialization
	void Awake()
	{
		init ();
	}

	// Update is called once per frame
	void Update ()
	{	
	}

	private void init()
	{
		Energy = 0;
		SetEnergy (Energy);

		isFinished = false;
		particle.GetComponent<Renderer> ().sortingOrder = -89;

		EnergyMax = DefineAchievement.AchievmentReleasVoltage [(int)AchievementID.Scholar] * DefineAchievement.Personality[id, 0];

		LightBG.gameObject.SetActive(false);

		particle.Pause ();
	}

	public void AddEnergy(int energy)
	{
		SetEnergy (Energy + energy);
	}

	public void SetEnergy(long nextEnergy)
	{
		// Without a positive maximum the ratio bands mean nothing, so the value is not even
		// stored.
		if (EnergyMax < 1) {
			return;
		}

		int iconCount = 0;
		// Bands for EnergyMax 1000: 850 gives 50 per second, 500 gives 10, 300 gives 5, and below
		// 200 gives 0. Exactly 1000 still counts as normal. Above 1000 gives 100 and the finished
		// look.
		if (nextEnergy <= EnergyMax) {
			if (nextEnergy >= (EnergyMax * 0.8F)) {
				iconCount = (int)(EnergyIconCountMax * 0.5F);
			}

			if (nextEnergy < (EnergyMax * 0.8F)) {
				iconCount = (int)(EnergyIconCountMax * 0.1F);
			}

			if (nextEnergy < (EnergyMax * 0.4F)) {
				iconCount = (int)(EnergyIconCountMax * 0.05F);
			}
			if (nextEnergy < (EnergyMax * 0.2F)) {
				iconCount = (int)(EnergyIconCountMax * 0);
			}

			setNormal();
		} 
		else {
			iconCount = EnergyIconCountMax;

			setFinish ();
		}

		Energy = nextEnergy;


		particle.emissionRate = iconCount;

		if (!particle.isPlaying) {
			particle.Play ();
		}
	}
	public void setNormal()
	{
		// Visuals are undone only when leaving the finished state. The all-finished flag is also
		// cleared so setAllFinish can apply again.
		if (isFinished) {
			
			particle.gravityModifier = 0F;
			particle.startColor = new Color (1f, 1f, 1f);

			isFinished = false;
			isAllFinished = false;

			LightBG.gameObject.SetActive(false);
		}
	}

	public void setFinish()
	{
		if (!isFinished) {
			particle.startColor = new Color (1f, 0.98f, 0f);

			isFinished = true;

			LightBG.gameObject.SetActive (true);
		}
	}

	public void setAllFinish()
	{
		if (!isAllFinished) {
			particle.gravityModifier = -3F;
			particle.startColor = new Color (0.5f, 0.9f, 0f);

			isAllFinished = true;
		}
	}
}
