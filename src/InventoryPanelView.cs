/*
 * Finds the inventory panel's widgets, fills its fixed labels from Tools.StrHin, and sends Back
 * and pile-button clicks to the controller behind InventoryPanelManager. Init fetches the manager
 * before FindUI and EventBind, because EventBind reads both the manager and the buttons.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class InventoryPanelView : MonoBehaviour
{
    public InventoryPanelManager InventoryPanelmanager;
    public Text Title;
    public Text Tips;
    public Button BackBtn;
    public GameObject Inventory;
    public GameObject Prop;
    public Button PileBtn;
    public Text PileTips;
    public Text PileNum;

    public void Init()
    {
        InventoryPanelmanager = this.gameObject.GetComponent<InventoryPanelManager>();
        FindUI();
        EventBind();
    }

    public void FindUI() 
    {
        BackBtn = transform.Find("Bg/BackBtn").GetComponent<Button>();
        PileBtn = transform.Find("Bg/Image/PileBtn").GetComponent<Button>();
        // Each text is set inside FindUI, right after its widget is found. PileNum is located but
        // gets no text here.
        PileBtn.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(705);
        Title = transform.Find("Bg/Image/Title").GetComponent<Text>();
        PileTips = transform.Find("Bg/Image/PileTips").GetComponent<Text>();
        PileTips.text = Tools.StrHin(704);
        PileNum = transform.Find("Bg/Image/PileNum").GetComponent<Text>();
        Inventory = transform.Find("Bg/Prop/Viewport/Content").gameObject;
        // Prop is the InventoryItem prefab, loaded but not instantiated. Inventory is the scroll
        // Content under Bg/Prop.
        Prop = Resources.Load("InventoryItem") as GameObject;
        Tips = transform.Find("Bg/Tips").GetComponent<Text>();
        Tips.text = Tools.StrHin(703);
        Title.text = Tools.StrHin(702);
    }

    public void EventBind()
    {
        BackBtn.onClick.AddListener(InventoryPanelmanager.InventoryPanelctrl.Back);
        PileBtn.onClick.AddListener(InventoryPanelmanager.InventoryPanelctrl.PileUp);
    }
}
