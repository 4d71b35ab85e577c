/*
 * Finds three buttons under Bg and sends their clicks to Back, Homeland and PlayerAccout on the
 * manager's MessagePanelctrl. Init runs the lookup before the binding because EventBind reads the
 * button fields.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class MessagePanelView : MonoBehaviour
{
	//类
	public MessagePanelManager MessagePanelmanager;
	

	//变量
	public Button BackBtn;
	public Button HomelandBtn;
	public Button PlayerBtn;

	


    public void Init() 
	{
		// MessagePanelManager must be on this same GameObject, or EventBind fails when it
		// dereferences it.
		MessagePanelmanager = this.gameObject.GetComponent< MessagePanelManager >();
		FindUI();
		EventBind();
	}

	// 查找并获取组件
	public void FindUI()
	{
		BackBtn = transform.Find("Bg/BackBtn").GetComponent< Button >();
		HomelandBtn = transform.Find("Bg/HomelandBtn").GetComponent< Button >();
		PlayerBtn = transform.Find("Bg/PlayerBtn").GetComponent< Button >();
	}

    // 绑定UI事件 和 游戏数据绑定
    public void EventBind()
	{
		BackBtn.onClick.AddListener(MessagePanelmanager.MessagePanelctrl.Back);
		HomelandBtn.onClick.AddListener(MessagePanelmanager.MessagePanelctrl.Homeland);
		PlayerBtn.onClick.AddListener(MessagePanelmanager.MessagePanelctrl.PlayerAccout);
	}
}
