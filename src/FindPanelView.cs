/*
 * Sets up a panel with phone and code input fields. It finds the controls, binds Back, Send and
 * NextStep to the controller on the sibling FindPanelManager, then fills every label, placeholder
 * and button caption from Tools.StrHin. The text assignments come last in Init because they use
 * the fields that FindUI sets.
 */
using UnityEngine;
using UnityEngine.UI;

public class FindPanelView : MonoBehaviour
{
	public FindPanelManager FindPanelmanager;
	public Button BackBtn;
	public Button NextStepBtn;
	public Button Send;
	public InputField CellphoneInput;
	public InputField VerificationCodeInput;
	public Text Title;
	public Text Name;

	public Text Acc;
	public Text Pass;

	public void Init()
	{
		FindPanelmanager = gameObject.GetComponent<FindPanelManager>();
		FindUI();
		EventBind();
		// Each number is a key passed to Tools.StrHin; the returned string replaces the text set
		// in the scene.
		Title.text = Tools.StrHin(643);
		Name.text = Tools.StrHin(611);
		Acc.text = Tools.StrHin(644);
		Pass.text = Tools.StrHin(645);
		// Placeholders are reached through each InputField's child named Placeholder, and button
		// captions through a child named Text.
		CellphoneInput.transform.Find("Placeholder").GetComponent<Text>().text = Tools.StrHin(646);
		VerificationCodeInput.transform.Find("Placeholder").GetComponent<Text>().text = Tools.StrHin(647);
		Send.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(648);
		BackBtn.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(651);
		NextStepBtn.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(652);
	}

	public void FindUI()
	{
		BackBtn = transform.Find("Bg/BackBtn").GetComponent<Button>();
		NextStepBtn = transform.Find("Bg/NextStepBtn").GetComponent<Button>();
		Send = transform.Find("Bg/Send").GetComponent<Button>();
		CellphoneInput = transform.Find("Bg/CellphoneInput").GetComponent<InputField>();
		VerificationCodeInput = transform.Find("Bg/VerificationCodeInput").GetComponent<InputField>();
		Title = transform.Find("Bg/Back/Text").GetComponent<Text>();
		Name = transform.Find("Bg/Image/Text").GetComponent<Text>();
		Acc = transform.Find("Bg/Acc").GetComponent<Text>();
		Pass = transform.Find("Bg/Pass").GetComponent<Text>();
	}
	public void EventBind()
	{
		BackBtn.onClick.AddListener(FindPanelmanager.FindPanelctrl.Back);
		Send.onClick.AddListener(FindPanelmanager.FindPanelctrl.Send);
		NextStepBtn.onClick.AddListener(FindPanelmanager.FindPanelctrl.NextStep);
	}
}
