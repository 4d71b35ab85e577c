/*
 * Builds a login screen: Init takes the RegisterPanelManager from this GameObject, resolves two
 * input fields and four buttons, binds each button to its controller method, then fills the
 * placeholders and button labels from Tools.StrHin. The label step must follow FindUI because it
 * reads the fields that FindUI assigns.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class RegisterPanelView : MonoBehaviour
{
    public RegisterPanelManager RegisterPanelmanager;
    public Button NewRegBtn;
    public Button TouristBtn;

    public InputField AccountInput;
    public InputField PasswordInput;

    public Button FindBtn;
    public Button RegisterBtn;
    public void Init()
    {
        RegisterPanelmanager = this.gameObject.GetComponent<RegisterPanelManager>();
        //组件查找
        FindUI();
        //事件绑定
        EventBind();
        // Placeholder is the InputField's hint child, which shows only while the field is empty.
        AccountInput.transform.Find("Placeholder").GetComponent<Text>().text = Tools.StrHin(547);
        PasswordInput.transform.Find("Placeholder").GetComponent<Text>().text = Tools.StrHin(548);
        FindBtn.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(643);
        RegisterBtn.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(75);
        NewRegBtn.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(642);
    }
    //组件查找
    public void FindUI()
    {
        TouristBtn = transform.Find("Bg/TouristBtn").GetComponent<Button>();
        NewRegBtn = transform.Find("Bg/NewRegBtn").GetComponent<Button>();
        FindBtn = transform.Find("Bg/FindBtn").GetComponent<Button>();
        RegisterBtn = transform.Find("Bg/RegisterBtn").GetComponent<Button>();
        AccountInput = transform.Find("Bg/AccountInput").GetComponent<InputField>();
        PasswordInput = transform.Find("Bg/PasswordInput").GetComponent<InputField>();
    }
    //事件绑定
    public void EventBind()
	{
        // TouristBtn gets a listener but no label text, unlike the other three buttons.
        TouristBtn.onClick.AddListener(RegisterPanelmanager.RegisterPanelctrl.Enter);
        NewRegBtn.onClick.AddListener(RegisterPanelmanager.RegisterPanelctrl.NewReg);
        FindBtn.onClick.AddListener(RegisterPanelmanager.RegisterPanelctrl.Find);
        RegisterBtn.onClick.AddListener(RegisterPanelmanager.RegisterPanelctrl.Register);
    }
}
