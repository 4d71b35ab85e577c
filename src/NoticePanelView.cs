/*
 * Init only finds NoticePanelManager on the same GameObject; FindUI and EventBind are empty, so no
 * widget is bound.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class NoticePanelView : MonoBehaviour
{
	//类
	public NoticePanelManager NoticePanelmanager;
	

    public void Init() 
	{
		NoticePanelmanager = this.gameObject.GetComponent< NoticePanelManager >();
		FindUI();
		EventBind();
	}

	// 查找并获取组件
	public void FindUI()
	{
		
	}

    // 绑定UI事件 和 游戏数据绑定
    public void EventBind()
	{
		
	}
}
