/*
 * Acts as the central event bus: any script calls AddEvent, the event waits in a queue, and
 * LateUpdate drains the queue after all Update calls of the frame. reflectEvent sends each event
 * to the managers that handle its name, then hands it to six managers that see every event.
 * Instance returns the object set in Awake, so it is null for callers that run before this Awake.
 */
using UnityEngine;
using System.Collections;

public class GameManager : MonoBehaviour
{
	/*==============================*/
	/*			 変数定義			*/
	/*==============================*/
	static GameManager gameManager; //シングルトンインスタンスの生成
	public ElectricManager electricManager; //ElectricManagerスクリプトと1対１対応
	public MenuManager menuManager;
	public CameraManager cameraManager;
	public SupportManager supportManager;
	public InfoManager infoManager;
	public DataManager dataManager;
	public HeroManager heroManager;
	public SoundManager soundManager;
	public PopUpManager popupManager;
	public FeverManager feverManager;
	public AdMobManager adMobManager;
	public NendManager nendManager;
	public MessageManager messageManager;
	public SNSManager snsManager;
	public EndingManager endingManager;
	public GAManager gaManager;
	/// <summary>
	/// Non-generic queue of EHEvent objects; entries are cast back on dequeue.
	/// </summary>
	private System.Collections.Queue ehEventQueue; //イベント用のキュー

	/*==============================*/
	/*			初期処理			*/
	/*==============================*/
	//シングルトンインスタンスを得る
	public static GameManager Instance()
	{
		return gameManager;
	}
	
	//初めに呼び出される
	void Awake()
	{
		// Each Awake overwrites the static reference, so with several GameManagers the last one
		// awakened is returned.
		gameManager = this;
		initGame ();
	}
	
	// Use this for initialization
	void Start()
	{
	         
	}

	/*==============================*/
	/*			メイン処理			*/
	/*==============================*/
	
	// Update is called once per frame
	void Update()
	{
	}

	void LateUpdate()
	{
		// Running here lets events enqueued by any Update in the same frame be dispatched before
		// rendering.
		harvestEvent();
	}
	
	//各クラス初期化処理
	private void initGame()
	{
		//キューの初期化
		ehEventQueue = new System.Collections.Queue ();
	}

	/*==============================*/
	/*			EPイベント処理		*/
	/*==============================*/

	//キューにイベントを送る
	public void AddEvent(EHEvent ehEvent)
	{
		ehEventQueue.Enqueue (ehEvent);
	}

	/*
		各アップデートの最後でイベントを拾い上げる。
	*/
	private void harvestEvent()
	{
		//キューから取ってくる処理を実行する回数
		//(キューの中に有る数だけ実行する)
		int count = ehEventQueue.Count;
		for (int i = 0; i < count; i++) {
			reflectEvent((EHEvent)ehEventQueue.Dequeue());
		}
	}

	//EPイベントを各クラスに教えてあげる
	private void reflectEvent(EHEvent ehEvent)
	{
		switch(ehEvent.name) {
		case "SimpleGenerate":
		case "ReturnGenerate":
			electricManager.ReceiveEvent(ehEvent);
			break;
		case "SelectSupport":
			menuManager.close();
			// Prepends the menu position, so with position 2 and value "5" receivers get "2,5";
			// the changed value also reaches the broadcast managers below.
			ehEvent.value = menuManager.characterPos.ToString() + "," + ehEvent.value;
			supportManager.ReceiveEvent(ehEvent);
			break;
		case "PowerUp":
		case "PowerDown":
			heroManager.ReceiveEvent(ehEvent);
			supportManager.ReceiveEvent(ehEvent);
			break;
		case "HeroLevelUp":
			heroManager.ReceiveEvent(ehEvent);
			menuManager.ReceiveEvent(ehEvent);
			break;
		case "SupportLevelUp":
			supportManager.ReceiveEvent(ehEvent);
			menuManager.ReceiveEvent(ehEvent);
			break;
		case "SelectMainMenu":
		case "ShowDetailSupport":
		case "ShowDetailAchievement":
			menuManager.ReceiveEvent(ehEvent);
			Debug.Log(ehEvent.name);
			break;
		case "SetInfoText":
		case "SetMessageText":
			infoManager.ReceiveEvent(ehEvent);
			break;

		case "GetAchievement":
			popupManager.ReceiveEvent(ehEvent);
			break;
		case "PayVoltage":
		case "VoltageDrain":
			electricManager.ReceiveEvent(ehEvent);
			break;
		case "SupportReleas":
			menuManager.ReceiveEvent(ehEvent);
			break;
		case "UFOIn":
			feverManager.ReceiveEvent(ehEvent);
			break;
		case "UFOOut":
			feverManager.ReceiveEvent(ehEvent);
			break;
		case "OpenSNS":
		case "OpenLine":
		case "OpenTwitter":
			snsManager.ReceiveEvent(ehEvent);
			break;
		case "Evil_UFOStart":
		case "Ending_PopUp":
			// ElectricManager only acts on Evil_UFOStart; Ending_PopUp falls to its default case.
			electricManager.ReceiveEvent(ehEvent);
			menuManager.ReceiveEvent(ehEvent);
			endingManager.ReceiveEvent(ehEvent);
			break;
		default:
			break;
		}

		// These calls run after the switch for every name, matched or not, so these managers
		// receive all events.
		adMobManager.ReceiveEvent(ehEvent); 
		nendManager.ReceiveEvent(ehEvent);
		soundManager.ReceiveEvent(ehEvent);
		messageManager.ReceiveEvent(ehEvent);
		dataManager.ReceiveEvent(ehEvent);
		gaManager.ReceiveEvent(ehEvent);
	}

	/*==============================*/
	/*			中継用メソッド		*/
	/*		heroManager取得用		*/
	/*==============================*/

	//ヒーローの身の上を教えるメソッド
	public Hero GetHeroState()
	{
		return heroManager.GetHeroState();
	}


	//アプリケーション終了用
	private void cheackBackBtn()
	{
		// Unity reports the Android back button as Escape; while it is held, the Title scene
		// loads.
		if(Application.platform == RuntimePlatform.Android) //AndroidのBackボタンをクリックしたとき
			if (Input.GetKey(KeyCode.Escape))
				Application.LoadLevel("Title");
	}
}
