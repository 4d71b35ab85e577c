/*
 * Builds the main in-game HUD. It caches the MainPanelManager, resolves its widgets under Bg plus
 * one scene object, labels the buttons, and binds each button to a handler. It then has the
 * manager's controller draw the initial state. Init fixes the order: FindUI, then EventBind, then
 * the controller calls, so every field is set and every listener is in place before the controller
 * runs. Name is filled last, from the first saved archive entry.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using LitJson;

public class MainPanelView : MonoBehaviour
{
    public MainPanelManager MainPanelmanager;

    public Button BuildBtn;
    public Button RenewBtn;
    public Button SetBtn;
    public Button Talent;
    public Button WMap;
    public Button InventoryBtn;
    public Text Food;
    public Text Ore;
    public Text Wood;
    public Text Gold;
    public Text Crystal;
    public GameObject Ground;
    public Button SpinBtn;
    public Button Architecture;
    public Button PlayerBtn;
    public Button Pack;
    public Button Diary;
    public Text PackFull;
    public GameObject ObjBtnBox;
    public GameObject BodyBtnItem;
    public GameObject Joystick;
    public Button Tool;
    public Button Shortcut_A;
    public Button Shortcut_B;
    public Text Lv;
    public Text Fps;
    public Text Name;
    public Image Exp;
    public Image MapName;
    public Slider Hp;
    public Slider Ep;
    public Image Tool_Prop;
    /// <summary>
    /// isMouseDown starts true, and nothing in this class changes it.
    /// </summary>
    public bool isMouseDown = true;
    public Image NJ;
    public Button Ride;
    public Button EquipBtn;
    public Button SkillBtn;
    public Text QDText;
    public Text HpShow;
    public Text EpShow;
    public Text HpNumShow;
    public Text EpNumShow;
    public GameObject Shouz;

    public void Init()
    {
        MainPanelmanager = this.gameObject.GetComponent<MainPanelManager>();
        FindUI();
        EventBind();
        // ObjBtnBox starts hidden, set between the label and Refresh calls. These six controller
        // calls run only once FindUI has filled every field.
        MainPanelmanager.MainPanelctrl.label();
        ObjBtnBox.gameObject.SetActive(false);
        MainPanelmanager.MainPanelctrl.Refresh();
        MainPanelmanager.MainPanelctrl.Joystick();
        MainPanelmanager.MainPanelctrl.MainPropIcon();
        MainPanelmanager.MainPanelctrl.BuildControl();
        MainPanelmanager.MainPanelctrl.MapName();
        // Takes the player name from the first entry of AcctonArchive on the UiManager singleton.
        // An empty archive makes the index throw, which stops Init at this last step after all
        // bindings are made.
        Name.text = UiManager._Instance.playerdata.AcctonArchive[0].PlayerName;
    }

    public void FindUI()
    {
        BuildBtn = transform.Find("Bg/BuildBtn").GetComponent<Button>();
        RenewBtn = transform.Find("Bg/RenewBtn").GetComponent<Button>();
        SetBtn = transform.Find("Bg/SetBtn").GetComponent<Button>();
        WMap =  transform.Find("Bg/WMap").GetComponent<Button>();
        InventoryBtn = transform.Find("Bg/Inventory").GetComponent<Button>();
        SpinBtn = transform.Find("Bg/SpinBtn").GetComponent<Button>();
        PlayerBtn = transform.Find("Bg/PlayerBtn").GetComponent<Button>();
        Architecture = transform.Find("Bg/Architecture").GetComponent<Button>();
        Pack = transform.Find("Bg/Pack").GetComponent<Button>();
        Diary = transform.Find("Bg/Diary").GetComponent<Button>();
        Food = transform.Find("Bg/Food").GetComponent<Text>();
        Ore = transform.Find("Bg/Ore").GetComponent<Text>();
        Wood = transform.Find("Bg/Wood").GetComponent<Text>();
        Gold = transform.Find("Bg/Gold").GetComponent<Text>();
        Crystal = transform.Find("Bg/Crystal").GetComponent<Text>();
        // Ground is searched for across the whole scene, not under this panel. GameObject.Find
        // sees only active objects and returns null when none matches, so the .gameObject access
        // would then throw.
        Ground = GameObject.Find("Ground").gameObject;
        ObjBtnBox = transform.Find("Bg/ObjBtnBox").gameObject;
        // BodyBtnItem is a prefab from Resources, loaded but not instantiated here. Resources.Load
        // returns null for a missing asset, and the cast keeps it null.
        BodyBtnItem = Resources.Load("BodyBtnItem") as GameObject;
        Joystick = transform.Find("Bg/Joystick").gameObject;
        Tool = transform.Find("Bg/Tool").GetComponent<Button>();
        Shortcut_A = transform.Find("Bg/Shortcut_A").GetComponent<Button>();
        Shortcut_B = transform.Find("Bg/Shortcut_B").GetComponent<Button>();
        Lv= transform.Find("Bg/Lv").GetComponent<Text>();
        Fps = transform.Find("Bg/Fps").GetComponent<Text>();
        Name = transform.Find("Bg/Name/Name").GetComponent<Text>();
        Hp = transform.Find("Bg/P/Hp").GetComponent<Slider>();
        Ep = transform.Find("Bg/P/Ep").GetComponent<Slider>();
        Exp = transform.Find("Bg/Exp").GetComponent<Image>();
        // Tool_Prop and NJ are images inside the Tool button, so Tool must be found first.
        Tool_Prop = Tool.transform.Find("Tool_Prop").GetComponent<Image>();
        MapName = transform.Find("Bg/MapName").GetComponent<Image>();
        NJ = Tool.transform.Find("NJ").GetComponent<Image>();
        Ride= transform.Find("Bg/Ride").GetComponent<Button>();
        EquipBtn = transform.Find("Bg/EquipBtn").GetComponent<Button>();
        Talent = transform.Find("Bg/Talent").GetComponent<Button>();
        SkillBtn = transform.Find("Bg/SkillBtn").GetComponent<Button>();
        // PackFull reads the Bg/Jg child.
        PackFull = transform.Find("Bg/Jg").GetComponent<Text>();
        QDText= transform.Find("Bg/QDText").GetComponent<Text>();
        QDText.text = Tools.StrHin(15000);
        HpShow = transform.Find("Bg/P/Hp/Text").GetComponent<Text>();
        HpShow.text = Tools.StrHin(694);
        EpShow = transform.Find("Bg/P/Ep/Text").GetComponent<Text>();
        EpShow.text = Tools.StrHin(695);
        // The number texts are children of the Hp and Ep caption texts, which are themselves
        // children of the sliders.
        HpNumShow = transform.Find("Bg/P/Hp/Text/Text").GetComponent<Text>();
        EpNumShow = transform.Find("Bg/P/Ep/Text/Text").GetComponent<Text>();
        Shouz = transform.Find("Bg/Shouz").gameObject;
    }

    public void EventBind()
    {
        // Captions for Pack, Architecture, EquipBtn, Talent, BuildBtn, WMap and InventoryBtn are
        // set here, each through the button's child named Text.
        Pack.transform.Find("Text").GetComponent<Text>().text= Tools.StrHin(67);
        Architecture.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(68);
        EquipBtn.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(69);
        Talent.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(70);
        BuildBtn.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(71);
        BuildBtn.onClick.AddListener(MainPanelmanager.MainPanelctrl.BuildPanel);
        // RenewBtn is the only button not sent to the controller: it calls BackRS on the
        // ScaleAndMove component of Camera.main. A camera tagged MainCamera that carries that
        // component must therefore exist when EventBind runs.
        RenewBtn.onClick.AddListener(Camera.main.GetComponent<ScaleAndMove>().BackRS);
        SetBtn.onClick.AddListener(MainPanelmanager.MainPanelctrl.Set);
        WMap.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(85);
        WMap.onClick.AddListener(MainPanelmanager.MainPanelctrl.WMap);
        InventoryBtn.onClick.AddListener(MainPanelmanager.MainPanelctrl.InventoryBtn);
        InventoryBtn.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(82);
        SpinBtn.onClick.AddListener(MainPanelmanager.MainPanelctrl.Spin);
        PlayerBtn.onClick.AddListener(MainPanelmanager.MainPanelctrl.PlayerAccout);
        Architecture.onClick.AddListener(MainPanelmanager.MainPanelctrl.Architecture);
        Shortcut_A.onClick.AddListener(MainPanelmanager.MainPanelctrl.UseA);
        Shortcut_B.onClick.AddListener(MainPanelmanager.MainPanelctrl.UseB);
        Pack.onClick.AddListener(MainPanelmanager.MainPanelctrl.Pack);
        Ride.onClick.AddListener(MainPanelmanager.MainPanelctrl.Ride);
        Diary.onClick.AddListener(MainPanelmanager.MainPanelctrl.Diary);
        Tool.onClick.AddListener(MainPanelmanager.MainPanelctrl.PlayerGo);
        // Tool gets two handlers: onClick calls PlayerGo, and the onPress event of its
        // ButtonExtension component calls LongPress. Without that component, GetComponent returns
        // null and this line throws.
        Tool.GetComponent<ButtonExtension>().onPress.AddListener(MainPanelmanager.MainPanelctrl.LongPress);
        EquipBtn.onClick.AddListener(MainPanelmanager.MainPanelctrl.EquipBtn);
        Talent.onClick.AddListener(MainPanelmanager.MainPanelctrl.Talent);
        SkillBtn.onClick.AddListener(MainPanelmanager.MainPanelctrl.Skill);
    }
}
