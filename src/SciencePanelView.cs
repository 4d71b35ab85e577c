/*
 * Sets up the research screen when Init runs. It takes the sibling SciencePanelManager, finds each
 * button, text, image and scroll content under Bg by path, and loads the item prefabs and the gray
 * material from Resources. It then hooks the buttons to that manager's SciencePanelctrl. The order
 * in Init matters, because EventBind reads both the manager and the buttons that FindUI has just
 * assigned. The two detail areas, Bg/Build and Bg/Prop, each keep their own texts and scroll
 * contents in public fields that stay set after Init.
 */
using UnityEngine;
using UnityEngine.UI;

public class SciencePanelView : MonoBehaviour
{
    public SciencePanelManager SciencePanelmanager;
    public Button BackBtn;
    public Button Architecture;
    public Button Resident;
    public Button AD;
    public Material MatGray;
    public GameObject BuildShow;
    public GameObject PropShow;
    public GameObject BuildTop;
    public GameObject PropTop;
    /// <summary>
    /// These are prefab assets loaded from Resources in FindUI, not scene objects. Each stays null
    /// if its asset is missing or is not a GameObject.
    /// </summary>
    public GameObject SciencePanelItem;
    public GameObject ScienceBuildItem;
    public GameObject SciencePropItem;

    public Image Build;
    public Text BuildName;
    public Text BuildNum;
    public Text BuildMianji;
    public Text BuildTips;
    public GameObject BuildContent;

    public Image Prop;
    public Text PropTips1;
    public Image BuildIcon;

    public Image PropShow01;
    public Text Show01Tips;
    public Text Show01Time;
    public Text Show01Ep;
    public GameObject Show01Content;

    public Image PropShow02;
    public Text Show02Tips;
    public GameObject Show02Content;

    public GameObject Grid;
    public GameObject ShowItem;
    public GameObject ShowText;

    public GameObject MoveTowards;
    public GameObject MoveTowardsItem;

    public Image TipsH;

    // 初始化
    public void Init()
    {
        // The manager is taken from the same GameObject. A panel without a SciencePanelManager
        // throws a null reference when EventBind reads its SciencePanelctrl.
        SciencePanelmanager = this.gameObject.GetComponent<SciencePanelManager>();
        FindUI();
        EventBind();
    }

    // 查找UI组件
    public void FindUI()
    {
        // Every path is relative to this panel's transform. If a renamed child makes Find return
        // null, the GetComponent call on it throws.
        BackBtn = transform.Find("Bg/BackBtn").GetComponent<Button>();
        Architecture = transform.Find("Bg/Architecture").GetComponent<Button>();
        Resident = transform.Find("Bg/Resident").GetComponent<Button>();
        // The image is found under the Resident button, so it moves with that button and is hidden
        // whenever the button's object is inactive.
        TipsH = Resident.transform.Find("Image").GetComponent<Image>();
        TipsH.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(726);

        AD = transform.Find("Bg/Build/AD").GetComponent<Button>();
        AD.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(699);

        BuildTop = transform.Find("Bg/BuildShow").gameObject;
        PropTop = transform.Find("Bg/PropShow").gameObject;
        // BuildShow and PropShow are the scroll contents inside BuildTop and PropTop. The Top
        // fields hold the whole scroll views, while these hold their inner Content children.
        BuildShow = transform.Find("Bg/BuildShow/Viewport/Content").gameObject;
        PropShow = transform.Find("Bg/PropShow/Viewport/Content").gameObject;

        SciencePanelItem = Resources.Load("SciencePanelItem") as GameObject;
        ScienceBuildItem = Resources.Load("ScienceBuildItem") as GameObject;
        SciencePropItem = Resources.Load("SciencePropItem") as GameObject;

        MatGray = Resources.Load("ImageGray") as Material;

        Build = transform.Find("Bg/Build").GetComponent<Image>();
        BuildName = transform.Find("Bg/Build/Name").GetComponent<Text>();
        BuildNum = transform.Find("Bg/Build/Num").GetComponent<Text>();
        BuildMianji = transform.Find("Bg/Build/Mianji").GetComponent<Text>();
        BuildTips = transform.Find("Bg/Build/Tips").GetComponent<Text>();
        BuildContent = transform.Find("Bg/Build/Scroll View/Viewport/Content").gameObject;

        Prop = transform.Find("Bg/Prop").GetComponent<Image>();
        PropTips1 = transform.Find("Bg/Prop/Tips1").GetComponent<Text>();
        BuildIcon = transform.Find("Bg/Prop/BuiIcon").GetComponent<Image>();
        PropShow01 = transform.Find("Bg/Prop/Show01").GetComponent<Image>();
        Show01Tips = transform.Find("Bg/Prop/Show01/Tips2").GetComponent<Text>();
        Show01Time = transform.Find("Bg/Prop/Show01/Time").GetComponent<Text>();
        Show01Ep = transform.Find("Bg/Prop/Show01/Ep").GetComponent<Text>();
        Show01Content = transform.Find("Bg/Prop/Show01/Scroll View/Viewport/Content").gameObject;
        PropShow02 = transform.Find("Bg/Prop/Show02").GetComponent<Image>();
        Show02Tips = transform.Find("Bg/Prop/Show02/Tips").GetComponent<Text>();
        Show02Content = transform.Find("Bg/Prop/Show02/Scroll View/Viewport/Content").gameObject;


        Grid = Resources.Load("Grid") as GameObject;
        ShowItem = Resources.Load("ShowItem") as GameObject;
        ShowText = Resources.Load("ShowText") as GameObject;
    }


    // 绑定事件
    public void EventBind()
    {
        // These captions are written in EventBind rather than in FindUI, each from a fixed
        // Tools.StrHin id.
        Architecture.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(10);
        Resident.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(11);
        BackBtn.onClick.AddListener(SciencePanelmanager.SciencePanelctrl.Back);
        AD.onClick.AddListener(SciencePanelmanager.SciencePanelctrl.ADgo);
        Architecture.onClick.AddListener(SciencePanelmanager.SciencePanelctrl.ReScience);
        Resident.onClick.AddListener(SciencePanelmanager.SciencePanelctrl.ReScienceTWO);
    }
}
