/*
 * Prepares a rebuild panel: Init takes the ReBuildPanelManager from this GameObject, FindUI
 * locates the buttons, labels and the Container node and loads an item prefab, and EventBind sends
 * back and rebuild clicks to the controller's BackBtn and Repair methods.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class ReBuildPanelView : MonoBehaviour
{
    public ReBuildPanelManager ReBuildPanelmanager;
    public Button ReBuild;
    public Button BackBtn;
    public GameObject Container;
    public GameObject Item;
    public Text BuildName;
    public Text Tips;
    public Text Title;
    public Text Gold;
    public void Init()
    {
        ReBuildPanelmanager = this.gameObject.GetComponent<ReBuildPanelManager>();
        //组件查找
        FindUI();
        //事件绑定
        EventBind();
    }
    //组件查找
    public void FindUI() 
	{
        ReBuild = transform.Find("Bg/ReBuild").GetComponent<Button>();
        BackBtn = transform.Find("Bg/BackBtn").GetComponent<Button>();
        Container = transform.Find("Bg/Container").gameObject;
        BuildName = transform.Find("Bg/BuildName").GetComponent<Text>();
        // Title lives under the Bg/Build node rather than directly under Bg.
        Title = transform.Find("Bg/Build/Title").GetComponent<Text>();
        Tips = transform.Find("Bg/Tips").GetComponent<Text>();
        // Loaded by the resource name RebBuildItem as a prefab template; null if no such
        // GameObject asset exists.
        Item = Resources.Load("RebBuildItem") as GameObject;
        Gold = transform.Find("Bg/Gold").GetComponent<Text>();
    }
    //事件绑定
    public void EventBind()
    {
        BackBtn.onClick.AddListener(ReBuildPanelmanager.ReBuildPanelctrl.BackBtn);
        ReBuild.onClick.AddListener(ReBuildPanelmanager.ReBuildPanelctrl.Repair);
    }
}
