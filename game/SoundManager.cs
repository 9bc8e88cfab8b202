/*
 * Plays sound effects and switches between the background and power-up tracks in response to game
 * events, and applies volume settings. Start passes the saved BGM and SE volumes through
 * VolumeControll, which sets the AudioSources and writes the value back into GameState, so a
 * ChangeVolume event is applied and stored in one step.
 */
using UnityEngine;


public class SoundManager : MonoBehaviour {

    /// <summary>
    /// Each value's integer is the index of its clip in SEs, so this order and the inspector array
    /// must match.
    /// </summary>
    public enum SoundID
    {
        Decision,      //汎用的なメニュー反応音
        Back,          //戻る音
        VoltageOld,    //電圧
        News,          //CK情報や実績解放通知
        Energy,        //スコア上昇
        EnergyDown,    //スコア下降、UFO
        PowrUp,        //パワーアップ活用
        UFO,           //UFO登場
        MoveScreen,    //「日本地図」を見る
        AchievmentGet, //実績解放
        LevelUp,       //ヒーロー、サポートキャラレベル上昇
        StageClear,    //1Round終了
        GameClear,     //全Round終了
        VoltageLong,   //電気長ver
        Voltage        //電気短ver
    }


    public AudioClip[]  SEs;
    public AudioSource  audioSE; //SE用オーディオソース
    public AudioSource audioSEMin; 
    public AudioSource  audioBGM; //BGM用
    /// <summary>
    /// The power-up track, which replaces the BGM while a power-up is active.
    /// </summary>
    public AudioSource audioPowerUp;

    //****************************
    #region Unity系
    // Use this for initialization
    private void Start () {
        //サウンドバーと紐付けて設定する
        VolumeControll("BGM", DataManager.Instance().gameState.SoundVolume[GameState.BGMVolume].ToString());
        // The float is converted to text and parsed back in VolumeControll, the same path a
        // ChangeVolume event takes.
        VolumeControll("SE", DataManager.Instance().gameState.SoundVolume[GameState.SEVolume].ToString());
	}
	
	// Update is called once per frame
	private void Update () {
	
	}
    #endregion

    //****************************
    #region Event
    /// <summary>
    /// イベントを受け取る
    /// </summary>
    /// <param name="ehEvent">受け取ったイベント</param>
    public void ReceiveEvent(EHEvent ehEvent)
    {
        switch(ehEvent.name)
        {
            case "SimpleGenerate":
                PlaySE(SoundID.Voltage);
                break;
            case "MenuClose":
            case "MenuBack":
                PlaySE(SoundID.Back);
                break;
            case "MenuDecision":
            case "MenuNext":
                PlaySE(SoundID.Decision);
                break;
            case "PowerUp":
                // PowerUp pauses the BGM and starts the power-up track. PowerDown stops that track
                // and plays the BGM again.
                audioPowerUp.Play();
                audioBGM.Pause();
                break;
            case "PowerDown":
                audioPowerUp.Stop();
                audioBGM.Play();
                break;
            case "UFOIn":
                PlaySE(SoundID.UFO);
                break;
            case "HeroLevelUp":
            case "SupportLevelUp":
                PlaySE(SoundID.LevelUp);
                break;
            case "ChangeVolume":
                // The event's transmitter is used as the sound type, so a sender must identify
                // itself as "BGM" or "SE" for the volume to change.
                VolumeControll(ehEvent.transmitter,ehEvent.value);
                break;
            default:
                break;
        }
    }
    #endregion

    //****************************
    #region Public
    /// <summary>
    /// サウンドを再生する
    /// </summary>
    /// <param name="soundID">サウンドID</param>
    public void PlaySE(SoundID soundID)
    {
        // GetSEType picks the source: "Min" plays on audioSEMin and anything else on audioSE.
        // PlayOneShot lets clips on the same source overlap.
        switch (GetSEType(soundID))
        {
            case "Min":
                audioSEMin.PlayOneShot(SEs[(int)soundID]);
                break;
            case "One":
                audioSE.PlayOneShot(SEs[(int)soundID]);
                break;
            default:
                audioSE.PlayOneShot(SEs[(int)soundID]);
                break;
        }
    }
    
    //SE再生時のバッティングしないための音種情報
    public static string GetSEType(SoundID soundid)
    {
        // The table is indexed by the SoundID value and rebuilt on every call.
        string[] SETypes = {
                               string.Empty
                              ,string.Empty
                              ,string.Empty
                              ,string.Empty
                              ,string.Empty
                              ,string.Empty
                              ,string.Empty
                              ,string.Empty
                              ,string.Empty
                              ,string.Empty
                              ,string.Empty
                              ,string.Empty
                              ,string.Empty
                              ,string.Empty
                              ,string.Empty
                              ,string.Empty
                              ,string.Empty
        };

        return SETypes[(int)soundid];
    }

    /// <summary>
    /// 音量を変更する
    /// </summary>
    /// <param name="type">変更したい音の種類</param>
    /// <param name="value">値</param>
    public void VolumeControll(string type,string value)
    {
        // Parse throws on text that is not a number, before any volume is changed.
        float vol = float.Parse(value);
        switch (type)
        {
            case "SE":
                audioSE.volume = vol;
                break;
            case "BGM"://どちらも
                audioBGM.volume = vol;
                // The BGM setting also drives the power-up track, so both play at the same level.
                audioPowerUp.volume = vol;
                break;
            default:
                break;
        }
        // Every type passed in is stored, but GameState ignores any type other than "BGM" and
        // "SE".
        DataManager.Instance().gameState.SetVolume(type, vol);
    }
    #endregion
    //****************************
    #region Private
    #endregion

}
