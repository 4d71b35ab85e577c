/*
 * Shows an account's details and a friend list, and routes every button to the controller held by
 * the AccoutDesPanelManager on the same object. Init is the entry point: it fetches the manager,
 * caches the child controls by hierarchy path, attaches click handlers, then asks the controller
 * to Refresh. The item buttons all call one Particulars method with different ids. The avatar and
 * the nickname each open their own handler, and the nickname is a Button rather than a Text.
 */
using UnityEngine;
using UnityEngine.UI;

public class AccoutDesPanelView : MonoBehaviour
{
    [HideInInspector]
    public AccoutDesPanelManager AccoutDesPanelmanager;//管理者
    [HideInInspector]
    public Text Title;//详情
    [HideInInspector]
    public Text Acc;//账号
    [HideInInspector]
    public Text Name;//昵称
    [HideInInspector]
    public Text Lv;//等级
    [HideInInspector]
    public Text Mw;//魔玩
    [HideInInspector]
    public Text Cn;//仓储
    [HideInInspector]
    public Text Ch;//持续
    [HideInInspector]
    public Text AccText;//账号文本
    [HideInInspector]
    public Button NameText;//昵称文本
    [HideInInspector]
    public Text LvText;//等级
    [HideInInspector]
    public Text MwText;//魔玩文本
    [HideInInspector]
    public Text CnText;//仓储文本
    [HideInInspector]
    public Text ChText;//持续文本
    [HideInInspector]
    public Button IconBtn;//点击头像
    [HideInInspector]
    public Button Weapon;//兵器
    [HideInInspector]
    public Button Pet;//宠物
    [HideInInspector]
    public Button Clothing;//衣服
    [HideInInspector]
    public Button Mount;//坐骑
    [HideInInspector]
    public Button Instrument;//法器
    [HideInInspector]
    public Button BackBtn;//返回按钮
    [HideInInspector]
    public Button Accessories;//配饰
    [HideInInspector]
    public GameObject Content;//好友列表
    [HideInInspector]
    public GameObject FriendItem;//好友预制
    [HideInInspector]
    public Text Fname;//好友名字
    [HideInInspector]
    public Text Fxin;//好友心
    [HideInInspector]
    public Text Fguan;//好友馆
    [HideInInspector]
    public Text Fexp;//好友成长值 
    [HideInInspector]
    public Text FTips;//好友没找到卞的

    /// <summary>
    /// The order matters: EventBind and Refresh both dereference
    /// AccoutDesPanelmanager.AccoutDesPanelctrl, so the manager must be fetched first, and Refresh
    /// runs last so the cached controls are already found.
    /// </summary>
    public  void Init()
    {
        AccoutDesPanelmanager = this.gameObject.GetComponent<AccoutDesPanelManager>();
        FindUI();
        EventBind();
        AccoutDesPanelmanager.AccoutDesPanelctrl.Refresh();
    }
    /// <summary>
    /// Every path is relative to this panel; if a child is renamed or moved, Transform.Find returns
    /// null and the chained GetComponent throws a NullReferenceException, stopping Init before
    /// events are bound.
    /// </summary>
    public  void FindUI()//获取资源
    {
        Title = this.transform.Find("Bg/Title").GetComponent<Text>();
        Acc = this.transform.Find("Bg/Acc").GetComponent<Text>();
        Name = this.transform.Find("Bg/Name").GetComponent<Text>();
        Lv = this.transform.Find("Bg/Lv").GetComponent<Text>();
        Mw = this.transform.Find("Bg/Mw").GetComponent<Text>();
        Cn = this.transform.Find("Bg/Cn").GetComponent<Text>();
        Ch = this.transform.Find("Bg/Ch").GetComponent<Text>();
        AccText = this.transform.Find("Bg/AccText").GetComponent<Text>();
        NameText = this.transform.Find("Bg/NameText").GetComponent<Button>();
        LvText = this.transform.Find("Bg/LvText").GetComponent<Text>();
        MwText = this.transform.Find("Bg/MwText").GetComponent<Text>();
        CnText = this.transform.Find("Bg/CnText").GetComponent<Text>();
        ChText = this.transform.Find("Bg/ChText").GetComponent<Text>();
        IconBtn = this.transform.Find("Bg/IconBtn").GetComponent<Button>();
        Weapon = this.transform.Find("Bg/Weapon").GetComponent<Button>();
        Pet = this.transform.Find("Bg/Pet").GetComponent<Button>();
        Clothing = this.transform.Find("Bg/Clothing").GetComponent<Button>();
        Mount = this.transform.Find("Bg/Mount").GetComponent<Button>();
        Instrument = this.transform.Find("Bg/Instrument").GetComponent<Button>();
        BackBtn = this.transform.Find("Bg/BackBtn").GetComponent<Button>();
        Accessories = this.transform.Find("Bg/Accessories").GetComponent<Button>();
        // Loaded from a Resources folder, not from the panel; the cast yields null if no asset
        // named FriendItem exists or it is not a GameObject.
        FriendItem = Resources.Load("FriendItem") as GameObject;
        Content = this.transform.Find("Bg/FImage/Scroll View/Viewport/Content").gameObject;
        // These friend labels sit under Bg/FImage/Image, beside the scrolling list rather than
        // inside its rows.
        Fname = this.transform.Find("Bg/FImage/Image/Name").GetComponent<Text>();
        Fexp = this.transform.Find("Bg/FImage/Image/Exp").GetComponent<Text>();
        Fxin = this.transform.Find("Bg/FImage/Image/Xin").GetComponent<Text>();
        Fguan = this.transform.Find("Bg/FImage/Image/Guan").GetComponent<Text>();
        FTips = this.transform.Find("Bg/FImage/Image/Tips").GetComponent<Text>();
    }
    /// <summary>
    /// AddListener appends without clearing, so calling EventBind more than once makes each click
    /// run its handler several times.
    /// </summary>
    public  void EventBind()//绑定事件
    {
        this.BackBtn.onClick.AddListener(AccoutDesPanelmanager.AccoutDesPanelctrl.Back);
        // Each item button passes a fixed id to Particulars: clothing 1, mount 2, pet 3,
        // accessories 4, weapon 5, instrument 6.
        this.Weapon.onClick.AddListener(() => { AccoutDesPanelmanager.AccoutDesPanelctrl.Particulars(5); });
        this.Pet.onClick.AddListener(() => { AccoutDesPanelmanager.AccoutDesPanelctrl.Particulars(3);});
        Clothing.onClick.AddListener(( ) => { AccoutDesPanelmanager.AccoutDesPanelctrl.Particulars(1); });
        Mount.onClick.AddListener(() => { AccoutDesPanelmanager.AccoutDesPanelctrl.Particulars(2); });
        Instrument.onClick.AddListener(() => { AccoutDesPanelmanager.AccoutDesPanelctrl.Particulars(6); });
        Accessories.onClick.AddListener(() => { AccoutDesPanelmanager.AccoutDesPanelctrl.Particulars(4); });
        IconBtn.onClick.AddListener(AccoutDesPanelmanager.AccoutDesPanelctrl.Head);
        NameText.onClick.AddListener(AccoutDesPanelmanager.AccoutDesPanelctrl.NameRename);
    }
}
