/*
 * Shows a progress bar over the player for a timed action on a target object and closes once the
 * time has run out. ReadCountDown stores the action data and object and starts the countdown,
 * LateUpdate advances it every frame, and Back clears the action's animator flag and hides the
 * panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReadPanelCtrl : MonoBehaviour
{
    public ReadPanelManager ReadPanelmanager;
    float time = 0;
    bool isDownTime=false;
    Toil Tm;
    GameObject ReadGo = null;
    public void Init()
    {
        ReadPanelmanager = this.gameObject.GetComponent<ReadPanelManager>();
    }
    public void ReadCountDown(Toil T,GameObject go)
    {
        ResetRead();
        // With CostTime 0 or less the bar is hidden, and CountDownTime never advances, so the
        // panel stays until Back is called elsewhere.
        if (T.CostTime <= 0)
        {
            ReadPanelmanager.ReadPanelview.Slider.gameObject.SetActive(false);
        }
        else
        {
            Vector3 screenPos = Camera.main.WorldToScreenPoint(UiManager._Instance.player.transform.position);
            // The slider is moved to the player's screen position, 2 pixels higher.
            ReadPanelmanager.ReadPanelview.Slider.transform.position = new Vector3(screenPos.x, screenPos.y + 2, screenPos.z);
            ReadPanelmanager.ReadPanelview.Slider.gameObject.SetActive(true);

        }
        ReadGo = go;
        Tm = T;
        isDownTime = true;
    }
    private void LateUpdate()
    {
        Debug.Log("A");
        if (isDownTime)
        {
            CountDownTime(Tm.CostTime, ReadGo);
        }
    }
    private void CountDownTime(int t, GameObject go)
    {
        if (t > 0)
        {
            time += Time.deltaTime;
            ReadPanelmanager.ReadPanelview.Slider.value = (float)(time / t);

            // Example: CostTime 4 shows 0.25 after one second. Once time passes 4 it resets to 0,
            // and the panel closes only if the target's BotanyInteraction Number is not 0;
            // otherwise the bar fills again.
            if (time > t)
            {
                time = 0;
                t = 0;

                if (go.GetComponent<BotanyInteraction>().Number != 0)
                {

                    isDownTime = false;
                    Back();
                }
            }
        }
    }
    public void Back()
    {
        UiManager._Instance.player.transform.Find("Body").transform.GetComponent<Animator>().SetBool(Tm.Action, false);
        this.gameObject.SetActive(false);
    }
    public void ResetRead()
    {
        ReadPanelmanager.ReadPanelview.Slider.value = 0;
    }
}
