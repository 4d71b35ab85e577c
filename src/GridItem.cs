/*
 * Drop target for one slot in the pack, the box or the pet grid: a dropped PackPanelItem is asked
 * to move here through Put.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class GridItem : MonoBehaviour, IDropHandler
{
    //格子(从0开始)
    public int Id;
    // 1 背包 2 箱子 3 宠物
    public int Type;
    //拖到格子上
    public void OnDrop(PointerEventData eventData)
    {
        PackPanelItem item = eventData.pointerDrag.GetComponent<PackPanelItem>();
        if (item != null)
        {
            // The first child is taken as the slot's current item; an empty slot passes null.
            item.Put(Type, Id, transform.childCount > 0 ? transform.GetChild(0).GetComponent<PackPanelItem>() : null);
        }
    }
}
