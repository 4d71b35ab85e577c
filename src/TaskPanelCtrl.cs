/*
 * Drives the task dialog for the NPC the player is targeting. Refresh reads PlayerMoveAi.go and,
 * if it is tagged "Npc", picks one task for that NPC in priority order. First comes a held task in
 * State 2 that ends at this NPC (Te 3), then a held task in State 1 that this NPC opens (Te 2),
 * then a new task this NPC opens whose level range, absence from PlayrTask and PassId prerequisite
 * all allow it (Te 1). TakeTask then acts on the stored Te and NowTaskId: it accepts, closes, or
 * completes and pays the reward. Player progress lives in playerdata.PlayrTask, where State 3
 * marks a finished task, and MainPanelctrl.GuideTask is kept in step.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class TaskPanelCtrl : MonoBehaviour
{

    /// <summary>
    /// Set by Init from a component on the same GameObject. Refresh and NowEmpty write texts
    /// through its TaskPanelview.
    /// </summary>
    public TaskPanelManager TaskPanelmanager;

    /// <summary>
    /// NPC Id read from the targeted object's NpcMoveAi by Refresh. It is 0 when no NPC is
    /// targeted.
    /// </summary>
    public int NpcId;
    /// <summary>
    /// Task picked by Refresh and acted on by TakeTask and Reward. It is 0 when nothing was found.
    /// </summary>
    public int NowTaskId;

    /// <summary>
    /// Action code set by Refresh: 0 no task, 1 accept a new task, 2 a task in progress, 3 hand in.
    /// TakeTask branches on it.
    /// </summary>
    public int Te;


    public void Init()
    {
        TaskPanelmanager = gameObject.GetComponent<TaskPanelManager>();
    }
    public void Back()
    {
        gameObject.SetActive(false);
    }

    public void TakeTask()
    {
        // With no task picked, the button does nothing and the panel stays open.
        if (Te == 0) { return; }
        if (Te == 1)
        {
            for (int i = 0; i < DataManager._Instance.task.Count; i++)
            {
                if (DataManager._Instance.task[i].Id == NowTaskId)
                {
                    // State comes from the task Type: Type 1 gives State 1 and Type 2 gives State
                    // 2. Any other Type leaves State unassigned here.
                    PlayrTask m = new PlayrTask();
                    m.Id = DataManager._Instance.task[i].Id;
                    if (DataManager._Instance.task[i].Type == 1)
                    {
                        m.State = 1;
                    }
                    else if (DataManager._Instance.task[i].Type == 2)
                    {
                        m.State = 2;
                    }
                    m.Number = 0;
                    // The new entry makes isTask return true for this Id, so Refresh will not
                    // offer it as a new task again.
                    UiManager._Instance.playerdata.PlayrTask.Add(m);
                    // The accepted task becomes the guided task, replacing any earlier one, and
                    // DiaryR is called after the change.
                    UiManager._Instance.MainPanelManager.MainPanelctrl.GuideTask = DataManager._Instance.task[i].Id;
                    UiManager._Instance.MainPanelManager.MainPanelctrl.DiaryR();
                    Tools.HinPanel(Tools.StrHin(618));
                    break;
                }
            }
            // The panel closes even if NowTaskId matched no row in DataManager's task list.
            Back();
        }
        else if (Te == 2)
        {
            Back();
        }
        else if (Te == 3)
        {
            // Hand-in path: finds the player's entry for NowTaskId, then its task row, and handles
            // it by the row's Type.
            for (int i = 0; i < UiManager._Instance.playerdata.PlayrTask.Count; i++)
            {
                if (UiManager._Instance.playerdata.PlayrTask[i].Id == NowTaskId)
                {
                    for (int x = 0; x < DataManager._Instance.task.Count; x++)
                    {
                        if (DataManager._Instance.task[x].Id == UiManager._Instance.playerdata.PlayrTask[i].Id)
                        {
                            if (DataManager._Instance.task[x].Type == 1)
                            {

                                // The entry is marked State 3 before the guide search below, so
                                // the finished task cannot be picked again as the guided task.
                                UiManager._Instance.playerdata.PlayrTask[i].State = 3;
                                Reward();
                                // If the finished task was being guided, the guide moves to the
                                // first PlayrTask entry, in list order, that is not in State 3. If
                                // there is none it stays 0.
                                if (DataManager._Instance.task[x].Id == UiManager._Instance.MainPanelManager.MainPanelctrl.GuideTask)
                                {
                                    UiManager._Instance.MainPanelManager.MainPanelctrl.GuideTask = 0;
                                    for (int j = 0; j < UiManager._Instance.playerdata.PlayrTask.Count; j++)
                                    {
                                        if (UiManager._Instance.playerdata.PlayrTask[j].State != 3)
                                        {
                                            UiManager._Instance.MainPanelManager.MainPanelctrl.GuideTask = UiManager._Instance.playerdata.PlayrTask[j].Id;
                                            break;
                                        }
                                    }
                                    UiManager._Instance.MainPanelManager.MainPanelctrl.DiaryR();
                                }
                                // Loop == 1 removes the finished entry. Then isTask returns false
                                // and the task can be offered again as new, but it can never
                                // satisfy isTaskPass. The break after it keeps the index shift
                                // harmless.
                                if (DataManager._Instance.task[x].Loop == 1)
                                {
                                    UiManager._Instance.playerdata.PlayrTask.Remove(UiManager._Instance.playerdata.PlayrTask[i]);
                                }
                            }
                            else if (DataManager._Instance.task[x].Type == 2)
                            {

                                // Type 2 tasks need items: PropNum of PropId must pass
                                // PlayerPackMackNumber. The items are then taken and gold and exp
                                // are added here directly, not through Reward.
                                if (Tools.PlayerPackMackNumber(DataManager._Instance.task[x].PropId, DataManager._Instance.task[x].PropNum))
                                {
                                    Tools.PlayerCosProp(DataManager._Instance.task[x].PropId, DataManager._Instance.task[x].PropNum);
                                    UiManager._Instance.playerdata.AcctonArchive[0].Gold = UiManager._Instance.playerdata.AcctonArchive[0].Gold + DataManager._Instance.task[x].Gold;
                                    UiManager._Instance.playerdata.AcctonArchive[0].Exp = UiManager._Instance.playerdata.AcctonArchive[0].Exp + DataManager._Instance.task[x].Exp;
                                    UiManager._Instance.playerdata.PlayrTask[i].State = 3;
                                    if (DataManager._Instance.task[x].Id == UiManager._Instance.MainPanelManager.MainPanelctrl.GuideTask)
                                    {
                                        UiManager._Instance.MainPanelManager.MainPanelctrl.GuideTask = 0;
                                        for (int z = 0; z < UiManager._Instance.playerdata.PlayrTask.Count; z++)
                                        {
                                            if (UiManager._Instance.playerdata.PlayrTask[z].State != 3)
                                            {
                                                UiManager._Instance.MainPanelManager.MainPanelctrl.GuideTask = UiManager._Instance.playerdata.PlayrTask[z].Id;
                                                break;
                                            }
                                        }
                                        UiManager._Instance.MainPanelManager.MainPanelctrl.DiaryR();
                                    }
                                    UiManager._Instance.MainPanelManager.MainPanelctrl.Refresh();
                                    if (DataManager._Instance.task[x].Loop == 1)
                                    {
                                        UiManager._Instance.playerdata.PlayrTask.Remove(UiManager._Instance.playerdata.PlayrTask[i]);
                                    }
                                }
                                else
                                {
                                    // On a failed item check a hint appears. The return skips
                                    // Refresh, so the panel keeps its Te 3 state and the player
                                    // can try again.
                                    Tools.HinPanel(Tools.StrHin(617));
                                    return;
                                }
                            }
                            break;
                        }
                    }
                    break;
                }
            }
            // Looks at the NPC again after a hand-in, so the panel can at once show the next task
            // this NPC has.
            Refresh();
        }
    }


    /// <summary>
    /// Adds the Gold and Exp of the task row matching NowTaskId to AcctonArchive[0]. For example,
    /// Gold 100 plus a task Gold of 20 gives 120. MainPanelctrl.Refresh is then called.
    /// </summary>
    public void Reward()
    {
        for (int i = 0; i < DataManager._Instance.task.Count; i++)
        {
            if (DataManager._Instance.task[i].Id == NowTaskId)
            {
                UiManager._Instance.playerdata.AcctonArchive[0].Gold = UiManager._Instance.playerdata.AcctonArchive[0].Gold + DataManager._Instance.task[i].Gold;
                UiManager._Instance.playerdata.AcctonArchive[0].Exp = UiManager._Instance.playerdata.AcctonArchive[0].Exp + DataManager._Instance.task[i].Exp;
                UiManager._Instance.MainPanelManager.MainPanelctrl.Refresh();
                break;
            }
        }
    }

    /// <summary>
    /// True for any PlayrTask entry with this Id, whatever its State, so tasks in progress and
    /// finished tasks both count.
    /// </summary>
    public bool isTask(int TaskId)
    {
        for (int i = 0; i < UiManager._Instance.playerdata.PlayrTask.Count; i++)
        {
            if (UiManager._Instance.playerdata.PlayrTask[i].Id == TaskId)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// PassId 0 means no prerequisite. Otherwise the prerequisite needs an entry in State 3, so a
    /// task still in progress does not unlock the next one.
    /// </summary>
    public bool isTaskPass(int TaskId)
    {
        if (TaskId == 0) { return true; }
        for (int i = 0; i < UiManager._Instance.playerdata.PlayrTask.Count; i++)
        {
            if (UiManager._Instance.playerdata.PlayrTask[i].Id == TaskId && UiManager._Instance.playerdata.PlayrTask[i].State == 3)
            {
                return true;
            }
        }

        return false;
    }


    /// <summary>
    /// Clears the selection and both tip texts. The button label is left alone, and Refresh always
    /// overwrites it unless it closes early.
    /// </summary>
    public void NowEmpty()
    {
        NpcId = 0;
        NowTaskId = 0;
        Te = 0;
        TaskPanelmanager.TaskPanelview.ShowTips.GetComponent<Text>().text = "";
        TaskPanelmanager.TaskPanelview.PropTips.GetComponent<Text>().text = "";
    }

    /// <summary>
    /// Always starts from a cleared selection, so a Te or NowTaskId left from an earlier NPC cannot
    /// carry over.
    /// </summary>
    public void Refresh()
    {
        NowEmpty();
        // Nothing targeted, or a target not tagged "Npc", closes the panel with Te 0.
        if (UiManager._Instance.player.transform.GetComponent<PlayerMoveAi>().go == null)
        {
            NpcId = 0;
            NowTaskId = 0;
            Te = 0;
            Back();
            return;
        }
        if (UiManager._Instance.player.transform.GetComponent<PlayerMoveAi>().go.tag != "Npc")
        {
            NpcId = 0;
            NowTaskId = 0;
            Te = 0;
            Back();
            return;
        }
        //可交接
        NpcId = UiManager._Instance.player.transform.GetComponent<PlayerMoveAi>().go.transform.GetComponent<NpcMoveAi>().Id;
        // Hand-ins come first. The outer loop follows PlayrTask order, so the first held task in
        // State 2 that ends at this NPC wins.
        for (int i = 0; i < UiManager._Instance.playerdata.PlayrTask.Count; i++)
        {
            for (int x = 0; x < DataManager._Instance.task.Count; x++)
            {
                if (UiManager._Instance.playerdata.PlayrTask[i].Id == DataManager._Instance.task[x].Id && UiManager._Instance.playerdata.PlayrTask[i].State == 2 && DataManager._Instance.task[x].EndNpc == NpcId)
                {
                    NowTaskId = UiManager._Instance.playerdata.PlayrTask[i].Id;
                    Te = 3;
                    TaskPanelmanager.TaskPanelview.OBtn.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(614);
                    TaskPanelmanager.TaskPanelview.ShowTips.GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.task[x].OffTX);
                    TaskPanelmanager.TaskPanelview.PropTips.GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.task[x].TipsTX);
                    return;
                }
            }
        }
        // Second priority: a task in State 1 that this NPC opened and the player already holds.
        // The button can only close the panel.
        for (int i = 0; i < UiManager._Instance.playerdata.PlayrTask.Count; i++)
        {
            for (int x = 0; x < DataManager._Instance.task.Count; x++)
            {
                if (UiManager._Instance.playerdata.PlayrTask[i].Id == DataManager._Instance.task[x].Id && UiManager._Instance.playerdata.PlayrTask[i].State == 1 && DataManager._Instance.task[x].OpenNpc == NpcId)
                {
                    NowTaskId = UiManager._Instance.playerdata.PlayrTask[i].Id;
                    Te = 2;
                    TaskPanelmanager.TaskPanelview.OBtn.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(615);
                    TaskPanelmanager.TaskPanelview.ShowTips.GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.task[x].OnTX);
                    TaskPanelmanager.TaskPanelview.PropTips.GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.task[x].TipsTX);
                    return;
                }
            }
        }
        // New tasks are taken in DataManager order, first match only. The level bounds are
        // inclusive: with MinLv 5 and MaxLv 10, LV 10 qualifies and LV 11 does not.
        for (int i = 0; i < DataManager._Instance.task.Count; i++)
        {
            if (DataManager._Instance.task[i].OpenNpc == NpcId && UiManager._Instance.playerdata.AcctonArchive[0].LV >= DataManager._Instance.task[i].MinLv && UiManager._Instance.playerdata.AcctonArchive[0].LV <= DataManager._Instance.task[i].MaxLv && !isTask(DataManager._Instance.task[i].Id) && isTaskPass(DataManager._Instance.task[i].PassId))
            {
                NowTaskId = DataManager._Instance.task[i].Id;
                Te = 1;
                TaskPanelmanager.TaskPanelview.OBtn.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(616);
                TaskPanelmanager.TaskPanelview.ShowTips.GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.task[i].OnTX);
                TaskPanelmanager.TaskPanelview.PropTips.GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.task[i].TipsTX);
                break;
            }
        }
        // When nothing matched, fallback texts are shown. Te stays 0, so pressing the button does
        // nothing.
        if (NowTaskId == 0)
        {
            TaskPanelmanager.TaskPanelview.ShowTips.GetComponent<Text>().text = Tools.StrHin(507);
            TaskPanelmanager.TaskPanelview.OBtn.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(629);

        }

    }
}
