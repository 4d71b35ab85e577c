/*
 * Finds the equip panel's title, tips, three buttons and three scroll contents, loads the
 * EquipItem prefab, and binds BackBtn to the controller on the sibling EquipPanelManager. Init
 * must run before other code reads these fields.
 */
using UnityEngine;
using UnityEngine.UI;

public class EquipPanelView : MonoBehaviour
{
	public EquipPanelManager EquipPanelmanager;
	public Text Title;
	public Text Tips;
	public Button BackBtn;
	public Button EquipBtn;
	public Button ClothingBtn;
	public Button MostBtn;
	public GameObject ScrollView;
	public GameObject AContent;
	public GameObject BContent;
	public GameObject CContent;
	public GameObject EquipItem;
	public void Init()
	{
		EquipPanelmanager = gameObject.GetComponent<EquipPanelManager>();
		FindUI();
		EventBind();
	}

	public void FindUI()
	{
		// Each lookup assumes its path exists; Transform.Find returns null otherwise, and the
		// following GetComponent call then throws.
		BackBtn = transform.Find("Bg/BackBtn").GetComponent<Button>();
		Title = transform.Find("Bg/Image/Text").GetComponent<Text>();
		Title.text = Tools.StrHin( 54 );
		Tips = transform.Find("Bg/Image/Tips").GetComponent<Text>();
		Tips.text = Tools.StrHin( 663 );
		EquipBtn = transform.Find("Bg/EquipBtn").GetComponent<Button>();
		ClothingBtn = transform.Find("Bg/ClothingBtn").GetComponent<Button>();
		MostBtn = transform.Find("Bg/MostBtn").GetComponent<Button>();
		// ScrollView points only at the AView object, while the three Content fields come from
		// AView, BView and CView separately.
		ScrollView = transform.Find("Bg/AView").gameObject;
		AContent = transform.Find("Bg/AView/Viewport/Content").gameObject;
		BContent = transform.Find("Bg/BView/Viewport/Content").gameObject;
		CContent = transform.Find("Bg/CView/Viewport/Content").gameObject;
		EquipItem = Resources.Load("EquipItem") as GameObject;
	}
	public void EventBind()
	{
		BackBtn.onClick.AddListener(EquipPanelmanager.EquipPanelctrl.Back);
	}
}
