/*
 * Runs the ending sequence: on queued events it shows the evil UFO scene or the ending popup. Its
 * Continue button either returns to the Title scene or first shows a support popup chosen by the
 * round.
 */
using UnityEngine;
using UnityEngine.UI;

public class EndingManager : MonoBehaviour {

	private const int Sprinter = 0;
	private const int Monster = 1; 

	public GameObject Evil_UFO;
	public GameObject Ending_Pop_UFO;
	public GameObject Ending_Pop_Support;
	public GameObject SkyCanvas;
	public GameObject HinderPanel;
	public GameObject[] SupportImage;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void ReceiveEvent(EHEvent ehEvent)
	{
		switch(ehEvent.name) {
		case "Evil_UFOStart":
			Evil_UFO.SetActive(true);
			SkyCanvas.SetActive(false);
			HinderPanel.SetActive(true);
			break;
		case "Ending_PopUp":
			this.Ending_Pop_UFO.SetActive(true);
			// This is enqueued during GameManager's dispatch, so the DataReset event is handled in
			// a later LateUpdate, not this one.
			GameManager.Instance().AddEvent(new EHEvent("EndingManager", "DataReset", string.Empty));
			break;
		}
	}

	public void Continue(){
	    // On rounds 1 and 2, the first press shows the support popup, and the second press finds
	    // it active and loads Title.
	    if(DataManager.Instance().gameState.Round > 2 || Ending_Pop_Support.activeSelf){
		    Application.LoadLevel("Title");
		}else{
		    SupportPopUp();
		}
	}

	public void SupportPopUp(){
	    this.Ending_Pop_UFO.SetActive(false);
		Ending_Pop_Support.SetActive(true);

		switch (DataManager.Instance().gameState.Round) {
		    case 1:
			    SupportImage[Sprinter].SetActive(true);
			    SupportImage[Sprinter].GetComponent<ParticleSystem>().GetComponent<Renderer>().sortingOrder
					    = 41;
		      break;
		    case 2:
			    SupportImage[Monster].SetActive(true);
			    SupportImage[Monster].GetComponent<ParticleSystem>().GetComponent<Renderer>().sortingOrder
					    = 41;
		      break;
        }
    }
}
