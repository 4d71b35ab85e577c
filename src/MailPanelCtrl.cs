/*
 * Detail panel for one mail, identified by the Id, State and orderNum fields set before a refresh.
 * Request mails are shown by Refresh from the innmenu table and answered by OnMail or OffMail,
 * which find the entry by orderNum and remove it. Task mails are shown by RefreshB from the task
 * table and answered by OnMailB or OffMailB, which find the entry by Id and set its state. State 0
 * becomes 1 on first display. State 1 shows the accept and decline buttons, and states 2 and 3
 * show the delete button with a status text. Back zeroes the three fields.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MailPanelCtrl : MonoBehaviour
{
    public MailPanelManager MailPanelmanager;

    /// <summary>
    /// Zero means no mail is selected, and Refresh and RefreshB then just close the panel.
    /// </summary>
    public int Id;
    public int State;
    /// <summary>
    /// Request mails are located by orderNum, while task mails are located by Id.
    /// </summary>
    public int orderNum;
    #region
    public void Init()
    {
        MailPanelmanager = gameObject.GetComponent<MailPanelManager>();

    }
    #endregion

    /// <summary>
    /// 返回
    /// </summary>
    public void Back()
    {
        Id = 0;
        State = 0;
        orderNum = 0;
        gameObject.SetActive(false);
    }
    /// <summary>
    /// 任务
    /// </summary>
    /// <param name="id"></param>
    public void OnTask(int id)
    {
        // Returns early if the player already holds a task with this id, so the same task is never
        // added twice.
        for (int i = 0; i < UiManager._Instance.playerdata.PlayrTask.Count; i++)
        {
            if(UiManager._Instance.playerdata.PlayrTask[i].Id == id)
            {
                return;
            }
        }
        // A task is added only if the id exists in the task table, starting with State 1 and
        // Number 0. An unknown id adds nothing.
        for (int i = 0; i < DataManager._Instance.task.Count; i++)
        {
            if (DataManager._Instance.task[i].Id == id)
            {
                PlayrTask task = new PlayrTask();
                task.Id = id;
                task.State = 1;
                task.Number = 0;
                UiManager._Instance.playerdata.PlayrTask.Add(task);
                return;
            }
        }

    }
    /// <summary>
    /// 接受
    /// </summary>
    public void OnMailB()
    {

        // The first mail with this Id is marked accepted (2), and the same Id is used as the task
        // Id. If no mail matches, nothing changes, but RefreshB still redraws.
        for (int i = 0; i < UiManager._Instance.playerdata.maildata.Count; i++)
        {
            if (UiManager._Instance.playerdata.maildata[i].Id == Id)
            {
                UiManager._Instance.playerdata.maildata[i].state = 2;
                State = 2;
                OnTask(Id);
                break;
            }
        }
        RefreshB();
    }
    /// <summary>
    /// 拒绝
    /// </summary>
    public void OffMailB()
    {
        // Declining sets state 3 in both the data and the field and adds no task.
        for (int i = 0; i < UiManager._Instance.playerdata.maildata.Count; i++)
        {
            if (UiManager._Instance.playerdata.maildata[i].Id == Id)
            {
                UiManager._Instance.playerdata.maildata[i].state = 3;
                State = 3;
                break;
            }
        }
        RefreshB();
    }
    /// <summary>
    /// 删除
    /// </summary>
    public void DelMail()
    {
        for (int i = 0; i < UiManager._Instance.playerdata.maildata.Count; i++)
        {
            if (UiManager._Instance.playerdata.maildata[i].Id == Id)
            {
                // A declined mail is removed at once. The break afterwards is needed because the
                // list has just changed under the loop index.
                if (UiManager._Instance.playerdata.maildata[i].state == 3)
                {
                    UiManager._Instance.playerdata.maildata.Remove(UiManager._Instance.playerdata.maildata[i]);
                    UiManager._Instance.MailBoxPanelManager.MailBoxPanelctrl.Refresh();
                    Back();
                    break;
                }
                // Other mails need a task with the same Id: they are removed only when that task's
                // State is 3, and hint 630 is shown otherwise. If no such task exists, nothing
                // happens.
                for (int a = 0; a < UiManager._Instance.playerdata.PlayrTask.Count; a++)
                {
                    if(UiManager._Instance.playerdata.PlayrTask[a].Id == UiManager._Instance.playerdata.maildata[i].Id)
                    {
                        if(UiManager._Instance.playerdata.PlayrTask[a].State == 3)
                        {
                            UiManager._Instance.playerdata.maildata.Remove(UiManager._Instance.playerdata.maildata[i]);
                            UiManager._Instance.MailBoxPanelManager.MailBoxPanelctrl.Refresh();
                            Back();
                        }
                        else
                        {
                            Tools.HinPanel(Tools.StrHin(630));
                        }
                        break;                      
                    }
                }
                // Only the first mail with a matching Id is considered.
                break;
            }
        }
    }
    /// <summary>
    /// 请求接受
    /// </summary>
    public void OnMail()
    {
        for (int i = 0; i < DataManager._Instance.innmenu.Count; i++)
        {
            if (DataManager._Instance.innmenu[i].Id == Id)
            {
                // Not enough of the requested item shows hint 511 and returns, so the mail stays.
                // Needing 3 while holding 2 takes this path.
                if (Tools.PropNum(DataManager._Instance.innmenu[i].PropId) < DataManager._Instance.innmenu[i].PropNum)
                {
                    Tools.HinPanel(Tools.StrHin(511));
                    return;
                }
                else
                {
                    // Costs 1 PlayerPower; with 0, hint 513 is shown and the mail stays.
                    if (UiManager._Instance.playerdata.AcctonArchive[0].PlayerPower < 1)
                    {
                        Tools.HinPanel(Tools.StrHin(513));
                        return;
                    }
                    else
                    {
                        UiManager._Instance.playerdata.AcctonArchive[0].PlayerPower = UiManager._Instance.playerdata.AcctonArchive[0].PlayerPower -1;                           
                        // The 2 experience points are granted only below MaxLV, and
                        // PlayerIncreaseExp runs after Exp is raised.
                        if(UiManager._Instance.playerdata.AcctonArchive[0].LV < UiManager._Instance.playerdata.AcctonArchive[0].MaxLV)
                        {
                            UiManager._Instance.playerdata.AcctonArchive[0].Exp += 2;
                            Tools.HinExpPanel(Tools.StrHin(107)+ "+" + (2));
                            Tools.PlayerIncreaseExp();
                        }
                        // Consumes the items, adds 1 to Mw and adds the request's Gold.
                        Tools.PlayerCosProp(DataManager._Instance.innmenu[i].PropId, DataManager._Instance.innmenu[i].PropNum);
                        UiManager._Instance.playerdata.AcctonArchive[0].Mw += 1;
                        UiManager._Instance.playerdata.AcctonArchive[0].Gold += DataManager._Instance.innmenu[i].Gold;
                        UiManager._Instance.MainPanelManager.MainPanelctrl.NumRefresh();

                    }
                }
                break;
            }
        }

        // Removal by orderNum also runs when no innmenu entry matches Id; in that case the mail is
        // dropped with no cost or reward.
        for (int i = 0; i < UiManager._Instance.playerdata.maildata.Count; i++)
        {
            if (UiManager._Instance.playerdata.maildata[i].orderNum == orderNum)
            {
                UiManager._Instance.playerdata.maildata.Remove(UiManager._Instance.playerdata.maildata[i]);
                UiManager._Instance.MailBoxPanelManager.MailBoxPanelctrl.Refresh();
                Back();
                break;
            }        
        }
    }
    /// <summary>
    /// 请求拒绝
    /// </summary>
    public void OffMail()
    {
        // Declining a request removes it and lowers Mw by 1, never below 0, so Mw 0 stays 0.
        for (int i = 0; i < UiManager._Instance.playerdata.maildata.Count; i++)
        {
            if (UiManager._Instance.playerdata.maildata[i].orderNum == orderNum)
            {
                UiManager._Instance.playerdata.maildata.Remove(UiManager._Instance.playerdata.maildata[i]);
                if (UiManager._Instance.playerdata.AcctonArchive[0].Mw > 0)
                {
                    UiManager._Instance.playerdata.AcctonArchive[0].Mw -= 1;
                }
                UiManager._Instance.MailBoxPanelManager.MailBoxPanelctrl.Refresh();
                Back();
                break;
            }
        }
    }
    #region 清除内容
    void Expurgate()
    {
        // The fields are blanked first, so an Id with no innmenu entry leaves the panel empty.
        MailPanelmanager.MailPanelview.HeadIcon.sprite = null;
        MailPanelmanager.MailPanelview.Name.text = "";
        MailPanelmanager.MailPanelview.MailText.text = "";
        MailPanelmanager.MailPanelview.MailGold.text = "";
    }
    #endregion
    #region 刷新显示
    /// <summary>
    /// 委托
    /// </summary>
    public void Refresh()
    {
        if (Id == 0)
        {
            Back();
        }
        else
        {
            Expurgate();

            for (int i = 0; i < DataManager._Instance.innmenu.Count; i++)
            {
                if (DataManager._Instance.innmenu[i].Id == Id)
                {
                    MailPanelmanager.MailPanelview.HeadIcon.sprite = Tools.PlayerAccoutIcon(Tools.PropIcon(DataManager._Instance.innmenu[i].PropId));
                    // Name shows the item name followed by " × " and the requested count, such as
                    // "item × 3".
                    MailPanelmanager.MailPanelview.Name.text = Tools.StrHin(Tools.PropName(DataManager._Instance.innmenu[i].PropId)) + " × " + DataManager._Instance.innmenu[i].PropNum.ToString();
                    MailPanelmanager.MailPanelview.MailText.text = Tools.StrHin(692);
                    MailPanelmanager.MailPanelview.MailGold.text = Tools.StrHin(691) + DataManager._Instance.innmenu[i].Gold.ToString() + Tools.StrHin(106);
                    // The first display marks the mail read: state 0 becomes 1 in the mail entry
                    // found by orderNum. The State == 1 branch below then shows the buttons right
                    // away.
                    if(State == 0)
                    {                       
                        for (int a = 0; a < UiManager._Instance.playerdata.maildata.Count; a++)
                        {
                            if (UiManager._Instance.playerdata.maildata[a].orderNum == orderNum)
                            {
                                UiManager._Instance.playerdata.maildata[a].state = 1;
                                State = 1;                        
                                break;
                            }
                        }
                       
                    }
                    // Unanswered mails show the accept and decline buttons; accepted (2) and
                    // declined (3) show delete with text 627 or 628. Any other State leaves the
                    // visibility as it was.
                    if (State == 1)
                    {
                        MailPanelmanager.MailPanelview.Del.gameObject.SetActive(false);
                        MailPanelmanager.MailPanelview.Text.gameObject.SetActive(false);
                        MailPanelmanager.MailPanelview.ON.gameObject.SetActive(true);
                        MailPanelmanager.MailPanelview.OFF.gameObject.SetActive(true);
                        // The status text is emptied while it is hidden.
                        MailPanelmanager.MailPanelview.Text.text = null;
                    }
                    else if (State == 2)
                    {
                        MailPanelmanager.MailPanelview.Del.gameObject.SetActive(true);
                        MailPanelmanager.MailPanelview.Text.gameObject.SetActive(true);
                        MailPanelmanager.MailPanelview.ON.gameObject.SetActive(false);
                        MailPanelmanager.MailPanelview.OFF.gameObject.SetActive(false);
                        MailPanelmanager.MailPanelview.Text.text = Tools.StrHin(627);
                    }
                    else if (State == 3)
                    {
                        MailPanelmanager.MailPanelview.Del.gameObject.SetActive(true);
                        MailPanelmanager.MailPanelview.Text.gameObject.SetActive(true);
                        MailPanelmanager.MailPanelview.ON.gameObject.SetActive(false);
                        MailPanelmanager.MailPanelview.OFF.gameObject.SetActive(false);
                        MailPanelmanager.MailPanelview.Text.text = Tools.StrHin(628);
                    }                 
                    break;
                }
            }
        }     
    }
    public void RefreshB()
    {
        if (Id == 0)
        {
            Back();
        }
        else
        {
            // RefreshB doesn't clear the fields first, so an Id with no task entry keeps the
            // previous contents.
            for (int i = 0; i < DataManager._Instance.task.Count; i++)
            {
                if (DataManager._Instance.task[i].Id == Id)
                {
                    // The head icon, name and text come from the task's NpcIcon, NpcName and
                    // TipsTX.
                    MailPanelmanager.MailPanelview.HeadIcon.sprite = Tools.PlayerAccoutIcon(DataManager._Instance.task[i].NpcIcon);
                    MailPanelmanager.MailPanelview.Name.text = Tools.StrHin(DataManager._Instance.task[i].NpcName);    
                    MailPanelmanager.MailPanelview.MailText.text = Tools.StrHin(DataManager._Instance.task[i].TipsTX);
                    // Marks the task mail read, matching on Id here rather than on orderNum.
                    if (State == 0)
                    {
                        for (int a = 0; a < UiManager._Instance.playerdata.maildata.Count; a++)
                        {
                            if (UiManager._Instance.playerdata.maildata[a].Id == Id)
                            {
                                UiManager._Instance.playerdata.maildata[a].state = 1;
                                State = 1;
                                break;
                            }
                        }

                    }
                    // Same button layout as Refresh: accept and decline for state 1, and delete
                    // with text 627 or 628 for states 2 and 3.
                    if (State == 1)
                    {
                        MailPanelmanager.MailPanelview.Del.gameObject.SetActive(false);
                        MailPanelmanager.MailPanelview.Text.gameObject.SetActive(false);
                        MailPanelmanager.MailPanelview.ON.gameObject.SetActive(true);
                        MailPanelmanager.MailPanelview.OFF.gameObject.SetActive(true);
                        MailPanelmanager.MailPanelview.Text.text = null;
                    }
                    else if (State == 2)
                    {
                        MailPanelmanager.MailPanelview.Del.gameObject.SetActive(true);
                        MailPanelmanager.MailPanelview.Text.gameObject.SetActive(true);
                        MailPanelmanager.MailPanelview.ON.gameObject.SetActive(false);
                        MailPanelmanager.MailPanelview.OFF.gameObject.SetActive(false);
                        MailPanelmanager.MailPanelview.Text.text = Tools.StrHin(627);
                    }
                    else if (State == 3)
                    {
                        MailPanelmanager.MailPanelview.Del.gameObject.SetActive(true);
                        MailPanelmanager.MailPanelview.Text.gameObject.SetActive(true);
                        MailPanelmanager.MailPanelview.ON.gameObject.SetActive(false);
                        MailPanelmanager.MailPanelview.OFF.gameObject.SetActive(false);
                        MailPanelmanager.MailPanelview.Text.text = Tools.StrHin(628);
                    }
                    break;
                }
            }
        }
    }
    #endregion
}
