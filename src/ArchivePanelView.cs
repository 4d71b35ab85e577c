/*
 * Sets up the save-slot screen: Init fetches the ArchivePanelManager, caches controls and
 * localized captions, and binds the return and start buttons. It then records several scene
 * objects on the UiManager singleton, calls Tools.Allocation and starts the music through the
 * controller.
 */
using UnityEngine;
using UnityEngine.UI;

public class ArchivePanelView : MonoBehaviour
{
    [HideInInspector]
    public ArchivePanelManager ArchivePanelmanager;
    [HideInInspector]
    public Button ReturnBtn;//返回
    [HideInInspector]
    public Button StarGameBtn;//开始游戏
    [HideInInspector]
    public GameObject Content;//存档列表容器
    [HideInInspector]
    public GameObject ArchiveItem;//存档容器
    [HideInInspector]
    public Text Title;//你的账号
    [HideInInspector]
    public Text Tips;//小提示
    public void Init()
    {
        ArchivePanelmanager = this.gameObject.GetComponent<ArchivePanelManager>();
        FindUI();
        EventBind();
        // GameObject.Find matches by exact name among active objects only, so an inactive or
        // renamed object leaves the UiManager field null.
        UiManager._Instance.GroundGrid = GameObject.Find("GroundGrid");
        UiManager._Instance.Ground = GameObject.Find("Ground");
        UiManager._Instance.GameMap = GameObject.Find("GameMap");
        UiManager._Instance.Directionallight = GameObject.Find("Directional light");
        
        Tools.Allocation();
        ArchivePanelmanager.ArchivePanelctrl.PlayMusic();
    }
    public void FindUI()//UI父字节点
    {
        ReturnBtn = this.transform.Find("Bg/ReturnBtn").GetComponent<Button>();
        // Captions come from Tools.StrHin by numeric id, and each button's label is its child
        // named Text.
        ReturnBtn.transform.Find("Text").GetComponent<Text>().text= Tools.StrHin(634);
        StarGameBtn = this.transform.Find("Bg/StarGameBtn").GetComponent<Button>();
        StarGameBtn.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(633); 
        Content = this.transform.Find("Bg/Scroll View/Viewport/Content").gameObject;
        // Prefab template for a save slot, loaded from Resources; null if the asset is missing.
        ArchiveItem = Resources.Load("ArchiveItem") as GameObject;
        Title= this.transform.Find("Bg/Back/Text").GetComponent<Text>();
        Title.text= Tools.StrHin(72); 
        Tips = this.transform.Find("Bg/Tips").GetComponent<Text>();
        Tips.text=Tools.StrHin(635);

    }
    public void EventBind()//绑定事件
    {
        ReturnBtn.onClick.AddListener(ArchivePanelmanager.ArchivePanelctrl.Back);
        StarGameBtn.onClick.AddListener(ArchivePanelmanager.ArchivePanelctrl.StarGame);
    }
}
