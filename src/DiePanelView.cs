/*
 * Wires the Btn and GBtn buttons under Bg to the EnterBtn and GoldBtn handlers of the controller
 * reached through the sibling DiePanelManager; Init takes the manager first, because EventBind
 * reads it.
 */
using UnityEngine;
using UnityEngine.UI;

public class DiePanelView : MonoBehaviour
{
	public DiePanelManager DiePanelmanager;
	public Button Btn;
	public Button GBtn;
	public void Init()
	{
		DiePanelmanager = gameObject.GetComponent<DiePanelManager>();
		FindUI();
		EventBind();
	}

	public void FindUI()
	{
		Btn = transform.Find("Bg/Btn").GetComponent<Button>();
		GBtn = transform.Find("Bg/GBtn").GetComponent<Button>();
	}
	public void EventBind()
	{
		Btn.onClick.AddListener(DiePanelmanager.DiePanelctrl.EnterBtn);
		GBtn.onClick.AddListener(DiePanelmanager.DiePanelctrl.GoldBtn);
	}
}
