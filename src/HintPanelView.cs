/*
 * Keeps the sibling HintPanelManager and a reference to the HintText label under Bg; it binds no
 * events.
 */
using UnityEngine;
using UnityEngine.UI;

public class HintPanelView : MonoBehaviour
{
	public HintPanelManager HintPanelmanager;
	public Text HintText;
	public void Init()
	{
		HintPanelmanager = gameObject.GetComponent<HintPanelManager>();
		FindUI();
		EventBind();
	}

	public void FindUI()
	{
		HintText = transform.Find("Bg/HintText").GetComponent<Text>();
	}
	public void EventBind()
	{
	}
}
