/*
 * Tracks the Japan voltage in the shared game state: queued events raise it, lower it or freeze
 * its growth, and a one-second timer pushes the value to the number display and the area energy
 * icons. init, called from Start, must fetch the game state from DataManager before any other
 * method reads it.
 */
using UnityEngine;

public class ElectricManager : MonoBehaviour
{
	private const float NumUpdateInterval = 1.0f; //更新間隔

	public RollNumberManager rollNumberManager;
	public GameState gameState;
	private float numUpdateTime;
	public AreaEnergy[] AreaEnergys;

	public bool isClear;

	public bool IsCountStop;	//電力のカウント処理を止めるか

	public GameObject Congratulations;

	void Start()
	{
	    init();
	}

	void Update()
	{
		updateVoltage();
		// The isClear flag makes the congratulations object activate only once, on the first frame
		// the stage equals 36.
		if(gameState.JapanStage == 36 && !isClear)//日本クリア
		{
			Congratulations.SetActive(true);
			isClear = true;
		}

	}
	
	private void init()
	{
	    gameState = DataManager.Instance().gameState;
	    // Starting the timer at the full interval delays the first display refresh by one second.
	    numUpdateTime = NumUpdateInterval;
		isClear = false;
		IsCountStop = false;

	}
	
	public void ReceiveEvent(EHEvent ehEvent)
	{
		switch(ehEvent.name) {
		case "SimpleGenerate": //呼び出さない時の専用処理
			AddVoltage(long.Parse(ehEvent.value));
			break;
		case "ReturnGenerate": //呼び出して退場する時の専用処理
			// The value is "gain,times": for "50,3", AddVoltage(50) runs three times, and each
			// call is multiplied, clamped and checked against the stop flag separately.
			string[] powValue = ehEvent.value.Split(',');
			long powGene = long.Parse(powValue[0]);
			int time = int.Parse(powValue[1]);
			for(int i=0; i<time; i++) {
				AddVoltage(powGene);
			}
			break;
		case "PayVoltage":
			CutVoltage(long.Parse(ehEvent.value));
			break;
		case "VoltageDrain":
			AreaEnergys[int.Parse(ehEvent.value)].particle.gravityModifier = -30;
			break;
		case "Evil_UFOStart":
			// After this, AddVoltage does nothing, while PayVoltage and SetVoltage still change
			// the value.
			IsCountStop = true;
			break;
		default:
			break;
		}
	}
	
	//引数で渡された値で電力値を変更する
	public void SetVoltage(long voltage)
	{
	    gameState.JapanVoltage = voltage;
	}

	//引数で渡された値と、現時点の電力値を足して電力値を変更する
	public void AddVoltage(long voltage)
	{
		if(!IsCountStop) {
		    // DebugNum scales every gain: with 5 and 2 the state receives 10, capped at
		    // 999999999999999.
		    long count = voltage * DataManager.Instance().gameState.DebugNum;
		    if(count > 999999999999999) count = 999999999999999;
		    gameState.AddVoltage(count);
		}
	}

	//引数で渡された値と、現時点の電力値をひいて電力値を変更する
	public void CutVoltage(long voltage)
	{
	    long afterVal = gameState.JapanVoltage;
	    afterVal -= voltage;
	    // Paying 150 from 100 leaves 0 rather than a negative value.
	    if(afterVal < 0) {
	        afterVal = 0;
	    }
	    gameState.JapanVoltage = afterVal;
	}

	//文字更新
	private void updateVoltage(){
		numUpdateTime -= Time.deltaTime;
		if (numUpdateTime <= 0) {
			numUpdateTime = NumUpdateInterval;
			
			if(gameState.JapanVoltage <= 0) gameState.JapanVoltage = 0;
			rollNumberManager.setNumber(gameState.JapanVoltage);
			updateEnergyIcon();
		}
	}

	//通電されたらエネルギーアイコンを光らせる	
	void updateEnergyIcon()
	{
		//全エネルギー起動確認用変数
		int finishNum = 0;
		
		//各エネルギーの状態を現在の電力値で更新する
		for(int i=0; i<AreaEnergys.Length; i++) {
		    AreaEnergys[i].SetEnergy(gameState.JapanVoltage);
			if(AreaEnergys[i].isFinished) finishNum++;
		}
		
		//全エネルギーが起動完了してたら、一斉に完了処理を行う
		if(finishNum >= AreaEnergys.Length) {
			for(int i=0; i<AreaEnergys.Length; i++) {
				AreaEnergys[i].setAllFinish();
			}
		}
		
	}
}
