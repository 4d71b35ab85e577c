/*
 * Builds this panel by adding its controller and then its view to this GameObject and calling Init
 * on each, in that order.
 */
using UnityEngine;

public class ArchivePanelManager : MonoBehaviour
{
    public ArchivePanelCtrl ArchivePanelctrl;
    public ArchivePanelView ArchivePanelview;

    public void Init()
    {
        ArchivePanelctrl = gameObject.AddComponent<ArchivePanelCtrl>();
        ArchivePanelctrl.Init();
        ArchivePanelview = gameObject.AddComponent<ArchivePanelView>();
        ArchivePanelview.Init();
    }

}
