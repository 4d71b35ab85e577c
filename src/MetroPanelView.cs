/*
 * Finds the back button and the BtnContent node inside a scroll view, loads the MetroD prefab into
 * ZhanDian, and binds the back button to the controller's Back.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class MetroPanelView : MonoBehaviour
{
	//类
	public MetroPanelManager MetroPanelmanager;
	

	//变量
	public Button BackBtn;
	public GameObject Content;
	public GameObject ZhanDian;

    public void Init() 
	{
		MetroPanelmanager = this.gameObject.GetComponent< MetroPanelManager >();
		FindUI();
		EventBind();
        

    }

	// 查找并获取组件
	public void FindUI()
	{
		BackBtn = transform.Find("Bg/BackBtn").GetComponent< Button >();
		Content = transform.Find("Bg/Scroll View/Viewport/BtnContent").gameObject;
		// The field name differs from the asset name: ZhanDian holds the prefab loaded as MetroD.
		ZhanDian =Resources.Load("MetroD") as GameObject;
    }

    // 绑定UI事件 和 游戏数据绑定
    public void EventBind()
	{
		BackBtn.onClick.AddListener(MetroPanelmanager.MetroPanelctrl.Back);
	}
}
