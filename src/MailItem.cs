/*
 * Clicking a mail entry marks it read if it was unread, both in the player's mail list and on this
 * item. It then opens the mail panel and passes Id, State and orderNum before Refresh.
 */
using UnityEngine;
using UnityEngine.UI;

public class MailItem : MonoBehaviour
{
    private Button OBJ;

    public int Id;
    public int State;
    public int orderNum;
    void Start()
    {
        OBJ = gameObject.GetComponent<Button>();
        OBJ.onClick.AddListener(OnChink);
    }
    private void OnChink() 
    {
        // Mail records are matched by orderNum rather than Id, and only the first match is
        // changed.
        if (State == 0)
        {
            for (int i = 0; i < UiManager._Instance.playerdata.maildata.Count; i++)
            {
                if (UiManager._Instance.playerdata.maildata[i].orderNum == orderNum)
                {
                    UiManager._Instance.playerdata.maildata[i].state = 1;    //邮件读取成功
                    State = 1;
                    break;
                }

            }

            // The label is changed even when no record matched, in which case State stays 0.
            transform.Find("State").GetComponent<Text>().text = Tools.StrHin(623);
        }

        UiManager._Instance.InitMailPanel();
        UiManager._Instance.MailPanelManager.MailPanelctrl.Id = Id;
        UiManager._Instance.MailPanelManager.MailPanelctrl.State = State;
        // These three fields must be set before Refresh so the panel reads this mail's values.
        UiManager._Instance.MailPanelManager.MailPanelctrl.orderNum = orderNum;
        UiManager._Instance.MailPanelManager.MailPanelctrl.Refresh();
    }

}
