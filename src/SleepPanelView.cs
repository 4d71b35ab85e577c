/*
 * Drives the sleep screen. Init takes the sibling SleepPanelManager, finds the sleep button, the
 * Ep slider, the face and background images and four option buttons, and writes their captions and
 * hints with Tools.StrHin. Each click is then routed to its own SleepPanelctrl method. The option
 * buttons sit under the Tips text object, and each has its own Text and Tips child labels.
 */
using UnityEngine;
using UnityEngine.UI;
using Newtonsoft.Json.Linq;

public class SleepPanelView : MonoBehaviour
{
    public SleepPanelManager SleepPanelmanager;
    public Slider Ep;
    public Button SleepBtn;
    public Button BackBtn;
    public Button QmBtn;
    public Button CmBtn;
    public Button FtBtn;
    public Button LcBtn;
    public Text NowEp;
    public Text Tips;
    public Image CountDown;

    public Image Face;
    public Image Bg;


    // 初始化
    public void Init()
    {
        SleepPanelmanager = this.gameObject.GetComponent<SleepPanelManager>();
        FindUI();
        EventBind();
    }

    // 查找UI组件
    public void FindUI()
    {
        // SleepBtn and the Ep slider are found at the panel root, not under Bg, so they sit
        // outside the background image's hierarchy.
        SleepBtn = transform.Find("SleepBtn").GetComponent<Button>();
        NowEp = transform.Find("Bg/NowEp").GetComponent<Text>();
        Face = transform.Find("Bg/Face").GetComponent<Image>();
        Bg = transform.Find("Bg").GetComponent<Image>();
        BackBtn = transform.Find("Bg/BackBtn").GetComponent<Button>(); // 返回按钮
        Ep = transform.Find("Ep").GetComponent<Slider>(); // 体力
        QmBtn = transform.Find("Tips/QmBtn").GetComponent<Button>();
        CmBtn = transform.Find("Tips/CmBtn").GetComponent<Button>();
        FtBtn = transform.Find("Tips/FtBtn").GetComponent<Button>();
        LcBtn = transform.Find("Tips/LcBtn").GetComponent<Button>();
        // Tips is itself a Text whose children are the four buttons. Setting its text therefore
        // leaves the buttons' own labels untouched.
        Tips = transform.Find("Tips").GetComponent<Text>();
        Tips.text = Tools.StrHin(665);
        CmBtn.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(664);
        QmBtn.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(670);
        FtBtn.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(674);
        LcBtn.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(675);

        // The hint ids do not follow the button order used above: Cm gets 715, Qm 714, Ft 717 and
        // Lc 716.
        CmBtn.transform.Find("Tips").GetComponent<Text>().text = Tools.StrHin(715);
        QmBtn.transform.Find("Tips").GetComponent<Text>().text = Tools.StrHin(714);
        FtBtn.transform.Find("Tips").GetComponent<Text>().text = Tools.StrHin(717);
        LcBtn.transform.Find("Tips").GetComponent<Text>().text = Tools.StrHin(716);
    }


    // 绑定事件
    public void EventBind()
    {
        BackBtn.onClick.AddListener(SleepPanelmanager.SleepPanelctrl.Back);
        SleepBtn.onClick.AddListener(SleepPanelmanager.SleepPanelctrl.Sleep);
        CmBtn.onClick.AddListener(SleepPanelmanager.SleepPanelctrl.CmDream);
        QmBtn.onClick.AddListener(SleepPanelmanager.SleepPanelctrl.QmDream);
        FtBtn.onClick.AddListener(SleepPanelmanager.SleepPanelctrl.FtDream);
        LcBtn.onClick.AddListener(SleepPanelmanager.SleepPanelctrl.LcDream);
    }
}
