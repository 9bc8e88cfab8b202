/*
 * On Start, writes a PlayerPrefs string and then calls ChkPendingMode.checkPendingMode; the NO
 * callback shows AdcropsBtn, while the YES callback only logs.
 */
using UnityEngine;

[System.Serializable]
public partial class ChkAppListViewScript : MonoBehaviour {
    public GameObject AdcropsBtn;

    public ChkAppListViewScript()
    {

    }
    public void Start () {
        Debug.Log ("Start");
        PlayerPrefs.SetString("isPendingMode", "value");
        ChkPendingMode.checkPendingMode ();

    }
    public void CallbackPendingYES () {
        Debug.Log ("cb審査モードON");
    }
    public void CallbackPendingNO () {
        Debug.Log ("cb審査モードOFF");
        // AdcropsBtn must be assigned, or this line throws.
        AdcropsBtn.SetActive(true);
    }


    public void Main () {
    }
}
