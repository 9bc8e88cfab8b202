/*
 * Animates one odometer digit. NumbersParent holds the digits 0 to 9 stacked 48 units apart and
 * slides vertically until the wanted digit is in place. A new value is accepted only while stopped
 * and sets a speed and end point. Update then moves the digits every frame, and once the end point
 * is passed it snaps there, stops, and makes the target the current digit.
 */
using UnityEngine;

public class RollNumber : MonoBehaviour
{
    /// <summary>
    /// Speed per digit of distance. With 48 units per digit, every roll lasts 48/100 = 0.48 s
    /// whatever its length.
    /// </summary>
    public static float RollSpeedOfOne    = 100f;
    /// <summary>
    /// The local y for digit n is n times this value, so digit 5 sits at −240.
    /// </summary>
    public static float RollDistanceOfOne = -48f;   

    /// <summary>
    /// 転数の状態
    /// </summary>
    /// 
    public float rollSpeed;
    public float endPoint;

    public int currentNumber;
    public int nextNumber;

    public enum RollingState { Stop, Move };
    private RollingState currentState;

    public GameObject NumbersParent;

    /// <summary>
    /// 初期化
    /// </summary>
    private void Awake()
    {
        init();
    }

    // Use this for initialization
    private void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        rolling();

    }

    /// <summary>
    /// 初期化
    /// </summary>
    private void init()
    {
        currentState = RollingState.Stop;
        currentNumber = 0;
        nextNumber = 0;
        setState(RollingState.Stop);
    }

    /// <summary>
    /// 次の値を受け取り、回転の初期化を行う。
    /// </summary>
    private void initRolling()
    {
        //回転用データの初期化
        int ds = currentNumber - nextNumber;
        // The sign sets the direction. Going from 2 to 5 gives ds −3, speed −300 per second and
        // end point −240; going from 5 to 2 moves upward at +300.
        rollSpeed = ds * RollSpeedOfOne;
        endPoint = nextNumber * RollDistanceOfOne;
    }

    /// <summary>
    /// 表示する値を変更する
    /// </summary>
    /// <param name="nextNumber"></param>
    public void SetNextNumber(int nextNumber)
    {
        // Requests made during a roll are dropped, not queued. Values are clamped to 0–9, and a
        // value equal to the current digit starts nothing.
        if (currentState != RollingState.Stop)
            return;

        int point = nextNumber;
        if (point > 9) point = 9;
        if (point < 0) point = 0;

        if (currentNumber != point)
            setState(RollingState.Move, point);
    }
    public void SetNumber(int nextNumber)
    {
        // Behaves the same as SetNextNumber.
        if (currentState != RollingState.Stop)
            return;

        int point = nextNumber;
        if (point > 9) point = 9;
        if (point < 0) point = 0;

        if (currentNumber != point)
            setState(RollingState.Move, point);
    }

    /// <summary>
    /// ゲッター
    /// </summary>
    /// <returns></returns>
    public RollingState getState()
    {
        return currentState;
    }

    /// <summary>
    /// ステートのセッター
    /// </summary>
    /// <param name="nextState">遷移したいステート</param>
    private void setState(RollingState nextState, int nextNumber = 0)
    {
        // Setting the current state again does nothing.
        if (nextState == currentState)
            return;

        switch (nextState)
        {
            case RollingState.Move:
                //停止中のみ遷移可能
                if (currentState == RollingState.Stop)
                {
                    this.nextNumber = nextNumber;
                    currentState = RollingState.Move;
                    initRolling();
                }
                break;
            case RollingState.Stop:
                currentState = RollingState.Stop;
                // The target becomes the current digit only when the roll stops.
                currentNumber = this.nextNumber;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 数字を回す
    /// </summary>
    private void rolling()
    {
        //回転中以外は回転処理を行わない
        if (currentState != RollingState.Move)
            return;

        float nextDistance = rollSpeed * Time.deltaTime;
        NumbersParent.transform.Translate(0, nextDistance, 0);
        rolled();
    }

    /// <summary>
    /// 終点する処理
    /// </summary>
    private void rolled()
    {
        // sign turns the overshoot test into one comparison for both directions. With speed −300
        // and end point −240, the stop triggers once y < −240.
        int sign = rollSpeed < 0 ? -1 : 1;

        Vector3 currentPoint = NumbersParent.transform.localPosition;

        if (currentPoint.y*sign > endPoint*sign)
        {
            // Snaps exactly to the end point so that per-frame overshoot never builds up.
            NumbersParent.transform.localPosition =
                new Vector3(currentPoint.x, endPoint, currentPoint.z);
            setState(RollingState.Stop);
        }
    }
}
