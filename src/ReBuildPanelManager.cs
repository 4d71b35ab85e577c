/*
 * Adds the ReBuild ctrl and then its view, calling Init on each; the view does not exist yet while
 * the ctrl initialises.
 */
using UnityEngine;

public class ReBuildPanelManager : MonoBehaviour
{
    public ReBuildPanelCtrl ReBuildPanelctrl;
    public ReBuildPanelView ReBuildPanelview;

    public void Init()
    {
        ReBuildPanelctrl = gameObject.AddComponent<ReBuildPanelCtrl>();
        ReBuildPanelctrl.Init();
        ReBuildPanelview = gameObject.AddComponent<ReBuildPanelView>();
        ReBuildPanelview.Init();
    }

}
