/*
 * Sets up the task panel by adding its controller and view components here and calling Init on
 * each.
 */
using UnityEngine;

public class TaskPanelManager : MonoBehaviour
{
    public TaskPanelCtrl TaskPanelctrl;
    public TaskPanelView TaskPanelview;

    public void Init()
    {
        TaskPanelctrl = gameObject.AddComponent<TaskPanelCtrl>();
        TaskPanelctrl.Init();
        TaskPanelview = gameObject.AddComponent<TaskPanelView>();
        TaskPanelview.Init();
    }

}
