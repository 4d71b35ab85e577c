/*
 * Clicking a metro entry buys a ride to destination Cid for Gold. The gold check runs first, then
 * the zero-Cid check, then ZdJudge. Only when all three pass is the gold deducted, MetroUD
 * updated, both panels closed and the archive marked as riding to Cid.
 */
using UnityEngine;

using UnityEngine.UI;

public class MetroItem : MonoBehaviour
{

    public Button End;

    public int Cid;
    public int Gold;
    public int ZdNpc;
    public Text NameT;
    public Text GoldT;
    void Start()
    {
        End = gameObject.GetComponent<Button>();
        End.onClick.AddListener(OnChick);
    }

    /// <summary>
    /// NameT and GoldT are only bound by this method, not by Start, so it must be called before
    /// those texts are used.
    /// </summary>
    public void FindUI()
    {
        NameT = transform.Find("Name").GetComponent<Text>();
        GoldT = transform.Find("Gold").GetComponent<Text>();
    }
    /// <summary>
    /// Returns false for Cid 0 and true when ZdNpc is 0. Otherwise it looks at each mapreb row
    /// linked to Cid and at the first completed record with that row's Id. It returns false as soon
    /// as such a record has an Npcid other than ZdNpc. Rows with no completed record are skipped.
    /// For example, ZdNpc 7 with a completed Npcid 7 passes, while Npcid 3 fails.
    /// </summary>
    bool ZdJudge()
    {
        if (Cid == 0)
        {
            return false;
        }

        if (ZdNpc == 0)
        {
            return true;
        }
        else
        {
            for (int i = 0; i < DataManager._Instance.mapreb.Count; i++)
            {
                if (DataManager._Instance.mapreb[i].ConID == Cid)
                {
                    for (int j = 0; j < UiManager._Instance.playerdata.completed.Count; j++)
                    {
                        if (UiManager._Instance.playerdata.completed[j].Id == DataManager._Instance.mapreb[i].Id)                  //已经完成
                        {
                            if (UiManager._Instance.playerdata.completed[j].Npcid == ZdNpc)
                            {
                                // This break leaves only the inner loop, so the remaining linked
                                // mapreb rows are still checked.
                                break;
                            }
                            else
                            {
                                return false;
                            }
                        }
                    }
                }
            }
        }




        return true;
    }

    private void OnChick()
    {
        // Gold equal to the price passes; the gold hint is shown before any destination check.
        if (UiManager._Instance.playerdata.AcctonArchive[0].Gold < Gold)
        {
            Tools.HinPanel(Tools.StrHin(536));
            return;
        }

        if (Cid == 0)
        {
            Tools.HinPanel("404");
            return;
        }

        if (!ZdJudge())
        {
            Tools.HinPanel(Tools.StrHin(744));
            return;
        }

        // Gold is deducted only after every check has passed, and the main panel's numbers are
        // refreshed right after.
        UiManager._Instance.playerdata.AcctonArchive[0].Gold -= Gold;
        UiManager._Instance.MainPanelManager.MainPanelctrl.NumRefresh();
        UiManager._Instance.player.transform.GetComponent<PlayerMoveAi>().isStorageLocation = false;
        UiManager._Instance.MetroPanelManager.MetroPanelctrl.JC.transform.GetComponent<MetroUD>().cid = Cid;
        // cid must be set on MetroUD before UpMet runs.
        UiManager._Instance.MetroPanelManager.MetroPanelctrl.JC.transform.GetComponent<MetroUD>().UpMet();
        UiManager._Instance.MetroPanelManager.MetroPanelctrl.Back();
        // onMet and toMID record the ride in the archive after the metro panel has closed.
        UiManager._Instance.playerdata.AcctonArchive[0].onMet = 1;
        UiManager._Instance.playerdata.AcctonArchive[0].toMID = Cid;
        if (UiManager._Instance.isWhetherAttack)
        {
            UiManager._Instance.isWhetherAttack = false;
        }
        UiManager._Instance.MainPanelManager.MainPanelctrl.Back();
    }
}
