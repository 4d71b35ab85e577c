/*
 * Drives the update screen. Init takes the sibling UpdatePanelManager, finds the enter and Tuan
 * buttons, the Bg/Image group and the QdText nested two images deep, and sets QdText from
 * Tools.StrHin(15001). It routes both clicks to UpdatePanelctrl.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpdatePanelView : MonoBehaviour
{
    public UpdatePanelManager UpdatePanelmanager;
    public Button EnterBtn;
    public Button TuanBtn;
    public Image TuanTips;
    public Text QDText;

    // 初始化
    public void Init()
    {
        UpdatePanelmanager = this.gameObject.GetComponent<UpdatePanelManager>();
        FindUI();
        EventBind();
    }

    // 查找UI组件
    public void FindUI()
    {
        EnterBtn = transform.Find("Bg/EnterBtn").GetComponent<Button>();
        TuanBtn = transform.Find("Bg/TuanBtn").GetComponent<Button>();
        // TuanTips is the Bg/Image ancestor of QDText, so deactivating it also hides that text.
        TuanTips = transform.Find("Bg/Image").GetComponent<Image>();
        QDText = transform.Find("Bg/Image/Image/QdText").GetComponent<Text>();
        QDText.text = Tools.StrHin(15001);
    }


    // 绑定事件
    public void EventBind()
    {
        EnterBtn.onClick.AddListener(UpdatePanelmanager.UpdatePanelctrl.EnterBtn);
        TuanBtn.onClick.AddListener(UpdatePanelmanager.UpdatePanelctrl.TuanBtn);
    }
}
