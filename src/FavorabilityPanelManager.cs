/*
 * Adds a favorability panel controller and a favorability panel view to this object, initializing
 * the controller before the view is created.
 */
using UnityEngine;

public class FavorabilityPanelManager : MonoBehaviour
{
    public FavorabilityPanelCtrl FavorabilityPanelctrl;
    public FavorabilityPanelView FavorabilityPanelview;

    public void Init()
    {
        FavorabilityPanelctrl = gameObject.AddComponent<FavorabilityPanelCtrl>();
        FavorabilityPanelctrl.Init();
        FavorabilityPanelview = gameObject.AddComponent<FavorabilityPanelView>();
        FavorabilityPanelview.Init();
    }

}
