/*
 * Builds the NPC requirement panel by adding and initializing its controller component, then
 * adding and initializing its view component.
 */
using UnityEngine;

public class NpcRequirePanelManager : MonoBehaviour
{
    public NpcRequirePanelCtrl NpcRequirePanelctrl;
    public NpcRequirePanelView NpcRequirePanelview;

    public void Init()
    {
        NpcRequirePanelctrl = gameObject.AddComponent<NpcRequirePanelCtrl>();
        NpcRequirePanelctrl.Init();
        NpcRequirePanelview = gameObject.AddComponent<NpcRequirePanelView>();
        NpcRequirePanelview.Init();
    }

}
