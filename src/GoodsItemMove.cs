/*
 * Build-menu entry: pressing it selects ItemId and shows its materials, and releasing it places a
 * preview of model str on the ground under the pointer. Only one unconfirmed preview exists at a
 * time. On release, the code restores and deselects the currently selected object and destroys the
 * previous preview. It then spawns the new preview, tints it, and records it as both AtPresentObj
 * and OptForObject.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class GoodsItemMove : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public int str;
    public int ItemId;
    public int ItemType;

    //按下: 显示建造所需材料
    public void OnPointerDown(PointerEventData eventData)
    {
        UiManager._Instance.BuildPanelManager.BuildPanelctrl.NowItemID = ItemId;
        UiManager._Instance.BuildPanelManager.BuildPanelctrl.BuildBtn(ItemId);
    }

    //拖到地面松开: 在落点生成建筑, 等待确认
    public void OnPointerUp(PointerEventData eventData)
    {
        // Nothing is placed when Buildnum reports zero or fewer left for this item.
        if (UiManager._Instance.BuildPanelManager.BuildPanelctrl.Buildnum(ItemId) <= 0)
        {
            return;
        }
        //落点: 手指下的地面(玩家所在高度)
        Ray ray = Camera.main.ScreenPointToRay(eventData.position);
        float ground = UiManager._Instance.player.transform.position.y;
        // The ray meets the flat plane at the player's height at distance (ground - origin.y) /
        // direction.y. E.g. a camera at y 12, ground 2 and direction.y -0.5 gives 20 units along
        // the ray. A ray parallel to the ground has direction.y 0.
        Vector3 v = ray.GetPoint((ground - ray.origin.y) / ray.direction.y);
        // Snaps x and z to whole units, e.g. (3.6, _, -1.2) becomes (4, ground, -1).
        v = new Vector3(Mathf.Round(v.x), ground, Mathf.Round(v.z));//取整坐标点

        if (UiManager._Instance.OptForObject != null)
        {
            UiManager._Instance.OptForObject.GetComponent<ObjectControlManager>().FwPoint();//还原坐标点
            UiManager._Instance.OptForObject.GetComponent<ObjectControlManager>().isTarget = false;
            UiManager._Instance.OptForObject.GetComponent<ObjectControlManager>().Building.GetComponent<MeshRenderer>().enabled = false;
            Tools.MaterColorEntity(UiManager._Instance.OptForObject);
            UiManager._Instance.OptForObject = null;
        }
        if (UiManager._Instance.AtPresentObj != null)//未确认的建筑
        {
            // Destroying the parent removes the whole preview hierarchy, not just AtPresentObj.
            Destroy(UiManager._Instance.AtPresentObj.transform.parent.gameObject);
            UiManager._Instance.AtPresentObj = null;
        }

        GameObject go = Tools.Generate(0, str, v, 0, 0, 0, UiManager._Instance.WeaponRig, UiManager._Instance.WeaponLeft, UiManager._Instance.BackObj);
        ObjectControlManager control = go.GetComponent<ObjectControlManager>();
        // The item id and type are stored on the new preview before it is selected and its first
        // button state is set.
        control.BuilInt = 1;
        control.ItemId = ItemId;
        control.ItemType = ItemType;
        UiManager._Instance.AtPresentObj = go;
        UiManager._Instance.OptForObject = go;
        Tools.MaterColor(go);
        control.isTarget = true;
        control.Building.GetComponent<MeshRenderer>().enabled = true;
        control.UpBtn(1);
    }
}
