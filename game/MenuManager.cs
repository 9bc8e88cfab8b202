/*
 * Drives a three-level sliding menu. currentStage is −1 while closed and 0 to 2 while open, and
 * currentPages remembers which page each level shows. Taps and events only start a transition.
 * Update then moves a RectTransform pivot each frame (menuRectTransform for open and close,
 * pageRectTransform for paging) and sets Stay when the target is reached. Opening is accepted only
 * from None, and closing or paging only from Stay, so input during a slide is dropped. Each
 * transition posts a MenuNext, MenuBack or MenuClose EHEvent to GameManager.
 */
using UnityEngine;
using System.Collections.Generic;

public class MenuManager : MonoBehaviour {
    
    /// <summary>
    /// Highest level index. Levels 0 to StageMax map to menuListStage1 to menuListStage3.
    /// </summary>
    private const int StageMax    = 2;
    /// <summary>
    /// Pivot units per second for all slides, so a one-page move of 1 unit takes 0.125 s.
    /// </summary>
    private const float menuSpeed = 8.0f;

    public int characterPos; //選択されたキャラクター
    public int AchievementId;//選択された実績固有

    public enum MenuState {
        Open,
        Close,
        PageMoveNext,
        PageMoveBack,
        Stay,
        None
    };

    private AbstractMenu currentMenu;    //現在表示しているメニュー
    public int currentStage;              //現在の階層
    private int[] currentPages;     //各階層で見ているページ

    public AbstractMenu[] menuListStage1; //階層1
    public AbstractMenu[] menuListStage2; //階層2
    public AbstractMenu[] menuListStage3; //階層3
    private List<AbstractMenu[]> StageList;     //AbstractMenuの配列リスト。

    public RectTransform menuRectTransform; //メニューの親のオブジェクト
    public RectTransform pageRectTransform; //ページの親のオブジェクト
    public GameObject SoundMenu;            //音量の変更

    public GameObject menuCanvas; //メニューのCanvas

    private MenuState state;
    /// <summary>
    /// Positions inside menuListStage3 of the support and achievement detail pages used by the
    /// ShowDetail events.
    /// </summary>
    private const int Index_SupportDitail = 0;
    private const int Index_AchievementDitail = 1;
    private void Awake()
    {
        init();
    }

    // Use this for initialization
    private void Start()
    {
    }

    // Update is called once per frame
    void Update() {
        updateMenu();
    }

    /// <summary>
    /// サブメニューを開くボタンのタップ時に呼び出されるメソッド
    /// </summary>
    public void OnMenuOpenBtnTap()
    {
        openMenu();
    }
    public void OnSupportIconTap(int index)
    {
        // characterPos is set before openSupportSet, so it already holds the new index when
        // selectPage calls setUpMenu on page 1 of level 0.
        characterPos = index;
        openSupportSet();
    }
    /// <summary>
    /// サブメニューを閉じるボタンのタップ時に呼び出されるメソッド
    /// </summary>
    public void OnMenuBackBtnTap()
    {
        // Back runs in this order: it first closes the volume panel, then closes the menu from
        // level 0, and otherwise steps back one level. While the menu is closed (level −1),
        // moveBackPage leads to loading the Title scene.
        if (SoundMenu.activeSelf)//音量調節画面が開いていたら閉じるのみ
        {
            SoundMenu.SetActive(false);
        }else if (currentStage == 0)
        {
            close();
        }else
        {
            moveBackPage();
        }
    }

    /// <summary>
    /// 音量調節メニューボタンのタップ時に呼び出されるメソッド
    /// </summary>
    public void OnSoundOpenBtnTap()
    {
        if(!(SoundMenu.activeSelf))
        {
            SoundMenu.SetActive(true);
        }
    }

    /// <summary>
    /// ボタンのクリック時に呼び出すメソッド
    /// </summary>
    /// <param name="nextIndex">次に呼び出すメニューのインデックス</param>
    public void OnNextMenuTap(int nextIndex)
    {
        moveNextPage(nextIndex);
    }

    /// <summary>
    /// イベントを受け取る
    /// </summary>
    /// <param name="ehEvent">受け取ったイベント</param>
    public void ReceiveEvent(EHEvent ehEvent)
    {
        switch (ehEvent.name)
        {
            case "SelectMainMenu":
                moveNextPage(int.Parse(ehEvent.value));
                break;
            case "ShowDetailSupport":
                // The detail page gets its value before moveNextPage calls its setUpMenu, so it is
                // built with the new data. The move is ignored unless the menu is in Stay.
                menuListStage3[Index_SupportDitail].setValue(ehEvent.value); 
                moveNextPage(Index_SupportDitail);
                break;
            case "ShowDetailAchievement":
                menuListStage3[Index_AchievementDitail].setValue(ehEvent.value);
                moveNextPage(Index_AchievementDitail);
                break;
            case "HeroLevelUp":
            case "SupportLevelUp":
            case "SupportReleas":
                // Refreshes only currentMenu, which is the page that last reached Stay.
                SetUpMenu();
                break;
            case "Evil_UFOStart":
                menuCanvas.SetActive(false);
                break;
            default:
                break;
        }
    }

    ////////////////////////以下Private/////////////////
    //初期化
    private void init()
    {
        //初期の状態をNoneに
        state = MenuState.None;
        // −1 marks the menu as closed. scrollOpen sets it to 0 once the menu is fully open.
        currentStage = -1;
        StageList = new List<AbstractMenu[]>();
        StageList.Add(menuListStage1);
        StageList.Add(menuListStage2);
        StageList.Add(menuListStage3);
        // Holds one remembered page per level, so it has StageMax + 1 entries.
        currentPages = new int[StageMax + 1];
    }

    //ステートのセッター
    private void setState(MenuState nextState)
    {
        switch (nextState)
        {
            case MenuState.Stay:
                // The shown page is looked up from currentStage here, so currentStage must already
                // be updated when Stay is set. Each scroll method changes it first.
                currentMenu = StageList[currentStage][currentPages[currentStage]];
                break;
            default:
                break;
        }
        state = nextState;
    }

    public void SetUpMenu()
    {
        if (currentMenu != null)
        {
            currentMenu.setUpMenu(this);
        }
    }
    /// <summary>
    /// メニューを開く。
    /// </summary>
    public void openMenu()
    {
        if (state != MenuState.None)//Noneなら開いて良い
            return;
        // selectPage makes page 0 of level 0 visible and sets it up before the opening slide
        // starts. An invalid page cancels the open.
        if (!selectPage(0, 0))//ページの遷移に対応する値が指定したページにあるかどうか
            return;

        setState(MenuState.Open);
        GameManager.Instance().AddEvent(new EHEvent("MenuManager", "MenuNext", "0"));
    }

    public void openSupportSet()
    {
        if (state != MenuState.None)//Noneなら開いて良い
            return;
        // Works like openMenu but starts on page 1 of level 0.
        if (!selectPage(0, 1))//ページの遷移に対応する値が指定したページにあるかどうか
            return;

        setState(MenuState.Open);
        GameManager.Instance().AddEvent(new EHEvent("MenuManager", "MenuNext", "0"));
    }

    /// <summary>
    /// メニューを閉じる
    /// </summary>
    public void close()
    {
        // Ignored while any slide is running. scrollClose returns the level to −1 when the slide
        // ends.
        if (state != MenuState.Stay)
            return;
        setState(MenuState.Close);
        GameManager.Instance().AddEvent(new EHEvent("MenuManager", "MenuClose", "0"));
    }

    /// <summary>
    /// 次のページに移動する
    /// </summary>
    /// <param name="nextIndex">移動先のページ</param>
    private void moveNextPage(int nextIndex)
    {
        if (state != MenuState.Stay) // メニュー移動中はここを通ってる
            return;
        // The next level's page is selected and shown before the slide, so it is already drawn
        // while it moves in. At level 2, selectPage rejects level 3 and nothing happens.
        if (!selectPage(currentStage + 1, nextIndex))
            return;

        setState(MenuState.PageMoveNext);
        GameManager.Instance().AddEvent(new EHEvent("MenuManager", "MenuNext", "0"));

    }

    /// <summary>
    /// 前のページに戻る
    /// </summary>
    private void moveBackPage()
    {
        // Outside Stay, including while the menu is closed, back leaves to the Title scene unless
        // the popup is showing.
        if (state == MenuState.Stay)
        {
            //前のページに戻る
            setState(MenuState.PageMoveBack);
            GameManager.Instance().AddEvent(new EHEvent("MenuManager", "MenuBack", "0"));
        }else if(!(GameManager.Instance().popupManager.PopUp.activeSelf))
        {
            //戻るの最後の処理
            Application.LoadLevel("Title");
        }    
    }

    /// <summary>
    /// ページ駒送りをする（現在未使用)
    /// </summary>
    /// <param name="distance">移動先距離(絶対値)</param>
    private void scrollPage(int distance)
    {
        int scrollDistance = distance;
        //ステージの駒送りの範囲をこえたら範囲内に収める
        if (currentStage + scrollDistance >= StageMax)
            scrollDistance = StageMax - currentStage;
        if (currentStage + scrollDistance < 1)
            scrollDistance = StageMax - currentStage;

        //ステージの駒送りをする
        pageRectTransform.pivot = new Vector2(scrollDistance * 1.0f, 0);
    }

    /// <summary>
    /// メニューの更新
    /// </summary>
    private void updateMenu()
    {
        switch (state)
        {
            case MenuState.Open:
                scrollOpen();
                break;
            case MenuState.Close:
                scrollClose();
                break;
            case MenuState.PageMoveNext:
                scrollNextPage();
                break;
            case MenuState.PageMoveBack:
                scrollBackPage();
                break;
            default:
                break;
        }

        cheackBackBtn();
    }
    private void cheackBackBtn()
    {
        // Only on Android does the Escape key act as the back tap. It is checked every frame and
        // fires on key release.
        if(Application.platform == RuntimePlatform.Android)
         if(Input.GetKeyUp(KeyCode.Escape)){
             OnMenuBackBtnTap();
             return;
        }
    }
    /// <summary>
    /// メニューの開く処理
    /// </summary>
    private void scrollOpen()
    {
        // pivot.x rises by menuSpeed times deltaTime each frame until it passes 0.5, where it is
        // clamped. From the closed value −2 this takes about 0.31 s.
        float pivotDistance = menuRectTransform.pivot.x;//経過時間を元にどのくらい移動するか指定
        pivotDistance += menuSpeed * Time.deltaTime;

        //指定した値を超えたら調整して開く処理終了
        if (pivotDistance > 0.5f)
        {
            pivotDistance = 0.5f;
            // Level 0 is set before Stay so that setState picks the level-0 page as currentMenu.
            currentStage = 0;
            setState(MenuState.Stay);
        }

        //指定した値まで開く
        menuRectTransform.pivot = new Vector2(pivotDistance, menuRectTransform.pivot.y);
    }

    /// <summary>
    /// メニューを閉じる処理
    /// </summary>
    private void scrollClose()
    {
        float pivotDistance = menuRectTransform.pivot.x;
        pivotDistance -= menuSpeed * Time.deltaTime;

        // −2 is the closed position, and the next scrollOpen starts from it.
        if (pivotDistance <= -2f)
        {
            pivotDistance = -2f;
            currentStage = -1;
            setState(MenuState.None);
        }

        menuRectTransform.pivot = new Vector2(pivotDistance, menuRectTransform.pivot.y);
    }

    /// <summary>
    /// ページを送る処理
    /// </summary>
    private void scrollNextPage()
    {
        float pivotDistance = pageRectTransform.pivot.x;
        pivotDistance += menuSpeed * Time.deltaTime;
        
        // When settled, the page pivot.x equals the level index, so a move onward from level 1
        // ends at 2.
        if (pivotDistance > currentStage + 1)
        {
            pivotDistance = currentStage + 1;
            currentStage++;
            setState(MenuState.Stay);
        }

        pageRectTransform.pivot = new Vector2(pivotDistance, menuRectTransform.pivot.y);
    }

    /// <summary>
    /// 前のページに戻る処理
    /// </summary>
    private void scrollBackPage()
    {
        float pivotDistance = pageRectTransform.pivot.x;
        pivotDistance -= menuSpeed * Time.deltaTime;

        // Mirrors scrollNextPage: the slide ends at currentStage − 1, then the level is lowered
        // before Stay is set.
        if (pivotDistance < currentStage - 1)
        {
            pivotDistance = currentStage - 1;
            currentStage--;
            setState(MenuState.Stay);
        }

        pageRectTransform.pivot = new Vector2(pivotDistance, menuRectTransform.pivot.y);
    }

    /// <summary>
    /// ページを選択する
    /// </summary>
    /// <param name="nextStage">次のステージ</param>
    /// <param name="nextPage">次の階層のページ</param>
    private bool selectPage(int nextStage, int nextPage)
    {
        //ページ遷移の範囲外なら終了
        if (nextStage > StageMax || nextStage < 0 )
            return false;

        //移動先のページがないなら終了
        if (nextPage >= StageList[nextStage].Length)
            return false;

        //現在の階層で見るページを変更
        for (int i = 0; i < StageList[nextStage].Length; i++)
        {
            // Only the page at nextPage becomes visible on that level and all others are hidden.
            // Only the visible page is set up and recorded in currentPages.
            bool visible = (i == nextPage);
            //表示非表示のフラグをセット
            StageList[nextStage][i].setVisible(visible);
            //見ているページ番号を保持し、ItemListを更新
            if (visible)
            {
                currentPages[nextStage] = nextPage;
                StageList[nextStage][i].setUpMenu(this);
            }
        }
        // True means the level and page exist. Callers start their slide only in that case.
        return true;
    }
}
