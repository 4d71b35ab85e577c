/*
 * Adds an inventory panel controller and an inventory panel view to this object, initializing the
 * controller before creating the view.
 */
using UnityEngine;

public class InventoryPanelManager : MonoBehaviour
{
    public InventoryPanelCtrl InventoryPanelctrl;
    public InventoryPanelView InventoryPanelview;

    public void Init()
    {
        InventoryPanelctrl = gameObject.AddComponent<InventoryPanelCtrl>();
        InventoryPanelctrl.Init();
        InventoryPanelview = gameObject.AddComponent<InventoryPanelView>();
        InventoryPanelview.Init();
    }

}
