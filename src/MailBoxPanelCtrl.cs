/*
 * Lists the player's mail as rows under MailBox. Refresh destroys the old rows and then shows
 * either Tips, for an empty mail list, or one row per maildata entry. Each row gets a title, a
 * state text and the entry's Id, state and orderNum on its MailItem. Back fires the "send" trigger
 * on go when it is set, then hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class MailBoxPanelCtrl : MonoBehaviour
{
    public MailBoxPanelManager MailBoxPanelmanager;
    /// <summary>
    /// Optional object whose Animator receives the "send" trigger on Back; it is nulled afterwards,
    /// so each assignment triggers at most once.
    /// </summary>
    public GameObject go;
    #region
    public void Init()
    {
        MailBoxPanelmanager = gameObject.GetComponent<MailBoxPanelManager>();

    }
    #endregion

    /// <summary>
    /// 返回
    /// </summary>
    public void Back()
    {      
        if(go != null)
        {
            go.transform.GetComponent<Animator>().SetTrigger("send");
            go = null;
        }
        gameObject.SetActive(false);
    }
    /// <summary>
    /// 清空
    /// </summary>
    void Expurgate()
    {
        // Index iteration is fine because Destroy is deferred to the end of the frame, leaving
        // childCount unchanged during the loop.
        for (int i = 0; i < MailBoxPanelmanager.MailBoxPanelview.MailBox.transform.childCount; i++)
        {
            Destroy(MailBoxPanelmanager.MailBoxPanelview.MailBox.transform.GetChild(i).gameObject);
        }
    }

    public void Refresh()
    {
        Expurgate();
        if (UiManager._Instance.playerdata.maildata.Count == 0)
        {
            MailBoxPanelmanager.MailBoxPanelview.Tips.gameObject.SetActive(true);
        }
        else
        {
            MailBoxPanelmanager.MailBoxPanelview.Tips.gameObject.SetActive(false);
            for (int i = 0; i < UiManager._Instance.playerdata.maildata.Count; i++)
            {
                GameObject mail = Instantiate(MailBoxPanelmanager.MailBoxPanelview.Mail, MailBoxPanelmanager.MailBoxPanelview.MailBox.transform);
                mail.transform.Find("Title").GetComponent<Text>().text = Tools.StrHin(621);
                // State 0 and state 1 each get their own text; every other value, such as 2 or 3,
                // shares the third text.
                if (UiManager._Instance.playerdata.maildata[i].state == 0)
                {
                    mail.transform.Find("State").GetComponent<Text>().text = Tools.StrHin(622);
                }
                else if (UiManager._Instance.playerdata.maildata[i].state == 1)
                {
                    mail.transform.Find("State").GetComponent<Text>().text = Tools.StrHin(623);
                }
                else
                {
                    mail.transform.Find("State").GetComponent<Text>().text = Tools.StrHin(624);
                }
                // The row's MailItem gets the entry's Id, state and orderNum copied onto it.
                mail.transform.GetComponent<MailItem>().Id = UiManager._Instance.playerdata.maildata[i].Id;
                mail.transform.GetComponent<MailItem>().State = UiManager._Instance.playerdata.maildata[i].state;
                mail.transform.GetComponent<MailItem>().orderNum = UiManager._Instance.playerdata.maildata[i].orderNum;               
            }
        }
    }

}
