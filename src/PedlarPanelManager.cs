/*
 * Creates and initializes the pedlar panel controller on this object, then creates and initializes
 * its view component.
 */
using UnityEngine;

public class PedlarPanelManager : MonoBehaviour
{
    public PedlarPanelCtrl PedlarPanelctrl;
    public PedlarPanelView PedlarPanelview;

    public void Init()
    {
        PedlarPanelctrl = gameObject.AddComponent<PedlarPanelCtrl>();
        PedlarPanelctrl.Init();
        PedlarPanelview = gameObject.AddComponent<PedlarPanelView>();
        PedlarPanelview.Init();
    }

}
