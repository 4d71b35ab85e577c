/*
 * Builds this object's farm panel by adding and initializing a controller component first, then a
 * view component.
 */
using UnityEngine;

public class FarmPanelManager : MonoBehaviour
{
    public FarmPanelCtrl FarmPanelctrl;
    public FarmPanelView FarmPanelview;

    public void Init()
    {
        FarmPanelctrl = gameObject.AddComponent<FarmPanelCtrl>();
        FarmPanelctrl.Init();
        FarmPanelview = gameObject.AddComponent<FarmPanelView>();
        FarmPanelview.Init();
    }

}
