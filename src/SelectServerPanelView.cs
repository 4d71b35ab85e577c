/*
 * Drives the server entry screen. Init takes the sibling SelectServerPanelManager, finds the enter
 * and select buttons and the name text under Bg, and routes the two clicks to
 * SelectServerPanelctrl.EnterInto and Select. NameText is only located here, and nothing is
 * written to it.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class SelectServerPanelView : MonoBehaviour
{
    public SelectServerPanelManager SelectServerPanelmanager;
    public Button EnterIntoBtn;
    public Button SelectBtn;
    public Text NameText;


    // 初始化
    public void Init()
    {
        SelectServerPanelmanager = this.gameObject.GetComponent<SelectServerPanelManager>();
        FindUI();
        EventBind();
    }

    // 查找UI组件
    public void FindUI()
    {
        EnterIntoBtn = transform.Find("Bg/EnterIntoBtn").GetComponent<Button>();
        SelectBtn = transform.Find("Bg/SelectBtn").GetComponent<Button>();
        NameText = transform.Find("Bg/NameText").GetComponent<Text>();
    }


    // 绑定事件
    public void EventBind()
    {
        EnterIntoBtn.onClick.AddListener(SelectServerPanelmanager.SelectServerPanelctrl.EnterInto);
        SelectBtn.onClick.AddListener(SelectServerPanelmanager.SelectServerPanelctrl.Select);

    }
}
