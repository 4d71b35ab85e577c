using UnityEngine;
using UnityEngine.UI;

public class WhiteToPanelView : MonoBehaviour
{
    public WhiteToPanelManager WhiteToPanelmanager;
    public Button BackBtn;
    public Button EnterBtn;
    public InputField InputFieldId;
    public InputField InputFieldNumber;

    // 初始化
    public void Init()
    {
        WhiteToPanelmanager = this.gameObject.GetComponent<WhiteToPanelManager>();
        FindUI();
        EventBind();
    }

    // 查找UI组件
    public void FindUI()
    {
        BackBtn = transform.Find("Bg/BackBtn").GetComponent<Button>();
        EnterBtn = transform.Find("Bg/EnterBtn").GetComponent<Button>();
        InputFieldId = transform.Find("Bg/InputFieldId").GetComponent<InputField>();
        InputFieldNumber = transform.Find("Bg/InputFieldNumber").GetComponent<InputField>();
    }

    // 绑定事件
    public void EventBind()
    {
        BackBtn.onClick.AddListener(WhiteToPanelmanager.WhiteToPanelctrl.Back);
        EnterBtn.onClick.AddListener(WhiteToPanelmanager.WhiteToPanelctrl.EnterBtn);
    }
}
