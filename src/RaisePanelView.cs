/*
 * Sets up a raise panel: Init takes the RaisePanelManager from this GameObject, FindUI finds two
 * image-and-count pairs, the labels and two buttons, fixing the title and the raise button's label
 * from Tools.StrHin, and EventBind routes back and raise clicks to the manager's controller.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class RaisePanelView : MonoBehaviour
{
    public RaisePanelManager RaisePanelmanager;
    public Image OutP;
    public Image InP;
    public Text Title;
    public Text Name;
    public Text Time;
    public Text OutPNum;
    public Text InPNum;
    public Text Ep;
    public Text RaiseName;
    public Button Raise;
    public Button BackBtn;
    public void Init()
    {
        RaisePanelmanager = this.gameObject.GetComponent<RaisePanelManager>();
        //组件查找
        FindUI();
        //事件绑定
        EventBind();
    }
    //组件查找
    public void FindUI()
    {
        // OutP and InP are the Image children of the Bg/OutP and Bg/InP nodes, while OutPNum and
        // InPNum are the Text siblings under those same nodes.
        OutP = transform.Find("Bg/OutP/Image").GetComponent<Image>();
        InP = transform.Find("Bg/InP/Image").GetComponent<Image>();
        Title = transform.Find("Bg/Title").GetComponent<Text>();
        Title.text = Tools.StrHin(77);
        Name = transform.Find("Bg/Name").GetComponent<Text>();
        Time = transform.Find("Bg/Time").GetComponent<Text>();
        Ep = transform.Find("Bg/Ep").GetComponent<Text>();
        // The raise button is looked up at Bg/RaiesBtn; the path must match the hierarchy name
        // exactly or Find returns null.
        Raise = transform.Find("Bg/RaiesBtn").GetComponent<Button>();
        BackBtn = transform.Find("Bg/BackBtn").GetComponent<Button>();
        // RaiseName is the raise button's own label, so it can only be found after Raise is
        // assigned.
        RaiseName = Raise.transform.Find("Text").GetComponent<Text>();
        RaiseName.text = Tools.StrHin(603);
        OutPNum = transform.Find("Bg/OutP/Text").GetComponent<Text>();
        InPNum = transform.Find("Bg/InP/Text").GetComponent<Text>();
    }
    //事件绑定
    public void EventBind()
    {
        BackBtn.onClick.AddListener(RaisePanelmanager.RaisePanelctrl.Back);
        Raise.onClick.AddListener(RaisePanelmanager.RaisePanelctrl.Raise);
    }
}
