/*
 * Shows the fever image and runs its animation on a UFOIn event. It hides the image and freezes
 * the animator on UFOOut or after six seconds, whichever comes first.
 */
using UnityEngine;

public class FeverManager : MonoBehaviour {
	const float UFOTime = 6F;
    public GameObject FeverImage;

	public Animator FeverAnm;

    public float EndTime;

	// Update is called once per frame
	void Update () {
        updateTime();
	}

    public void StartFever()
    {
        FeverImage.SetActive(true);
        EndTime = UFOTime;
        FeverAnm.speed = 1;
    }

    public void StopFever()
    {
		FeverAnm.speed = 0;
        FeverImage.SetActive(false);
    }

	public void ReceiveEvent(EHEvent ehEvent)
	{
		switch (ehEvent.name) {
		case "UFOIn":
			StartFever ();
			break;
		case "UFOOut":
			StopFever ();
			break;
		}
	}

    private void updateTime()
    {
        // An EndTime at or below zero means no countdown is running. After an early UFOOut,
        // EndTime is still positive, so StopFever runs again when it expires.
        if (EndTime > 0)
        {
            EndTime -= Time.deltaTime;
            if (EndTime <= 0)
            {
                StopFever();
            }
        }
    }
}
