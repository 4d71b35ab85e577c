/*
 * Finds two password inputs, a confirm button and three labels, and binds the button to the
 * controller's Enter. Init then fills each label, both input placeholders and the button caption
 * with strings from Tools.StrHin.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class NewPasswrodPanelView : MonoBehaviour
{
	//类
	public NewPasswrodPanelManager NewPasswrodPanelmanager;
	

	//变量
	public Button EnterBtn;
	public InputField NewPasswordInput;
	public InputField EnterPasswordInput;
    public Text Title;
    public Text Pass;
    public Text PassT;


    public void Init() 
	{
		NewPasswrodPanelmanager = this.gameObject.GetComponent< NewPasswrodPanelManager >();
		FindUI();
		EventBind();
        // The text is set only after FindUI, because Title, Pass and PassT are null until it runs.
        Title.text = Tools.StrHin(653);
        Pass.text = Tools.StrHin(654);
        PassT.text = Tools.StrHin(655);
        // Placeholder and Text are child objects of the InputField and Button; they are looked up
        // by path here and are not cached in fields.
        NewPasswordInput.transform.Find("Placeholder").GetComponent<Text>().text = Tools.StrHin(548);
        EnterPasswordInput.transform.Find("Placeholder").GetComponent<Text>().text = Tools.StrHin(656);
        EnterBtn.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(603);
    }

	// 查找并获取组件
	public void FindUI()
	{
		
		
		NewPasswordInput = transform.Find("Bg/NewPasswordInput").GetComponent< InputField >();
		EnterPasswordInput = transform.Find("Bg/EnterPasswordInput").GetComponent< InputField >();
		EnterBtn = transform.Find("Bg/EnterBtn").GetComponent< Button >();
		// The title comes from Bg/Image/Text, the same path NewRegPanelView and
		// NpcRequirePanelView use for their titles.
		Title = transform.Find("Bg/Image/Text").GetComponent< Text >();
		Pass = transform.Find("Bg/Pass").GetComponent< Text >();
		PassT = transform.Find("Bg/PassT").GetComponent< Text >();
		
	}

    // 绑定UI事件 和 游戏数据绑定
    public void EventBind()
	{
		
		EnterBtn.onClick.AddListener(NewPasswrodPanelmanager.NewPasswrodPanelctrl.Enter);
	}
}
