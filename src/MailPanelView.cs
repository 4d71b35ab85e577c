/*
 * Sets up the single-mail view: it finds the sender icon, name, body, gold text and four buttons,
 * labels those buttons, and routes Back, ON, OFF and Del to the MailPanelManager's controller.
 * Init obtains the manager first, because EventBind reads its controller.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MailPanelView : MonoBehaviour
{
    public MailPanelManager MailPanelmanager;
    public Button BackBtn;
    public Text Title;
    public Image HeadIcon;
    public Text MailText;
    public Text Name;
    public Text Text;
    public Text MailGold;
    public Button ON;
    public Button OFF;
    public Button Del;

    public void Init()
    {
        MailPanelmanager = this.gameObject.GetComponent<MailPanelManager>();
        FindUI();
        EventBind();
    }

    public void FindUI()
    {
        // Text is the Bg/Text child and MailGold is the Bg/Gold child. HeadIcon, Name, MailText,
        // Text and MailGold get no content here.
        BackBtn = transform.Find("Bg/BackBtn").GetComponent<Button>();
        Title = transform.Find("Bg/Image/Title").GetComponent<Text>();
        HeadIcon = transform.Find("Bg/HeadIcon").GetComponent<Image>();
        MailText= transform.Find("Bg/MailText").GetComponent<Text>();
        Text = transform.Find("Bg/Text").GetComponent<Text>();
        ON = transform.Find("Bg/ON").GetComponent<Button>();
        OFF = transform.Find("Bg/OFF").GetComponent<Button>();
        Del = transform.Find("Bg/Del").GetComponent<Button>();
        Name = transform.Find("Bg/Name").GetComponent<Text>();
        MailGold = transform.Find("Bg/Gold").GetComponent<Text>();
    }
    public void EventBind()
    {
        // Each button caption comes from that button's child named Text. A button without such a
        // child makes its line throw.
        Title.text = Tools.StrHin(66);
        ON.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(625);
        OFF.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(577);
        Del.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(626);
        BackBtn.onClick.AddListener(MailPanelmanager.MailPanelctrl.Back);
        ON.onClick.AddListener(MailPanelmanager.MailPanelctrl.OnMail);
        OFF.onClick.AddListener(MailPanelmanager.MailPanelctrl.OffMail);
        Del.onClick.AddListener(MailPanelmanager.MailPanelctrl.DelMail);
    }
}
