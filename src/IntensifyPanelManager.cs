/*
 * Builds the intensify panel on this object by adding and initializing its controller component,
 * then adding and initializing its view.
 */
using UnityEngine;

public class IntensifyPanelManager : MonoBehaviour
{
    public IntensifyPanelCtrl IntensifyPanelctrl;
    public IntensifyPanelView IntensifyPanelview;

    public void Init()
    {
        IntensifyPanelctrl = gameObject.AddComponent<IntensifyPanelCtrl>();
        IntensifyPanelctrl.Init();
        IntensifyPanelview = gameObject.AddComponent<IntensifyPanelView>();
        IntensifyPanelview.Init();
    }

}
