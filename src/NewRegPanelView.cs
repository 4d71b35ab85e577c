/*
 * Finds a form's four inputs, an agreement toggle and three buttons under Bg, then binds Back,
 * Gain and Register to the controller's Back, Get and Register. Once those references are set, it
 * writes the title text from Tools.StrHin.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class NewRegPanelView : MonoBehaviour
{
	//类
	public NewRegPanelManager NewRegPanelmanager;
	

	//变量
	public Button BackBtn;
	public Button GainBtn;
	/// <summary>
	/// The four inputs and the toggle are only cached here; this file attaches no listener to them,
	/// so their values are read elsewhere.
	/// </summary>
	public InputField CellphoneInput;
	public InputField VerifyInput;
	public InputField PasswordInput;
	public InputField EnterPasswordInput;
	public Toggle AgreementToggle;
	public Button RegisterBtn;
    public Text Title;


    public void Init() 
	{
		NewRegPanelmanager = this.gameObject.GetComponent< NewRegPanelManager >();
		FindUI();
		EventBind();
        // Title is filled only after FindUI has assigned it.
        Title.text = Tools.StrHin(611);
    }

	// 查找并获取组件
	public void FindUI()
	{
		BackBtn = transform.Find("Bg/BackBtn").GetComponent< Button >();
		GainBtn = transform.Find("Bg/GainBtn").GetComponent< Button >();
		RegisterBtn = transform.Find("Bg/RegisterBtn").GetComponent< Button >();
		CellphoneInput = transform.Find("Bg/CellphoneInput").GetComponent< InputField >();
		VerifyInput = transform.Find("Bg/VerifyInput").GetComponent< InputField >();
		PasswordInput = transform.Find("Bg/PasswordInput").GetComponent< InputField >();
		EnterPasswordInput = transform.Find("Bg/EnterPasswordInput").GetComponent< InputField >();
		AgreementToggle = transform.Find("Bg/AgreementToggle").GetComponent< Toggle >();
		Title = transform.Find("Bg/Image/Text").GetComponent< Text >();
		
	}

    // 绑定UI事件 和 游戏数据绑定
    public void EventBind()
	{
		BackBtn.onClick.AddListener(NewRegPanelmanager.NewRegPanelctrl.Back);
		// GainBtn is bound to the controller's Get, a method whose name does not match the
		// button's.
		GainBtn.onClick.AddListener(NewRegPanelmanager.NewRegPanelctrl.Get);
		RegisterBtn.onClick.AddListener(NewRegPanelmanager.NewRegPanelctrl.Register);
	}
}
