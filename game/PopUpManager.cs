/*
 * Shows the area-conquered popup when a "GetAchievement" event arrives and closes it on an outside
 * tap or the Android back key. It also sends the popup's text out as an SNS share event.
 * SNSMessage is the shared state: Show sets it and CreateSNSMessage sends it, so sharing before
 * any Show sends an empty string.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopUpManager : MonoBehaviour {
	public GameObject PopUp;
	public Text Message;
	public ParticleSystem particle;
	public Image AreaImage;
	public Sprite[] AreaSprite;
	public string SNSMessage;
	// Use this for initialization
	void Start () {
		init ();
	}
	
	// Update is called once per frame
	void Update () {
		// The back key is checked only while the popup is visible.
		if (PopUp.activeSelf) {
			cheackBackBtn ();
		}
	}
	private void cheackBackBtn(){
		if (Application.platform == RuntimePlatform.Android && Input.GetKeyUp(KeyCode.Escape) ) {
			Close ();
			return;
		}
	}

	//PopUpManagerの初期化
	void init(){
		particle.GetComponent<Renderer>().sortingOrder = 41;
		SNSMessage = string.Empty;
	}

	public void OnTapOutside(){
		Close ();
	}
	public void OnTapSNSBtn(int type){
		CreateSNSMessage (type);
	}

	//PopUpManagerがReceiveした時にどうするか
	public void ReceiveEvent(EHEvent ehEvent){

		switch(ehEvent.name){
		case "GetAchievement":
			// The event value is the achievement ID as text; int.Parse throws on text that is not
			// a number.
			Show (int.Parse(ehEvent.value));
			break;
		default:
			break;
		}
	}
	public void Show(int id){
		// id indexes both AchievementText and AreaSprite, so both must cover every ID that is
		// sent.
		SNSMessage = DefineAchievement.AchievementText[id]+"エリア制覇！！";
		Message.text = SNSMessage;
		AreaImage.sprite = AreaSprite [id];
		PopUp.SetActive (true);
	}

	public void Close(){
		PopUp.SetActive (false);
	}
	public void CreateSNSMessage(int type){
		// Type 0, 1 or 2 picks the generic SNS, LINE or Twitter event; any other value throws
		// IndexOutOfRangeException.
		string[] types = new string[3]{"OpenSNS","OpenLine","OpenTwitter"};
		GameManager.Instance ().AddEvent (new EHEvent ("PopUpManager",types[type],SNSMessage));
	}
}
