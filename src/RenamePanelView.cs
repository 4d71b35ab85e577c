/*
 * Prepares a rename dialog: Init takes the RenamePanelManager, resolves two buttons, two labels
 * and an input field, binds back and confirm clicks to the controller, then sets the starting
 * texts.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class RenamePanelView : MonoBehaviour
{
    public RenamePanelManager RenamePanelmanager;
    public Button Back;
    public Button Enter;
    public Text Title;
    public Text Tips;
    public InputField NameInputField;
    public void Init()
    {
        RenamePanelmanager = this.gameObject.GetComponent<RenamePanelManager>();
        //组件查找
        FindUI();
        //事件绑定
        EventBind();
        // Assigning text rather than the placeholder fills the input with an editable starting
        // value.
        NameInputField.text = Tools.StrHin(657);
        Title.text = Tools.StrHin(658);
        // The int 100 becomes text through string concatenation, giving the StrHin(659) text, then
        // "100", then the StrHin(106) text.
        Tips.text = Tools.StrHin(659) + 100 + Tools.StrHin(106);
        Enter.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(603);
    }
    //组件查找
    public void FindUI()
    {
        Back = transform.Find("Bg/Back").GetComponent<Button>();
        Enter = transform.Find("Bg/Enter").GetComponent<Button>();
        Title = transform.Find("Bg/Image/Text").GetComponent<Text>();
        Tips = transform.Find("Bg/Text").GetComponent<Text>();
        NameInputField = transform.Find("Bg/NameInputField").GetComponent<InputField>();
    }
    //事件绑定
    public void EventBind()
    {
        Back.onClick.AddListener(RenamePanelmanager.RenamePanelctrl.Back);
        Enter.onClick.AddListener(RenamePanelmanager.RenamePanelctrl.Confirm);
    }
}
