/*
 * Adds and initializes this object's pray panel controller first, then adds and initializes its
 * view component.
 */
using UnityEngine;

public class PrayPanelManager : MonoBehaviour
{
    public PrayPanelCtrl PrayPanelctrl;
    public PrayPanelView PrayPanelview;

    public void Init()
    {
        PrayPanelctrl = gameObject.AddComponent<PrayPanelCtrl>();
        PrayPanelctrl.Init();
        PrayPanelview = gameObject.AddComponent<PrayPanelView>();
        PrayPanelview.Init();
    }

}
