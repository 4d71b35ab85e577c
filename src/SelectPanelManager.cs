/*
 * Adds the panel's controller and view to this GameObject, initializes each in turn, and keeps
 * both references for other code.
 */
using UnityEngine;

public class SelectPanelManager : MonoBehaviour
{
    public SelectPanelCtrl SelectPanelctrl;
    public SelectPanelView SelectPanelview;

    public void Init()
    {
        SelectPanelctrl = gameObject.AddComponent<SelectPanelCtrl>();
        SelectPanelctrl.Init();
        SelectPanelview = gameObject.AddComponent<SelectPanelView>();
        SelectPanelview.Init();
    }

}
