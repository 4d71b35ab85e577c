/*
 * Builds the repair or rebuild panel for a world NPC and, when the player confirms, spends the
 * listed props and gold and turns the saved building into its rebuilt form. Refresh takes the
 * clicked NPC id and a record id from the player's completed list, finds the rebuild entries whose
 * NpcIdA matches, creates one Item row per non-zero input prop, and stores per-prop readiness in
 * propAOk through propDOk plus the gold cost in Gold. Repair checks those stored values against
 * InNum, pays, and calls Remake. Remake rewrites the completed record to NpcIdB, grants Mw,
 * unlocks the reward named by Type, destroys the player's current target and may advance the
 * guide. BackBtn resets what Refresh stored and hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReBuildPanelCtrl : MonoBehaviour
{
    public ReBuildPanelManager ReBuildPanelmanager;
    /// <summary>
    /// The rebuild entry chosen by Refresh; Repair and Remake do nothing while it is null.
    /// </summary>
    private ReBuild reb;
    /// <summary>
    /// Each flag is 1 when that input row passed the pack check and 0 otherwise; Repair compares
    /// them with 1.
    /// </summary>
    private int propAOk = 0;
    private int propBOk = 0;
    private int propCOk = 0;
    private int propDOk = 0;
    /// <summary>
    /// Id of the player's completed record being rebuilt; Remake returns early when it is 0.
    /// </summary>
    public int ReBID = 0;
    /// <summary>
    /// Holds the player's target object just before Remake destroys it.
    /// </summary>
    GameObject Old;
    /// <summary>
    /// Gold cost copied from the rebuild entry; it stays 0 when the entry asks for no gold.
    /// </summary>
    int Gold = 0;
    public void Init()
    {
        ReBuildPanelmanager = this.gameObject.GetComponent<ReBuildPanelManager>();
        Old = null;
    }
    public void BackBtn()
    {
        // Resets every value that Repair and Remake depend on, so a reopened panel starts with all
        // flags at 0 and no gold cost.
        reb = null;
        ReBID = 0;
        propAOk = 0;
        propBOk = 0;
        propCOk = 0;
        propDOk = 0;
        Gold = 0;
        this.gameObject.SetActive(false);
        // Every close also calls FindEB on the player's PlayerMoveAi.
        UiManager._Instance.player.GetComponent<PlayerMoveAi>().FindEB();
    }
    public void Refresh(int id, int rebuildid)
    {

        // Omit clears the rows and the tips and gold texts. The prop flags and Gold are reset only
        // by BackBtn, because Refresh sets a flag only for inputs with a non-zero prop id and sets
        // Gold only when the cost is above 0.
        Omit();
        ReBID = rebuildid;

        // Only the first world NPC with this id gives the panel its name.
        for (int i = 0; i < DataManager._Instance.worldnpc.Count; i++)
        {
            if (DataManager._Instance.worldnpc[i].Id == id)
            {
                ReBuildPanelmanager.ReBuildPanelview.BuildName.GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.worldnpc[i].NameTX);
                break;
            }
        }

        // There is no break here: every rebuild entry whose NpcIdA equals id adds its own rows,
        // and the last one processed stays in reb.
        for (int i = 0; i < DataManager._Instance.rebuild.Count; i++)
        {
            if (DataManager._Instance.rebuild[i].NpcIdA == id)
            {
                reb = DataManager._Instance.rebuild[i];
                // Any Type above 0 shows text 74 on both the title and the button; Type 0 or below
                // shows text 73.
                if (DataManager._Instance.rebuild[i].Type > 0)
                {
                    ReBuildPanelmanager.ReBuildPanelview.Title.text = Tools.StrHin(74);
                    ReBuildPanelmanager.ReBuildPanelview.ReBuild.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(74);
                }
                else
                {
                    ReBuildPanelmanager.ReBuildPanelview.Title.text = Tools.StrHin(73);
                    ReBuildPanelmanager.ReBuildPanelview.ReBuild.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(73);
                }

                // A prop id of 0 marks an unused slot, so no row is created and propAOk keeps its
                // earlier value.
                if(DataManager._Instance.rebuild[i].InAP != 0)
                {
                    GameObject NewA = GameObject.Instantiate(ReBuildPanelmanager.ReBuildPanelview.Item, ReBuildPanelmanager.ReBuildPanelview.Container.transform);
                    NewA.transform.Find("Image").GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(Tools.PropIcon(DataManager._Instance.rebuild[i].InAP));
                    NewA.transform.Find("Name").GetComponent<Text>().text = Tools.StrHin(Tools.PropName(DataManager._Instance.rebuild[i].InAP))+" × "+DataManager._Instance.rebuild[i].InAPN.ToString();
                    // Tools.PlayerPackMackNumber, given the prop id and count, decides between a
                    // black name with flag 1 and a red name with flag 0. The same pattern repeats
                    // for inputs B, C and D.
                    if (Tools.PlayerPackMackNumber(DataManager._Instance.rebuild[i].InAP,DataManager._Instance.rebuild[i].InAPN))
                    {
                        NewA.transform.Find("Name").GetComponent<Text>().color = Color.black;
                        propAOk = 1;
                    }else
                    {
                        NewA.transform.Find("Name").GetComponent<Text>().color = Color.red;
                        propAOk = 0;
                    }
                }
                if (DataManager._Instance.rebuild[i].InBP != 0)
                {
                    GameObject NewB = GameObject.Instantiate(ReBuildPanelmanager.ReBuildPanelview.Item, ReBuildPanelmanager.ReBuildPanelview.Container.transform);
                    NewB.transform.Find("Image").GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(Tools.PropIcon(DataManager._Instance.rebuild[i].InBP));
                    NewB.transform.Find("Name").GetComponent<Text>().text = Tools.StrHin(Tools.PropName(DataManager._Instance.rebuild[i].InBP)) + " × " + DataManager._Instance.rebuild[i].InBPN.ToString();
                    if (Tools.PlayerPackMackNumber(DataManager._Instance.rebuild[i].InBP, DataManager._Instance.rebuild[i].InBPN))
                    {
                        NewB.transform.Find("Name").GetComponent<Text>().color = Color.black;
                        propBOk = 1;
                    }
                    else
                    {
                        NewB.transform.Find("Name").GetComponent<Text>().color = Color.red;
                        propBOk = 0;
                    }
                }
                if (DataManager._Instance.rebuild[i].InCP != 0)
                {
                    GameObject NewC = GameObject.Instantiate(ReBuildPanelmanager.ReBuildPanelview.Item, ReBuildPanelmanager.ReBuildPanelview.Container.transform);
                    NewC.transform.Find("Image").GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(Tools.PropIcon(DataManager._Instance.rebuild[i].InCP));
                    NewC.transform.Find("Name").GetComponent<Text>().text = Tools.StrHin(Tools.PropName(DataManager._Instance.rebuild[i].InCP)) + " × " + DataManager._Instance.rebuild[i].InCPN.ToString();
                    if (Tools.PlayerPackMackNumber(DataManager._Instance.rebuild[i].InCP, DataManager._Instance.rebuild[i].InCPN))
                    {
                        NewC.transform.Find("Name").GetComponent<Text>().color = Color.black;
                        propCOk = 1;
                    }
                    else
                    {
                        NewC.transform.Find("Name").GetComponent<Text>().color = Color.red;
                        propCOk = 0;
                    }
                }
                if (DataManager._Instance.rebuild[i].InDP != 0)
                {
                    GameObject NewD = GameObject.Instantiate(ReBuildPanelmanager.ReBuildPanelview.Item, ReBuildPanelmanager.ReBuildPanelview.Container.transform);
                    NewD.transform.Find("Image").GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(Tools.PropIcon(DataManager._Instance.rebuild[i].InDP));
                    NewD.transform.Find("Name").GetComponent<Text>().text = Tools.StrHin(Tools.PropName(DataManager._Instance.rebuild[i].InDP)) + " × " + DataManager._Instance.rebuild[i].InDPN.ToString();
                    // Only the fourth row gets an explicit local position, x 274 inside Container.
                    // The other rows keep the placement Instantiate gives them.
                    NewD.transform.localPosition = new Vector3(274, 0, 0);
                    if (Tools.PlayerPackMackNumber(DataManager._Instance.rebuild[i].InDP, DataManager._Instance.rebuild[i].InDPN))
                    {
                        NewD.transform.Find("Name").GetComponent<Text>().color = Color.black;
                        propDOk = 1;
                    }
                    else
                    {
                        NewD.transform.Find("Name").GetComponent<Text>().color = Color.red;
                        propDOk = 0;
                    }
                }
                // A cost of 0 or less leaves the gold text blank and Gold unchanged.
                if (DataManager._Instance.rebuild[i].Gold>0)
                {
                    ReBuildPanelmanager.ReBuildPanelview.Gold.text = Tools.StrHin(501) +DataManager._Instance.rebuild[i].Gold.ToString()+ Tools.StrHin(106) ;
                    Gold= DataManager._Instance.rebuild[i].Gold;
                }
            }
        }       
    }
    public void Omit()
    {
        ReBuildPanelmanager.ReBuildPanelview.Tips.text = "";
        ReBuildPanelmanager.ReBuildPanelview.Gold.text = "";
        // Object.Destroy takes effect at the end of the frame, so childCount does not drop inside
        // the loop and every old row is reached.
        for (int i = 0; i < ReBuildPanelmanager.ReBuildPanelview.Container.transform.childCount; i++)
        {
            Object.Destroy(ReBuildPanelmanager.ReBuildPanelview.Container.transform.GetChild(i).gameObject);
        }
    }
    /// <summary>
    /// Checks the results stored by Refresh and, if all pass, pays for the rebuild and applies it.
    /// Each failing check shows a message and spends nothing.
    /// </summary>
    public void Repair()
    {
        if(reb != null)
        {//修复

            // Only the first completed record with ReBID is checked. If none matches, the repair
            // goes on.
            for (int i = 0; i < UiManager._Instance.playerdata.completed.Count; i++)
            {
                if(UiManager._Instance.playerdata.completed[i].Id == ReBID)
                {
                    // When that record's State is 2, message 637 is shown and the panel closes
                    // without spending anything.
                    if(UiManager._Instance.playerdata.completed[i].State == 2)
                    {//上次的建筑还没修好就修下一个，用以防止刷物品
                        Tools.HinPanel(Tools.StrHin(637));
                        BackBtn();
                        return;
                    }
                    break;
                }
            }
            // Gold is checked before props, so a player short of both sees message 536.
            if(UiManager._Instance.playerdata.AcctonArchive[0].Gold < Gold)
            {
                Tools.HinPanel(Tools.StrHin(536));
                return;
            }

            // InNum says how many inputs must be ready: 4 needs A to D, 3 needs A to C, 2 needs A
            // and B, and 1 needs only A. Any other value does nothing. Example: InNum 3 with
            // propAOk 1, propBOk 1 and propCOk 0 shows message 524 and spends nothing.
            if(reb.InNum == 4)
            {
                if(propAOk==1&&propBOk==1&&propCOk==1&&propDOk==1)
                {
                    // Props and gold are spent before Remake runs, and the main panel counters are
                    // refreshed right after the gold changes.
                    Tools.PlayerCosProp(reb.InAP, reb.InAPN);
                    Tools.PlayerCosProp(reb.InBP, reb.InBPN);
                    Tools.PlayerCosProp(reb.InCP, reb.InCPN);
                    Tools.PlayerCosProp(reb.InDP, reb.InDPN);
                    UiManager._Instance.playerdata.AcctonArchive[0].Gold = UiManager._Instance.playerdata.AcctonArchive[0].Gold -Gold;
                    UiManager._Instance.MainPanelManager.MainPanelctrl.NumRefresh();
                    // Remake reads ReBID, reb and the player's current target, so it must run
                    // before BackBtn clears ReBID and reb.
                    Remake();
                    UiManager._Instance.player.GetComponent<PlayerMoveAi>().FindEB();
                    BackBtn();
                }else
                {
                    Tools.HinPanel(Tools.StrHin(524));
                }
            }
            else if (reb.InNum == 3)
            {
                if (propAOk == 1 && propBOk == 1 && propCOk == 1)
                {
                    Tools.PlayerCosProp(reb.InAP, reb.InAPN);
                    Tools.PlayerCosProp(reb.InBP, reb.InBPN);
                    Tools.PlayerCosProp(reb.InCP, reb.InCPN);
                    UiManager._Instance.playerdata.AcctonArchive[0].Gold = UiManager._Instance.playerdata.AcctonArchive[0].Gold -Gold;
                    UiManager._Instance.MainPanelManager.MainPanelctrl.NumRefresh();
                    Remake();
                    UiManager._Instance.player.GetComponent<PlayerMoveAi>().FindEB();
                    BackBtn();
                }
                else
                {
                    Tools.HinPanel(Tools.StrHin(524));
                }
            }
            else if (reb.InNum == 2)
            {
                if (propAOk == 1 && propBOk == 1 )
                {
                    Tools.PlayerCosProp(reb.InAP, reb.InAPN);
                    Tools.PlayerCosProp(reb.InBP, reb.InBPN);
                    UiManager._Instance.playerdata.AcctonArchive[0].Gold = UiManager._Instance.playerdata.AcctonArchive[0].Gold -Gold;
                    UiManager._Instance.MainPanelManager.MainPanelctrl.NumRefresh();
                    Remake();
                    UiManager._Instance.player.GetComponent<PlayerMoveAi>().FindEB();
                    BackBtn();
                }
                else
                {
                    Tools.HinPanel(Tools.StrHin(524));
                }
            }
            else if (reb.InNum == 1)
            {
                if (propAOk == 1 )
                {
                    Tools.PlayerCosProp(reb.InAP, reb.InAPN);
                    UiManager._Instance.playerdata.AcctonArchive[0].Gold = UiManager._Instance.playerdata.AcctonArchive[0].Gold -Gold;
                    UiManager._Instance.MainPanelManager.MainPanelctrl.NumRefresh();
                    Remake();
                    UiManager._Instance.player.GetComponent<PlayerMoveAi>().FindEB();
                    BackBtn();
                }
                else
                {
                    Tools.HinPanel(Tools.StrHin(524));
                }
            }
        }
    }
    /// <summary>
    /// Called by name through Invoke from Remake, one second after a guide step completes.
    /// </summary>
    public void GuideR()
    {
        UiManager._Instance.MainPanelManager.MainPanelctrl.DiaryR();
    }
    /// <summary>
    /// Turns completed record ReBID into its rebuilt building. Its Npcid becomes reb.NpcIdB, reb.Mw
    /// is added to the archive, and the reward named by reb.Thing is unlocked according to
    /// reb.Type. The player's target object is then destroyed, and Tools.RestoreTwoModel is called
    /// with ReBID and NpcIdB.
    /// </summary>
    public void Remake()
    {
        if (reb != null)
        {
            // ReBID 0 means no record was chosen, so nothing changes.
            if(ReBID == 0)
            {
                return;
            }
          for (int i = 0; i < UiManager._Instance.playerdata.completed.Count; i++)
            {//重建状态id
                if(UiManager._Instance.playerdata.completed[i].Id == ReBID)
                {
                    //建筑转化
                    UiManager._Instance.playerdata.completed[i].Npcid = reb.NpcIdB;
                    // Mw is added even when the unlock below finds the reward already unlocked.
                    UiManager._Instance.playerdata.AcctonArchive[0].Mw = UiManager._Instance.playerdata.AcctonArchive[0].Mw + reb.Mw;
                    //物品解锁
                    if (reb.Type == 1)
                    {
                        // Types 1 to 5 search the weapon, suit, back, car and pet lists. Each
                        // search stops at the first id equal to reb.Thing, and any other Type
                        // unlocks nothing.
                        for (int k = 0; k < UiManager._Instance.playerdata.AcctonWeapon.Count; k++)
                        {
                            if (UiManager._Instance.playerdata.AcctonWeapon[k].Id == reb.Thing)
                            {
                                if (UiManager._Instance.playerdata.AcctonWeapon[k].State == 2)
                                {//如果解锁了就不弹窗
                                    break;
                                }
                                // State 2 marks the entry unlocked. The message takes its name
                                // from the first static weapon entry with the same id.
                                UiManager._Instance.playerdata.AcctonWeapon[k].State = 2;
                                for (int w = 0; w < DataManager._Instance.weapon.Count; w++)
                                {
                                    if (DataManager._Instance.weapon[w].Id == UiManager._Instance.playerdata.AcctonWeapon[k].Id)
                                    {//第一次解锁的物品弹窗
                                        Tools.HinPanel(Tools.StrHin(641) + Tools.StrHin(DataManager._Instance.weapon[w].NameTX));
                                        break;
                                    }
                                }
                                break;
                            }

                        }
                    }else if(reb.Type == 2)
                    {
                        // Same unlock steps for suits, with the name taken from DataManager suit
                        // data.
                        for (int k = 0; k < UiManager._Instance.playerdata.AcctonSuit.Count; k++)
                        {
                            if (UiManager._Instance.playerdata.AcctonSuit[k].Id == reb.Thing)
                            {
                                if (UiManager._Instance.playerdata.AcctonSuit[k].State == 2)
                                {//如果解锁了就不弹窗
                                    break;
                                }
                                UiManager._Instance.playerdata.AcctonSuit[k].State = 2;
                                for (int w = 0; w < DataManager._Instance.suit.Count; w++)
                                {
                                    if (DataManager._Instance.suit[w].Id == UiManager._Instance.playerdata.AcctonSuit[k].Id)
                                    {//第一次解锁的物品弹窗
                                        Tools.HinPanel(Tools.StrHin(641) + Tools.StrHin(DataManager._Instance.suit[w].NameTX));
                                        break;
                                    }
                                }
                                break;
                            }

                        }
                    }else if(reb.Type == 3)
                    {
                        // Same unlock steps for backs, with the name taken from DataManager back
                        // data.
                        for (int k = 0; k < UiManager._Instance.playerdata.AcctonBack.Count; k++)
                        {
                            if (UiManager._Instance.playerdata.AcctonBack[k].Id == reb.Thing)
                            {
                                if (UiManager._Instance.playerdata.AcctonBack[k].State == 2)
                                {//如果解锁了就不弹窗
                                    break;
                                }
                                UiManager._Instance.playerdata.AcctonBack[k].State = 2;
                                for (int w = 0; w < DataManager._Instance.back.Count; w++)
                                {
                                    if (DataManager._Instance.back[w].Id == UiManager._Instance.playerdata.AcctonBack[k].Id)
                                    {//第一次解锁的物品弹窗
                                        Tools.HinPanel(Tools.StrHin(641) + Tools.StrHin(DataManager._Instance.back[w].NameTX));
                                        break;
                                    }
                                }
                                break;
                            }

                        }
                    }
                    else if (reb.Type == 4)
                    {
                        // Same unlock steps for cars, with the name taken from DataManager car
                        // data.
                        for (int k = 0; k < UiManager._Instance.playerdata.AcctonCar.Count; k++)
                        {
                            if (UiManager._Instance.playerdata.AcctonCar[k].Id == reb.Thing)
                            {
                                if (UiManager._Instance.playerdata.AcctonCar[k].State == 2)
                                {//如果解锁了就不弹窗
                                    break;
                                }
                                UiManager._Instance.playerdata.AcctonCar[k].State = 2;
                                for (int w = 0; w < DataManager._Instance.car.Count; w++)
                                {
                                    if (DataManager._Instance.car[w].Id == UiManager._Instance.playerdata.AcctonCar[k].Id)
                                    {//第一次解锁的物品弹窗
                                        Tools.HinPanel(Tools.StrHin(641) + Tools.StrHin(DataManager._Instance.car[w].NameTX));
                                        break;
                                    }
                                }
                                break;
                            }

                        }
                    }
                    else if (reb.Type == 5)
                    {
                        // Same unlock steps for pets; in addition, the archive's Petgrid can grow
                        // to the pet's PetExtent.
                        for (int k = 0; k < UiManager._Instance.playerdata.AcctonPet.Count; k++)
                        {
                            if (UiManager._Instance.playerdata.AcctonPet[k].Id == reb.Thing)
                            {
                                if (UiManager._Instance.playerdata.AcctonPet[k].State == 2)
                                {//如果解锁了就不弹窗
                                    break;
                                }
                                UiManager._Instance.playerdata.AcctonPet[k].State = 2;
                                for (int w = 0; w < DataManager._Instance.pet.Count; w++)
                                {//召唤兽格子
                                    if (DataManager._Instance.pet[w].Id == UiManager._Instance.playerdata.AcctonPet[k].Id)
                                    {//第一次解锁的物品弹窗
                                        // Petgrid is only ever raised here: with Petgrid 3 and
                                        // PetExtent 5 it becomes 5, and with PetExtent 2 it stays
                                        // 3.
                                        if(UiManager._Instance.playerdata.AcctonArchive[0].Petgrid < DataManager._Instance.pet[w].PetExtent)
                                        {
                                            UiManager._Instance.playerdata.AcctonArchive[0].Petgrid = DataManager._Instance.pet[w].PetExtent;
                                        }
                                        Tools.HinPanel(Tools.StrHin(641) + Tools.StrHin(DataManager._Instance.pet[w].NameTX));
                                        break;
                                    }
                                }
                                break;
                            }

                        }
                    }
                    
                    // The player's current target is taken as the building being rebuilt. It is
                    // read here before the reference on PlayerMoveAi is cleared.
                    Old = UiManager._Instance.player.GetComponent<PlayerMoveAi>().go;

                    UiManager._Instance.player.GetComponent<PlayerMoveAi>().go = null;
                    // The collider is switched off at once because Destroy only takes effect at
                    // the end of the frame, so the collider stops responding before the object is
                    // removed.
                    Old.gameObject.transform.GetComponent<BoxCollider>().enabled = false;
                    Object.Destroy(Old.gameObject);//销毁
                    Tools.RestoreTwoModel(ReBID, reb.NpcIdB);
                    // Only the guide step matching the current GuideId is checked. It completes
                    // when its Type is 8, its ObjId equals this record's Id and its Par equals the
                    // new Npcid.
                    for (int p = 0; p < DataManager._Instance.guide.Count; p++)
                    {
                        if(DataManager._Instance.guide[p].Id == UiManager._Instance.playerdata.AcctonArchive[0].GuideId)
                        {
                            if(DataManager._Instance.guide[p].Type == 8&& UiManager._Instance.playerdata.completed[i].Id ==DataManager._Instance.guide[p].ObjId && UiManager._Instance.playerdata.completed[i].Npcid == DataManager._Instance.guide[p].Par)
                            {
                                Tools.HinPanel(Tools.StrHin(619));
                                UiManager._Instance.playerdata.AcctonArchive[0].GuidePar = 0;
                                // Adding one to GuideId and clearing GuidePar moves to the next
                                // guide step, and GuideR runs one second later.
                                UiManager._Instance.playerdata.AcctonArchive[0].GuideId = UiManager._Instance.playerdata.AcctonArchive[0].GuideId + 1;
                                Invoke("GuideR", 1.0f);
                            }
                            break;
                        }
                    }
                    // Stops after the first completed record with ReBID.
                    break;
                }
            }            
        }     
    }
}
