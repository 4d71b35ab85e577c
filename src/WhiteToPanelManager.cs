using UnityEngine;

public class WhiteToPanelManager : MonoBehaviour
{
    public WhiteToPanelCtrl WhiteToPanelctrl;
    public WhiteToPanelView WhiteToPanelview;

    public void Init()
    {
        WhiteToPanelctrl = gameObject.AddComponent<WhiteToPanelCtrl>();
        WhiteToPanelctrl.Init();
        WhiteToPanelview = gameObject.AddComponent<WhiteToPanelView>();
        WhiteToPanelview.Init();
    }

}
