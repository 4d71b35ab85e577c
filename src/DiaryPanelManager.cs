/*
 * Adds a controller and a view component to this GameObject on Init, initializing the controller
 * before the view is created.
 */
using UnityEngine;

public class DiaryPanelManager : MonoBehaviour
{
    public DiaryPanelCtrl DiaryPanelctrl;
    public DiaryPanelView DiaryPanelview;

    public void Init()
    {
        // Calling Init again adds further components instead of reusing these.
        DiaryPanelctrl = gameObject.AddComponent<DiaryPanelCtrl>();
        DiaryPanelctrl.Init();
        DiaryPanelview = gameObject.AddComponent<DiaryPanelView>();
        DiaryPanelview.Init();
    }

}
