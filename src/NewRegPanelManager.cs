/*
 * Attaches and initializes a new registration panel controller, then its view, on the object this
 * manager sits on.
 */
using UnityEngine;

public class NewRegPanelManager : MonoBehaviour
{
    public NewRegPanelCtrl NewRegPanelctrl;
    public NewRegPanelView NewRegPanelview;

    public void Init()
    {
        NewRegPanelctrl = gameObject.AddComponent<NewRegPanelCtrl>();
        NewRegPanelctrl.Init();
        NewRegPanelview = gameObject.AddComponent<NewRegPanelView>();
        NewRegPanelview.Init();
    }

}
