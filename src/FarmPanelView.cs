/*
 * Collects the farm panel's buttons, labels, material and progress images and the DesObj
 * sub-panel, and loads three prefabs from Resources. It then hooks four buttons to the controller
 * on the sibling FarmPanelManager. Init takes the manager before FindUI and EventBind, because the
 * bindings dereference FarmPanelmanager.FarmPanelctrl; calling EventBind on its own, before Init,
 * would throw.
 */
using UnityEngine;
using UnityEngine.UI;

public class FarmPanelView : MonoBehaviour
{
	public FarmPanelManager FarmPanelmanager;
	public Button BackBtn;
	public Button SelectBtn;
	public Text NameText;
	public Text NumberText;
	public Button ProductionBtn;
	public Image MaterialsOne;
	public Image MaterialsTwo;
	public Image MaterialsThree;
	public Image CountDown;
	public Image JD;
	public Image Artifact;
	public GameObject DesObj;
	public Button ReturnBtn;
	public GameObject Content;
	public GameObject Grid;
	public GameObject MakeItem;
	public GameObject ShowItem;
	public Button AddBtn;
	public Button SubtractBtn;
	public Text LTime;
	public Text PFtips;
	public Text CostEp;
	public void Init()
	{
		FarmPanelmanager = gameObject.GetComponent<FarmPanelManager>();
		FindUI();
		EventBind();
	}

	public void FindUI()
	{
		BackBtn = transform.Find("Bg/BackBtn").GetComponent<Button>();
		AddBtn = transform.Find("Bg/AddBtn").GetComponent<Button>();
		SubtractBtn = transform.Find("Bg/SubtractBtn").GetComponent<Button>();
		SelectBtn = transform.Find("Bg/SelectBtn").GetComponent<Button>();
		NameText = transform.Find("Bg/NameText").GetComponent<Text>();
		NumberText = transform.Find("Bg/NumberText").GetComponent<Text>();
		ProductionBtn = transform.Find("Bg/ProductionBtn").GetComponent<Button>();
		MaterialsOne = transform.Find("Bg/MaterialsOne").GetComponent<Image>();
		MaterialsTwo = transform.Find("Bg/MaterialsTwo").GetComponent<Image>();
		MaterialsThree = transform.Find("Bg/MaterialsThree").GetComponent<Image>();
		CountDown = transform.Find("Bg/CountDown").GetComponent<Image>();
		JD = transform.Find("Bg/JD").GetComponent<Image>();
		Artifact = transform.Find("Bg/Artifact").GetComponent<Image>();
		DesObj = transform.Find("Bg/DesObj").gameObject;
		// ReturnBtn and Content are searched relative to DesObj, so they depend on the DesObj
		// path. ReturnBtn is bound to BackTwo, not to the Back handler that BackBtn uses.
		ReturnBtn = DesObj.transform.Find("ReturnBtn").GetComponent<Button>();
		Content = DesObj.transform.Find("Scroll View/Viewport/Content").gameObject;
		Grid = Resources.Load("Grid") as GameObject;
		MakeItem = Resources.Load("MakeItem") as GameObject;
		// ShowItem holds the prefab named FarmItem, not one named ShowItem, so renaming that asset
		// means changing this string too.
		ShowItem = Resources.Load("FarmItem") as GameObject;
		LTime = transform.Find("Bg/LTime").GetComponent<Text>();
		PFtips = transform.Find("Bg/PFtips").GetComponent<Text>();
		CostEp = transform.Find ("Bg/CostEp").GetComponent<Text> ();
	}
	public void EventBind()
	{
		BackBtn.onClick.AddListener(FarmPanelmanager.FarmPanelctrl.Back);
		ReturnBtn.onClick.AddListener(FarmPanelmanager.FarmPanelctrl.BackTwo);
		// SelectBtn runs the controller's Refresh, and ProductionBtn runs ProductionMake.
		SelectBtn.onClick.AddListener(FarmPanelmanager.FarmPanelctrl.Refresh);
		ProductionBtn.onClick.AddListener(FarmPanelmanager.FarmPanelctrl.ProductionMake);
	}
}
