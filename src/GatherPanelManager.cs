/*
 * Adds the gather panel controller and view to this object, each initialized right after it is
 * added, controller first.
 */
using UnityEngine;

public class GatherPanelManager : MonoBehaviour
{
    public GatherPanelCtrl GatherPanelctrl;
    public GatherPanelView GatherPanelview;

    public void Init()
    {
        GatherPanelctrl = gameObject.AddComponent<GatherPanelCtrl>();
        GatherPanelctrl.Init();
        GatherPanelview = gameObject.AddComponent<GatherPanelView>();
        GatherPanelview.Init();
    }

}
