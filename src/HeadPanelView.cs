/*
 * Finds the HeadIcon container and the back button, loads the HeadPanelItem prefab, and binds Back
 * to the controller on the sibling HeadPanelManager. It then calls that controller's Refresh once
 * all fields are set.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeadPanelView : MonoBehaviour
{
	public HeadPanelManager HeadPanelmanager;
	public GameObject HeadIcon;
	public Button Back;
	public GameObject HeadPanelItem;
	public void Init()
	{
		HeadPanelmanager = gameObject.GetComponent<HeadPanelManager>();
		FindUI();
		EventBind();
		HeadPanelmanager.HeadPanelctrl.Refresh();
	}

	public void FindUI()
	{
		HeadIcon = transform.Find("Bg/HeadIcon").gameObject;
		Back = transform.Find("Bg/Back").GetComponent<Button>();
		HeadPanelItem = Resources.Load("HeadPanelItem") as GameObject;
	}
	public void EventBind()
	{
		Back.onClick.AddListener(HeadPanelmanager.HeadPanelctrl.Back);
	}
}
