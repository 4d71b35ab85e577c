/*
 * Adds an equip panel controller then an equip panel view to this object, initializing each as it
 * is added.
 */
using UnityEngine;

public class EquipPanelManager : MonoBehaviour
{
    public EquipPanelCtrl EquipPanelctrl;
    public EquipPanelView EquipPanelview;

    public void Init()
    {
        EquipPanelctrl = gameObject.AddComponent<EquipPanelCtrl>();
        EquipPanelctrl.Init();
        EquipPanelview = gameObject.AddComponent<EquipPanelView>();
        EquipPanelview.Init();
    }

}
