/*
 * Finds three buttons, an item icon, count and price labels and a title, sets the title and two
 * captions from Tools.StrHin, and sends the buttons to Back, Serving and GoRefuse on the
 * controller.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class NpcRequirePanelView : MonoBehaviour
{
	//类
	public NpcRequirePanelManager NpcRequirePanelmanager;
	

	//变量
	public Button EnterBtn;
	public Button BackBtn;
	/// <summary>
	/// Back and BackBtn are different objects: Back is Bg/Back and calls the controller's Back,
	/// while BackBtn is Bg/BackBtn and calls GoRefuse.
	/// </summary>
	public Button Back;
	public Image Icon;
	public Text Number;
	public Text PriceText;
	public Text Title;

	


    public void Init() 
	{
		NpcRequirePanelmanager = this.gameObject.GetComponent< NpcRequirePanelManager >();
		FindUI();
		EventBind();
	}

	// 查找并获取组件
	public void FindUI()
	{
		EnterBtn = transform.Find("Bg/EnterBtn").GetComponent< Button >();
		BackBtn = transform.Find("Bg/BackBtn").GetComponent< Button >();
		Back = transform.Find("Bg/Back").GetComponent< Button >();
		Icon = transform.Find("Bg/Prop/Icon").GetComponent< Image >();
		Number = transform.Find("Bg/Prop/Number").GetComponent< Text >();
		PriceText = transform.Find("Bg/PriceText").GetComponent< Text >();
		Title = transform.Find("Bg/Image/Text").GetComponent< Text >();
        // These captions are written inside FindUI, right after Title and the buttons are found,
        // so they need nothing from EventBind.
        Title.text= Tools.StrHin(64);
        // EnterBtn gets the same Tools.StrHin string as the confirm button in
        // NewPasswrodPanelView.
        EnterBtn.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(603);
        BackBtn.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(577);
		
	}

    // 绑定UI事件 和 游戏数据绑定
    public void EventBind()
	{
		Back.onClick.AddListener(NpcRequirePanelmanager.NpcRequirePanelctrl.Back);
		EnterBtn.onClick.AddListener(NpcRequirePanelmanager.NpcRequirePanelctrl.Serving);
		BackBtn.onClick.AddListener(NpcRequirePanelmanager.NpcRequirePanelctrl.GoRefuse);
	}
}
