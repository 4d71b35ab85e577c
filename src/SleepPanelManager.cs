/*
 * Creates the sleep panel's controller and view on this GameObject, initializes the controller
 * first, then the view, and stores both.
 */
using UnityEngine;

public class SleepPanelManager : MonoBehaviour
{
    public SleepPanelCtrl SleepPanelctrl;
    public SleepPanelView SleepPanelview;

    public void Init()
    {
        SleepPanelctrl = gameObject.AddComponent<SleepPanelCtrl>();
        SleepPanelctrl.Init();
        SleepPanelview = gameObject.AddComponent<SleepPanelView>();
        SleepPanelview.Init();
    }

}
