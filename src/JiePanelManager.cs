/*
 * Creates and initializes this object's jie panel controller component, then creates and
 * initializes its view component.
 */
using UnityEngine;

public class JiePanelManager : MonoBehaviour
{
    public JiePanelCtrl JiePanelctrl;
    public JiePanelView JiePanelview;

    public void Init()
    {
        JiePanelctrl = gameObject.AddComponent<JiePanelCtrl>();
        JiePanelctrl.Init();
        JiePanelview = gameObject.AddComponent<JiePanelView>();
        JiePanelview.Init();
    }

}
