/*
 * Adds and initializes this object's die panel controller component, then its view component, in
 * that order.
 */
using UnityEngine;

public class DiePanelManager : MonoBehaviour
{
    public DiePanelCtrl DiePanelctrl;
    public DiePanelView DiePanelview;

    public void Init()
    {
        DiePanelctrl = gameObject.AddComponent<DiePanelCtrl>();
        DiePanelctrl.Init();
        DiePanelview = gameObject.AddComponent<DiePanelView>();
        DiePanelview.Init();
    }

}
