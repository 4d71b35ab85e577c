/*
 * Handles the two revive choices offered after death. Both restore Hp to MaxHp, set the saved
 * position to (36, 2, 38), save the account, close the panel and call InitLoadpanl with "Main"
 * after setting Rebate to 1. The paid choice costs 10 Crystal, while the other calls
 * Tools.PlayerDie instead.
 */
using UnityEngine;

public class DiePanelCtrl : MonoBehaviour
{
    public DiePanelManager DiePanelmanager;
    public void Init()//初始化
    {
        DiePanelmanager = gameObject.GetComponent<DiePanelManager>();
    }
    public void Back()//返回
    {
        gameObject.SetActive(false);
    }
    public void GoldBtn()//支付水晶
    {
        // With fewer than 10 Crystal, only hint 696 is shown and the save is left untouched.
        if (UiManager._Instance.playerdata.AcctonArchive[0].Crystal < 10)
        {
            Tools.HinPanel(Tools.StrHin(696));
            return;
        }
        UiManager._Instance.playerdata.AcctonArchive[0].Crystal -= 10;
        UiManager._Instance.playerdata.AcctonArchive[0].Hp = UiManager._Instance.playerdata.AcctonArchive[0].MaxHp;
        UiManager._Instance.playerdata.AcctonArchive[0].PlaceX = 36f;
        UiManager._Instance.playerdata.AcctonArchive[0].PlaceY = 2.0f;
        UiManager._Instance.playerdata.AcctonArchive[0].PlaceZ = 38f;
        // Saving comes after every change to the archive, so the saved account includes the
        // restored Hp and position.
        Tools.UpdateAccount(DataManager._Instance.Curret);
        Back();
        UiManager._Instance.Rebate = 1f;
        UiManager._Instance.InitLoadpanl("Main");
    }
    public void EnterBtn()
    {
        UiManager._Instance.playerdata.AcctonArchive[0].Hp = UiManager._Instance.playerdata.AcctonArchive[0].MaxHp;
        // PlayerDie runs after Hp is restored and before the position is reset and the account
        // saved.
        Tools.PlayerDie();
        UiManager._Instance.playerdata.AcctonArchive[0].PlaceX = 36f;
        UiManager._Instance.playerdata.AcctonArchive[0].PlaceY = 2.0f;
        UiManager._Instance.playerdata.AcctonArchive[0].PlaceZ = 38f;
        Tools.UpdateAccount(DataManager._Instance.Curret);
        Back();
        UiManager._Instance.Rebate = 1f;
        UiManager._Instance.InitLoadpanl("Main");
    }
}
