/*
 * Drives the study panel for the teacher in NpcId. It finds the study row for this teacher that
 * matches the player's current level in one of their talents and shows its cost and progress. On
 * Study it charges gold and power, adds talent experience and raises the level once the row's Exp
 * is reached.
 */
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
    // 这位老师在玩家当前天赋等级的学习, 玩家的天赋
    private Study NowStudy(out TalentData talent)
    {
        // Returns the first row, in DataManager.study order, whose NpcId is this teacher and whose
        // Type and Lv equal some player talent's ID and Lv. If none matches, both the row and
        // talent are null, for example when the talent's level has no row for this teacher.
        for (int i = 0; i < DataManager._Instance.study.Count; i++)
        {
            if (DataManager._Instance.study[i].NpcId == NpcId)
            {
                for (int x = 0; x < UiManager._Instance.playerdata.Talentdata.Count; x++)
                {
                    if (UiManager._Instance.playerdata.Talentdata[x].ID == DataManager._Instance.study[i].Type && UiManager._Instance.playerdata.Talentdata[x].Lv == DataManager._Instance.study[i].Lv)
                    {
                        talent = UiManager._Instance.playerdata.Talentdata[x];
                        return DataManager._Instance.study[i];
                    }
                }
            }
        }
        talent = null;
        return null;
    }
    // 显示这位老师在玩家当前天赋等级的学习
    public void Refresh()
    {
        // Cleared first, so a teacher with no matching row shows empty fields instead of the
        // previous values.
        StudyPanelmanager.StudyPanelview.Name.text = null;
        StudyPanelmanager.StudyPanelview.Exp.text = null;
        StudyPanelmanager.StudyPanelview.Gold.text = null;
        StudyPanelmanager.StudyPanelview.Ep.text = null;
        TalentData talent;
        Study study = NowStudy(out talent);
        if (study == null)
        {
            return;
        }
        StudyPanelmanager.StudyPanelview.Name.text = Tools.StrHin(study.NameTX) + study.Lv.ToString() + Tools.StrHin(33);
        // A row with Exp 0 shows text 561 only and leaves gold and power blank; Study refuses such
        // rows as well.
        if (study.Exp == 0)
        {
            StudyPanelmanager.StudyPanelview.Exp.text = Tools.StrHin(561);
            return;
        }
        StudyPanelmanager.StudyPanelview.Exp.text = Tools.StrHin(560) + talent.Exp.ToString() + " / " + study.Exp.ToString();
        StudyPanelmanager.StudyPanelview.Gold.text = study.Gold.ToString();
        StudyPanelmanager.StudyPanelview.Ep.text = study.Ep.ToString();
    }
    // 学习: 付金币与体力, 加天赋经验, 满经验升级
    public void Study()
    {
        TalentData talent;
        Study study = NowStudy(out talent);
        if (study == null || study.Exp == 0)
        {
            return;
        }
        // Gold is checked before power, so with both short only the gold message shows. Nothing is
        // deducted unless both checks pass.
        if (UiManager._Instance.playerdata.AcctonArchive[0].Gold < study.Gold)
        {
            Tools.HinPanel(Tools.StrHin(536));
            return;
        }
        if (UiManager._Instance.playerdata.AcctonArchive[0].PlayerPower < study.Ep)
        {
            Tools.HinPanel(Tools.StrHin(513));
            return;
        }
        UiManager._Instance.playerdata.AcctonArchive[0].Gold -= study.Gold;
        UiManager._Instance.playerdata.AcctonArchive[0].PlayerPower -= study.Ep;
        // For example, talent Exp 8 plus AddExp 5 gives 13 against a need of 10, so Exp becomes 3
        // and Lv rises by one. Only one level is gained per call, and any surplus carries over.
        talent.Exp += study.AddExp;
        Tools.HinStudyExpPanel(Tools.StrHin(study.NameTX) + " " + Tools.StrHin(560) + "+" + study.AddExp);
        if (talent.Exp >= study.Exp)
        {
            talent.Exp -= study.Exp;
            talent.Lv++;
        }
        // Refresh fetches the row for the talent's possibly new level, so the panel moves on to
        // the next study.
        UiManager._Instance.MainPanelManager.MainPanelctrl.Refresh();
        Refresh();
    }
}
