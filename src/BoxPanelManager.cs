/*
 * Builds this panel by adding its controller, then its view, to this GameObject and calling Init
 * on each in turn.
 */
using UnityEngine;

public class BoxPanelManager : MonoBehaviour
{
    public BoxPanelCtrl BoxPanelctrl;
    public BoxPanelView BoxPanelview;

    public void Init()
    {
        BoxPanelctrl = gameObject.AddComponent<BoxPanelCtrl>();
        BoxPanelctrl.Init();
        BoxPanelview = gameObject.AddComponent<BoxPanelView>();
        BoxPanelview.Init();
    }

}
