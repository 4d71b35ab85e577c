/*
 * Adds the register ctrl and then its view, calling Init on each; the ctrl initialises before the
 * view is attached.
 */
using UnityEngine;

public class RegisterPanelManager : MonoBehaviour
{
    public RegisterPanelCtrl RegisterPanelctrl;
    public RegisterPanelView RegisterPanelview;

    public void Init()
    {
        RegisterPanelctrl = gameObject.AddComponent<RegisterPanelCtrl>();
        RegisterPanelctrl.Init();
        RegisterPanelview = gameObject.AddComponent<RegisterPanelView>();
        RegisterPanelview.Init();
    }

}
