/*
 * Draggable item cell for three containers: pack (1), box (2) and pet (3). A click selects it in
 * the pack or box panel. A drag floats the cell on the canvas. Unity then sends OnDrop to the cell
 * under the pointer before OnEndDrag to the dragged one. The target's OnDrop calls the dragged
 * cell's Put, which moves, merges or swaps through Tools, destroys the cell and refreshes the
 * panels. OnEndDrag snaps the cell back and, for pack items dropped on shortcut A or B, records
 * the shortcut.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PackPanelItem : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IDropHandler
{
    //道具ID
    public int str;
    //格子(从0开始)
    public int Num;
    // 1 背包 2 箱子 3 宠物
    public int Their;
    /// <summary>
    /// Passed to every box Tools call in Put; it always comes from the dragged cell, not the
    /// target.
    /// </summary>
    public int BuildID;
    public bool iskia;
    //拖动前的格子
    private Transform Parent;
    void Start()
    {
        gameObject.GetComponent<Button>().onClick.AddListener(OnChink);
    }
    //选中
    private void OnChink()
    {
        // Box cells clear the pack selection and select only in the box panel.
        if (Their == 2)
        {
            UiManager._Instance.PackPanelManager.PackPanelctrl.PackDeselect();
            UiManager._Instance.BoxPanelManager.BoxPanelctrl.ExpurgatePlayer(Num);
            return;
        }
        if (UiManager._Instance.BoxOpen)
        {
            UiManager._Instance.BoxPanelManager.BoxPanelctrl.BoxDeselect();
        }
        // Switching container type clears the previous selection before the new slot is selected.
        if (UiManager._Instance.PackPanelManager.PackPanelctrl.Type != Their)
        {
            UiManager._Instance.PackPanelManager.PackPanelctrl.PackDeselect();
            UiManager._Instance.PackPanelManager.PackPanelctrl.Type = Their;
        }
        UiManager._Instance.PackPanelManager.PackPanelctrl.ExpurgatePlayer(Num);
    }
    public void OnBeginDrag(PointerEventData eventData)
    {
        UiManager._Instance.PackPanelManager.PackPanelctrl.PackDeselect();
        if (UiManager._Instance.BoxOpen)
        {
            UiManager._Instance.BoxPanelManager.BoxPanelctrl.BoxDeselect();
        }
        // Saved so OnEndDrag can return the cell to its grid slot.
        Parent = transform.parent;
        // Parenting to the canvas draws the cell above the other cells while it follows the
        // pointer.
        transform.SetParent(UiManager._Instance.Canvas.transform);
        // With raycasts off, the pointer hits what lies beneath, so the target cell gets OnDrop
        // and pointerCurrentRaycast can be a shortcut.
        gameObject.GetComponent<Image>().raycastTarget = false;
    }
    public void OnDrag(PointerEventData eventData)
    {
        transform.position = eventData.position;
    }
    public void OnEndDrag(PointerEventData eventData)
    {
        gameObject.GetComponent<Image>().raycastTarget = true;
        transform.SetParent(Parent);
        // The cell snaps back even after Put has run; Put's Destroy then removes it at the end of
        // the frame.
        transform.position = Parent.position;
        //放到快捷栏
        GameObject go = eventData.pointerCurrentRaycast.gameObject;
        if (Their == 1 && go == UiManager._Instance.PackPanelManager.PackPanelview.ShortcutA.gameObject)
        {
            UiManager._Instance.playerdata.AcctonArchive[0].ShortcutA = str;
            // Grids are stored one-based: slot Num 0 becomes ShortcutAGrid 1.
            UiManager._Instance.playerdata.AcctonArchive[0].ShortcutAGrid = Num + 1;
        }
        else if (Their == 1 && go == UiManager._Instance.PackPanelManager.PackPanelview.ShortcutB.gameObject)
        {
            UiManager._Instance.playerdata.AcctonArchive[0].ShortcutB = str;
            UiManager._Instance.playerdata.AcctonArchive[0].ShortcutBGrid = Num + 1;
        }
        else
        {
            // Drops elsewhere change nothing here; moves between cells go through OnDrop and Put.
            return;
        }
        UiManager._Instance.PackPanelManager.PackPanelctrl.Cancel();
        UiManager._Instance.PackPanelManager.PackPanelctrl.RefreshTwo();
        UiManager._Instance.MainPanelManager.MainPanelctrl.MainPropIcon();
    }
    //拖到道具上
    public void OnDrop(PointerEventData eventData)
    {
        // Drags whose object has no PackPanelItem are ignored.
        PackPanelItem item = eventData.pointerDrag.GetComponent<PackPanelItem>();
        if (item != null)
        {
            item.Put(Their, Num, this);
        }
    }
    /// <summary>
    /// 放到格子上: 移动 交换 合并
    /// </summary>
    /// <param name="Type">1 背包 2 箱子 3 宠物</param>
    /// <param name="Id">格子(从0开始)</param>
    /// <param name="target">格子上的道具 没有为null</param>
    public void Put(int Type, int Id, PackPanelItem target)
    {
        // Dropping a cell on its own slot is a no-op.
        if (Their == Type && Num == Id)
        {
            return;
        }
        if (target == null)
        {
            if (Their == 1 && Type == 1)
            {
                Tools.InProp(Num, Id);
            }
            else if (Their == 2 && Type == 2)
            {
                Tools.InBoxProp(Num, Id, BuildID);
            }
            else if (Their == 3 && Type == 3)
            {
                Tools.InPetProp(Num, Id);
            }
            else if (Their == 1 && Type == 2)
            {
                // Moves between pack and box pass the target slot plus one, while moves within a
                // container pass it as is; box slot 0 becomes 1.
                Tools.PlayerGridPakc(Num, Id + 1);
            }
            else if (Their == 2 && Type == 1)
            {
                Tools.PlayerGridPakcTwo(Num, Id + 1);
            }
            else
            {
                return;
            }
        }
        else if (Their == 1 && Type == 1)
        {
            // Same prop id merges into the target; a different id swaps the two slots.
            if (str == target.str)
            {
                Tools.MergeProp(Num, Id);
            }
            else
            {
                Tools.HanWeiPackProp(Num, Id);
            }
        }
        else if (Their == 2 && Type == 2)
        {
            if (str == target.str)
            {
                Tools.MergeBoxProp(Num, Id, BuildID);
            }
            else
            {
                Tools.HanWeiBoxProp(Num, Id, BuildID);
            }
        }
        else if (Their == 3 && Type == 3)
        {
            if (str == target.str)
            {
                Tools.MergePetProp(Num, Id);
            }
            else
            {
                Tools.HanWeiPetProp(Num, Id);
            }
        }
        else
        {
            // Occupied targets in another container, and any move involving pets across
            // containers, are refused with nothing refreshed.
            return;
        }
        // After any accepted move, the cell is destroyed and the panels refresh; the box panel
        // refreshes only while open.
        Destroy(gameObject);
        UiManager._Instance.PackPanelManager.PackPanelctrl.Cancel();
        UiManager._Instance.PackPanelManager.PackPanelctrl.RefreshTwo();
        if (UiManager._Instance.BoxOpen)
        {
            UiManager._Instance.BoxPanelManager.BoxPanelctrl.RefreshTwo();
        }
        UiManager._Instance.MainPanelManager.MainPanelctrl.Refresh();
    }
}
