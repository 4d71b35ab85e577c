/*
 * Sets up the facility-building screen, whose controller lives on BuildPanelManager. Init caches
 * the goods list, type-button list, selected-object button box and build area, loads four prefabs
 * from Resources and binds the back button. It then calls Refresh with the selected-object box
 * already hidden and the build area still active, hiding the build area only afterwards.
 */
using UnityEngine;
using UnityEngine.UI;

//设施界面视图

public class BuildPanelView : MonoBehaviour
{
    [HideInInspector]
    public BuildPanelManager BuildPanelmanager;

    [HideInInspector]
    public GameObject Content;//商品列表

    [HideInInspector]
    public GameObject BtnContent;//物品按钮类型列表

    [HideInInspector]
    public GameObject BtnItem;//按钮预制

    [HideInInspector]
    public GameObject GoodsItem;//商品预制
    [HideInInspector]
    public Button BackBtn;//返回按钮
    [HideInInspector]
    public GameObject ObjBtnBox;//选中物体的按钮区
    [HideInInspector]
    public GameObject BodyBtnItem;//选中物体的按钮Item
    [HideInInspector]
    public Text TipsY;//提示
    [HideInInspector]
    public Text TipsD;//提示

    [HideInInspector]
    public GameObject materials;//建筑材料组件
    /// <summary>
    /// Public and not hidden, so its value can be set in the Inspector; it starts true.
    /// </summary>
    public bool isMouseDown=true;

    [HideInInspector]
    public GameObject Prop;//道具预制
    [HideInInspector]
    public GameObject Build;//当前建造的

    public void Init()
    {
        BuildPanelmanager = this.gameObject.GetComponent<BuildPanelManager>();
        FindUI();
        EventBind();
        ObjBtnBox.gameObject.SetActive(false);
        BuildPanelmanager.BuildPanelctrl.Refresh();
        Build.gameObject.SetActive(false);
    }
    public void FindUI()//获取资源
    {
        // Captions are written by path during lookup, so these children must exist or Init stops
        // with a NullReferenceException.
        this.transform.Find("Bg/Image/Text").GetComponent<Text>().text = Tools.StrHin(87);
        this.transform.Find("Bg/Build/Title").GetComponent<Text>().text = Tools.StrHin(88);
        BackBtn = this.transform.Find("Bg/BackBtn").GetComponent<Button>();
        Content = this.transform.Find("Bg/GoodsView/Viewport/Content").gameObject;
        BtnContent = this.transform.Find("Bg/Scroll View/Viewport/BtnContent").gameObject;
        BtnItem = Resources.Load("BtnItem") as GameObject;
        GoodsItem = Resources.Load("GoodsItem") as GameObject;
        ObjBtnBox = this.transform.Find("Bg/ObjBtnBox").gameObject;
        BodyBtnItem = Resources.Load("BodyBtnItem") as GameObject;
        // materials is a child of Bg/Build, so hiding Build in Init also hides it.
        materials = this.transform.Find("Bg/Build/materials").gameObject;
        Build = this.transform.Find("Bg/Build").gameObject;
        // The field is named Prop but the asset is BuildProp; a mismatch with the asset name
        // leaves the field null without an error here.
        Prop = Resources.Load("BuildProp") as GameObject;

        TipsY = this.transform.Find("Bg/TipsY").GetComponent<Text>();
        TipsY.text=Tools.StrHin(671);
        TipsD = this.transform.Find("Bg/TipsD").GetComponent<Text>();
        TipsD.text = Tools.StrHin(672);
    }
    public void EventBind()//绑定事件
    {
        this.BackBtn.onClick.AddListener(BuildPanelmanager.BuildPanelctrl.Back);
    }

}
