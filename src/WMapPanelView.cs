/*
 * Drives the world map screen. Init takes the sibling WMapPanelManager, finds the back and Fei
 * buttons, the scroll Content, the ShowMap image and the Tips text, and sets the Tips caption. It
 * binds the two clicks to Back and Fei on WMapPanelctrl and calls NowPlayer last.
 */
using UnityEngine;
using UnityEngine.UI;

public class WMapPanelView : MonoBehaviour
{
    public WMapPanelManager WMapPanelmanager;
    public Button BackBtn;
    public GameObject Content;
    public Image ShowMap;
    public Text Tips;
    public Button FeiBtn;

    // 初始化
    public void Init()
    {
        WMapPanelmanager = this.gameObject.GetComponent<WMapPanelManager>();
        FindUI();
        EventBind();
        // This runs after FindUI and EventBind, so the controller call finds every field and
        // listener already assigned.
        WMapPanelmanager.WMapPanelctrl.NowPlayer();
    }

    // 查找UI组件
    public void FindUI()
    {
        BackBtn = transform.Find("Bg/BackBtn").GetComponent<Button>();
        FeiBtn = transform.Find("Bg/FeiBtn").GetComponent<Button>();
        Content = transform.Find("Bg/Scroll View/Viewport/Content").gameObject;
        ShowMap = transform.Find("Bg/ShowMap").GetComponent<Image>();
        Tips = transform.Find("Bg/Tips").GetComponent<Text>();
        Tips.text = Tools.StrHin(725);
    }


    // 绑定事件
    public void EventBind()
    {
        BackBtn.onClick.AddListener(WMapPanelmanager.WMapPanelctrl.Back);
        FeiBtn.onClick.AddListener(WMapPanelmanager.WMapPanelctrl.Fei);
    }
}
