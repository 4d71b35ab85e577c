/*
 * Init adds WMapPanelCtrl and runs its Init, then adds WMapPanelView and runs its Init, in that
 * order.
 */
using UnityEngine;

public class WMapPanelManager : MonoBehaviour
{
    public WMapPanelCtrl WMapPanelctrl;
    public WMapPanelView WMapPanelview;

    public void Init()
    {
        WMapPanelctrl = gameObject.AddComponent<WMapPanelCtrl>();
        WMapPanelctrl.Init();
        WMapPanelview = gameObject.AddComponent<WMapPanelView>();
        WMapPanelview.Init();
    }

}
