/*
 * Attaches an ent panel controller and then a view to this object, calling each one's Init right
 * after adding it.
 */
using UnityEngine;

public class EntPanelManager : MonoBehaviour
{
    public EntPanelCtrl EntPanelctrl;
    public EntPanelView EntPanelview;

    public void Init()
    {
        EntPanelctrl = gameObject.AddComponent<EntPanelCtrl>();
        EntPanelctrl.Init();
        EntPanelview = gameObject.AddComponent<EntPanelView>();
        EntPanelview.Init();
    }

}
