/*
 * Resolves the equipment-strengthening panel's widgets and prefabs, and routes its three buttons
 * to the controller held by the IntensifyPanelManager on the same GameObject. Init must run first:
 * it caches the manager, then FindUI fills every field from fixed child paths under Bg, and then
 * EventBind reads those fields and the manager's controller. The view holds no logic of its own.
 * The lists, star rows and value texts it finds are left for the controller to fill.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using LitJson;

public class IntensifyPanelView : MonoBehaviour
{
    public IntensifyPanelManager IntensifyPanelmanager;
    public Button BackBatn;
    public Button SelectBtn;
    public Image Equip;
    public GameObject OptionalEquip;
    public GameObject Content;
    public GameObject IntensifyItem;
    public GameObject PropContent;
    public GameObject StarContent;
    public GameObject OStarContent;
    public GameObject PStarContent;
    public GameObject lvMax;
    public Text AddDataText;
    public GameObject Strong;
    public Text NumberVealue;
    public Text Vealue;
    public Text Ep;
    public Text RateTips;
    public Button IntensifyBtn;
    public GameObject ShowItem;
    public GameObject Grid;

    /// <summary>
    /// EventBind dereferences both the manager and the buttons found by FindUI, so this order is
    /// required. Calling Init a second time would add every listener again, and one click would
    /// then run its handler twice.
    /// </summary>
    public void Init()
    {
        IntensifyPanelmanager = this.gameObject.GetComponent<IntensifyPanelManager>();
        FindUI();
        EventBind();
    }
    public void FindUI()
    {
        BackBatn = transform.Find("Bg/BackBatn").GetComponent<Button>();
        SelectBtn = transform.Find("Bg/SelectBtn").GetComponent<Button>();
        Equip = transform.Find("Bg/Equip").GetComponent<Image>();
        OptionalEquip = transform.Find("Bg/OptionalEquip").gameObject;
        Content = OptionalEquip.transform.Find("Scroll View/Viewport/Content").gameObject;
        // Prefabs taken from Resources are only loaded here, not instantiated. A missing asset
        // leaves the field null rather than throwing.
        IntensifyItem = Resources.Load("IntensifyItem") as GameObject;
        lvMax = transform.Find("Bg/lvMax").gameObject;
        AddDataText = lvMax.transform.Find("AddDataText").GetComponent<Text>();
        Strong = transform.Find("Bg/Strong").gameObject;
        NumberVealue = Strong.transform.Find("Present/NumberVealue").GetComponent<Text>();
        Vealue = Strong.transform.Find("NextLevel/Value").GetComponent<Text>();
        Ep = Strong.transform.Find("Ep").GetComponent<Text>();
        IntensifyBtn = Strong.transform.Find("IntensifyBtn").GetComponent<Button>();
        RateTips = Strong.transform.Find("Tips").GetComponent<Text>();
        PropContent = Strong.transform.Find("Scroll View/Viewport/Content").gameObject;
        ShowItem = Resources.Load("ShowItem") as GameObject;
        Grid = Resources.Load("Grid") as GameObject;
        StarContent = lvMax.transform.Find("StarScroll/Viewport/Content").gameObject;
        OStarContent = Strong.transform.Find("Present/OStar/Viewport/Content").gameObject;
        PStarContent = Strong.transform.Find("NextLevel/PStar/Viewport/Content").gameObject;
    }
    public void EventBind()
    {
        // Each method group binds to the controller instance that exists at this moment. If the
        // controller is replaced later, these buttons still call the old one.
        BackBatn.onClick.AddListener(IntensifyPanelmanager.IntensifyPanelctrl.Back);
        IntensifyBtn.onClick.AddListener(IntensifyPanelmanager.IntensifyPanelctrl.Intensify);
        SelectBtn.onClick.AddListener(IntensifyPanelmanager.IntensifyPanelctrl.EquipRefresh);
    }
}
