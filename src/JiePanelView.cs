/*
 * Finds the panel's back button, confirm button and four texts, wires the buttons to Back and
 * EnterOk on the JiePanelManager's controller, and then sets three fixed labels.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using LitJson;

public class JiePanelView : MonoBehaviour
{
    public JiePanelManager JiePanelmanager;

    public Button BackBtn;
    public Button OBtn;
    public Text ShowTips;
    public Text NumTips;
    public Text Title;
    public Text Dan;

    public void Init()
    {
        JiePanelmanager = this.gameObject.GetComponent<JiePanelManager>();
        FindUI();
        EventBind();
        // These labels are written only after FindUI has filled Title, OBtn and Dan. ShowTips and
        // NumTips are located but get no text here.
        Title.text = Tools.StrHin(74);
        OBtn.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(603);
        Dan.text = Tools.StrHin(108);
    }
    public void FindUI() 
    {
        BackBtn = transform.Find("Bg/BackBtn").GetComponent<Button>();
        OBtn = transform.Find("Bg/OBtn").GetComponent<Button>();
        ShowTips = transform.Find("Bg/ShowTips").GetComponent<Text>();
        NumTips = transform.Find("Bg/NumTips").GetComponent<Text>();
        Title= transform.Find("Bg/Image/Title").GetComponent<Text>();
        Dan = transform.Find("Bg/Text").GetComponent<Text>();
    }

    public void EventBind()
    {
        BackBtn.onClick.AddListener(JiePanelmanager.JiePanelctrl.Back);
        OBtn.onClick.AddListener(JiePanelmanager.JiePanelctrl.EnterOk);
    }
}
