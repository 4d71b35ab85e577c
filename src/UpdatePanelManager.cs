/*
 * Builds the update panel's parts: Init adds UpdatePanelCtrl and runs its Init, then does the same
 * for UpdatePanelView.
 */
using UnityEngine;

public class UpdatePanelManager : MonoBehaviour
{
    public UpdatePanelCtrl UpdatePanelctrl;
    public UpdatePanelView UpdatePanelview;

    public void Init()
    {
        UpdatePanelctrl = gameObject.AddComponent<UpdatePanelCtrl>();
        UpdatePanelctrl.Init();
        UpdatePanelview = gameObject.AddComponent<UpdatePanelView>();
        UpdatePanelview.Init();
    }

}
