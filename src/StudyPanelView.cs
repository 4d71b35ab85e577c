/*
 * Drives the study screen. Init takes the sibling StudyPanelManager, finds the texts, the scroll
 * Content and the Tp image under Bg, and loads the ShowItem and Grid prefabs from Resources. It
 * then binds BackBtn to Back and StudyBtn to Study on StudyPanelctrl. No text is written here, so
 * every label still holds its scene value after Init.
 */
using UnityEngine;
using UnityEngine.UI;

public class StudyPanelView : MonoBehaviour
{
    public StudyPanelManager StudyPanelmanager;
    public Button BackBtn;
    public Button StudyBtn;
    public Text Name;
    public Text Exp;
    public Text Gold;
    public Text Title;
    public Text Ep;
    public Text Result;
    public GameObject ShowItem;
    public GameObject Grid;
    public GameObject Content;
    public Image Tp;

    // 初始化
    public void Init()
    {
        StudyPanelmanager = this.gameObject.GetComponent<StudyPanelManager>();
        FindUI();
        EventBind();
    }

    // 查找UI组件
    public void FindUI()
    {
        BackBtn = transform.Find("Bg/BackBtn").GetComponent<Button>();
        StudyBtn = transform.Find("Bg/StudyBtn").GetComponent<Button>();
        Name = transform.Find("Bg/Name").GetComponent<Text>();
        Exp = transform.Find("Bg/Exp").GetComponent<Text>();
        Gold = transform.Find("Bg/Gold").GetComponent<Text>();
        Title = transform.Find("Bg/Title").GetComponent<Text>();
        Ep = transform.Find("Bg/Ep").GetComponent<Text>();
        Result = transform.Find("Bg/Result").GetComponent<Text>();

        // These are loaded by name with Resources.Load. Either field is null if its asset is
        // missing or is not a GameObject, and nothing fails here because of it.
        ShowItem = Resources.Load("ShowItem") as GameObject;
        Grid = Resources.Load("Grid") as GameObject;
        Content = transform.Find("Bg/Scroll View/Viewport/Content").gameObject;
        Tp = transform.Find("Bg/Tp").GetComponent<Image>();
    }


    // 绑定事件
    public void EventBind()
    {
        BackBtn.onClick.AddListener(StudyPanelmanager.StudyPanelctrl.Back);
        StudyBtn.onClick.AddListener(StudyPanelmanager.StudyPanelctrl.Study);
    }
}
