/*
 * Splits a number into decimal digits and hands each to its RollNumber, the ones digit first.
 */
using UnityEngine;

public class RollNumberManager : MonoBehaviour
{
    public RollNumber[] rollNumbers; //カウンターの各桁(1の位から順に)

    /// <summary>
    /// 数値の各桁をそれぞれのRollNumberに回させる
    /// </summary>
    /// <param name="number">表示する数値</param>
    public void setNumber(long number)
    {
        // Digits beyond the array length are dropped. For 25000, slots 0 to 2 get 0, slot 3 gets 5
        // and slot 4 gets 2.
        for (int i = 0; i < rollNumbers.Length; i++)
        {
            rollNumbers[i].SetNextNumber((int)(number % 10));
            number /= 10;
        }
    }
}
