/*
 * Adds the notice panel controller to this object and initializes it, then adds and initializes
 * the notice view.
 */
using UnityEngine;

public class NoticePanelManager : MonoBehaviour
{
    public NoticePanelCtrl NoticePanelctrl;
    public NoticePanelView NoticePanelview;

    public void Init()
    {
        NoticePanelctrl = gameObject.AddComponent<NoticePanelCtrl>();
        NoticePanelctrl.Init();
        NoticePanelview = gameObject.AddComponent<NoticePanelView>();
        NoticePanelview.Init();
    }

}
