/*
 * Attaches a make panel controller and then a make panel view here, initializing each right after
 * it is added.
 */
using UnityEngine;

public class MakePanelManager : MonoBehaviour
{
    public MakePanelCtrl MakePanelctrl;
    public MakePanelView MakePanelview;

    public void Init()
    {
        MakePanelctrl = gameObject.AddComponent<MakePanelCtrl>();
        MakePanelctrl.Init();
        MakePanelview = gameObject.AddComponent<MakePanelView>();
        MakePanelview.Init();
    }

}
