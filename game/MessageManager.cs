/*
 * Loads the message texts once at Start and, every five seconds, posts a random one as a
 * SetMessageText event for the ticker. messageList holds 39 pools. Indices 0 to 35 come from the
 * japanmessage file, keyed by stage, and 36 to 38 come from the Common file, keyed by round. Each
 * pick first chooses a pool at random using JapanStage and Round from GameState, then picks a
 * random line from that pool.
 */
using UnityEngine;
using System.Collections;

public class MessageManager : MonoBehaviour {
    
    /// <summary>
    /// Number of stage pools. The three common pools follow directly at 36, 37 and 38.
    /// </summary>
    private const int MessageStageNum = 36;//総メッセージ数
    
    //拡張時用配列定数
    private const int Now = 0;
    private const int Last = 1;

    //地方数
    private const int HokkaidoArea = 3;
    private const int TohokuArea   = 7;
    private const int KantoArea    = 11;
    private const int ChubuArea    = 15;
    private const int KansaiArea   = 19;
    private const int ChugokuArea  = 23;
    private const int ShikokuArea  = 27;
    private const int KyusyuArea   = 31;
    private const int OkinawaArea  = 35;


    //随時表示するメッセージのリストです。地域数とTTが追加されたため２次元
    private System.Collections.ArrayList[] messageList;
    //**************************
    //地名未使用です。
    public string[][] Local; //0:地名　1: messageList[地方]
    //次のメッセージ表示までの残り時間
    public float MessageTime;
    private GameState state;
    private const float Interval = 5f;

    private void Awake()
    {
    }

    // Use this for initialization 
    private void Start () {
        init();
	}
	
	// Update is called once per frame
	private void Update () {
        updateMessage();
	}

    private void init()
    {
        GetMessageList();
        // Starting at zero makes the first message appear on the first Update.
        MessageTime = 0;
    }

    /// <summary>
    /// イベントを受け取る
    /// </summary>
    /// <param name="ehEvent">受け取ったイベント</param>
    public void ReceiveEvent(EHEvent ehEvent)
    {
        switch (ehEvent.name)
        {
            case "SetLocal":
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// メッセージリストを取ってくる。
    /// </summary>
    private void GetMessageList()
    {
        string[] JapanMessageList = CSVLoader.LoadMessage("japanmessage");
        string[] CommonMessageList = CSVLoader.LoadMessage("Common");
        //進行度用36個&共通用3個
        messageList = new ArrayList[MessageStageNum + 3];
        for (int i = 0; i < messageList.Length; i++)
            messageList[i] = new ArrayList();
        
        for (int i = 0; i < JapanMessageList.Length; i++)
        {
            // Each row has the form "index,text". Rows without a comma are skipped, and only the
            // second column is kept, so any text after a further comma is cut off.
            string[] read = JapanMessageList[i].Split(',');

            if(read.Length > 1)
            {
                int flagIndex = int.Parse(read[0]);//csvの1列目を参照する
                // Indices of 36 and above are ignored, so stage rows cannot spill into the common
                // pools.
                if (flagIndex < MessageStageNum)
                {
                    messageList[flagIndex].Add(read[1]);//2列目を参照する
                }
            }
        }

        for (int i = 0; i < CommonMessageList.Length; i++)
        {
            string[] read = CommonMessageList[i].Split(',');

            if (read.Length > 1)
            {
                int flagIndex = int.Parse(read[0]);//csvの1列目を参照する
                // Common rows 0, 1 and 2 go into pools 36, 37 and 38.
                if (flagIndex < 3)
                {
                    messageList[MessageStageNum +flagIndex].Add(read[1]);//2列目を参照する
                }
            }
        }
    }
    /// <summary>
    /// メッセージ表示の更新
    /// </summary>
    private void updateMessage()
    {
        string message = string.Empty;
        MessageTime -= Time.deltaTime;
        if (MessageTime <= 0)
        {
            message = SelectMessage(DataManager.Instance().gameState.JapanStage);
            GameManager.Instance().AddEvent(new EHEvent("MessageManager", "SetMessageText", message));
            // Resets to the full interval rather than carrying over the overshoot.
            MessageTime = Interval;
        }
    }

    /// <summary>
    /// ランダムのメッセージリストの中からReturn用の文字を返す
    /// </summary>
    /// <param name="nowStage">nowStage</param>
    /// <returns></returns>
    private string SelectMessage(int nowStage)
    {
        int messageTableCode = SelectMessageTable(nowStage);
        System.Collections.ArrayList currentMessageTable = messageList[messageTableCode];
        // The integer Random.Range excludes the upper bound, so each line from 0 to Count − 1 is
        // equally likely.
        int rand = Random.Range(0,currentMessageTable.Count);

        return currentMessageTable[rand].ToString();
    }

    /// <summary>
    /// 0:33%でラウンドおめでとうメッセージ / 1:33%で日本進行度じゃないメッセージ / 残りで日本進行度メッセージを返す
    /// </summary>
    /// <param name="nowStage"></param>
    /// <returns></returns>
    private int SelectMessageTable(int nowStage)
    {
        // Draws 0, 1 or 2 with equal chance, so each branch below is taken about a third of the
        // time.
        int messageType = Random.Range(0,3);
        switch(messageType)
        {
            case 0:
                int roundIndex = DataManager.Instance().gameState.Round;
                // Rounds past the third share the last common pool, so Round 5 uses pool 38.
                if (roundIndex > 2) 
                    roundIndex = 2;
                return MessageStageNum + roundIndex;
            // Picks a stage pool below the current one; for example, stage 10 draws from 0 to 9.
            // Stage 0 has no lower pool, so it uses its own.
            case 1:
                //nowStageが地方を把握できないので雑。
                if (nowStage == 0)
                    return 0;
                else
                    return Random.Range(0, nowStage);
            default:
                // Uses the current stage's own pool. At stage 36 this index reaches the first
                // common pool.
                return nowStage;
        }
    }
}
