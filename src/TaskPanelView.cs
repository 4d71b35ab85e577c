/*
 * Drives the task screen. Init takes the sibling TaskPanelManager, finds the two buttons and two
 * texts under Bg, and binds BackBtn to Back and OBtn to TakeTask. It calls TaskPanelctrl.Refresh
 * last, once every field and listener is in place. Neither text is written here.
 */
using UnityEngine;
using UnityEngine.UI;

public class TaskPanelView : MonoBehaviour
{
    public TaskPanelManager TaskPanelmanager;
    public Button BackBtn;
    public Button OBtn;
    public Text ShowTips;
    public Text PropTips;

    // 初始化
    public void Init()
    {
        TaskPanelmanager = this.gameObject.GetComponent<TaskPanelManager>();
        FindUI();
        EventBind();
        TaskPanelmanager.TaskPanelctrl.Refresh();
    }

    // 查找UI组件
    public void FindUI()
    {
        BackBtn = transform.Find("Bg/BackBtn").GetComponent<Button>();
        OBtn = transform.Find("Bg/OBtn").GetComponent<Button>();
        ShowTips = transform.Find("Bg/ShowTips").GetComponent<Text>();
        PropTips = transform.Find("Bg/PropTips").GetComponent<Text>();
    }


    // 绑定事件
    public void EventBind()
    {
        BackBtn.onClick.AddListener(TaskPanelmanager.TaskPanelctrl.Back);
        OBtn.onClick.AddListener(TaskPanelmanager.TaskPanelctrl.TakeTask);
    }
}
