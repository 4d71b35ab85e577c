/*
 * Shows a scroll list of entries. Init takes the sibling SelectPanelManager, finds the scroll
 * Content and loads the RegisterItem prefab, then calls SelectPanelctrl.Refresh only after both
 * fields are assigned. EventBind binds nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectPanelView : MonoBehaviour
{
    public SelectPanelManager SelectPanelmanager;
    public GameObject Content;
    public GameObject RegisterItem;


    // 初始化
    public void Init()
    {
        SelectPanelmanager = this.gameObject.GetComponent<SelectPanelManager>();
        FindUI();
        EventBind();
        SelectPanelmanager.SelectPanelctrl.Refresh();
    }

    // 查找UI组件
    public void FindUI()
    {
        Content = transform.Find("Bg/Scroll View/Viewport/Content").gameObject;
        RegisterItem = Resources.Load("RegisterItem") as GameObject;
    }


    // 绑定事件
    public void EventBind()
    {
    }
}
