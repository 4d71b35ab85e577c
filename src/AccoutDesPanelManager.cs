/*
 * Builds this panel by adding a controller component and then a view component to the same
 * GameObject and calling Init on each, controller first.
 */
using UnityEngine;

public class AccoutDesPanelManager : MonoBehaviour
{
    public AccoutDesPanelCtrl AccoutDesPanelctrl;
    public AccoutDesPanelView AccoutDesPanelview;

    public void Init()
    {
        AccoutDesPanelctrl = gameObject.AddComponent<AccoutDesPanelCtrl>();
        AccoutDesPanelctrl.Init();
        AccoutDesPanelview = gameObject.AddComponent<AccoutDesPanelView>();
        AccoutDesPanelview.Init();
    }

}
