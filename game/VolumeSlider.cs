/*
 * Loads the saved BGM or SE volume into the slider at start. Each slider change raises
 * "ChangeVolume", with VolumeType as the source and the slider value as text. Any VolumeType other
 * than "BGM" reads the SE volume.
 */
using UnityEngine;
using UnityEngine.UI;

public class VolumeSlider : MonoBehaviour {
	public Slider slider;
	public string VolumeType;
	// Use this for initialization
	void Start () {
		float volume = 1;
		switch (VolumeType) {
		case "BGM":
			volume = DataManager.Instance ().gameState.SoundVolume [GameState.BGMVolume];
			break;
		case "SE":
		default:
			volume = DataManager.Instance ().gameState.SoundVolume [GameState.SEVolume];
			break;
		}
		SetVolume (volume);
	}

	public void SetVolume(float volume){
		slider.value = volume;
	}

	public void OnChangeSlider(){
		var gm = GameManager.Instance ();
		// float.ToString uses the current culture, so the receiver must parse the value the same
		// way.
		gm.AddEvent (new EHEvent (VolumeType, "ChangeVolume", slider.value.ToString()));
	}
}
