/*
 * Sets up the Rec panel: Init takes the RecPanelManager from this GameObject, FindUI locates the
 * buttons, labels and the Work node, loads the RecItem prefab into Prop and fills three fixed
 * texts from Tools.StrHin, and EventBind routes back and RecBtn clicks to the controller's Back
 * and RecNpc.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class RecPanelView : MonoBehaviour
{
    public RecPanelManager RecPanelmanager;
    public Text Title;
    public GameObject Work;
    public GameObject Prop;
    public Button BackBtn;
    public Button RecBtn;
    public Text Tips;

    public Text PGold;
    public Text Name;
    public Text Gold;
    public void Init()
    {
        RecPanelmanager = this.gameObject.GetComponent<RecPanelManager>();
        //组件查找
        FindUI();
        //事件绑定
        EventBind();
    }
    public void FindUI() 
	{
        BackBtn = transform.Find("Bg/BackBtn").GetComponent<Button>();
        RecBtn = transform.Find("Bg/RecBtn").GetComponent<Button>();
        RecBtn.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(93);
        Work = transform.Find("Bg/Work").gameObject;
        // Prop holds the RecItem prefab template, not a scene object, so it is null if that
        // resource does not load as a GameObject.
        this.Prop = Resources.Load("RecItem") as GameObject;
        Title = transform.Find("Bg/Image/Title").GetComponent<Text>();
        Title.text = Tools.StrHin(93);
        Tips = transform.Find("Bg/Image/Tips").GetComponent<Text>();
        Tips.text = Tools.StrHin(751);
        PGold = transform.Find("Bg/Image/PGold").GetComponent<Text>();
        Name = transform.Find("Bg/Image/Name").GetComponent<Text>();
        Gold = transform.Find("Bg/Gold").GetComponent<Text>();
    }
    public void EventBind()
    {
        BackBtn.onClick.AddListener(RecPanelmanager.RecPanelctrl.Back);
        RecBtn.onClick.AddListener(RecPanelmanager.RecPanelctrl.RecNpc);
    }
}
