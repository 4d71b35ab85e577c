/*
 * Shows the hiring offer for the family member tied to NpcID and hires it when the player can pay.
 * Refresh finds the family entry, stores RecID and its RecGold in Gold, lists the work props, and
 * sets isOK from the player's rebuild records. RecNpc reads those fields and charges the gold, and
 * Over finishes the hire on the Npc object and closes the panel. NpcID and Npc must be set before
 * Refresh and RecNpc.
 */
using UnityEngine;
using UnityEngine.UI;

public class RecPanelCtrl : MonoBehaviour
{
    public RecPanelManager RecPanelmanager;
    public GameObject Npc;
    public int NpcID;
    public int Gold;
    public int RecID;
    /// <summary>
    /// True only when the bed record named by the family entry holds the required building.
    /// </summary>
    bool isOK = false;
    public void Init()
    {
        RecPanelmanager = this.gameObject.GetComponent<RecPanelManager>();
    }
    public void Back()
    {
        Gold = 0;
        NpcID = 0;
        Npc = null;
        isOK = false;
        this.gameObject.SetActive(false);
    }

    private void CL()
    {
        RecPanelmanager.RecPanelview.PGold.text = null;//需付金币
        RecPanelmanager.RecPanelview.Name.text = null;//名字
        RecPanelmanager.RecPanelview.Gold.text = null;//赏金
        // Destroy is deferred to the end of the frame, so childCount stays the same during the
        // loop and every old row is removed.
        for (int i = 0; i < RecPanelmanager.RecPanelview.Work.transform.childCount; i++)
        {
            GameObject.Destroy(RecPanelmanager.RecPanelview.Work.transform.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// 雇佣完成
    /// </summary>
    public void Over()
    {
        // Npc must be set: its CapsuleCollider is turned off and NpcMoveAi.OverRec is called, then
        // the player's target is cleared and the current account is passed to Tools.UpdateAccount.
        Npc.transform.GetComponent<CapsuleCollider>().enabled = false;
        Npc.transform.GetComponent<NpcMoveAi>().OverRec();
        UiManager._Instance.player.gameObject.transform.GetComponent<PlayerMoveAi>().go = null;
        Tools.UpdateAccount(DataManager._Instance.Curret);
        Back();
    }
    public void Refresh()
    {
        CL();
        for (int i = 0; i < DataManager._Instance.family.Count; i++)
        {
            // Only the first family entry for this NPC is used, since the loop breaks after it.
            if (DataManager._Instance.family[i].CNpcID == NpcID)
            {
                RecID = DataManager._Instance.family[i].Id;
                // Gold keeps RecGold, which RecNpc checks and subtracts; PayGold is only
                // displayed.
                Gold = DataManager._Instance.family[i].RecGold;
                RecPanelmanager.RecPanelview.PGold.text = Tools.StrHin(750)+DataManager._Instance.family[i].PayGold.ToString();
                RecPanelmanager.RecPanelview.Name.text = Tools.StrHin(DataManager._Instance.family[i].NameTX);
                RecPanelmanager.RecPanelview.Gold.text = Tools.StrHin(749)+DataManager._Instance.family[i].RecGold.ToString();
         

                // The first completed record with Id equal to BedReB decides: isOK is true when
                // its Npcid equals Bed. With no such record, isOK keeps its value, which is false
                // after Back.
                for (int k = 0; k < UiManager._Instance.playerdata.completed.Count; k++)
                {
                    if (UiManager._Instance.playerdata.completed[k].Id == DataManager._Instance.family[i].BedReB)
                    {//寻找它的重建状态
                        if (UiManager._Instance.playerdata.completed[k].Npcid == DataManager._Instance.family[i].Bed)
                        {
                            isOK=true;                
                            break;
                        }
                        else
                        {
                            isOK = false;
                            break;
                        }

                    }
                }



                // One Prop row is created for every famwork entry whose Id equals the family
                // entry's Type.
                for (int l = 0; l < DataManager._Instance.famwork.Count; l++)
                {
                    if (DataManager._Instance.famwork[l].Id == DataManager._Instance.family[i].Type)
                    {
                        GameObject tt = GameObject.Instantiate(RecPanelmanager.RecPanelview.Prop, RecPanelmanager.RecPanelview.Work.transform);
                        tt.transform.Find("icon").GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(Tools.PropIcon(DataManager._Instance.famwork[l].PropId));
                        tt.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(Tools.PropName(DataManager._Instance.famwork[l].PropId));
                    }
                }

                break;
            }
        }
    }
    public void RecNpc()
    {
        Debug.Log("11");
        if (!isOK)
        {
            Tools.HinPanel(Tools.StrHin(748));
            return;
        }
        
        // With Gold or RecID at 0 nothing happens, not even Over.
        if (Gold > 0 && RecID > 0)
        {
            if (UiManager._Instance.playerdata.AcctonArchive[0].Gold < Gold)
            {
                Tools.HinPanel(Tools.StrHin(516));
                return;
            }
            // Gold is taken only when the first myfamily entry with RecID has state 0, which then
            // becomes 1. An entry whose state is already non-zero costs nothing.
            for (int i = 0; i < UiManager._Instance.playerdata.myfamily.Count; i++)
            {
                if (UiManager._Instance.playerdata.myfamily[i].Id == RecID)
                {
                    if (UiManager._Instance.playerdata.myfamily[i].state != 0)
                    {//这种NPC已经雇佣无需继续
                        break;
                    }
                    else
                    {
                        UiManager._Instance.playerdata.myfamily[i].state = 1;
                        UiManager._Instance.playerdata.AcctonArchive[0].Gold = UiManager._Instance.playerdata.AcctonArchive[0].Gold - Gold;
                        UiManager._Instance.MainPanelManager.MainPanelctrl.NumRefresh();
                        break;
                    }
                }
            }

            // Over runs whenever the gold check passed, even when no myfamily entry was changed.
            Over();
        }
    }
}
