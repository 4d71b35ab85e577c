/*
 * Builds this panel by adding its controller, then its view, to this GameObject and calling Init
 * on each in that order.
 */
using UnityEngine;

public class BuildPanelManager : MonoBehaviour
{
    public BuildPanelCtrl BuildPanelctrl;
    public BuildPanelView BuildPanelview;

    public void Init()
    {
        BuildPanelctrl = gameObject.AddComponent<BuildPanelCtrl>();
        BuildPanelctrl.Init();
        BuildPanelview = gameObject.AddComponent<BuildPanelView>();
        BuildPanelview.Init();
    }

}
