/*
 * Runs a save-slot panel: it lists the current account's slots, highlights the selected one and
 * starts play from it. Init caches the ArchivePanelManager on the same GameObject, and every other
 * method reaches the view, the item prefab and the selected slot id through that manager. StarGame
 * and StarGameSence both branch on type. With -1 they show a hint. With 0 they turn the chosen
 * empty slot into a new save by copying DataManager's tables into it and writing the whole account
 * to "Accout.txt". With any other value they reopen an existing slot and persist it through
 * Tools.UpdateAccount. Refresh calls Cancel first, so old list items are destroyed before new ones
 * are created.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ArchivePanelCtrl : MonoBehaviour
{
    /// <summary>
    /// Stays null until Init runs, and GetComponent leaves it null if no ArchivePanelManager sits
    /// on this GameObject. Every other method dereferences it, so Init must be called before any of
    /// them.
    /// </summary>
    public ArchivePanelManager ArchivePanelmanager;
    public string Name;
    /// <summary>
    /// Chooses the branch in StarGame and StarGameSence. -1 means no slot is chosen and only a hint
    /// is shown, 0 creates a new save in the slot, and any other value loads an existing save.
    /// </summary>
    public int type = -1;
    /// <summary>
    /// Holds the selected slot id. Refresh compares it with each AcctonData.Id to colour that
    /// slot's item red. The start methods read the id through
    /// ArchivePanelmanager.ArchivePanelctrl.str rather than through this field directly.
    /// </summary>
    public int str = -1;

    public void Init()
    {
        // Only fetches the component. It must run before Refresh, Cancel or either start method,
        // because they all go through this reference.
        ArchivePanelmanager = gameObject.GetComponent<ArchivePanelManager>();
    }

    /// <summary>
    /// 返回按钮
    /// </summary>
    public void Back()
    {
        // The panel is hidden before control goes back to the register panel through the UiManager
        // singleton.
        gameObject.SetActive(false);
        UiManager._Instance.InitRegisterPanel();
    }

    /// <summary>
    /// 外传开始游戏
    /// </summary>
    public void StarGame()
    {
        // -1 only shows a hint and changes no data. 0 builds a fresh save. Every other value
        // reopens the stored save in the else branch.
        if (type == -1)
        {
            // Shows the hint text that Tools.StrHin returns for entry 632. The panel stays open
            // and no data changes.
            Tools.HinPanel(Tools.StrHin(632));
        }
        else if (type == 0)
        {

            // The panel is hidden before the search. If no slot id matches, nothing below runs, so
            // the panel stays hidden and no scene loads.
            gameObject.SetActive(false);
            for (int i = 0; i < DataManager._Instance.Curret.AcctonData.Count; i++)
            {
                // Slots are matched by Id against the selected id. The loop breaks after the first
                // match, so with duplicate ids only the first slot is set up.
                if (DataManager._Instance.Curret.AcctonData[i].Id == ArchivePanelmanager.ArchivePanelctrl.str)
                {
                    // Type 1 marks the slot as used, so Refresh shows its DaName instead of the
                    // StrHin(2) placeholder.
                    DataManager._Instance.Curret.AcctonData[i].Type = 1;
                    // Records the active slot id on the current account. Later code reads it to
                    // know which slot is in play.
                    DataManager._Instance.Curret.AcctonDataId = DataManager._Instance.Curret.AcctonData[i].Id;
                    // The new Archive takes the slot's DaName and a fixed set of starting values
                    // whose meanings are set by the Archive constructor.
                    Archive arch = new Archive(DataManager._Instance.Curret.AcctonData[i].DaName, 100, 100, 100, 100, 100, 1, 0.5f, 1.6f, 0.5f,15);
                    // The record is appended, yet everything below reads AcctonArchive[0]. That is
                    // this new record only when the slot's archive list was empty before.
                    DataManager._Instance.Curret.AcctonData[i].AcctonArchive.Add(arch);
                    // Looks up the level row whose Lv equals the new archive's LV and copies its
                    // stats. Hp and PlayerPower start equal to their maxima and Exp starts at 0.
                    // For example, a row with Hp 500 and Ep 80 gives MaxHp = Hp = 500 and
                    // MaxPlayerPower = PlayerPower = 80. If no row matches, the constructor values
                    // stay.
                    for (int j = 0; j < DataManager._Instance.level.Count; j++)
                    {
                        if (DataManager._Instance.level[j].Lv == DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].LV)
                        {
                            DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].MaxHp = DataManager._Instance.level[j].Hp;
                            DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].Exp = 0;
                            DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].MaxExp = DataManager._Instance.level[j].Exp;
                            DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].MaxPlayerPower = DataManager._Instance.level[j].Ep;
                            DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].Hp = DataManager._Instance.level[j].Hp;
                            DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].PlayerPower = DataManager._Instance.level[j].Ep;

                            DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].Attack = DataManager._Instance.level[j].Att;

                            // Stops at the first matching level row, so a duplicate Lv in the
                            // table is ignored.
                            break;
                        }
                    }

                    // Unlike the tables below, tools are filtered. Only entries with State 2 are
                    // given to the new save, and each keeps just its Id.
                    for (int j = 0; j < DataManager._Instance.tool.Count; j++)
                    {
                        if (DataManager._Instance.tool[j].State == 2)
                        {
                            AcctonTool acctonTool = new AcctonTool();
                            acctonTool.Id = DataManager._Instance.tool[j].Id;
                            DataManager._Instance.Curret.AcctonData[i].AcctonTool.Add(acctonTool);
                        }
                    }

                    // Every weapon in the table is copied with Lv 1 and its table State. The suit
                    // and back loops below follow the same rule.
                    for (int j = 0; j < DataManager._Instance.weapon.Count; j++)
                    {
                        AcctonWeapon acctonweapon = new AcctonWeapon();

                        acctonweapon.Id = DataManager._Instance.weapon[j].Id;
                        acctonweapon.Lv = 1;
                        acctonweapon.State = DataManager._Instance.weapon[j].State;
                        DataManager._Instance.Curret.AcctonData[i].AcctonWeapon.Add(acctonweapon);
                    }

                    // Cars carry only Id and State from the table and have no level.
                    for (int j = 0; j < DataManager._Instance.car.Count; j++)
                    {
                        AcctonCar acctoncar = new AcctonCar();
                        acctoncar.Id = DataManager._Instance.car[j].Id;
                        acctoncar.State = DataManager._Instance.car[j].State;

                        DataManager._Instance.Curret.AcctonData[i].AcctonCar.Add(acctoncar);
                    }
                   
                    for (int j = 0; j < DataManager._Instance.suit.Count; j++)
                    {
                        AcctonSuit acctonsuit = new AcctonSuit();
                        acctonsuit.Id = DataManager._Instance.suit[j].Id;
                        acctonsuit.Lv = 1;
                        acctonsuit.State = DataManager._Instance.suit[j].State;
                        DataManager._Instance.Curret.AcctonData[i].AcctonSuit.Add(acctonsuit);
                    }

                    for (int j = 0; j < DataManager._Instance.back.Count; j++)
                    {
                        AcctonBack acctonBack = new AcctonBack();
                        acctonBack.Id = DataManager._Instance.back[j].Id;
                        acctonBack.Lv = 1;
                        acctonBack.State = DataManager._Instance.back[j].State;
                        DataManager._Instance.Curret.AcctonData[i].AcctonBack.Add(acctonBack);
                    }

                    // Pets copy Id and State from the pet table, with no level field set.
                    for (int j = 0; j < DataManager._Instance.pet.Count; j++)
                    {
                        AcctonPet acctonPet = new AcctonPet();
                        acctonPet.Id = DataManager._Instance.pet[j].Id;
                        acctonPet.State = DataManager._Instance.pet[j].State;

                        DataManager._Instance.Curret.AcctonData[i].AcctonPet.Add(acctonPet);
                    }

                    // Books and tree entries write the table's State into the lowercase state
                    // field of the save records.
                    for (int j = 0; j < DataManager._Instance.book.Count; j++)
                    {
                        AcctonBook acctonBook = new AcctonBook();
                        acctonBook.Id = DataManager._Instance.book[j].Id;
                        acctonBook.state = DataManager._Instance.book[j].State;
                        DataManager._Instance.Curret.AcctonData[i].AcctonBook.Add(acctonBook);
                    }
                    for (int j = 0; j < DataManager._Instance.tree.Count; j++)
                    {
                        AcctonTree acctonTree = new AcctonTree();
                        acctonTree.Id = DataManager._Instance.tree[j].Id;
                        acctonTree.state = DataManager._Instance.tree[j].State;
                        DataManager._Instance.Curret.AcctonData[i].AcctonTree.Add(acctonTree);
                    }

                    // Every talent starts at level 1 with 0 experience, whatever the table holds
                    // besides its Id.
                    for (int j = 0; j < DataManager._Instance.talent.Count; j++)
                    {
                        TalentData talentData = new TalentData();
                        talentData.ID = DataManager._Instance.talent[j].Id;
                        talentData.Lv = 1;
                        talentData.Exp = 0;
                        DataManager._Instance.Curret.AcctonData[i].Talentdata.Add(talentData);
                    }
                    // Each friend record starts at level 1, and its Exp, AskId and Xin are all 0.
                    for (int j = 0; j < DataManager._Instance.friend.Count; j++)
                    {
                        FriendData talentData = new FriendData();
                        talentData.Id = DataManager._Instance.friend[j].Id;
                        talentData.Lv = 1;
                        talentData.Exp = 0;
                        talentData.AskId = 0;
                        talentData.Xin = 0;
                        DataManager._Instance.Curret.AcctonData[i].Frienddata.Add(talentData);
                    }
                    // Completed records take Id, NpcId and State from the map table. The load
                    // branch later rewrites some Npcid values on these records by Id.
                    for (int j = 0; j < DataManager._Instance.mapreb.Count; j++) //地图表
                    {
                        Completed tree = new Completed();
                        tree.Id = DataManager._Instance.mapreb[j].Id;
                        tree.Npcid = DataManager._Instance.mapreb[j].NpcId;
                        tree.State = DataManager._Instance.mapreb[j].State;
                        DataManager._Instance.Curret.AcctonData[i].completed.Add(tree);
                    }
                    // Inn records keep only the table Id. NpcId, State and OrderDishes start at 0.
                    for (int j = 0; j < DataManager._Instance.inn.Count; j++)
                    {
                        ShopInn tree = new ShopInn();
                        tree.Id = DataManager._Instance.inn[j].Id;
                        tree.NpcId = 0;
                        tree.State = 0;
                        tree.OrderDishes = 0;
                        DataManager._Instance.Curret.AcctonData[i].shopinn.Add(tree);
                    }
                    // Map records copy Num from the table. In the load branch, the same Num is
                    // copied only for ids the save is missing.
                    for (int j = 0; j < DataManager._Instance.mappron.Count; j++)
                    {
                        MapPn pn = new MapPn();
                        pn.Id = DataManager._Instance.mappron[j].Id;
                        pn.Num = DataManager._Instance.mappron[j].Num;
                        DataManager._Instance.Curret.AcctonData[i].mapPn.Add(pn);
                    }
                    // Family records start with state, buff, Prop and PropN all at 0. The load
                    // branch uses the same defaults when it adds a missing id.
                    for (int j = 0; j < DataManager._Instance.family.Count; j++)
                    {
                        MyFamily family = new MyFamily();
                        family.Id = DataManager._Instance.family[j].Id;
                        family.state = 0;
                        family.buff = 0;
                        family.Prop = 0;
                        family.PropN = 0;
                        DataManager._Instance.Curret.AcctonData[i].myfamily.Add(family);
                    }

                    // Serializes DataManager._Instance.acc, the whole account object rather than
                    // only the current slot, and writes it to "Accout.txt" with Tools.Save. This
                    // branch saves this way, while the load branch saves through
                    // Tools.UpdateAccount.
                    string a = JsonConvert.SerializeObject(DataManager._Instance.acc);
                    Tools.Save("Accout.txt", a);

                    gameObject.SetActive(false);
                    UiManager._Instance.Rebate = 1;
                    // Loads the scene named by the new archive's PlayerSence, which comes from the
                    // Archive constructor.
                    UiManager._Instance.InitLoadpanl(DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].PlayerSence);

                    Tools.PlayLight();
                    // Ends the slot search after the one slot has been built and saved.
                    break;
                }
            }
        }
        else
        {
            // In this branch PlayLight runs before the search, and the panel is hidden only after
            // a matching slot is found.
            Tools.PlayLight();
            for (int i = 0; i < DataManager._Instance.Curret.AcctonData.Count; i++)
            {
                if (DataManager._Instance.Curret.AcctonData[i].Id == ArchivePanelmanager.ArchivePanelctrl.str)
                {
                    DataManager._Instance.Curret.AcctonDataId = DataManager._Instance.Curret.AcctonData[i].Id;

                    #region  入存档功能
                    //图鉴读取存档
                    if (DataManager._Instance.book.Count != DataManager._Instance.Curret.AcctonData[i].AcctonBook.Count)
                    {
                        // The flag carries one table entry's "already in save" result. The else
                        // branch resets it so the next table entry starts false.
                        bool isTrue = false;
                        for (int j = 0; j < DataManager._Instance.book.Count; j++)
                        {
                            for (int k = 0; k < DataManager._Instance.Curret.AcctonData[i].AcctonBook.Count; k++)
                            {
                                if (DataManager._Instance.book[j].Id == DataManager._Instance.Curret.AcctonData[i].AcctonBook[k].Id)
                                {
                                    isTrue = true;
                                    break;
                                }
                            }
                            if (!isTrue)
                            {
                                // A missing book gets the table's current State, just as a new
                                // save would.
                                AcctonBook acctonBook = new AcctonBook();
                                acctonBook.Id = DataManager._Instance.book[j].Id;
                                acctonBook.state = DataManager._Instance.book[j].State;
                                DataManager._Instance.Curret.AcctonData[i].AcctonBook.Add(acctonBook);
                            }
                            else
                            {
                                isTrue = false;
                            }
                        }

                    }

                    // Same gap-fill for family records, using the zeroed defaults that a new save
                    // uses.
                    if (DataManager._Instance.family.Count != DataManager._Instance.Curret.AcctonData[i].myfamily.Count)
                    {
                        bool isTrue = false;

                        for (int j = 0; j < DataManager._Instance.family.Count; j++)
                        {
                            for (int k = 0; k < DataManager._Instance.Curret.AcctonData[i].myfamily.Count; k++)
                            {
                                if (DataManager._Instance.family[j].Id == DataManager._Instance.Curret.AcctonData[i].myfamily[k].Id)
                                {
                                    isTrue = true;
                                    break;
                                }
                            }
                            if (!isTrue)
                            {
                                MyFamily family = new MyFamily();
                                family.Id = DataManager._Instance.family[j].Id;
                                family.state = 0;
                                family.buff = 0;
                                family.Prop = 0;
                                family.PropN = 0;
                                DataManager._Instance.Curret.AcctonData[i].myfamily.Add(family);
                            }
                            else
                            {
                                isTrue = false;
                            }
                        }
                    }
                    // Same gap-fill for inn records. Added entries have NpcId, State and
                    // OrderDishes at 0.
                    if (DataManager._Instance.inn.Count != DataManager._Instance.Curret.AcctonData[i].shopinn.Count)
                    {
                        bool isTrue = false;

                        for (int j = 0; j < DataManager._Instance.inn.Count; j++)
                        {
                            for (int k = 0; k < DataManager._Instance.Curret.AcctonData[i].shopinn.Count; k++)
                            {
                                if (DataManager._Instance.inn[j].Id == DataManager._Instance.Curret.AcctonData[i].shopinn[k].Id)
                                {
                                    isTrue = true;
                                    break;
                                }
                            }
                            if (!isTrue)
                            {
                                ShopInn family = new ShopInn();
                                family.Id = DataManager._Instance.inn[j].Id;
                                family.NpcId = 0;
                                family.State = 0;
                                family.OrderDishes = 0;
                                DataManager._Instance.Curret.AcctonData[i].shopinn.Add(family);
                            }
                            else
                            {
                                isTrue = false;
                            }
                        }
                    }

                    // Same gap-fill for map records. Added entries copy Num from the table.
                    if (DataManager._Instance.mappron.Count != DataManager._Instance.Curret.AcctonData[i].mapPn.Count)
                    {
                        bool isTrue = false;

                        for (int j = 0; j < DataManager._Instance.mappron.Count; j++)
                        {
                            for (int k = 0; k < DataManager._Instance.Curret.AcctonData[i].mapPn.Count; k++)
                            {
                                if (DataManager._Instance.mappron[j].Id == DataManager._Instance.Curret.AcctonData[i].mapPn[k].Id)
                                {
                                    isTrue = true;
                                    break;
                                }
                            }
                            if (!isTrue)
                            {
                                MapPn mappn = new MapPn();
                                mappn.Id = DataManager._Instance.mappron[j].Id;
                                mappn.Num = DataManager._Instance.mappron[j].Num;
                                DataManager._Instance.Curret.AcctonData[i].mapPn.Add(mappn);
                            }
                            else
                            {
                                isTrue = false;
                            }
                        }
                    }

                    // Same gap-fill for Completed records. Added entries copy NpcId and State from
                    // the map table, and they are appended before the Npcid rewrites below, so
                    // those rewrites apply to them too.
                    if (DataManager._Instance.mapreb.Count != DataManager._Instance.Curret.AcctonData[i].completed.Count)
                    {
                        bool isTrue = false;

                        for (int j = 0; j < DataManager._Instance.mapreb.Count; j++)
                        {
                            for (int k = 0; k < DataManager._Instance.Curret.AcctonData[i].completed.Count; k++)
                            {
                                if (DataManager._Instance.mapreb[j].Id == DataManager._Instance.Curret.AcctonData[i].completed[k].Id)
                                {
                                    isTrue = true;

                                    break;
                                }
                            }
                            if (!isTrue)
                            {
                                Completed mappn = new Completed();
                                mappn.Id = DataManager._Instance.mapreb[j].Id;
                                mappn.Npcid = DataManager._Instance.mapreb[j].NpcId;
                                mappn.State = DataManager._Instance.mapreb[j].State;
                                DataManager._Instance.Curret.AcctonData[i].completed.Add(mappn);
                            }
                            else
                            {
                                isTrue = false;
                            }
                        }
                    }

                    #endregion

                    // Renumbers the pet grids 1..Count by list position, whatever Number they were
                    // stored with.
                    for (int j = 0; j < DataManager._Instance.Curret.AcctonData[i].petGrid.Count; j++)
                    {
                        DataManager._Instance.Curret.AcctonData[i].petGrid[j].Number = j + 1;

                    }

                    // Cuts petGrid down to the archive's Petgrid limit by removing entries from
                    // the end, so the indexes still to be visited stay valid. For example, 5 grids
                    // with Petgrid 3 means k runs 4 then 3, which leaves 3 grids. Their numbers
                    // are still 1..3 because the renumbering ran first.
                    if (DataManager._Instance.Curret.AcctonData[i].petGrid.Count > DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].Petgrid)
                    {
                        int temp = DataManager._Instance.Curret.AcctonData[i].petGrid.Count;

                        for (int j = DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].Petgrid, k = temp - 1; k > j - 1; k--)
                        {
                            DataManager._Instance.Curret.AcctonData[i].petGrid.Remove(DataManager._Instance.Curret.AcctonData[i].petGrid[k]);
                        }
                    }

                    // For the Completed record with Id 9, an Npcid of 5109 becomes 5101. Other
                    // Npcid values are left alone, and only the first record with that Id is
                    // checked.
                    for (int j = 0; j < DataManager._Instance.Curret.AcctonData[i].completed.Count; j++)
                    {
                        if (DataManager._Instance.Curret.AcctonData[i].completed[j].Id == 9)
                        {
                            if (DataManager._Instance.Curret.AcctonData[i].completed[j].Npcid == 5109)
                            {
                                DataManager._Instance.Curret.AcctonData[i].completed[j].Npcid = 5101;
                            }
            
                            break;
                        }
                    }
                    // For the Completed record with Id 13, the reverse swap runs: an Npcid of 5101
                    // becomes 5109. It also stops at the first record with that Id.
                    for (int j = 0; j < DataManager._Instance.Curret.AcctonData[i].completed.Count; j++)
                    {
                        if (DataManager._Instance.Curret.AcctonData[i].completed[j].Id == 13)
                        {
                            if (DataManager._Instance.Curret.AcctonData[i].completed[j].Npcid == 5101)
                            {
                                DataManager._Instance.Curret.AcctonData[i].completed[j].Npcid = 5109;
                            }

                            break;
                        }
                    }
                    // Recomputes MaxPlayerPower from the level row for the current LV and clamps
                    // PlayerPower to it. For example, Ep 120 with a stored PlayerPower of 150
                    // gives 120. Hp and Attack are not touched here, and if no row matches, both
                    // values stay as stored.
                    for (int j = 0; j < DataManager._Instance.level.Count; j++)
                    {
                        if(DataManager._Instance.level[j].Lv == DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].LV)
                        {
                            DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].MaxPlayerPower = DataManager._Instance.level[j].Ep;
                            if(DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].PlayerPower > DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].MaxPlayerPower)
                            {
                                DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].PlayerPower = DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].MaxPlayerPower;
                            }

                            break;
                        }
                    }
                    // Caps GuideId by MaxLV. Below 20 the cap is 61, from 20 to 29 it is 76, and
                    // at 30 or more there is no cap. For example, MaxLV 25 with GuideId 80 gives
                    // 76, and MaxLV 25 with GuideId 70 stays 70.
                    if (DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].MaxLV < 20)
                    {
                        if (DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].GuideId > 61)
                        {
                            DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].GuideId = 61;
                        }
                    }
                    else if (DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].MaxLV < 30)
                    {
                            if (DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].GuideId > 76)
                        {
                            DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].GuideId = 76;
                        }
                    }
                    //新增：64邪祟巷事件NPC

                    for (int j = 0; j < DataManager._Instance.Curret.AcctonData[i].completed.Count; j++)
                    {
                        // Only Completed records with Id from 48 to 61 whose Npcid is 9008 are
                        // changed. Each of those ids gets its own fixed Npcid, so Id 54 becomes
                        // 5127, and records with any other Npcid keep theirs.
                        if (DataManager._Instance.Curret.AcctonData[i].completed[j].Id > 47
                            && DataManager._Instance.Curret.AcctonData[i].completed[j].Id < 62
                            && DataManager._Instance.Curret.AcctonData[i].completed[j].Npcid == 9008)
                        {
                            if(DataManager._Instance.Curret.AcctonData[i].completed[j].Id== 48)
                            {
                                DataManager._Instance.Curret.AcctonData[i].completed[j].Npcid = 5115;

                            }
                            else if(DataManager._Instance.Curret.AcctonData[i].completed[j].Id == 49)
                            {
                                DataManager._Instance.Curret.AcctonData[i].completed[j].Npcid = 5116;

                            }
                            else if (DataManager._Instance.Curret.AcctonData[i].completed[j].Id == 50)
                            {
                                DataManager._Instance.Curret.AcctonData[i].completed[j].Npcid = 5117;

                            }
                            else if (DataManager._Instance.Curret.AcctonData[i].completed[j].Id == 51)
                            {
                                DataManager._Instance.Curret.AcctonData[i].completed[j].Npcid = 5118;

                            }
                            else if (DataManager._Instance.Curret.AcctonData[i].completed[j].Id == 52)
                            {
                                DataManager._Instance.Curret.AcctonData[i].completed[j].Npcid = 5119;

                            }
                            else if (DataManager._Instance.Curret.AcctonData[i].completed[j].Id == 53)
                            {
                                DataManager._Instance.Curret.AcctonData[i].completed[j].Npcid = 5120;

                            }
                            else if (DataManager._Instance.Curret.AcctonData[i].completed[j].Id == 54)
                            {
                                DataManager._Instance.Curret.AcctonData[i].completed[j].Npcid = 5127;

                            }
                            else if (DataManager._Instance.Curret.AcctonData[i].completed[j].Id == 55)
                            {
                                DataManager._Instance.Curret.AcctonData[i].completed[j].Npcid = 5128;

                            }
                            else if (DataManager._Instance.Curret.AcctonData[i].completed[j].Id == 56)
                            {
                                DataManager._Instance.Curret.AcctonData[i].completed[j].Npcid = 5129;

                            }
                            else if (DataManager._Instance.Curret.AcctonData[i].completed[j].Id == 57)
                            {
                                DataManager._Instance.Curret.AcctonData[i].completed[j].Npcid = 5130;

                            }
                            else if (DataManager._Instance.Curret.AcctonData[i].completed[j].Id == 58)
                            {
                                DataManager._Instance.Curret.AcctonData[i].completed[j].Npcid = 5131;

                            }
                            else if (DataManager._Instance.Curret.AcctonData[i].completed[j].Id == 59)
                            {
                                DataManager._Instance.Curret.AcctonData[i].completed[j].Npcid = 5132;

                            }
                            else if (DataManager._Instance.Curret.AcctonData[i].completed[j].Id == 60)
                            {
                                DataManager._Instance.Curret.AcctonData[i].completed[j].Npcid = 5139;

                            }
                            else if (DataManager._Instance.Curret.AcctonData[i].completed[j].Id == 61)
                            {
                                DataManager._Instance.Curret.AcctonData[i].completed[j].Npcid = 5141;

                            } 
                        }

                    }

                    // All the patches above run before the save, so the next load reads the
                    // repaired slot. Then the scene stored in PlayerSence is loaded.
                    gameObject.SetActive(false);
                    Tools.UpdateAccount(DataManager._Instance.Curret);
                    UiManager._Instance.Rebate = 1;
                    UiManager._Instance.InitLoadpanl(DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].PlayerSence);

                    // Stops after the first slot whose id matches.
                    break;
                }
            }
        }
    }

    /// <summary>
    /// 刷新存档
    /// </summary>
    public void Refresh()
    {
        // Destroys the items from the previous refresh first, so the list does not pile up
        // duplicates.
        Cancel();
        for (int i = 0; i < DataManager._Instance.Curret.AcctonData.Count; i++)
        {
            // Creates one item under the view's Content for each slot, in the order of
            // Curret.AcctonData.
            GameObject tiem = Instantiate(ArchivePanelmanager.ArchivePanelview.ArchiveItem, ArchivePanelmanager.ArchivePanelview.Content.transform);
            // Type 0 marks an unused slot, which shows the StrHin(2) placeholder. Any other type
            // shows the slot's DaName.
            if (DataManager._Instance.Curret.AcctonData[i].Type == 0)
            {
                tiem.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(2);
            }
            else
            {
                tiem.transform.Find("Text").GetComponent<Text>().text = DataManager._Instance.Curret.AcctonData[i].DaName.ToString();
            }


            // Each item keeps its slot's Type, Id and DaName on its ArchiveItem component.
            tiem.GetComponent<ArchiveItem>().Type = DataManager._Instance.Curret.AcctonData[i].Type;
            tiem.GetComponent<ArchiveItem>().str = DataManager._Instance.Curret.AcctonData[i].Id;
            tiem.GetComponent<ArchiveItem>().Name = DataManager._Instance.Curret.AcctonData[i].DaName;
            // The item whose slot Id equals this controller's str is tinted red, and all others
            // are set white. Calling Refresh again after str changes moves the highlight.
            if (str == DataManager._Instance.Curret.AcctonData[i].Id)
            {
                tiem.transform.Find("Image").GetComponent<Image>().color = Color.red;
            }
            else
            {
                tiem.transform.Find("Image").GetComponent<Image>().color = Color.white;
            }
        }

    }

    //删除上一次刷新的
    public void Cancel()
    {
        // Unity's Destroy takes effect only at the end of the frame, so childCount and GetChild(i)
        // stay stable while this loop runs. The old items still exist as children when Refresh
        // creates new ones in the same frame.
        for (int i = 0; i < ArchivePanelmanager.ArchivePanelview.Content.transform.childCount; i++)
        {
            Destroy(ArchivePanelmanager.ArchivePanelview.Content.transform.GetChild(i).gameObject);
        }
    }



    public void PlayMusic()
    {
      
    }

    /// <summary>
    /// 外传直接进入游戏
    /// </summary>
    public void StarGameSence()
    {
        // Uses the same type rule as StarGame. -1 only shows the hint, 0 creates a new save and
        // any other value restores map NPCs for an existing slot.
        if (type == -1)
        {

            Tools.HinPanel(Tools.StrHin(632));
        }
        else if (type == 0)
        {
            // The panel is hidden before the search. If no slot matches, it stays hidden and
            // nothing loads.
            gameObject.SetActive(false);
            for (int i = 0; i < DataManager._Instance.Curret.AcctonData.Count; i++)
            {
                if (DataManager._Instance.Curret.AcctonData[i].Id == ArchivePanelmanager.ArchivePanelctrl.str)
                {
                    DataManager._Instance.Curret.AcctonData[i].Type = 1;
                    DataManager._Instance.Curret.AcctonDataId = DataManager._Instance.Curret.AcctonData[i].Id;
                    // Logs the active slot id to the Unity console.
                    Debug.Log(DataManager._Instance.Curret.AcctonDataId);

                    Archive arch = new Archive(DataManager._Instance.Curret.AcctonData[i].DaName, 100, 100, 100, 100, 100, 1, 0.5f, 1.6f, 0.5f,15);
                    DataManager._Instance.Curret.AcctonData[i].AcctonArchive.Add(arch);
                    // This level loop has no break, so it scans every row. If several rows share
                    // the archive's LV, the last one's stats are kept.
                    for (int j = 0; j < DataManager._Instance.level.Count; j++)
                    {
                        if (DataManager._Instance.level[j].Lv == DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].LV)
                        {
                            DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].MaxHp = DataManager._Instance.level[j].Hp;
                            DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].Exp = 0;
                            DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].MaxExp = DataManager._Instance.level[j].Exp;
                            DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].MaxPlayerPower = DataManager._Instance.level[j].Ep;
                            DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].Hp = DataManager._Instance.level[j].Hp;
                            DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].PlayerPower = DataManager._Instance.level[j].Ep;
                            DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].Attack = DataManager._Instance.level[j].Att;
                        }
                    }


                    // Tools are filtered to State 2 here too. The car, weapon, suit, back, pet,
                    // book, tree, talent, friend, map and inn loops below seed the save exactly as
                    // StarGame does.
                    for (int j = 0; j < DataManager._Instance.tool.Count; j++)
                    {
                        if (DataManager._Instance.tool[j].State == 2)
                        {
                            AcctonTool acctonTool = new AcctonTool();
                            acctonTool.Id = DataManager._Instance.tool[j].Id;
                            DataManager._Instance.Curret.AcctonData[i].AcctonTool.Add(acctonTool);
                        }
                    }

                    for (int j = 0; j < DataManager._Instance.car.Count; j++)
                    {
                        AcctonCar acctoncar = new AcctonCar();
                        acctoncar.Id = DataManager._Instance.car[j].Id;
                        acctoncar.State = DataManager._Instance.car[j].State;

                        DataManager._Instance.Curret.AcctonData[i].AcctonCar.Add(acctoncar);
                    }

                    for (int j = 0; j < DataManager._Instance.weapon.Count; j++)
                    {
                        AcctonWeapon acctonweapon = new AcctonWeapon();

                        acctonweapon.Id = DataManager._Instance.weapon[j].Id;
                        acctonweapon.Lv = 1;
                        acctonweapon.State = DataManager._Instance.weapon[j].State;
                        DataManager._Instance.Curret.AcctonData[i].AcctonWeapon.Add(acctonweapon);
                    }

                    for (int j = 0; j < DataManager._Instance.suit.Count; j++)
                    {
                        AcctonSuit acctonsuit = new AcctonSuit();
                        acctonsuit.Id = DataManager._Instance.suit[j].Id;
                        acctonsuit.Lv = 1;
                        acctonsuit.State = DataManager._Instance.suit[j].State;
                        DataManager._Instance.Curret.AcctonData[i].AcctonSuit.Add(acctonsuit);
                    }

                    for (int j = 0; j < DataManager._Instance.back.Count; j++)
                    {
                        AcctonBack acctonBack = new AcctonBack();
                        acctonBack.Id = DataManager._Instance.back[j].Id;
                        acctonBack.Lv = 1;
                        acctonBack.State = DataManager._Instance.back[j].State;
                        DataManager._Instance.Curret.AcctonData[i].AcctonBack.Add(acctonBack);
                    }

                    for (int j = 0; j < DataManager._Instance.pet.Count; j++)
                    {
                        AcctonPet acctonPet = new AcctonPet();
                        acctonPet.Id = DataManager._Instance.pet[j].Id;
                        acctonPet.State = DataManager._Instance.pet[j].State;

                        DataManager._Instance.Curret.AcctonData[i].AcctonPet.Add(acctonPet);
                    }

                    for (int j = 0; j < DataManager._Instance.book.Count; j++)
                    {
                        AcctonBook acctonBook = new AcctonBook();
                        acctonBook.Id = DataManager._Instance.book[j].Id;
                        acctonBook.state = DataManager._Instance.book[j].State;
                        DataManager._Instance.Curret.AcctonData[i].AcctonBook.Add(acctonBook);
                    }
                    for (int j = 0; j < DataManager._Instance.tree.Count; j++)
                    {
                        AcctonTree acctonTree = new AcctonTree();
                        acctonTree.Id = DataManager._Instance.tree[j].Id;
                        acctonTree.state = DataManager._Instance.tree[j].State;
                        DataManager._Instance.Curret.AcctonData[i].AcctonTree.Add(acctonTree);
                    }

                    for (int j = 0; j < DataManager._Instance.talent.Count; j++)
                    {
                        TalentData talentData = new TalentData();
                        talentData.ID = DataManager._Instance.talent[j].Id;
                        talentData.Lv = 1;
                        talentData.Exp = 0;
                        DataManager._Instance.Curret.AcctonData[i].Talentdata.Add(talentData);
                    }
                    for (int j = 0; j < DataManager._Instance.friend.Count; j++)
                    {
                        FriendData friendData = new FriendData();
                        friendData.Id = DataManager._Instance.friend[j].Id;
                        friendData.Lv = 1;
                        friendData.Exp = 0;
                        friendData.AskId = 0;
                        friendData.Xin = 0;
                        DataManager._Instance.Curret.AcctonData[i].Frienddata.Add(friendData);
                    }
                    for (int j = 0; j < DataManager._Instance.mapreb.Count; j++) //地图表
                    {
                        Completed tree = new Completed();
                        tree.Id = DataManager._Instance.mapreb[j].Id;
                        tree.Npcid = DataManager._Instance.mapreb[j].NpcId;
                        tree.State = DataManager._Instance.mapreb[j].State;
                        DataManager._Instance.Curret.AcctonData[i].completed.Add(tree);
                    }
                    for (int j = 0; j < DataManager._Instance.inn.Count; j++)
                    {
                        ShopInn tree = new ShopInn();
                        tree.Id = DataManager._Instance.inn[j].Id;
                        tree.NpcId = 0;
                        tree.State = 0;
                        tree.OrderDishes = 0;
                        DataManager._Instance.Curret.AcctonData[i].shopinn.Add(tree);
                    }
                    // Unlike StarGame, this branch does not seed mapPn or myfamily before saving.
                    // A slot created here gains them only later, when StarGame's load branch finds
                    // the counts differ.
                    string a = JsonConvert.SerializeObject(DataManager._Instance.acc);

                    Tools.Save("Accout.txt", a);

                    gameObject.SetActive(false);
                    UiManager._Instance.Rebate = 1;
                    // Loads the fixed "Main" scene rather than the archive's PlayerSence.
                    UiManager._Instance.InitLoadpanl("Main");
                    Tools.PlayLight();
                    break;
                }
            }
        }
        else
        {
            // This branch does not load a scene or patch the save. It respawns the saved NPCs for
            // the slot's current map into whatever scene is active.
            gameObject.SetActive(false);
            for (int i = 0; i < DataManager._Instance.Curret.AcctonData.Count; i++)
            {
                if (DataManager._Instance.Curret.AcctonData[i].Id == ArchivePanelmanager.ArchivePanelctrl.str)
                {
                    DataManager._Instance.Curret.AcctonDataId = DataManager._Instance.Curret.AcctonData[i].Id;
                    Debug.Log(DataManager._Instance.Curret.AcctonDataId);
                    ////地图NPC读取
                    for (int j = 0; j < DataManager._Instance.map.Count; j++)
                    {
                        // Only the map whose Id equals the slot's AcctonMapId is processed. Within
                        // it, each saved record for that map is matched against worldnpc by NpcId.
                        if (DataManager._Instance.map[j].Id == DataManager._Instance.Curret.AcctonData[i].AcctonMapId)
                        {
                            for (int v = 0; v < DataManager._Instance.Curret.AcctonData[i].AcctonCurretMap.Count; v++)
                            {
                                if (DataManager._Instance.map[j].Id == DataManager._Instance.Curret.AcctonData[i].AcctonCurretMap[v].MapId)
                                {
                                    for (int k = 0; k < DataManager._Instance.worldnpc.Count; k++)
                                    {
                                        if (DataManager._Instance.worldnpc[k].Id == DataManager._Instance.Curret.AcctonData[i].AcctonCurretMap[v].NpcId)
                                        {
                                            DataManager._Instance.Curret.AcctonDataId = DataManager._Instance.Curret.AcctonData[i].Id;
                                            // The spawn position comes from the saved PositionX,
                                            // PositionY and PositionZ floats of the map record.
                                            Vector3 vector3 = new Vector3(DataManager._Instance.Curret.AcctonData[i].AcctonCurretMap[v].PositionX, DataManager._Instance.Curret.AcctonData[i].AcctonCurretMap[v].PositionY, DataManager._Instance.Curret.AcctonData[i].AcctonCurretMap[v].PositionZ);
                                            // Spawns one object for each matching record and
                                            // passes its GetIntID, the world NPC id, the saved
                                            // position and rotation, and UiManager's WeaponRig,
                                            // WeaponLeft and BackObj. A record whose NpcId is not
                                            // in worldnpc spawns nothing.
                                            Tools.GenerateTWO(DataManager._Instance.Curret.AcctonData[i].AcctonCurretMap[v].GetIntID, DataManager._Instance.worldnpc[k].Id, vector3, DataManager._Instance.Curret.AcctonData[i].AcctonCurretMap[v].RotationX, DataManager._Instance.Curret.AcctonData[i].AcctonCurretMap[v].RotationY, DataManager._Instance.Curret.AcctonData[i].AcctonCurretMap[v].RotationZ, UiManager._Instance.WeaponRig, UiManager._Instance.WeaponLeft, UiManager._Instance.BackObj, 0);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Runs after the loop whether or not any slot matched, so the current account is
            // persisted even when nothing was spawned.
            Tools.UpdateAccount(DataManager._Instance.Curret);

        }
    }
}
