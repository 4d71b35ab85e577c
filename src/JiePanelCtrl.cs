/*
 * Confirmation panel for spending Crystal on one of two upgrades, chosen by the mode passed to
 * Refresh. Mode 1 adds one grid slot at a price that depends on the current GridNumber; any other
 * mode costs 200 and sets ShortcutB to 0. Refresh writes the price into NumTips, and EnterOk
 * parses that text back as the cost, so Refresh must run before EnterOk. On success, EnterOk
 * updates the pack and main panels, repeats the pack refresh 0.1 s later through ResherTwo, and
 * hides itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class JiePanelCtrl : MonoBehaviour
{
    public JiePanelManager JiePanelmanager;
    /// <summary>
    /// Mode stored by Refresh and read by EnterOk: 1 selects the grid purchase, and every other
    /// value selects the 200-Crystal branch.
    /// </summary>
    public int Str;
    #region
    public void Init()
    {
        JiePanelmanager = gameObject.GetComponent<JiePanelManager>();

    }
    #endregion

    /// <summary>
    /// 返回
    /// </summary>
    public void Back()
    {
        gameObject.SetActive(false);
    }

    public void Refresh(int str)
    {
        // Both texts are cleared first, so a GridNumber outside the price table leaves NumTips
        // empty.
        JiePanelmanager.JiePanelview.ShowTips.text ="";
        JiePanelmanager.JiePanelview.NumTips.text = ""; 
        Str = str;
        if (str == 1)
        {
            JiePanelmanager.JiePanelview.ShowTips.text = Tools.StrHin(544);
            // Price table keyed on the current GridNumber: 15 costs 20, 16 costs 50, 17 costs 80,
            // 18 costs 100 and 19 costs 150.
            switch (UiManager._Instance.playerdata.AcctonArchive[0].GridNumber)
            {
                case 15:
                    JiePanelmanager.JiePanelview.NumTips.text = "20";
                    break;
                case 16:
                    JiePanelmanager.JiePanelview.NumTips.text = "50";
                    break;
                case 17:
                    JiePanelmanager.JiePanelview.NumTips.text = "80";
                    break;
                case 18:
                    JiePanelmanager.JiePanelview.NumTips.text = "100";
                    break;
                case 19:
                    JiePanelmanager.JiePanelview.NumTips.text = "150";
                    break;
                // Any other GridNumber leaves NumTips empty.
                default:
                    break;
            }
        }
        else
        {
            JiePanelmanager.JiePanelview.ShowTips.text = Tools.StrHin(545);
            JiePanelmanager.JiePanelview.NumTips.text = "200";
        }
    }
    /// <summary>
    /// 確定
    /// </summary>
    public void EnterOk()
    {
        if (Str == 1)
        {
            // The cost is the number shown in NumTips. With 60 Crystal and a price of 50, 10
            // remain and GridNumber goes from 16 to 17, so the next Refresh shows 80.
            if (UiManager._Instance.playerdata.AcctonArchive[0].Crystal >= int.Parse(JiePanelmanager.JiePanelview.NumTips.text))
            {
                UiManager._Instance.playerdata.AcctonArchive[0].Crystal -= int.Parse(JiePanelmanager.JiePanelview.NumTips.text);
                UiManager._Instance.playerdata.AcctonArchive[0].GridNumber += 1;
                UiManager._Instance.PackPanelManager.PackPanelctrl.GetGridNum();
                UiManager._Instance.PackPanelManager.PackPanelctrl.Refresh();
                UiManager._Instance.PackPanelManager.PackPanelctrl.Cancel();
                UiManager._Instance.PackPanelManager.PackPanelctrl.RefreshTwo();
                // Invoke finds the method by its name string, so renaming ResherTwo stops this
                // delayed call without any compile error.
                Invoke("ResherTwo", 0.1f);
                UiManager._Instance.MainPanelManager.MainPanelctrl.Refresh();   
                Back();
            }
            else
            {
                // With too little Crystal, only hint 696 is shown and nothing in player data
                // changes.
                Tools.HinPanel(Tools.StrHin(696));
            }
        }
        else
        {
            if (UiManager._Instance.playerdata.AcctonArchive[0].Crystal >= int.Parse(JiePanelmanager.JiePanelview.NumTips.text))
            {
                UiManager._Instance.playerdata.AcctonArchive[0].Crystal -= int.Parse(JiePanelmanager.JiePanelview.NumTips.text);
                // The 200 Crystal branch sets ShortcutB to 0; GridNumber is not touched here.
                UiManager._Instance.playerdata.AcctonArchive[0].ShortcutB = 0;            
                UiManager._Instance.PackPanelManager.PackPanelctrl.Refresh();
                UiManager._Instance.PackPanelManager.PackPanelctrl.Cancel();
                Invoke("ResherTwo", 0.1f);
                UiManager._Instance.MainPanelManager.MainPanelctrl.Refresh();
                Back();
            }
            else
            {
                Tools.HinPanel(Tools.StrHin(696));
            }

        }
    }
    /// <summary>
    /// 延迟加载
    /// </summary>
    public void ResherTwo()
    {
        // Runs 0.1 s after a successful EnterOk, repeating the pack panel's RefreshTwo.
        UiManager._Instance.PackPanelManager.PackPanelctrl.RefreshTwo();
    }
 
}
