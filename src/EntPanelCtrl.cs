/*
 * Drives the dialog for a home NPC. It shows either the goods the NPC can be sent to work for, or
 * the goods it has finished gathering, and applies the player's choice to the saved family entry.
 * Refresh links NpcID to a family table row, then to the save entry with that row's Id, and picks
 * the view from that entry's state and buff. ConProp records the product picked in the work view,
 * EntNpc pays 50 gold to move the entry from state 1 to state 2, and AddProp moves the gathered
 * goods into the pack and sets state 3. Back resets every selection field.
 */
using UnityEngine;
using UnityEngine.UI;

public class EntPanelCtrl : MonoBehaviour
{
    public EntPanelManager EntPanelmanager;
    /// <summary>
    /// Must be assigned before EntNpc or AddProp, which reach this object's CapsuleCollider and
    /// FamilyAi.
    /// </summary>
    public GameObject Npc;
    /// <summary>
    /// NpcID must be set before Refresh. RecID is the family table Id found for it, FamID is set
    /// only while the gathered-goods view is shown, and PropM/PropMN hold the product and amount
    /// passed to ConProp.
    /// </summary>
    public int NpcID;
    public int RecID;
    public int PropM;
    public int PropMN;
    public int FamID;
    public void Init()//初始化
    {
        EntPanelmanager = gameObject.GetComponent<EntPanelManager>();
    }
    public void Back()//返回
    {
        PropM = 0;
        PropMN = 0;
        FamID = 0;
        RecID = 0;
        NpcID = 0;
        Npc = null;
        gameObject.SetActive(false);
    }
    /// <summary>
    /// Empties the text fields and destroys the work options; the Destroy calls take effect at the
    /// end of the frame.
    /// </summary>
    void CL()
    {
        EntPanelmanager.EntPanelview.Name.text = null;
        EntPanelmanager.EntPanelview.PGold.text = null;
        EntPanelmanager.EntPanelview.PropN.text = null;
        for (int i = 0; i < EntPanelmanager.EntPanelview.Work.transform.childCount; i++)
        {
            Destroy(EntPanelmanager.EntPanelview.Work.transform.GetChild(i).gameObject);
        }
    }
    public void Refresh()
    {
        CL();
        //显示打工领奖
        for (int i = 0; i < DataManager._Instance.family.Count; i++) 
        {
            // Only the first family row for this NPC is used, because of the outer break.
            if (DataManager._Instance.family[i].NpcID==NpcID) 
            {
                //找到家园数据信息
                RecID = DataManager._Instance.family[i].Id;
                EntPanelmanager.EntPanelview.Name.text = Tools.StrHin(DataManager._Instance.family[i].NameTX);
                for (int e = 0; e < UiManager._Instance.playerdata.myfamily.Count; e++) 
                {
                    if (UiManager._Instance.playerdata.myfamily[e].Id== RecID) 
                    {
                        //找到存档信息
                        if (UiManager._Instance.playerdata.myfamily[e].state == 1&& UiManager._Instance.playerdata.myfamily[e].buff==0)
                        {
                            EntPanelmanager.EntPanelview.EntBg.SetActive(true);
                            EntPanelmanager.EntPanelview.ProBg.SetActive(false);
                            //显示打工产出物品
                            for (int rr = 0; rr < DataManager._Instance.famwork.Count; rr++) 
                            {
                                if (DataManager._Instance.famwork[rr].Id== DataManager._Instance.family[i].Type) 
                                {
                                    GameObject game = Instantiate(EntPanelmanager.EntPanelview.WorkP, EntPanelmanager.EntPanelview.Work.transform);
                                    game.transform.Find("icon").GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(Tools.PropIcon(DataManager._Instance.famwork[rr].PropId));
                                    game.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(Tools.PropName(DataManager._Instance.famwork[rr].PropId));
                                    game.transform.Find("mc").gameObject.SetActive(false);
                                    game.AddComponent<EntItem>();
                                    game.GetComponent<EntItem>().Prop= DataManager._Instance.famwork[rr].PropId;
                                    // Unity's integer Random.Range excludes its maximum, so MinN 2
                                    // and MaxN 5 rolls 2, 3 or 4. The amount is fixed when the
                                    // option is built, not when work starts.
                                    game.GetComponent<EntItem>().PropN = Random.Range(DataManager._Instance.famwork[rr].MinN, DataManager._Instance.famwork[rr].MaxN);
                                }
                            }
                            // The pay text is hint 749 followed by the family row's PayGold.
                            EntPanelmanager.EntPanelview.PGold.text = Tools.StrHin(749)+ DataManager._Instance.family[i].PayGold.ToString();
                        }
                        else if (UiManager._Instance.playerdata.myfamily[e].state == 2 && UiManager._Instance.playerdata.myfamily[e].Prop != 0)
                        {
                            EntPanelmanager.EntPanelview.EntBg.SetActive(false);
                            EntPanelmanager.EntPanelview.ProBg.SetActive(true);
                            FamID = UiManager._Instance.playerdata.myfamily[e].Id;
                            EntPanelmanager.EntPanelview.Prop.sprite = Tools.PlayerAccoutIcon(Tools.PropIcon(UiManager._Instance.playerdata.myfamily[e].Prop));
                            EntPanelmanager.EntPanelview.PropN.text = Tools.StrHin(Tools.PropName(UiManager._Instance.playerdata.myfamily[e].Prop)) + " x "+ UiManager._Instance.playerdata.myfamily[e].PropN;
                        }
                        else
                        {
                            // Any other state closes the panel, which also clears RecID. If no
                            // save entry matches, the panel stays open showing only the name.
                            Back();
                        }
                        break;
                    }
               
                }
                break;
            }
        }
    }
    /// <summary>
    /// Stores the picked product and amount, then shows the "mc" marker on each option whose
    /// EntItem.Prop matches and hides it on the rest. Every Work child is expected to carry an
    /// EntItem, as Refresh adds one to each option it builds.
    /// </summary>
    public void ConProp(int Prop,int PropN)
    {
        PropM = Prop;
        PropMN = PropN;
        for (int i = 0; i < EntPanelmanager.EntPanelview.Work.transform.childCount; i++) 
        {
            if (EntPanelmanager.EntPanelview.Work.transform.GetChild(i).GetComponent<EntItem>().Prop== PropM) 
            {
                EntPanelmanager.EntPanelview.Work.transform.GetChild(i).transform.Find("mc").gameObject.SetActive(true);
            }
            else 
            {
                EntPanelmanager.EntPanelview.Work.transform.GetChild(i).transform.Find("mc").gameObject.SetActive(false);
            }
        }
    }
    public void EntNpc()
    {
        // Without a picked product, only hint 753 is shown; with under 50 gold, only hint 516.
        if (PropM>0) 
        {
            if (UiManager._Instance.playerdata.AcctonArchive[0].Gold >= 50)
            {
                UiManager._Instance.playerdata.AcctonArchive[0].Gold -= 50;
                UiManager._Instance.MainPanelManager.MainPanelctrl.NumRefresh();
                for (int i = 0; i < UiManager._Instance.playerdata.myfamily.Count; i++)
                {
                    if (UiManager._Instance.playerdata.myfamily[i].Id == RecID)
                    {
                        // Only an idle entry (state 1) is sent to work. It moves to state 2
                        // holding the picked product and amount, which Refresh later reads for the
                        // gathered view.
                        if (UiManager._Instance.playerdata.myfamily[i].state != 1)
                        {
                            break;
                        }
                        UiManager._Instance.playerdata.myfamily[i].state = 2;
                        UiManager._Instance.playerdata.myfamily[i].Prop = PropM;
                        UiManager._Instance.playerdata.myfamily[i].PropN = PropMN;
                        //隐藏NPC进入采集模式并取消碰撞
                        Npc.gameObject.transform.GetComponent<CapsuleCollider>().enabled = false;
                        UiManager._Instance.player.transform.GetComponent<PlayerMoveAi>().go = null;

                        Npc.gameObject.transform.GetComponent<FamilyAi>().GoWork();
                        break;
                    }
                }

                // The save is written and the panel closed whether or not a matching entry was
                // found in the loop.
                Tools.UpdateAccount(DataManager._Instance.Curret);
                Back();
            }
            else
            {
                Tools.HinPanel(Tools.StrHin(516));
            }
        }
        else
        {
            Tools.HinPanel(Tools.StrHin(753));
        }
    }
    public void AddProp()
    {
        // FamID is nonzero only after Refresh showed the gathered view; otherwise this call does
        // nothing, not even closing the panel.
        if (FamID>0) 
        {
            for (int i = 0; i < UiManager._Instance.playerdata.myfamily.Count; i++)
            {
                if (UiManager._Instance.playerdata.myfamily[i].Id == FamID)
                {
                    // An entry not in state 2, or holding no product or no amount, is left alone
                    // and the panel just closes.
                    if (UiManager._Instance.playerdata.myfamily[i].state != 2 || UiManager._Instance.playerdata.myfamily[i].Prop < 1 ||
                        UiManager._Instance.playerdata.myfamily[i].PropN < 1)
                    {
                        break;
                    }
                    //玩家收集

                    if (Tools.PutPackPropNum(UiManager._Instance.playerdata.myfamily[i].Prop, UiManager._Instance.playerdata.myfamily[i].PropN) == true)
                    {
                        Tools.PlayerGatherTWO(UiManager._Instance.playerdata.myfamily[i].Prop, UiManager._Instance.playerdata.myfamily[i].PropN);

                        UiManager._Instance.playerdata.myfamily[i].state = 3;
                        // Integer Random.Range(1, 3) yields 1 or 2. Once the entry is in state 3
                        // with no product, Refresh closes the panel for it.
                        UiManager._Instance.playerdata.myfamily[i].buff = Random.Range(1,3);
                        UiManager._Instance.playerdata.myfamily[i].Prop = 0;
                        UiManager._Instance.playerdata.myfamily[i].PropN = 0;

                        Npc.gameObject.transform.GetComponent<CapsuleCollider>().enabled = false;
                        UiManager._Instance.player.transform.GetComponent<PlayerMoveAi>().go = null;
                        if (UiManager._Instance.playerdata.myfamily[i].buff != 3)
                        {
                            // Buff 2 sends the NPC to GoYule, and buff 1 sends it to GoSleep.
                            if (UiManager._Instance.playerdata.myfamily[i].buff == 2)
                            {
                                Npc.gameObject.transform.GetComponent<FamilyAi>().GoYule();
                            }
                            else
                            {
                                Npc.gameObject.transform.GetComponent<FamilyAi>().GoSleep();
                            }
                        }
                        Tools.UpdateAccount(DataManager._Instance.Curret);
                    }
                    else
                    {
                        Tools.HinPanel(Tools.StrHin(719));
                        return;
                    }
                    break;
                }
             
            }
            Back();
        }

        
    }

}
