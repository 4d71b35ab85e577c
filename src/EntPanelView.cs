/*
 * Looks up the panel's labels, buttons and image under two sub-panels, EntBg and ProBg. It fills
 * several labels from Tools.StrHin, loads the EntItem prefab, and binds three buttons to the
 * controller held by the sibling EntPanelManager. Init runs the steps in a fixed order: manager
 * first, then lookups, then bindings, since the bindings read both the manager and the buttons.
 */
using UnityEngine;
using UnityEngine.UI;

public class EntPanelView : MonoBehaviour
{
	public EntPanelManager EntPanelmanager;
	public Text Title;
	public Text Name;
	public GameObject EntBg;
	public GameObject ProBg;
	public Button BackBtn;
	public Text EntTips;
	public GameObject Work;
	public GameObject WorkP;
	public Text PGold;
	public Button EntBtn;
	public Image Prop;
	public Text PropN;
	public Text PropTips;
	public Button ProBtn;
	public void Init()
	{
		EntPanelmanager = gameObject.GetComponent<EntPanelManager>();
		FindUI();
		EventBind();
	}

	public void FindUI()
	{
		BackBtn = transform.Find("Bg/BackBtn").GetComponent<Button>();
		Title = transform.Find("Bg/Image/Title").GetComponent<Text>();
		// Title and the EntBtn caption both use key 94, so they show the same string.
		Title.text = Tools.StrHin( 94 );
		Name = transform.Find("Bg/Image/Name").GetComponent<Text>();
		// WorkP is a prefab asset from a Resources folder, not a scene child; the cast leaves it
		// null if no GameObject named EntItem is found there.
		WorkP = Resources.Load("EntItem") as GameObject;
		EntBg = transform.Find("Bg/EntBg").gameObject;
		// EntTips, Work, PGold and EntBtn are searched relative to EntBg, and the ProBg fields
		// relative to ProBg, so they depend on those sub-panel paths.
		EntTips = EntBg.transform.Find("Tips").GetComponent<Text>();
		EntTips.text = Tools.StrHin( 753 );
		Work = EntBg.transform.Find("Work").gameObject;
		PGold = EntBg.transform.Find("PGold").GetComponent<Text>();
		EntBtn = EntBg.transform.Find("EntBtn").GetComponent<Button>();
		EntBtn.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin( 94 );

		ProBg = transform.Find("Bg/ProBg").gameObject;
		Prop = ProBg.transform.Find("Icon").GetComponent<Image>();
		PropN = ProBg.transform.Find("Text").GetComponent<Text>();
		PropTips = ProBg.transform.Find("Tips").GetComponent<Text>();
		ProBtn = ProBg.transform.Find("ProBtn").GetComponent<Button>();
		ProBtn.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin( 546 );
	}
	public void EventBind()
	{
		BackBtn.onClick.AddListener(EntPanelmanager.EntPanelctrl.Back);
		EntBtn.onClick.AddListener(EntPanelmanager.EntPanelctrl.EntNpc);
		ProBtn.onClick.AddListener(EntPanelmanager.EntPanelctrl.AddProp);
	}
}
