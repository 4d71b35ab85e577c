/*
 * Shows a text hint and hides the panel one second after the latest Hin call.
 */
using UnityEngine;

public class HintPanelCtrl : MonoBehaviour
{
    public HintPanelManager HintPanelmanager;

    public void Init()
    {
        HintPanelmanager = gameObject.GetComponent<HintPanelManager>();
    }
    public void Hin(string str)
    {
        HintPanelmanager.HintPanelview.HintText.text = "";
        HintPanelmanager.HintPanelview.HintText.text = str;
        // Cancelling the pending Back first restarts the timer, so each new hint stays up a full
        // second.
        CancelInvoke("Back");
        Invoke("Back", 1f);
    }
    public void Back()
    {
        gameObject.SetActive(false);
    }
}
