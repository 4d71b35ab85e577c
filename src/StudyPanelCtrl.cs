using UnityEngine;

public class StudyPanelCtrl : MonoBehaviour
{
    public StudyPanelManager StudyPanelmanager;
    public int NpcId;

    public void Init()
    {
        StudyPanelmanager = gameObject.GetComponent<StudyPanelManager>();
    }
    // 返回
    public void Back()
    {
        NpcId = 0;
        gameObject.SetActive(false);
    }
    // 显示这位老师在玩家当前天赋等级的学习
    public void Refresh()
    {
        StudyPanelmanager.StudyPanelview.Name.text = null;
        StudyPanelmanager.StudyPanelview.Exp.text = null;
        for (int i = 0; i < DataManager._Instance.study.Count; i++)
        {
            if (DataManager._Instance.study[i].NpcId == NpcId)
            {
                for (int x = 0; x < UiManager._Instance.playerdata.Talentdata.Count; x++)
                {
                    if (UiManager._Instance.playerdata.Talentdata[x].ID == DataManager._Instance.study[i].Type && UiManager._Instance.playerdata.Talentdata[x].Lv == DataManager._Instance.study[i].Lv)
                    {
                        StudyPanelmanager.StudyPanelview.Name.text = Tools.StrHin(DataManager._Instance.study[i].NameTX) + DataManager._Instance.study[i].Lv.ToString() + Tools.StrHin(33);
                        StudyPanelmanager.StudyPanelview.Exp.text = Tools.StrHin(560) + UiManager._Instance.playerdata.Talentdata[x].Exp.ToString() + " / " + DataManager._Instance.study[i].Exp.ToString();
                        return;
                    }
                }
            }
        }
    }
    // 学习
    public void Study()
    {
    }
}
