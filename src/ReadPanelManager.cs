/*
 * Adds ReadPanelCtrl, then ReadPanelView, and initialises each; the ctrl's Init cannot reach the
 * view.
 */
using UnityEngine;

public class ReadPanelManager : MonoBehaviour
{
    public ReadPanelCtrl ReadPanelctrl;
    public ReadPanelView ReadPanelview;

    public void Init()
    {
        ReadPanelctrl = gameObject.AddComponent<ReadPanelCtrl>();
        ReadPanelctrl.Init();
        ReadPanelview = gameObject.AddComponent<ReadPanelView>();
        ReadPanelview.Init();
    }

}
