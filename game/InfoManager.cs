/*
 * Runs a single scrolling ticker line. Each time the text has scrolled off to the left, the next
 * line is chosen, with queued SetInfoText event texts taking priority over the latest
 * SetMessageText message. The state cycles from None to Scrool and back: Update picks a text while
 * in None and moves the RectTransform while in Scrool.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class InfoManager : MonoBehaviour
{
    public enum ScrollInfoState {
        Scrool,
        Stop,
        None
    };

    public string[] RandomTexts;

    public UnityEngine.UI.Text text;

    public RectTransform TextrRectTransform;

    /// <summary>
    /// The field starts at the enum default Scrool, so init's SetState(None) also snaps the text to
    /// its start position.
    /// </summary>
    private ScrollInfoState state;
    private float speed = 150f;

    private Queue eventTextQueue;
    private bool isEventText;

    private string message;

    private void Start()
    {
        init();
    }

    private void Update()
    {
        updateScroll();
    }

    /// <summary>
    /// イベントを受け取る
    /// </summary>
    /// <param name="ehEvent">受け取ったイベント</param>
    public void ReceiveEvent(EHEvent ehEvent)
    { 
        switch (ehEvent.name)
        {
            case "SetInfoText":
                AddEventText(ehEvent.value);
                break;
            case "SetMessageText":
                // Only the latest message is kept, and it is shown again on every pass where the
                // event queue is empty.
                message = ehEvent.value;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 初期化
    /// </summary>
    private void init()
    {
        SetState(ScrollInfoState.None);
        eventTextQueue = new Queue();
        isEventText = false;
        message = string.Empty;
    }

    /// <summary>
    /// 次に表示するテキストを選択する
    /// </summary>
    private void selectText()
    {
        // Queued event texts are shown one per pass in arrival order. The message is used only
        // when the queue is empty.
        string nextText = string.Empty;

        //スクロールをしている最中は、スクロールしているテキストを止めない
        if (eventTextQueue.Count > 0)
        {
            //イベントTEXTがあるなら
            //イベントTEXTを表示する
            nextText = (string)eventTextQueue.Dequeue();
            isEventText = true;
        }else
        {
            //イベントテキストがないなら
            //メッセージを表示する
            nextText = message;
        }


        text.text = nextText;
        SetState(ScrollInfoState.Scrool);
    }

    /// <summary>
    /// イベントテキストを追加する
    /// </summary>
    /// <param name="eventText">表示したいテキスト</param>
    public void AddEventText(string eventText)
    {
        eventTextQueue.Enqueue(eventText);
    }

    /// <summary>
    /// ステートのセッター
    /// </summary>
    /// <param name="nextState">セットするステート</param>
    public void SetState(ScrollInfoState nextState)
    {
        // The switch tests the outgoing state, not nextState. Leaving Scrool resets the text to x
        // = −20, which also overrides the −100 that ResetText sets just before.
        switch (state)
        {
            case ScrollInfoState.Scrool:
                TextrRectTransform.anchoredPosition = new Vector2(-20f, 0f);//最初に戻す
                break;
            case ScrollInfoState.Stop:
                break;
            case ScrollInfoState.None:
                break;
            default:
                break;
        }
        state = nextState;
    }

    /// <summary>
    /// テキスト情報の更新
    /// </summary>
    private void updateScroll()
    {
        switch (state)
        {
            case ScrollInfoState.Scrool:
                scrolling();
                break;
            case ScrollInfoState.Stop:
                break;
            case ScrollInfoState.None:
                selectText();
                break;
            default:
                break;
        }
    }


    /// <summary>
    /// スクロールをする
    /// </summary>
    private void scrolling()
    {
        // Moves left at 150 units per second, independent of frame rate.
        float distance = -speed * Time.deltaTime;
        // A pass ends once the text is 800 units past its scaled width. A 500-wide text at scale 1
        // stops at x = −1300, about 8.5 s after starting at −20.
        TextrRectTransform.anchoredPosition =
            new Vector2(TextrRectTransform.anchoredPosition.x + distance, 0);

        //もし、テキストの横幅分遠くに画面外にきたら
        if (TextrRectTransform.anchoredPosition.x <=
            - (text.preferredWidth * TextrRectTransform.localScale.x) - 800)
        {
            isEventText = false;
            ResetText();
        }
    }

    /// <summary>
    /// テキストをリセットする
    /// </summary>
    private void ResetText()
    {
        TextrRectTransform.anchoredPosition = new Vector2(-100, 0);
        SetState(ScrollInfoState.None);
    }
}
