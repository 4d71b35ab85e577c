/*
 * Caches the pack panel's widgets, writes labels and button captions from Tools.StrHin, and loads
 * the Grid and PackPanelItem prefabs. It binds nine buttons to PackPanelctrl. Init then hides
 * PetPack and PackImage, so both start switched off; this has to follow FindUI because both fields
 * are null before it.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class PackPanelView : MonoBehaviour
{
	//类
	public PackPanelManager PackPanelmanager;
	

	//变量
	public GameObject Content;
	public GameObject Grid;
	public GameObject PackPanelItem;
	public Button UseBtn;
	public Button SplitBtn;
	public Button CancelBtn;
	public Button TidyBtn;
	public Button BackBtn;
	public Button ShutBtn;
	public Button ShortcutA;
	public Button ShortcutB;
	public GameObject PetPack;
	public GameObject Pet_Prop;
	public GameObject PackImage;
	public Button ProB;
	public Image PackG;
	public Image PetG;

    public void Init() 
	{
		PackPanelmanager = this.gameObject.GetComponent< PackPanelManager >();
		FindUI();
		EventBind();
        // PackImage is already a GameObject, so .gameObject below returns the same object.
        PetPack.SetActive(false);
        PackImage.gameObject.SetActive(false);
    }

	// 查找并获取组件
	public void FindUI()
	{
        // Labels under PetPack are written while it is still active; Init deactivates it only
        // after FindUI returns.
        transform.Find("Bg/Pack/Text").GetComponent<Text>().text = Tools.StrHin(67);
        transform.Find("Bg/PetPack/Bg/Text").GetComponent<Text>().text = Tools.StrHin(86);
        Content = transform.Find("Bg/Pack/Scroll View/Viewport/Content").gameObject;
		// This is the same Grid asset that MakePanelView loads.
		Grid =Resources.Load("Grid") as GameObject;
		PackPanelItem =Resources.Load("PackPanelItem") as GameObject;
		UseBtn = transform.Find("Bg/Pack/UseBtn").GetComponent< Button >();
        UseBtn.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(79);
        SplitBtn = transform.Find("Bg/Pack/SplitBtn").GetComponent< Button >();
        SplitBtn.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(83);
        CancelBtn = transform.Find("Bg/Pack/CancelBtn").GetComponent< Button >();
        CancelBtn.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(81);
        // The field is TidyBtn, but the child it comes from is Bg/Pack/Tidy.
        TidyBtn = transform.Find("Bg/Pack/Tidy").GetComponent< Button >();
        TidyBtn.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(80);
		BackBtn = transform.Find("Bg/Pack/BackBtn").GetComponent< Button >();
		// ShutBtn sits directly under Bg, outside Pack, yet EventBind gives it the same Back
		// handler as BackBtn.
		ShutBtn = transform.Find("Bg/ShutBtn").GetComponent< Button >();
		ShortcutA = transform.Find("Bg/Pack/ShortcutA").GetComponent< Button >();
		ShortcutB = transform.Find("Bg/Pack/ShortcutB").GetComponent< Button >();
		PetPack = transform.Find("Bg/PetPack").gameObject;
		Pet_Prop = transform.Find("Bg/PetPack/Pet_Prop").gameObject;
		PackImage = transform.Find("Bg/Pack/PackImage").gameObject;
		ProB = transform.Find("Bg/Pack/ProB").GetComponent< Button >();
		PackG = transform.Find("Bg/PackG").GetComponent< Image >();
		PetG = transform.Find("Bg/PetG").GetComponent< Image >();
		
	}

    // 绑定UI事件 和 游戏数据绑定
    public void EventBind()
	{
		BackBtn.onClick.AddListener(PackPanelmanager.PackPanelctrl.Back);
		CancelBtn.onClick.AddListener(PackPanelmanager.PackPanelctrl.CancelBtn);
		// SplitBtn is bound to the controller's Resolution.
		SplitBtn.onClick.AddListener(PackPanelmanager.PackPanelctrl.Resolution);
		UseBtn.onClick.AddListener(PackPanelmanager.PackPanelctrl.Use);
		TidyBtn.onClick.AddListener(PackPanelmanager.PackPanelctrl.Tidy);
		// A lambda is needed to pass an argument: ShortcutA calls Shortcut(1) and ShortcutB calls
		// Shortcut(0).
		ShortcutA.onClick.AddListener(() => PackPanelmanager.PackPanelctrl.Shortcut(1));
		ShortcutB.onClick.AddListener(() => PackPanelmanager.PackPanelctrl.Shortcut(0));
		// ProB opens nothing itself; it only calls the controller's JiePanel.
		ProB.onClick.AddListener(PackPanelmanager.PackPanelctrl.JiePanel);
		ShutBtn.onClick.AddListener(PackPanelmanager.PackPanelctrl.Back);
	}
}
