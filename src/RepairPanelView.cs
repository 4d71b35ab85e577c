/*
 * Sets up a repair panel with a nested DesObj view: Init takes the RepairPanelManager, FindUI
 * resolves the main labels, images and buttons plus DesObj's return button and scroll Content and
 * loads the Grid and RepairItem prefabs, and EventBind sends the four buttons to the controller.
 * BackBtn calls Back, ReturnBtn inside DesObj calls BackTwo, SelectBtn calls Refresh and RepairBtn
 * calls Repair.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class RepairPanelView : MonoBehaviour
{
    public RepairPanelManager RepairPanelmanager;
    public Button BackBtn;
    public Button SelectBtn;
    public Button RepairBtn;
    public Text NameText;
    public Text NowDp;
    public Text Tips;
    public Image CountDown;
    public Image JD;
    public Image Artifact;


    public GameObject DesObj;
    public Button ReturnBtn;
    public GameObject Content;
    public GameObject Grid;
    public GameObject RepairItem;
    public void Init()
    {
        RepairPanelmanager = this.gameObject.GetComponent<RepairPanelManager>();
        //组件查找
        FindUI();
        //事件绑定
        EventBind();

    }
    //组件查找
    public void FindUI()
    {
        BackBtn = transform.Find("Bg/BackBtn").GetComponent<Button>();
        SelectBtn = transform.Find("Bg/SelectBtn").GetComponent<Button>();
        RepairBtn = transform.Find("Bg/RepairBtn").GetComponent<Button>();
        NameText = transform.Find("Bg/NameText").GetComponent<Text>();
        NowDp = transform.Find("Bg/NowDp").GetComponent<Text>();
        Tips = transform.Find("Bg/Tips").GetComponent<Text>();
        CountDown = transform.Find("Bg/CountDown").GetComponent<Image>();
        JD = transform.Find("Bg/JD").GetComponent<Image>();
        Artifact = transform.Find("Bg/Artifact").GetComponent<Image>();

        DesObj = transform.Find("Bg/DesObj").gameObject;
        // ReturnBtn and Content are searched from DesObj, so their paths are relative to Bg/DesObj
        // and DesObj must be found first.
        ReturnBtn = DesObj.transform.Find("ReturnBtn").GetComponent<Button>();
        Content = DesObj.transform.Find("Scroll View/Viewport/Content").gameObject;
        // Grid loads by the same resource name as in PrayPanelView, so both panels use one prefab.
        Grid = Resources.Load("Grid") as GameObject;
        RepairItem = Resources.Load("RepairItem") as GameObject;
    }
    //事件绑定
    public void EventBind()
    {
        BackBtn.onClick.AddListener(RepairPanelmanager.RepairPanelctrl.Back);
        ReturnBtn.onClick.AddListener(RepairPanelmanager.RepairPanelctrl.BackTwo);
        SelectBtn.onClick.AddListener(RepairPanelmanager.RepairPanelctrl.Refresh);
        RepairBtn.onClick.AddListener(RepairPanelmanager.RepairPanelctrl.Repair);
    }
}
