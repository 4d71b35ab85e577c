/*
 * Fills a scrolling diary with one entry per recent guide step and one per unfinished task. Init
 * must run first, because Clear and Refresh reach the content parent and the entry prefab through
 * the manager it fetches. Refresh clears the list before rebuilding it, and Back clears it before
 * hiding the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class DiaryPanelCtrl : MonoBehaviour
{
    public DiaryPanelManager DiaryPanelmanager;
    public bool isTask;
    /// <summary>
    /// Gets the manager from the same GameObject; Clear and Refresh dereference it, so they fail if
    /// this has not run.
    /// </summary>
    public void Init()//初始化
    {
        DiaryPanelmanager = gameObject.GetComponent<DiaryPanelManager>();
    }
    public void Back()//返回
    {

        Clear();
        gameObject.SetActive(false);
    }
    public void Clear()//清理内容
    {
        // Destroy takes effect only at the end of the frame, so childCount stays fixed during this
        // loop and every child is reached. Removed entries stay alongside newly built ones until
        // then.
        for (int i =0;i< DiaryPanelmanager.DiaryPanelview.Content.transform.childCount;i++) 
        {
            Destroy(DiaryPanelmanager.DiaryPanelview.Content.transform.GetChild(i).gameObject);
        }
    }
    public void Refresh()
    {
        Clear();
        //新手专
        for(int i = 0;i< DataManager._Instance.guide.Count;i++) 
        {
            // Ids below the player's current guide step count as finished steps, and only those at
            // most 5 below it are listed. For example, with GuideId 12, steps 7 to 11 appear and
            // step 6 is dropped because 12 - 6 = 6.
            if(DataManager._Instance.guide[i].Id< UiManager._Instance.playerdata.AcctonArchive[0].GuideId) 
            {
                if (UiManager._Instance.playerdata.AcctonArchive[0].GuideId-DataManager._Instance.guide[i].Id<=5) 
                {
                    //安排一个内容
                    GameObject game = Instantiate(DiaryPanelmanager.DiaryPanelview.Diary, DiaryPanelmanager.DiaryPanelview.Content.transform);
                    // Entries are named from the list index plus one, not from the guide Id.
                    game.name = "Diray"+(i+1);
                    game.transform.name = "Diray"+(i+1);
                    game.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.guide[i].TipsTX);
                    // Finished steps get hint text 506 in dark blue, and the current step (below)
                    // gets 505 in pale yellow.
                    game.transform.Find("End").GetComponent<Text>().text = Tools.StrHin(506);
                    game.transform.Find("End").GetComponent<Text>().color = new Color(0,0,0.5f);
                }
            }
            else if (DataManager._Instance.guide[i].Id == UiManager._Instance.playerdata.AcctonArchive[0].GuideId)
            {
                //安排一个内容
                GameObject game = Instantiate(DiaryPanelmanager.DiaryPanelview.Diary, DiaryPanelmanager.DiaryPanelview.Content.transform);
                game.name = "Diray" + (i + 1);
                game.transform.name = "Diray" + (i + 1);
                game.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.guide[i].TipsTX);
                game.transform.Find("End").GetComponent<Text>().text = Tools.StrHin(505);
                game.transform.Find("End").GetComponent<Text>().color = new Color(1,1,0.5f);
            }
        }

        // Each saved task whose State is not 3 gets an entry, matched to the task table by Id. The
        // break keeps only the first matching row, and a task with no matching row adds nothing.
        for (int i = 0; i < UiManager._Instance.playerdata.PlayrTask.Count; i++) 
        {
            if (UiManager._Instance.playerdata.PlayrTask[i].State!=3) 
            {
                for (int rr = 0; rr < DataManager._Instance.task.Count; rr++) 
                {
                    if (DataManager._Instance.task[rr].Id== UiManager._Instance.playerdata.PlayrTask[i].Id) 
                    {
                        GameObject game = Instantiate(DiaryPanelmanager.DiaryPanelview.Diary, DiaryPanelmanager.DiaryPanelview.Content.transform);
                        game.name = "Task" + (i + 1);
                        game.transform.name = "Task" + (i + 1);
                        game.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.task[rr].TipsTX);
                        game.transform.Find("End").GetComponent<Text>().text = Tools.StrHin(505);
                        game.transform.Find("End").GetComponent<Text>().color = Color.yellow;
                        break;
                    }
                }
            }
        }
    }
}
