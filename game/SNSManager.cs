/*
 * Builds a share text from a fixed header and footer, the saved total score, the hero tap count
 * and the caller's text. Depending on the event name, it hands the text to the native share plugin
 * or opens the LINE or Twitter share URL.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Text;

public class SNSManager : MonoBehaviour
{
    //送信系の定数
    private const string LineURL    = "http://line.naver.jp/R/msg/text/?";
    private const string TwitterURL = "http://twitter.com/intent/tweet?text=";
    private const string HeaderMessage = "エレクトリックヒーローズ、電気を作って日本を明るくしよう！";
    private const string FutterMessage = "\u3000#エレクトリックヒーローズ http://share.example/ehero";
    /// <summary>
    /// イベントを受け取る
    /// </summary>
    /// <param name="ehEvent">受け取ったイベント</param>
    public void ReceiveEvent(EHEvent ehEvent)
    {
        switch(ehEvent.name)
        {
            case "OpenSNS":
            case "OpenLine":
            case "OpenTwitter":
                SendSNS(ehEvent.name, ehEvent.value);
                break;
            default:
                break;
        }
    }

    public void SendSNS(string type, string sendMessage)
    {
        // The score and tap count are read from GameState at send time, so they reflect progress
        // at the moment of sharing.
        string voltage = "\u3000生産電力" + DataManager.Instance().gameState.TotalScore.ToString() + "W";
        string tap     = "\u3000タップ数" + DataManager.Instance().gameState.TotalHeroTapNum.ToString() + "回";
        string SendMessage = HeaderMessage + voltage + tap + sendMessage + FutterMessage;
        switch (type)
        {
            case "OpenSNS":
                SocialConnector.Share(SendMessage);
                break;
            case "OpenLine":
                // The text is URL-escaped before being appended as the query value. The LINE call
                // names UTF-8 explicitly.
                Application.OpenURL(LineURL + WWW.EscapeURL(SendMessage,Encoding.UTF8)); 
                break;
            case "OpenTwitter":
                Application.OpenURL(TwitterURL + WWW.EscapeURL(SendMessage));
                break;
            default:
                break;
        }

    }

}
