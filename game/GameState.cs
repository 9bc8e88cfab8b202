/*
 * Holds one save's progress and play statistics and converts them to and from a single
 * comma-separated line. Awake allocates the hour/minute and volume arrays, so SetDefault,
 * ImportCSV and the timer updates can only run after Awake. Each frame Update adds Time.deltaTime
 * to separate round and total minute counters. AddVoltage runs checkVoltage, which advances the
 * stage and support unlocks and posts EHEvent notices to GameManager. RoundDataSet and
 * UpdateBestTime manage the per-round values between rounds.
 */
using UnityEngine;
using System;

public class GameState : MonoBehaviour {

    private const string DataName = "GameState";//オブジェクト識別名
    /// <summary>
    /// ImportCSV accepts a line only when it splits into more than this many fields. ExportCSV
    /// writes 18 values followed by a trailing comma, so its Split yields 19 elements.
    /// </summary>
    private const int DataLength = 16;          //オブジェクトのデータ領域数
    //時間取得用の定数
    private const int Hour   = 0;
    /// <summary>
    /// Indices 0 and 1 of every two-element time array. Minute holds 0 to 59, and each rollover
    /// adds one to the hour slot.
    /// </summary>
    private const int Minute = 1;
    const int TimeNum = 2;

    //音量調節時のサウンドの種類のとるコンスト値
    public const int BGMVolume = 0;
    /// <summary>
    /// Slots of SoundVolume. SetVolume maps the strings "BGM" and "SE" onto them.
    /// </summary>
    public const int SEVolume = 1;
    const int SoundVolumeNum = 2;

    //csvからロードするデータ
    public int[] TotalPlayTime;  //プレイ時間
    public long JapanVoltage;    //現在の電圧
    public long TotalScore;       //総スコア
    public long HeroScore;        //ヒーローの生産量
    public long SupportScore;     //サポートキャラの生産量
    public long TotalHeroTapNum;  //ヒーローのタップ数
    public long TotalUFOTapNum;   //UFOのタップ数
    public long TotalPowerTapNum; //パワーアップのタップ数
    public int JapanStage;       //進行度
    public int SupportStage;     //サポートキャラを獲得したかどうか
    public float tmpTime = 0f; // トータルのプレイ時間の秒数計測用（1分刻みで繰り上げ）
    public float tmpTimeRound = 0f; // 1Roundのプレイ時間の秒数計測用（1分刻みで繰り上げ）
    public int Round;            //ゲームクリアの回数
    public int[] RoundPlayTime;  //1Roundのプレイ時間
    public int[] BestPlayTime;   //1Roundの最短プレイ時間
    public float[] SoundVolume;  //サウンドの音量

    public bool isCountStop; //デバック用。ゲームストップフラグ

    //******************************************************
    public int DebugNum = 1; //デバック用。ゲームスピードをいじる

    private void Awake()
    {
        init();
    }
    // Use this for initialization
    private void Start () {
        // Set to true once in checkVoltage when the voltage cap is reached, so the cap events are
        // posted only while it is still false.
        isCountStop = false;
    }
	
	// Update is called once per frame
	private void Update () {
        // The round and total timers use separate second accumulators, so RoundDataSet can clear
        // the round timer without touching the total.
        upDatePlayTime();
        upDateTotalPlayTime();
    }

    private void init()
    {
        // Only allocates the arrays. Their values stay zero until SetDefault or ImportCSV fills
        // them.
        TotalPlayTime    = new int[TimeNum];
        RoundPlayTime    = new int[TimeNum];
        BestPlayTime     = new int[TimeNum];
        SoundVolume      = new float[SoundVolumeNum];
    }

    /// <summary>
    /// Resets every stored value for a fresh save. Both volumes start at full (1), and all counters
    /// and timers start at zero.
    /// </summary>
    public void SetDefault()
    {
        TotalPlayTime[Hour]    = 0;
        TotalPlayTime[Minute]  = 0;
        JapanVoltage     = 0;
        TotalScore       = 0;
        HeroScore        = 0;
        SupportScore     = 0;
        TotalHeroTapNum  = 0;
        TotalUFOTapNum   = 0;
        TotalPowerTapNum = 0;
        JapanStage       = 0;
        SupportStage     = 0;
        tmpTime          = 0f;
        tmpTimeRound     = 0f;
        Round            = 0;
        RoundPlayTime[Hour]   = 0;
        RoundPlayTime[Minute] = 0;
        BestPlayTime[Hour]    = 0;
        BestPlayTime[Minute]  = 0;
        SoundVolume[BGMVolume] = 1f;
        SoundVolume[SEVolume] = 1f;
    }
    public void ImportCSV(string csvData)
    {
        // Fields are comma-separated. Each of the three time fields holds hour and minute
        // separated by a space, for example "2 15" for 2 h 15 min.
        string[] strs = csvData.Split(',');
        // If the first field is not the object name, or there are too few fields, the method calls
        // SetDefault instead of loading part of the data.
        if(strs.Length > DataLength && strs[0].CompareTo(DataName) == 0)//オブジェクト名チェック、データ領域数チャックを行う
        {//データ取得
            // Fields are read in the same order ExportCSV writes them, so adding or moving a value
            // means changing both methods together.
            int index = 1;    //csvデータのインデックス
            //時間のロード
            string[] time = strs[index++].Split(' ');
            TotalPlayTime[Hour]    = int.Parse(time[0]);
            TotalPlayTime[Minute]  = int.Parse(time[1]);

            JapanVoltage     = Int64.Parse(strs[index++]);
            TotalScore       = Int64.Parse(strs[index++]);
            HeroScore        = Int64.Parse(strs[index++]);
            SupportScore     = Int64.Parse(strs[index++]);
            TotalHeroTapNum  = Int64.Parse(strs[index++]);
            TotalUFOTapNum   = Int64.Parse(strs[index++]);
            TotalPowerTapNum = Int64.Parse(strs[index++]);
            JapanStage       = int.Parse(strs[index++]);
            SupportStage     = int.Parse(strs[index++]);
            // The partial-minute accumulators are saved too, so the seconds counted toward the
            // next minute survive a reload.
            tmpTime          = float.Parse(strs[index++]);
            tmpTimeRound     = float.Parse(strs[index++]);
            Round            = int.Parse(strs[index++]);
            
            //時間のロード
            time = strs[index++].Split(' ');
            RoundPlayTime[Hour]   = int.Parse(time[0]);
            RoundPlayTime[Minute] = int.Parse(time[1]);

            //時間のロード
            time = strs[index++].Split(' ');
            BestPlayTime[Hour]    = int.Parse(time[0]);
            BestPlayTime[Minute]  = int.Parse(time[1]);
            SoundVolume[BGMVolume] = float.Parse(strs[index++]);
            SoundVolume[SEVolume]  = float.Parse(strs[index++]);
        }
        else
        {//データがなかった場合デフォルト設定
            SetDefault();
        }
    }
    public string ExportCSV()
    {
        // Values are joined with plain ToString. The line ends with a comma, which gives ImportCSV
        // an empty last element that it never reads.
        return
            DataName + "," +
            TotalPlayTime[Hour] + " " + TotalPlayTime[Minute]  + "," +
            JapanVoltage     + "," +
            TotalScore       + "," +
            HeroScore        + "," +
            SupportScore     + "," +
            TotalHeroTapNum  + "," +
            TotalUFOTapNum   + "," +
            TotalPowerTapNum + "," +
            JapanStage       + "," +
            SupportStage     + "," +
            tmpTime          + "," +
            tmpTimeRound     + "," +
            Round            + "," +
                RoundPlayTime[Hour]   + " " + RoundPlayTime[Minute] + "," +
                BestPlayTime[Hour]    + " " + BestPlayTime[Minute]  + "," +
            SoundVolume[BGMVolume] + "," +
            SoundVolume[SEVolume]  + "," ;
    }

    //1ゲーム分のプレイ時間
    private void upDatePlayTime()
    {
        // Seconds accumulate until they reach 60. The accumulator is then set to zero rather than
        // reduced by 60, so any fraction above 60 is dropped: 60.01 s counts as one minute and
        // leaves 0 s.
        tmpTimeRound += Time.deltaTime;

        if(tmpTimeRound >= 60) // 1分単位で更新
		{
			tmpTimeRound = 0;
            RoundPlayTime[Minute]++;
            // Minutes roll over into hours at 60. Hours have no upper bound.
            if(RoundPlayTime[Minute] >= 60)
            {
                RoundPlayTime[Minute] = 0;
                RoundPlayTime[Hour]++;
            }
		}
    }

    //トータルのプレイ時間
    private void upDateTotalPlayTime()
    {
        // Uses the same minute/hour carry as the round timer. RoundDataSet never clears this
        // counter, so it keeps counting across rounds.
        tmpTime += Time.deltaTime;
        if(tmpTime >= 60) // 1分単位で更新
		{
			tmpTime = 0;
            TotalPlayTime[Minute]  ++;
            if(TotalPlayTime[Minute] >= 60)
            {
                TotalPlayTime[Minute] = 0;
                TotalPlayTime[Hour]  ++;
            }
		}
    }

    /// <summary>
    /// 電圧をセットする
    /// </summary>
    /// <param name="voltage">セットしたい電圧</param>
    public void SetVoltage(long voltage)
    {
        // Assigns the value directly without calling checkVoltage, so no stage or support unlock
        // is checked here.
        JapanVoltage = voltage;
    }

    /// <summary>
    /// 電圧を加算する
    /// </summary>
    /// <param name="voltage">加算したい電圧</param>
    public void AddVoltage(long voltage)
    {
        JapanVoltage += voltage;
        // Every addition checks the unlocks again. A large jump can advance several stages through
        // checkVoltage's recursion.
        checkVoltage();
    }

    /// <summary>
    /// トータルスコアに加算する
    /// </summary>
    /// <param name="voltage">加算したいトータルスコア</param>
    public void AddTotaScore(long voltage)
    {
        TotalScore += voltage;
    }

    /// <summary>
    /// ヒーロータップ数を増やす
    /// </summary>
    public void AddHeroTapNum()
    {
        TotalHeroTapNum++;
    }

    /// <summary>
    /// UFOタップ数を増やす
    /// </summary>
    public void AddUFOTapNum()
    {
        TotalUFOTapNum++;
    }

    /// <summary>
    /// パワータップ数を増やす
    /// </summary>
    public void AddPowerTapNum()
    {
        TotalPowerTapNum++;
    }

    /// <summary>
    /// プレイ時間を追加する
    /// </summary>
    /// <param name="time">追加したい時間</param>
    public void AddPlayTime(float time)
    {
    }
    /// <summary>
    /// ヒーロースコアに加算する
    /// </summary>
    /// <param name="voltage">加算したいヒーロースコア</param>
    public void AddHeroScore(long voltage)
    {
        HeroScore += voltage;
    }
    /// <summary>
    /// サポートスコアに加算する
    /// </summary>
    /// <param name="voltage">加算したいサポートスコア</param>
    public void AddSupportScore(long voltage)
    {
        SupportScore += voltage;
    }
    /// <summary>
    /// 音量を変更する
    /// </summary>
    /// <param name="type">"BGM" または "SE"</param>
    /// <param name="volume">セットしたい大きさ</param>
    public void SetVolume(string type, float volume)
    {
        // Any type other than "BGM" or "SE" leaves both volumes unchanged.
        switch (type)
        {
            case "BGM":
                SoundVolume[BGMVolume] = volume;
                break;
            case "SE":
                SoundVolume[SEVolume] = volume;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 電圧を元に進行度とサポートキャラの解放を確認する
    /// </summary>
    private void checkVoltage()
    {
        //サポートキャラのリリースの確認
        if (SupportStage < 6)
        {//サポートキャラの上限数より小さい時は確認を行う。
            // The threshold is looked up by the current SupportStage and must be strictly
            // exceeded, so at most one support unlocks per call. The info text uses the name at
            // the incremented index.
            if (DefineSupport.SupportReleasVoltage[SupportStage] < JapanVoltage)
            {
                SupportStage++;
                GameManager.Instance().AddEvent(new EHEvent(DataName, "SupportReleas", SupportStage.ToString()));
                GameManager.Instance().AddEvent(new EHEvent(DataName, "SetInfoText", DefineSupport.SupportName[SupportStage] + "が解放されました！"));
            }
        }

        // Stage 36 is the last stage. From there only the voltage cap is checked, and isCountStop
        // stops PowerDown and Evil_UFOStart from being posted again on later additions.
        if (JapanStage >= 36)
        {
            if (JapanVoltage >= 999999999999999 && !isCountStop)
            {
                isCountStop = true;
                GameManager.Instance().AddEvent(new EHEvent(DataName, "PowerDown", string.Empty));
                GameManager.Instance().AddEvent(new EHEvent(DataName, "Evil_UFOStart", string.Empty));
            }
        }else
        {
            // Stages are grouped in fours. For example, JapanStage 9 gives baseIndex 2 and
            // personalityIndex 1, and the threshold is the voltage for personality 1 multiplied by
            // Personality[2, 0].
            int baseIndex = JapanStage / 4;
            int personalityIndex = JapanStage % 4;

            if (DefineAchievement.AchievmentReleasVoltage[personalityIndex] * DefineAchievement.Personality[baseIndex, 0] < JapanVoltage)
            {
                JapanStage++;
                // If the next threshold in the same group is also passed, the method calls itself
                // before posting this call's info text, so the deeper call's text is queued first.
                // personalityIndex + 1 is read only when the current index is not Scholar.
                if (personalityIndex != (int)AchievementID.Scholar && DefineAchievement.AchievmentReleasVoltage[personalityIndex + 1] * DefineAchievement.Personality[baseIndex, 0] < JapanVoltage)
                {
                    checkVoltage();
                }
                // The share of the 36 stages as a truncated whole percent: stage 9 gives 25, and
                // stage 35 gives 97.
                int lightvalue = (int)((JapanStage / 36f) * 100);
                GameManager.Instance().AddEvent(new EHEvent(DataName, "SetInfoText", "日本の" + lightvalue.ToString() + "%を明るくしました！"));
                
                // The achievement effect is posted only while Round is 0, and only when the step
                // just passed was the Scholar step of group baseIndex.
                if (Round == 0 && personalityIndex == (int)AchievementID.Scholar)//実績解放演出
                {
                    GameManager.Instance().AddEvent(new EHEvent(DataName, "GetAchievement", baseIndex.ToString()));
                }
            }
        }
    }

    /// <summary>
    /// 最短時間更新
    /// </summary>
    public void UpdateBestTime()
    {
        // While Round is 0, the stored best is overwritten with the round time without any
        // comparison.
        if (Round == 0)
        {
            BestPlayTime[Hour]   = RoundPlayTime[Hour];
            BestPlayTime[Minute] = RoundPlayTime[Minute];
            return;
        }
        long currentBestTime, currentTime;
        // Both times are compared in total minutes. 1 h 05 min is 65 and 0 h 58 min is 58, so 58
        // replaces 65. An equal time keeps the old best.
        currentBestTime = BestPlayTime[Hour] * 60 + BestPlayTime[Minute];
        currentTime     = RoundPlayTime[Hour] * 60 + RoundPlayTime[Minute];

        //時刻のアップデート
        if (currentTime < currentBestTime)
        {
            BestPlayTime[Hour]   = RoundPlayTime[Hour];
            BestPlayTime[Minute] = RoundPlayTime[Minute];
        }
    }

    /// <summary>
    /// 1Roundのデータのセットアップ
    /// </summary>
    public void RoundDataSet()
    {
        // Clears only the per-round values. Total score, tap counts, total play time and the best
        // time are kept.
        JapanStage = 0;
        JapanVoltage = 0;
        RoundPlayTime[Hour]   = 0;
        RoundPlayTime[Minute] = 0;
        tmpTimeRound = 0f;

        // Round is checked before it is incremented. The first call sets SupportStage to 7, the
        // second sets 8, and both post SupportReleas; later calls set 8 without an event. Because
        // these values are above 6, checkVoltage no longer releases supports afterwards.
        if(Round == 0)
        {
            //SupportRelease
            SupportStage = 7;
            GameManager.Instance().AddEvent(new EHEvent(DataName, "SupportReleas", SupportStage.ToString()));
        }
        else if(Round == 1)
        {
            //SupportRelease
            SupportStage = 8;
            GameManager.Instance().AddEvent(new EHEvent(DataName, "SupportReleas", SupportStage.ToString()));
        }else
        {
            SupportStage = 8;
        }

        Round++;
    }
}
