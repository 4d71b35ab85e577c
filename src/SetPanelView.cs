/*
 * Drives the settings screen. Init takes the sibling SetPanelManager, finds the buttons, sliders
 * and texts under Bg, and binds them to SetPanelctrl. Only then does it call Refresh, so the
 * controller runs against a fully wired panel. Quit and Day get their captions from Tools.StrHin
 * during FindUI, while EffText is only looked up.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetPanelView : MonoBehaviour
{
    public SetPanelManager SetPanelmanager;
    public Button BackBtn;
    public Button ResetBtn;
    public Button EffBtn;
    public Button Quit;
    public Button Day;
    public Slider MusicSlider;
    public Slider SoundSlider;
    public Slider LightSlider;
    public Text EffText;
    public Text DayText;

    // 初始化
    public void Init()
    {
        SetPanelmanager = this.gameObject.GetComponent<SetPanelManager>();
        FindUI();
        EventBind();
        SetPanelmanager.SetPanelctrl.Refresh();
    }

    // 查找UI组件
    public void FindUI()
    {
        BackBtn = transform.Find("Bg/BackBtn").GetComponent<Button>();
        ResetBtn = transform.Find("Bg/ResetBtn").GetComponent<Button>();
        MusicSlider = transform.Find("Bg/MusicSlider").GetComponent<Slider>();
        LightSlider = transform.Find("Bg/LightSlider").GetComponent<Slider>();
        SoundSlider = transform.Find("Bg/SoundSlider").GetComponent<Slider>();
        EffBtn = transform.Find("Bg/EffBtn").GetComponent<Button>();
        // EffText and DayText are the label children of EffBtn and Day, and they are kept as
        // fields. The Quit label, by contrast, is set once and not stored.
        EffText = EffBtn.transform.Find("Text").GetComponent<Text>();
        Quit = transform.Find("Bg/Quit").GetComponent<Button>();
        Quit.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(693);
        Day = transform.Find("Bg/Day").GetComponent<Button>();
        DayText = Day.transform.Find("Text").GetComponent<Text>();
        DayText.text = Tools.StrHin(746);
    }


    // 绑定事件
    public void EventBind()
    {
        BackBtn.onClick.AddListener(SetPanelmanager.SetPanelctrl.Back);
        ResetBtn.onClick.AddListener(SetPanelmanager.SetPanelctrl.GoHome);
        // The slider's new value is dropped, because the controller methods take no argument. Each
        // change just calls MusicSlider, SoundSlider or LightSlider on SetPanelctrl.
        MusicSlider.onValueChanged.AddListener(value =>
        {
            SetPanelmanager.SetPanelctrl.MusicSlider();
        });
        SoundSlider.onValueChanged.AddListener(value =>
        {
            SetPanelmanager.SetPanelctrl.SoundSlider();
        });
        LightSlider.onValueChanged.AddListener(value =>
        {
            SetPanelmanager.SetPanelctrl.LightSlider();
        });
        EffBtn.onClick.AddListener(SetPanelmanager.SetPanelctrl.SetEff);
        Quit.onClick.AddListener(SetPanelmanager.SetPanelctrl.Quit);
        Day.onClick.AddListener(SetPanelmanager.SetPanelctrl.Day);
    }
}
