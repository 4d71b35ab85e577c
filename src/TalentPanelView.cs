/*
 * Drives the talent screen, which has four columns. Each TalentNN child of the outer scroll has
 * its own Text title and an inner scroll, whose Content is stored in Talent01 to Talent04. The
 * Explain group holds the name, exp, tips and text labels for a single talent. Init takes the
 * sibling TalentPanelManager, finds all of these, loads the TalentItem prefab, and binds only the
 * back button, to TalentPanelctrl.BackBtn.
 */
using UnityEngine;
using UnityEngine.UI;

public class TalentPanelView : MonoBehaviour
{
    public TalentPanelManager TalentPanelmanager;
    public Button BackBtn;
    public Text Title;
    public Text TitleA;
    public Text TitleB;
    public Text TitleC;
    public Text TitleD;
    public Text TalentName;
    public Text TalentExp;
    public Text TalentTips;
    public Text TalentText;
    public GameObject Talent01;
    public GameObject Talent02;
    public GameObject Talent03;
    public GameObject Talent04;
    public GameObject TalentItem;

    // 初始化
    public void Init()
    {
        TalentPanelmanager = this.gameObject.GetComponent<TalentPanelManager>();
        FindUI();
        EventBind();
    }

    // 查找UI组件
    public void FindUI()
    {
        // Each path ends in Viewport/Content of a scroll nested inside the outer scroll's Content.
        // These fields are therefore the inner contents, not the column objects, whose title texts
        // are found separately below.
        Talent01 = transform.Find("Bg/Scroll View/Viewport/Content/Talent01/Viewport/Content").gameObject;
        Talent02 = transform.Find("Bg/Scroll View/Viewport/Content/Talent02/Viewport/Content").gameObject;
        Talent03 = transform.Find("Bg/Scroll View/Viewport/Content/Talent03/Viewport/Content").gameObject;
        Talent04 = transform.Find("Bg/Scroll View/Viewport/Content/Talent04/Viewport/Content").gameObject;
        TalentItem = Resources.Load("TalentItem") as GameObject;

        BackBtn = transform.Find("Bg/BackBtn").GetComponent<Button>();
        Title = transform.Find("Bg/Title").GetComponent<Text>();

        TitleA = transform.Find("Bg/Scroll View/Viewport/Content/Talent01/Text").GetComponent<Text>();
        TitleB = transform.Find("Bg/Scroll View/Viewport/Content/Talent02/Text").GetComponent<Text>();
        TitleC = transform.Find("Bg/Scroll View/Viewport/Content/Talent03/Text").GetComponent<Text>();
        TitleD = transform.Find("Bg/Scroll View/Viewport/Content/Talent04/Text").GetComponent<Text>();

        TalentName = transform.Find("Bg/Explain/Name").GetComponent<Text>();
        TalentExp = transform.Find("Bg/Explain/Exp").GetComponent<Text>();
        TalentTips = transform.Find("Bg/Explain/Tips").GetComponent<Text>();
        TalentText = transform.Find("Bg/Explain/Text").GetComponent<Text>();
    }


    // 绑定事件
    public void EventBind()
    {
        BackBtn.onClick.AddListener(TalentPanelmanager.TalentPanelctrl.BackBtn);

    }
}
