/*
 * Sets up the diary screen: Init fetches the DiaryPanelManager, caches the scroll Content and back
 * button, loads the DiaryItem prefab, binds Back, and finally calls Refresh so the controller runs
 * with these fields filled.
 */
using UnityEngine;
using UnityEngine.UI;

public class DiaryPanelView : MonoBehaviour
{
    [HideInInspector]
    public DiaryPanelManager DiaryPanelmanager;
    [HideInInspector]
    public Button BackBtn;//返回按钮
    [HideInInspector]
    public GameObject Diary;//日记预制体
    [HideInInspector]
    public GameObject Content;//内容

    public void Init()
    {
        DiaryPanelmanager = this.gameObject.GetComponent<DiaryPanelManager>();
        FindUI();
        EventBind();
        DiaryPanelmanager.DiaryPanelctrl.Refresh();
    }
    public void FindUI()//获取资源
    {
        Content = this.transform.Find("Bg/Scroll View/Viewport/Content").gameObject;
        BackBtn = this.transform.Find("Bg/BackBtn").GetComponent<Button>();
        Diary = Resources.Load("DiaryItem") as GameObject;
    }
    public void EventBind()//绑定事件
    {
        BackBtn.onClick.AddListener(DiaryPanelmanager.DiaryPanelctrl.Back);
    }
}
