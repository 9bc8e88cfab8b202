// Stand-in for adcrops' review-mode check (ChkPendingMode): asks no server and answers "not pending",
// the way the native SDK answers: a CallbackPendingNO message to the ChkAppListViewScript object.
using UnityEngine;

public class ChkPendingMode
{
	public static void checkPendingMode()
	{
		Debug.Log("adcrops checkPendingMode: not pending");
		GameObject.Find("ChkAppListViewScript")?.SendMessage("CallbackPendingNO");
	}
}
