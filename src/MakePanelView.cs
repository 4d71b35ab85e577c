/*
 * Fills the panel's widget fields and wires its buttons. Init gets the MakePanelManager on the
 * same GameObject. FindUI looks up each child by path under Bg or DesObj and loads the Grid,
 * MakeItem and ShowItem prefabs from Resources. EventBind then hands each button click to a method
 * on the manager's MakePanelctrl. The order is fixed: EventBind reads the manager and the button
 * fields, so both earlier steps must run first.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class MakePanelView : MonoBehaviour
{
	//类
	public MakePanelManager MakePanelmanager;
	

	//变量
	public Button BackBtn;
	public Button SelectBtn;
	public Text PFtips;
	public Text NameText;
	public Text NumberText;
	public Button ProductionBtn;
	public Image MaterialsOne;
	public Image MaterialsTwo;
	public Image MaterialsThree;
	public Image MaterialsFour;
	public Image CountDown;
	public Image JD;
	public Image Artifact;
	public GameObject DesObj;
	public Button ReturnBtn;
	public GameObject Content;
	public GameObject Grid;
	public GameObject MakeItem;
    public GameObject ShowItem;
    public GameObject ShowText;
    public Button AddBtn;
	public Button SubtractBtn;
	public Text LTime;
	public Text CosEp;


    public void Init() 
	{
		// GetComponent searches only this GameObject, so MakePanelManager must be attached beside
		// this view or EventBind fails when it reads MakePanelctrl.
		MakePanelmanager = this.gameObject.GetComponent< MakePanelManager >();
		FindUI();
		EventBind();
	}

	// 查找并获取组件
	public void FindUI()
	{
		// Paths are relative to this transform; if a child is renamed or moved, Find returns null
		// and the chained GetComponent throws a NullReferenceException.
		BackBtn = transform.Find("Bg/BackBtn").GetComponent< Button >();
		AddBtn = transform.Find("Bg/AddBtn").GetComponent<Button>();
        SubtractBtn = transform.Find("Bg/SubtractBtn").GetComponent<Button>();
        SelectBtn = transform.Find("Bg/SelectBtn").GetComponent< Button >();
		NameText = transform.Find("Bg/NameText").GetComponent< Text >();
		NumberText = transform.Find("Bg/NumberText").GetComponent< Text >();
		ProductionBtn = transform.Find("Bg/ProductionBtn").GetComponent< Button >();
		MaterialsOne = transform.Find("Bg/MaterialsOne").GetComponent< Image >();
		MaterialsTwo = transform.Find("Bg/MaterialsTwo").GetComponent< Image >();
		MaterialsThree = transform.Find("Bg/MaterialsThree").GetComponent< Image >();
		MaterialsFour = transform.Find("Bg/MaterialsFour").GetComponent< Image >();
		CountDown = transform.Find("Bg/CountDown").GetComponent< Image >();
		JD = transform.Find("Bg/JD").GetComponent< Image >();
		Artifact = transform.Find("Bg/Artifact").GetComponent< Image >();
		DesObj = transform.Find("Bg/DesObj").gameObject;
		// ReturnBtn and Content are looked up under DesObj rather than Bg, so DesObj has to be
		// assigned first.
		ReturnBtn = DesObj.transform.Find("ReturnBtn").GetComponent< Button >();
		Content = DesObj.transform.Find("Scroll View/Viewport/Content").gameObject;
		//配方
		Grid =Resources.Load("Grid") as GameObject;
        // Resources.Load returns the prefab asset, not a scene instance; the as cast leaves the
        // field null if the asset is missing or is not a GameObject.
        MakeItem = Resources.Load("MakeItem") as GameObject;
        ShowItem = Resources.Load("ShowItem") as GameObject;
        LTime = transform.Find("Bg/LTime").GetComponent<Text>();
        CosEp = transform.Find("Bg/CosEp").GetComponent<Text>();
        PFtips = transform.Find("Bg/PFtips").GetComponent<Text>();

    }

    // 绑定UI事件 和 游戏数据绑定
    public void EventBind()
	{
		
		// Each AddListener adds another listener, so running EventBind twice would make every
		// click call its handler twice; Init calls it once.
		BackBtn.onClick.AddListener(MakePanelmanager.MakePanelctrl.Back);
		ReturnBtn.onClick.AddListener(MakePanelmanager.MakePanelctrl.BackTwo);
		SelectBtn.onClick.AddListener(MakePanelmanager.MakePanelctrl.SelectBtn);
		ProductionBtn.onClick.AddListener(MakePanelmanager.MakePanelctrl.ProductionMake);
		AddBtn.onClick.AddListener(MakePanelmanager.MakePanelctrl.ADD);
        SubtractBtn.onClick.AddListener(MakePanelmanager.MakePanelctrl.Subtract);
    }
}
