/*
 * Adds the settings panel's controller and view to this GameObject, calls their Init methods in
 * that order, and stores both.
 */
using UnityEngine;

public class SetPanelManager : MonoBehaviour
{
    public SetPanelCtrl SetPanelctrl;
    public SetPanelView SetPanelview;

    public void Init()
    {
        SetPanelctrl = gameObject.AddComponent<SetPanelCtrl>();
        SetPanelctrl.Init();
        SetPanelview = gameObject.AddComponent<SetPanelView>();
        SetPanelview.Init();
    }

}
