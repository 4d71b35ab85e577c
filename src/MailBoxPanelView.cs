/*
 * Sets up the mail list panel: it finds the widgets and the MailItem prefab, sets the tip and
 * title texts, and wires Back to the MailBoxPanelManager's controller.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MailBoxPanelView : MonoBehaviour
{
    public MailBoxPanelManager MailBoxPanelmanager;
    public Text Title;
    public GameObject MailBox;
    public GameObject Mail;
    public Button BackBtn;
    public Text Tips;

    public void Init()
    {
        MailBoxPanelmanager = this.gameObject.GetComponent<MailBoxPanelManager>();
        FindUI();
        EventBind();
    }

    public void FindUI()
    {
        BackBtn = transform.Find("Bg/BackBtn").GetComponent<Button>();
        Title = transform.Find("Bg/Image/Title").GetComponent<Text>();
        // MailBox is the container under Bg/Mail. Mail is the prefab, loaded but not instantiated
        // here.
        MailBox = transform.Find("Bg/Mail").gameObject;
        Mail = Resources.Load("MailItem") as GameObject;
        Tips = transform.Find("Bg/Tips").GetComponent<Text>();
        Tips.text = Tools.StrHin(690);
    }
    public void EventBind()
    {
        Title.text = Tools.StrHin(65);
        BackBtn.onClick.AddListener(MailBoxPanelmanager.MailBoxPanelctrl.Back);
    }
}
