/*
 * Builds the storage screen. Init fetches the BoxPanelManager, caches the list container, frame
 * image and grid image, and loads the Grid and PackPanelItem prefabs from Resources. It binds both
 * close buttons and starts with BoxImage hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoxPanelView : MonoBehaviour
{
    [HideInInspector]
    public BoxPanelManager BoxPanelmanager;
    [HideInInspector]
    public Button ShutBtn;//关闭
    [HideInInspector]
    public Button BackBtn;//返回
    [HideInInspector]
    public Image Show;//展示边框
    [HideInInspector]
    public GameObject Content;//仓库列表
    [HideInInspector]
    public GameObject Grid;//背包格子
    [HideInInspector]
    public GameObject PackPanelItem;//物品容器
    [HideInInspector]
    public GameObject BoxImage;//仓库起始图
    [HideInInspector]
    public Image BoxG;//仓库格子

    public void Init()
    {
        BoxPanelmanager = this.gameObject.GetComponent<BoxPanelManager>();
        FindUI();
        EventBind();
        BoxImage.gameObject.SetActive(false);
    }
    public void FindUI()//获取资源
    {
        // BackBtn sits under Bg/Box while ShutBtn is directly under Bg; both call the same
        // controller Back method.
        BackBtn = this.transform.Find("Bg/Box/BackBtn").GetComponent<Button>();
        ShutBtn = this.transform.Find("Bg/ShutBtn").GetComponent<Button>();
        Content = this.transform.Find("Bg/Scroll View/Viewport/Content").gameObject;
        BoxImage = this.transform.Find("Bg/BoxImage").gameObject;
        Grid = Resources.Load("Grid") as GameObject;
        PackPanelItem = Resources.Load("PackPanelItem") as GameObject;
        Show = this.transform.Find("Bg/Image").GetComponent<Image>();
        // The frame's caption is its Show child, filled from a localized string id.
        Show.transform.Find("Show").GetComponent<Text>().text = Tools.StrHin(743); 
        BoxG = this.transform.Find("Bg/BoxG").GetComponent<Image>();
    }
    public void EventBind()//绑定事件
    {
        ShutBtn.onClick.AddListener(BoxPanelmanager.BoxPanelctrl.Back);
        BackBtn.onClick.AddListener(BoxPanelmanager.BoxPanelctrl.Back);

    }

}
