/*
 * Looks up the Close button, the Title, Tips and Content objects, and the MatrixItem prefab from
 * Resources. It binds Close to the controller's Back and ends Init by calling the controller's
 * Refresh.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class MatrixPanelView : MonoBehaviour
{
	//类
	public MatrixPanelManager MatrixPanelmanager;
	

	//变量
	public Button BackBtn;
	public Text Title;
    public Text Tips;
    public GameObject Content;
	public GameObject MatrixItem;

	


    public void Init() 
	{
		MatrixPanelmanager = this.gameObject.GetComponent< MatrixPanelManager >();
		FindUI();
		EventBind();
		// Refresh runs last, so every field FindUI sets is already filled when the controller is
		// asked to refresh.
		MatrixPanelmanager.MatrixPanelctrl.Refresh();
	}

	// 查找并获取组件
	public void FindUI()
	{
		// The field is called BackBtn, but the child it comes from is named Close.
		BackBtn = transform.Find("Bg/Close").GetComponent< Button >();
        Title = transform.Find("Bg/Title").GetComponent<Text>();
        Tips = transform.Find("Bg/Tips").GetComponent<Text>();
        MatrixItem =Resources.Load("MatrixItem") as GameObject;
        Content = transform.Find("Bg/Content").gameObject;
	}

    // 绑定UI事件 和 游戏数据绑定
    public void EventBind()
	{
		BackBtn.onClick.AddListener(MatrixPanelmanager.MatrixPanelctrl.Back);
	}
}
