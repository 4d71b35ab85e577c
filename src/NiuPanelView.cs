/*
 * Caches five item slots and five buttons and writes the panel's fixed text. FindUI looks up
 * widgets and also sets labels, joining literal digits and percentages to strings from
 * Tools.StrHin. EventBind routes each button to the method of the same name on NiuPanelctrl. No
 * code here updates the Prop images or PropN counts after that, so those stay as the scene sets
 * them until other code changes them.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class NiuPanelView : MonoBehaviour
{
	//类
	public NiuPanelManager NiuPanelmanager;
	

	//变量
	public Button BackBtn;
	public Button GaA;
	public Button GaB;
	public Button GaC;
	public Button GaD;
	public Button NiuD;
	public Image Prop;
	public Image PropA;
	public Image PropB;
	public Image PropC;
	public Image PropD;
	public Text PropN;
	public Text APropN;
	public Text BPropN;
	public Text CPropN;
	public Text DPropN;

	


    public void Init() 
	{
		NiuPanelmanager = this.gameObject.GetComponent< NiuPanelManager >();
		FindUI();
		EventBind();
	}

	// 查找并获取组件
	public void FindUI()
	{
		BackBtn = transform.Find("Bg/BackBtn").GetComponent< Button >();
		NiuD = transform.Find("Bg/NiuDan").GetComponent< Button >();
        transform.Find("Bg/NiuBg/Name").GetComponent<Text>().text = Tools.StrHin(84);
        transform.Find("Bg/NiuBg/Tips").GetComponent<Text>().text = Tools.StrHin(727);
        transform.Find("Bg/NiuBg/Text").GetComponent<Text>().text = Tools.StrHin(728);
        // These two strings are fetched once and reused below: ScratchChance for all five Tips
        // labels and WLower for the four Ga buttons.
        var ScratchChance = Tools.StrHin(729);
        var WLower = Tools.StrHin(730);

        // The digit is a literal joined in front of the fetched string, so NiuD's caption reads
        // "3" followed by that string.
        NiuD.transform.Find("Text").GetComponent<Text>().text = "3" + Tools.StrHin(731);
        GaA = transform.Find("Bg/GaA").GetComponent< Button >();
        // GaA to GaD get the digits 1 to 4 in order ahead of WLower; for example, GaC shows "3" +
        // WLower.
        GaA.transform.Find("Text").GetComponent<Text>().text = "1" + WLower;
        GaB = transform.Find("Bg/GaB").GetComponent< Button >();
        GaB.transform.Find("Text").GetComponent<Text>().text = "2" + WLower;
        GaC = transform.Find("Bg/GaC").GetComponent< Button >();
        GaC.transform.Find("Text").GetComponent<Text>().text = "3" + WLower;
        GaD = transform.Find("Bg/GaD").GetComponent< Button >();
        GaD.transform.Find("Text").GetComponent<Text>().text = "4" + WLower;
        // Each slot is an Image object with Image, Text and Tips children; Prop and PropN use the
        // unlettered slot, and PropA to PropD use ImageA to ImageD.
        Prop = transform.Find("Bg/Image/Image").GetComponent< Image >();
		PropA = transform.Find("Bg/ImageA/Image").GetComponent< Image >();
		PropB = transform.Find("Bg/ImageB/Image").GetComponent< Image >();
		PropC = transform.Find("Bg/ImageC/Image").GetComponent< Image >();
		PropD = transform.Find("Bg/ImageD/Image").GetComponent< Image >();
		PropN = transform.Find("Bg/Image/Text").GetComponent< Text >();
		APropN = transform.Find("Bg/ImageA/Text").GetComponent< Text >();
		BPropN = transform.Find("Bg/ImageB/Text").GetComponent< Text >();
		CPropN = transform.Find("Bg/ImageC/Text").GetComponent< Text >();
		DPropN = transform.Find("Bg/ImageD/Text").GetComponent< Text >();
        // The percentages are literal strings, 0.5% for the unlettered slot and 10%, 20%, 30% and
        // 40% for slots A to D; they are display text only, and nothing in this file reads them
        // back.
        transform.Find("Bg/Image/Tips").GetComponent<Text>().text = ScratchChance + "0.5%";
        transform.Find("Bg/ImageA/Tips").GetComponent<Text>().text = ScratchChance + "10%";
        transform.Find("Bg/ImageB/Tips").GetComponent<Text>().text = ScratchChance + "20%";
        transform.Find("Bg/ImageC/Tips").GetComponent<Text>().text = ScratchChance + "30%";
        transform.Find("Bg/ImageD/Tips").GetComponent<Text>().text = ScratchChance + "40%";
    }

    // 绑定UI事件 和 游戏数据绑定
    public void EventBind()
	{
		BackBtn.onClick.AddListener(NiuPanelmanager.NiuPanelctrl.Back);
		// NiuD is bound to the controller's NiuD, a method with the same name as this field.
		NiuD.onClick.AddListener(NiuPanelmanager.NiuPanelctrl.NiuD);
		GaA.onClick.AddListener(NiuPanelmanager.NiuPanelctrl.GaA);
		GaB.onClick.AddListener(NiuPanelmanager.NiuPanelctrl.GaB);
		GaC.onClick.AddListener(NiuPanelmanager.NiuPanelctrl.GaC);
		GaD.onClick.AddListener(NiuPanelmanager.NiuPanelctrl.GaD);
	}
}
