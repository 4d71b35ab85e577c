/*
 * Attaches a pack panel controller and then a pack panel view to this object, initializing each in
 * turn.
 */
using UnityEngine;

public class PackPanelManager : MonoBehaviour
{
    public PackPanelCtrl PackPanelctrl;
    public PackPanelView PackPanelview;

    public void Init()
    {
        PackPanelctrl = gameObject.AddComponent<PackPanelCtrl>();
        PackPanelctrl.Init();
        PackPanelview = gameObject.AddComponent<PackPanelView>();
        PackPanelview.Init();
    }

}
