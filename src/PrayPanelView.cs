/*
 * Prepares a pray panel: Init takes the PrayPanelManager from this GameObject, FindUI resolves the
 * labels, the god image and the scroll view's Content, fixes three texts from Tools.StrHin and
 * loads the ShowItem and Grid prefabs, and EventBind routes the back and pray buttons to the
 * manager's controller. The title and the pray button's label share key 78.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class PrayPanelView : MonoBehaviour
{
    public PrayPanelManager PrayPanelmanager;
    public Button BackBtn;
    public Button PrayBtn;
    public Text Title;
    public Text Tips;
    public Text TextM;

    public Text Gold;
    public Image Gods;
    public Text Lv;
    public Text Mw;
    public Text Cn;
    public Text Name;
    public Text ShowLv;
    public void Init()
    {
        PrayPanelmanager = this.gameObject.GetComponent<PrayPanelManager>();
        //组件查找
        FindUI();
        //事件绑定
        EventBind();
    }
    public GameObject ShowItem;
    public GameObject Grid;
    public GameObject Content;
    //组件查找
    public void FindUI()
	{
        BackBtn = transform.Find("Bg/BackBtn").GetComponent<Button>();
        PrayBtn = transform.Find("Bg/PrayBtn").GetComponent<Button>();
        Title = transform.Find("Bg/Title").GetComponent<Text>();
        TextM = transform.Find("Bg/Text").GetComponent<Text>();
        TextM.text = Tools.StrHin(680);
        PrayBtn.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(78);
        Title.text = Tools.StrHin(78);
        Lv = transform.Find("Bg/Lv").GetComponent<Text>();
        Mw = transform.Find("Bg/Mw").GetComponent<Text>();
        Cn = transform.Find("Bg/Cn").GetComponent<Text>();
        Name = transform.Find("Bg/Name").GetComponent<Text>();
        Gods = transform.Find("Bg/Gods").GetComponent<Image>();
        Tips = transform.Find("Bg/Tips").GetComponent<Text>();
        // ShowItem and Grid are prefab templates from Resources, not children of this panel; each
        // is null if no GameObject asset of that name loads.
        ShowItem = Resources.Load("ShowItem") as GameObject;
        Grid = Resources.Load("Grid") as GameObject;
        // Content is the node inside the scroll view's Viewport that holds the scrolled children.
        Content = transform.Find("Bg/Scroll View/Viewport/Content").gameObject;
        ShowLv = transform.Find("Bg/ShowLv").GetComponent<Text>();
    }
    //事件绑定
    public void EventBind()
    {
        BackBtn.onClick.AddListener(PrayPanelmanager.PrayPanelctrl.Back);
        PrayBtn.onClick.AddListener(PrayPanelmanager.PrayPanelctrl.PrayGo);
    }
}
