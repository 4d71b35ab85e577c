/*
 * Static helpers on the shared Tools class that spend inventory items and fill maps with spawned
 * objects. They read the configuration tables held by DataManager._Instance and the live state on
 * UiManager._Instance. PlayerUse edits the archive in DataManager._Instance.Curret that matches
 * AcctonDataId, while PlayerUseTwo edits UiManager._Instance.playerdata; both apply a prop's stat
 * gains, level up through PlayerLvMaxExp, spend one unit, refresh the main panel and return a
 * status code. The map helpers find table rows by map Id and pass positions and rotations to
 * GenerateTWO, and Restore also rebuilds restaurant visitors from saved shopinn records, using
 * ShopNpcLeve for their exit path. MapInto writes the target scene and spawn point into the
 * archive before starting the load, and MapShift turns a scene name into a map Id for it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Newtonsoft.Json;
using System;

public partial class Tools : MonoBehaviour
{


    //静态工具类

    //使用道具工具类
    //str:使用的道具ID
    //MaxPackNum:档案背包容量
    public static int PlayerUse(int str, int MaxPackNum)
    {
        //找到目标档案
        for (int i = 0; i < DataManager._Instance.Curret.AcctonData.Count; i++)
        {
            // PlayerUse returns 0 when the used stack runs out and is removed, and 1 when units
            // remain. It returns -1 when the pack lacks free slots, -2 when the held entry's Id is
            // not in the prop table, -3 when no held entry has Num equal to str, -4 when no
            // archive Id equals Curret.AcctonDataId, and -5 for a prop Type other than 2, 3 or 4.
            // Only the first matching archive is searched, because every path inside returns.
            if (DataManager._Instance.Curret.AcctonData[i].Id == DataManager._Instance.Curret.AcctonDataId)
            {
                //找到档案中目标道具
                for (int j = 0; j < DataManager._Instance.Curret.AcctonData[i].AcctonProp.Count; j++)
                {
                    // The held entry is chosen by its Num field, not its Id; its Id is then looked
                    // up in the prop table below. The first entry whose Num matches is used, and
                    // later ones are never reached.
                    if (DataManager._Instance.Curret.AcctonData[i].AcctonProp[j].Num == str)
                    {
                        //找到道具表出对应道具
                        for (int a = 0; a < DataManager._Instance.prop.Count; a++)
                        {
                            if (DataManager._Instance.Curret.AcctonData[i].AcctonProp[j].Id == DataManager._Instance.prop[a].Id)
                            {
                                // Type 2 props apply stat gains. The free-slot test runs for every
                                // Type 2 prop, with or without a drop: with MaxPackNum 20, 18 held
                                // entries and Vacancy 3, 20 - 18 = 2 is less than 3, so the else
                                // branch shows the hint and returns -1 before anything changes.
                                if (DataManager._Instance.prop[a].Type == 2)
                                {
                                    //查看目标所使用道具是否可以掉落其他物品
                                    if ((MaxPackNum - DataManager._Instance.Curret.AcctonData[i].AcctonProp.Count) >= DataManager._Instance.prop[a].Vacancy)
                                    {
                                        //掉落其他物品
                                        if (DataManager._Instance.prop[a].DropId != 0)
                                        {
                                            //获取掉落物品ID
                                            for (int b = 0; b < DataManager._Instance.drop.Count; b++)
                                            {
                                                // The drop loop does not stop at the first match, so
                                                // every drop row sharing this Id is rolled through
                                                // DropOutTWO with its own index b.
                                                if (DataManager._Instance.drop[b].Id == DataManager._Instance.prop[a].DropId)
                                                {
                                                    // DropOutTWO takes the row index, not the drop Id. A
                                                    // null result is logged and the use still goes on to
                                                    // apply the prop's stats.
                                                    Product mProduct = DropOutTWO(b);
                                                    if (mProduct == null)
                                                    {
                                                        Debug.LogError("掉落物品不存在！");
                                                    }
                                                    else
                                                    {
                                                        PlayerGatherTWO(mProduct.PropId, mProduct.Amount);
                                                        // Refresh runs after each granted drop, so the panel
                                                        // shows the added items before the final refresh
                                                        // further down.
                                                        UiManager._Instance.MainPanelManager.MainPanelctrl.Refresh();
                                                    }
                                                }
                                            }

                                        }
                                        //加血
                                        DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].Hp += DataManager._Instance.prop[a].Hp;

                                        //未到最大等级时加经验 升级
                                        if (DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].LV < DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].MaxLV)
                                        {
                                            // Experience is only added while LV is below MaxLV; at
                                            // the cap the prop's Exp is ignored. Hp was already
                                            // raised by the prop's Hp above, before any level-up
                                            // overwrites it.
                                            DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].Exp += DataManager._Instance.prop[a].Exp;
                                            // f is the surplus over the current threshold, and the
                                            // loop runs while it is zero or more. Example: Exp 80,
                                            // MaxExp 100 and a prop giving 150 make Exp 230 and f
                                            // 130. One pass leaves Exp 130, raises LV and loads
                                            // the new MaxExp from PlayerLvMaxExp, say 120, so f
                                            // becomes 10 and a second level follows.
                                            int f = DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].Exp - DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].MaxExp;
                                            while (f >= 0)
                                            {
                                                //升级
                                                //减去升级所需经验
                                                DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].Exp -= DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].MaxExp;
                                                //升级
                                                DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].LV++;
                                                //获取档案当前等级数据
                                                Level k = PlayerLvMaxExp(DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].LV);
                                                //设置迪最大经验
                                                DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].MaxExp = k.Exp;
                                                //设置玩家最大能量
                                                DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].MaxPlayerPower = k.Ep;
                                                //设置玩家最大生命
                                                DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].MaxHp = k.Hp;
                                                //设置玩家最大经验
                                                DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].MaxExp = k.Exp;
                                                //吃药升级全部恢复
                                                DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].Hp = DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].MaxHp;

                                                // Reaching MaxLV inside the loop discards leftover
                                                // experience and ends the loop, so Exp stays 0 at
                                                // the cap; f is also set below zero so the loop
                                                // condition is false.
                                                if (DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].LV >= DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].MaxLV)
                                                {
                                                    DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].Exp = 0;
                                                    f = -1;
                                                    break;
                                                }
                                                else
                                                {
                                                    // f is recomputed against the MaxExp just loaded for
                                                    // the new level.
                                                    f = DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].Exp - DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].MaxExp;
                                                }
                                            }
                                        }
                                        // Energy, gold and crystal are added after leveling, and
                                        // crystal is raised by the prop's Money field. Gold and
                                        // Crystal have no upper clamp here, unlike Hp and
                                        // PlayerPower below.
                                        DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].PlayerPower += DataManager._Instance.prop[a].Ep;
                                        DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].Gold += DataManager._Instance.prop[a].Gold;
                                        DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].Crystal += DataManager._Instance.prop[a].Money;
                                        //不允许超过档案中的最大值
                                        if (DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].Hp > DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].MaxHp)
                                        {
                                            // A level-up sets Hp exactly to MaxHp, so Hp can only
                                            // exceed MaxHp here through the prop's Hp; for example
                                            // Hp 90, MaxHp 100 and prop Hp 30 give 120, clamped to
                                            // 100.
                                            DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].Hp = DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].MaxHp;
                                        }
                                        if (DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].PlayerPower > DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].MaxPlayerPower)
                                        {
                                            DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].PlayerPower = DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].MaxPlayerPower;
                                        }
                                        //减少数量
                                        DataManager._Instance.Curret.AcctonData[i].AcctonProp[j].Quantity -= 1;
                                        // The stack is spent only after all effects are applied. A
                                        // count reaching 0 removes the entry itself, which shifts
                                        // later entries down, but j is not read again afterwards.
                                        if (DataManager._Instance.Curret.AcctonData[i].AcctonProp[j].Quantity == 0)
                                        {
                                            DataManager._Instance.Curret.AcctonData[i].AcctonProp.Remove(DataManager._Instance.Curret.AcctonData[i].AcctonProp[j]);
                                            UiManager._Instance.MainPanelManager.MainPanelctrl.Refresh();
                                            return 0;
                                        }
                                        else
                                        {
                                            UiManager._Instance.MainPanelManager.MainPanelctrl.Refresh();
                                            return 1;
                                        }

                                    }
                                    else
                                    {
                                        // The hint text is built from two StrHin entries around
                                        // the required Vacancy count. Nothing in the archive has
                                        // changed at this point.
                                        HinPanel(StrHin(501) + DataManager._Instance.prop[a].Vacancy + StrHin(502));
                                        return -1;
                                    }
                                }
                                //投掷类道具
                                else if (DataManager._Instance.prop[a].Type == 3)
                                {
                                    //减少数量
                                    DataManager._Instance.Curret.AcctonData[i].AcctonProp[j].Quantity -= 1;

                                    // Type 3 props spend one unit, then GenerateTWO spawns the
                                    // prop's CallNpcId at the player's current position, with the
                                    // fixed values 0, 160, 0 in the slots other calls fill with
                                    // rotation values. The spawn happens whether or not the stack
                                    // was emptied.
                                    if (DataManager._Instance.Curret.AcctonData[i].AcctonProp[j].Quantity == 0)
                                    {

                                        // Refresh runs before the spawn, so the panel already
                                        // shows the spent unit.
                                        DataManager._Instance.Curret.AcctonData[i].AcctonProp.Remove(DataManager._Instance.Curret.AcctonData[i].AcctonProp[j]);
                                        UiManager._Instance.MainPanelManager.MainPanelctrl.Refresh();
                                        GenerateTWO(1, DataManager._Instance.prop[a].CallNpcId, UiManager._Instance.player.gameObject.transform.position, 0, 160, 0, UiManager._Instance.WeaponRig, UiManager._Instance.WeaponLeft, UiManager._Instance.BackObj, 0);
                                        return 0;
                                    }
                                    else
                                    {
                                        UiManager._Instance.MainPanelManager.MainPanelctrl.Refresh();
                                        GenerateTWO(1, DataManager._Instance.prop[a].CallNpcId, UiManager._Instance.player.gameObject.transform.position, 0, 160, 0, UiManager._Instance.WeaponRig, UiManager._Instance.WeaponLeft, UiManager._Instance.BackObj, 0);
                                        return 1;
                                    }
                                }
                                // 单机模式换场景
                                else if (DataManager._Instance.prop[a].Type == 4)
                                {

                                    //减少数量
                                    DataManager._Instance.Curret.AcctonData[i].AcctonProp[j].Quantity -= 1;

                                    // Type 4 props save through UpdateAccount before calling
                                    // MapInto, which saves again after writing the new scene and
                                    // spawn point. MapInto(7004) then starts the load whether or
                                    // not units remain.
                                    if (DataManager._Instance.Curret.AcctonData[i].AcctonProp[j].Quantity == 0)
                                    {

                                        DataManager._Instance.Curret.AcctonData[i].AcctonProp.Remove(DataManager._Instance.Curret.AcctonData[i].AcctonProp[j]);
                                        UpdateAccount(DataManager._Instance.Curret);
                                        UiManager._Instance.MainPanelManager.MainPanelctrl.Refresh();
                                        MapInto(7004);
                                        return 0;
                                    }
                                    else
                                    {
                                        UpdateAccount(DataManager._Instance.Curret);
                                        UiManager._Instance.MainPanelManager.MainPanelctrl.Refresh();
                                        MapInto(7004);
                                        return 1;
                                    }
                                }
                                else
                                {
                                    // Any other Type is refused with a hint and returns -5 without
                                    // spending the item.
                                    HinPanel(StrHin(503));
                                    return -5;
                                    //不可以使用
                                }

                            }
                        }
                        // Reached when the held entry's Id matches no prop row; the held entry is
                        // left unchanged.
                        Debug.LogError("道具表中无此道具！");
                        return -2;
                    }
                }
                Debug.LogError("档案中无此道具！");
                return -3;
            }
        }
        // No archive in Curret.AcctonData has the Id in AcctonDataId, including when the list is
        // empty.
        Debug.LogError("无此档案！");
        return -4;
    }

    //使用道具工具类二
    //str:使用的道具ID
    //MaxPackNum:档案背包容量
    public static int PlayerUseTwo(int PorpId, int MaxPackNum)
    {
        //找到道具表出对应道具
        for (int a = 0; a < DataManager._Instance.prop.Count; a++)
        {
            // PlayerUseTwo finds the prop first and then the held entry by Id in
            // UiManager._Instance.playerdata. It returns 1 on success and -2 when the player holds
            // none. It returns -1 when the pack lacks room for a drop, when the Type is neither 2
            // nor 3, or when no prop row has PorpId. Only the first prop row with that Id is used,
            // since each branch returns.
            if (PorpId == DataManager._Instance.prop[a].Id)
            {

   
                // Type 2: unlike PlayerUse, the free-slot test here applies only when the prop has
                // a nonzero DropId.
                if (DataManager._Instance.prop[a].Type == 2)
                {
                    //找到档案中目标道具
                    for (int j = 0; j < UiManager._Instance.playerdata.AcctonProp.Count; j++)
                    {
                        if (UiManager._Instance.playerdata.AcctonProp[j].Id == PorpId)
                        {
                            //查看目标所使用道具是否可以掉落其他物品 
                            if (DataManager._Instance.prop[a].DropId != 0 && (MaxPackNum - UiManager._Instance.playerdata.AcctonProp.Count) < DataManager._Instance.prop[a].Vacancy)
                            {
                                HinPanel(StrHin(501) + DataManager._Instance.prop[a].Vacancy + StrHin(502));
                                return -1;
                            }
                            // A null result from DropOutTWO is skipped without a log, and no
                            // refresh follows each drop; one refresh at the end covers everything.
                            if (DataManager._Instance.prop[a].DropId != 0)
                            {
                                //掉落其他物品
                                //获取掉落物品ID
                                for (int b = 0; b < DataManager._Instance.drop.Count; b++)
                                {
                                    if (DataManager._Instance.drop[b].Id == DataManager._Instance.prop[a].DropId)
                                    {
                                        Product mProduct = DropOutTWO(b);
                                        if (mProduct != null)
                                        {
                                            PlayerGatherTWO(mProduct.PropId, mProduct.Amount);
                                       
                                        }

                                    }
                                }

                            }
                     
                            //减少数量
                            UiManager._Instance.playerdata.AcctonProp[j].Quantity -= 1;
                            // Here one unit is spent before the stats are applied. A count below 1
                            // removes the entry, and j is not read again, so the shift caused by
                            // Remove does not affect the rest of the method.
                            if (UiManager._Instance.playerdata.AcctonProp[j].Quantity < 1)
                            {
                                UiManager._Instance.playerdata.AcctonProp.Remove(UiManager._Instance.playerdata.AcctonProp[j]);
                            }
                        

                            // From here the effects match PlayerUse, applied to playerdata instead
                            // of the DataManager archive, with Attack also recomputed at each
                            // level.
                            UiManager._Instance.playerdata.AcctonArchive[0].Hp += DataManager._Instance.prop[a].Hp;

                            //未到最大等级时加经验 升级
                            if (UiManager._Instance.playerdata.AcctonArchive[0].LV < UiManager._Instance.playerdata.AcctonArchive[0].MaxLV)
                            {
                                // Same loop as in PlayerUse: each pass subtracts the current
                                // MaxExp and loads the next level's values, so one large Exp gain
                                // can raise several levels.
                                UiManager._Instance.playerdata.AcctonArchive[0].Exp += DataManager._Instance.prop[a].Exp;
                                int f = UiManager._Instance.playerdata.AcctonArchive[0].Exp - UiManager._Instance.playerdata.AcctonArchive[0].MaxExp;
                                while (f >= 0)
                                {
                                    //升级
                                    //减去升级所需经验
                                    UiManager._Instance.playerdata.AcctonArchive[0].Exp -= UiManager._Instance.playerdata.AcctonArchive[0].MaxExp;
                                    //升级
                                    UiManager._Instance.playerdata.AcctonArchive[0].LV++;
                                    //获取档案当前等级数据
                                    Level k = PlayerLvMaxExp(UiManager._Instance.playerdata.AcctonArchive[0].LV);
                                    //设置迪最大经验
                                    UiManager._Instance.playerdata.AcctonArchive[0].MaxExp = k.Exp;
                                    //设置玩家最大能量
                                    UiManager._Instance.playerdata.AcctonArchive[0].MaxPlayerPower = k.Ep;
                                    //设置玩家最大生命
                                    UiManager._Instance.playerdata.AcctonArchive[0].MaxHp = k.Hp;
                                    //设置玩家最大经验
                                    UiManager._Instance.playerdata.AcctonArchive[0].MaxExp = k.Exp;
                                    //吃药升级全部恢复
                                    UiManager._Instance.playerdata.AcctonArchive[0].Hp = UiManager._Instance.playerdata.AcctonArchive[0].MaxHp;
                                    // 设置玩家攻击力
                                    UiManager._Instance.playerdata.AcctonArchive[0].Attack = k.Att;

                                    // Attack is first set to the level's Att. If a weapon row
                                    // matches the equipped Weapon Id, Attack is replaced by Att
                                    // plus that weapon's Hurt, so Att 12 and Hurt 5 give 17. With
                                    // no matching row the bare Att stays, and if several rows
                                    // match, the last one wins.
                                    for (int m = 0; m < DataManager._Instance.weapon.Count; m++)
                                    {
                                        if (DataManager._Instance.weapon[m].Id == UiManager._Instance.playerdata.AcctonArchive[0].Weapon)
                                        {
                                            UiManager._Instance.playerdata.AcctonArchive[0].Attack = k.Att + DataManager._Instance.weapon[m].Hurt;
                                        }
                                    }


                                    // At MaxLV leftover Exp is dropped and the loop ends.
                                    if (UiManager._Instance.playerdata.AcctonArchive[0].LV >= UiManager._Instance.playerdata.AcctonArchive[0].MaxLV)
                                    {
                                        UiManager._Instance.playerdata.AcctonArchive[0].Exp = 0;
                                        f = -1;                           
                                        break;
                                    }
                                    else
                                    {
                                        f = UiManager._Instance.playerdata.AcctonArchive[0].Exp - UiManager._Instance.playerdata.AcctonArchive[0].MaxExp;
                                    }
                                }
                            }
                            // Crystal grows by the prop's Money; Gold and Crystal are not clamped.
                            UiManager._Instance.playerdata.AcctonArchive[0].PlayerPower += DataManager._Instance.prop[a].Ep;
                            UiManager._Instance.playerdata.AcctonArchive[0].Gold += DataManager._Instance.prop[a].Gold;
                            UiManager._Instance.playerdata.AcctonArchive[0].Crystal += DataManager._Instance.prop[a].Money;

                            //不允许超过档案中的最大值
                            if (UiManager._Instance.playerdata.AcctonArchive[0].Hp > UiManager._Instance.playerdata.AcctonArchive[0].MaxHp)
                            {
                                UiManager._Instance.playerdata.AcctonArchive[0].Hp = UiManager._Instance.playerdata.AcctonArchive[0].MaxHp;
                            }
                            if (UiManager._Instance.playerdata.AcctonArchive[0].PlayerPower > UiManager._Instance.playerdata.AcctonArchive[0].MaxPlayerPower)
                            {
                                UiManager._Instance.playerdata.AcctonArchive[0].PlayerPower = UiManager._Instance.playerdata.AcctonArchive[0].MaxPlayerPower;
                            }
                            
                            // A single Refresh covers the drop, the spent unit and the stat
                            // changes.
                            UiManager._Instance.MainPanelManager.MainPanelctrl.Refresh();
                            return 1;
                        }
                 
                    }
                  // Reached when the prop exists as Type 2 but no held entry has its Id.
                  HinPanel(StrHin(518));
                    return -2;

                    
                   
                }
                //投掷类道具
                else if (DataManager._Instance.prop[a].Type == 3)
                {
                    //找到档案中目标道具
                    for (int j = 0; j < UiManager._Instance.playerdata.AcctonProp.Count; j++)
                    {
                        // Type 3 works as in PlayerUse: one unit is spent, the entry is removed
                        // below 1, and the prop's CallNpcId is spawned at the player's position
                        // after the panel refresh. This method has no Type 4 branch.
                        if (UiManager._Instance.playerdata.AcctonProp[j].Id == PorpId)
                        {
                        
                            //减少数量
                            UiManager._Instance.playerdata.AcctonProp[j].Quantity -= 1;
                            if (UiManager._Instance.playerdata.AcctonProp[j].Quantity < 1)
                            {
                                UiManager._Instance.playerdata.AcctonProp.Remove(UiManager._Instance.playerdata.AcctonProp[j]);
                            }

                            UiManager._Instance.MainPanelManager.MainPanelctrl.Refresh();
                            GenerateTWO(1, DataManager._Instance.prop[a].CallNpcId, UiManager._Instance.player.gameObject.transform.position, 0, 160, 0, UiManager._Instance.WeaponRig, UiManager._Instance.WeaponLeft, UiManager._Instance.BackObj, 0);
                            return 1;
                        }

                    }
                    HinPanel(StrHin(518));
                    return -2;

                }
                //其他类道具
                else
                {
                    // Other Types get the refusal hint and -1 here, not -5 as in PlayerUse, so the
                    // code alone does not separate this case from the free-slot failure.
                    HinPanel(StrHin(503));
                    return -1;
                    //不可以使用
                }

            }
        }
        // No prop row has Id PorpId, and no hint is shown.
        return -1;
    }

    //读表 生成地图中固定的怪物与随机的怪物
    public static void GenerateEnemy(int str)
    {

        // GenerateEnemy spawns every mapprop row whose MapId equals str at its stored position and
        // rotation. It then spawns every maprandom row for that map NpcNum times at random spots.
        // The outer loop does not stop after a match, so each map row with Id str triggers a full
        // spawn pass.
        for (int i = 0; i < DataManager._Instance.map.Count; i++)
        {
            if (DataManager._Instance.map[i].Id == str)
            {
           
                for (int k = 0; k < DataManager._Instance.mapprop.Count; k++)
                {
                    //固定怪物
                    if (DataManager._Instance.mapprop[k].MapId == DataManager._Instance.map[i].Id)
                    {

                        Vector3 mVector3 = new Vector3(DataManager._Instance.mapprop[k].PositionX, DataManager._Instance.mapprop[k].PositionY, DataManager._Instance.mapprop[k].PositionZ);

                        // Fixed spawns pass 0 as the last argument, while Record passes the
                        // mapprop row's Id in that slot.
                        GenerateTWO(DataManager._Instance.mapprop[k].MapId, DataManager._Instance.mapprop[k].NpcId, mVector3, DataManager._Instance.mapprop[k].RotationX, DataManager._Instance.mapprop[k].RotationY, DataManager._Instance.mapprop[k].RotationZ, UiManager._Instance.WeaponRig, UiManager._Instance.WeaponLeft, UiManager._Instance.BackObj, 0);

                    }
                }

                for (int k = 0; k < DataManager._Instance.maprandom.Count; k++)
                {
                    //随机生成
                    if (DataManager._Instance.maprandom[k].MapId == DataManager._Instance.map[i].Id)
                    {
                        // Each of the NpcNum spawns draws fresh coordinates; an NpcNum of 0 or
                        // less spawns nothing for that row.
                        for (int v = 0; v < DataManager._Instance.maprandom[k].NpcNum; v++)
                        {
                            // Each axis is drawn between the row's Land and Origin values; for
                            // example LandX 10 and OriginX 30 give an x between 10 and 30.
                            float e = UnityEngine.Random.Range(DataManager._Instance.maprandom[k].LandX, DataManager._Instance.maprandom[k].OriginX);
                            float f = UnityEngine.Random.Range(DataManager._Instance.maprandom[k].LandY, DataManager._Instance.maprandom[k].OriginY);
                            float g = UnityEngine.Random.Range(DataManager._Instance.maprandom[k].LandZ, DataManager._Instance.maprandom[k].OriginZ);
                            Vector3 mVector3 = new Vector3(e, f, g);
                            // Both arguments are int literals, so the int overload of Random.Range
                            // is used and the yaw is a whole number from 0 to 359, turned into a
                            // float. Only the y rotation is random; x and z stay 0.
                            float m = UnityEngine.Random.Range(0, 360);
                            GenerateTWO(DataManager._Instance.maprandom[k].MapId, DataManager._Instance.maprandom[k].NpcId, mVector3, 0, m, 0, UiManager._Instance.WeaponRig, UiManager._Instance.WeaponLeft, UiManager._Instance.BackObj, 0);
                        }

                    }
                }

             
            }
        }
    }
    //读表 生成地图中的资源
    public static void GenerateMap(int str)
    {

        // GenerateMap spawns one resource object for each playerdata.mapPn entry whose Num is
        // above 0. It uses the first mappron row that has the same Id and belongs to map str;
        // entries with no such row spawn nothing.
        for (int i = 0; i < UiManager._Instance.playerdata.mapPn.Count; i++)
        {
            //地图没数据不生成
            if (UiManager._Instance.playerdata.mapPn[i].Num > 0)
            {


                for (int j = 0; j < DataManager._Instance.mappron.Count; j++)
                {
                    if (DataManager._Instance.mappron[j].Id == UiManager._Instance.playerdata.mapPn[i].Id && DataManager._Instance.mappron[j].MapId == str)
                    { 

                        Vector3 mVector3 = new Vector3(DataManager._Instance.mappron[j].PositionX, DataManager._Instance.mappron[j].PositionY, DataManager._Instance.mappron[j].PositionZ);

                        // The returned object is used directly, so GenerateTWO has to return an
                        // object for matched rows. The new MapResN component is then given the
                        // saved Id and remaining Num.
                        GameObject mGameObject = GenerateTWO(DataManager._Instance.mappron[j].MapId, DataManager._Instance.mappron[j].NpcId, mVector3, DataManager._Instance.mappron[j].RotationX, DataManager._Instance.mappron[j].RotationY, DataManager._Instance.mappron[j].RotationZ, UiManager._Instance.WeaponRig, UiManager._Instance.WeaponLeft, UiManager._Instance.BackObj, 0);

                        mGameObject.AddComponent<MapResN>();
                        mGameObject.GetComponent<MapResN>().ID = UiManager._Instance.playerdata.mapPn[i].Id;
                        mGameObject.GetComponent<MapResN>().Num = UiManager._Instance.playerdata.mapPn[i].Num;
                        // break limits each mapPn entry to a single spawn even when several
                        // mappron rows match.
                        break;
                    
                    }
                }
            }
        }
    }
    //场景预加载
    public static void Record(int Index)
    {
      
        // Record indexes mapprop by list position, not by Id, so Index has to lie within 0 to
        // mapprop.Count - 1 or the indexer throws. It spawns that single row and passes the row's
        // Id as the last argument, which GenerateEnemy leaves at 0.
        Vector3 mVector3 = new Vector3(DataManager._Instance.mapprop[Index].PositionX, DataManager._Instance.mapprop[Index].PositionY, DataManager._Instance.mapprop[Index].PositionZ);

        GenerateTWO(DataManager._Instance.mapprop[Index].MapId, DataManager._Instance.mapprop[Index].NpcId, mVector3, DataManager._Instance.mapprop[Index].RotationX, DataManager._Instance.mapprop[Index].RotationY, DataManager._Instance.mapprop[Index].RotationZ, UiManager._Instance.WeaponRig, UiManager._Instance.WeaponLeft, UiManager._Instance.BackObj, DataManager._Instance.mapprop[Index].Id);
    }
    //生成地图上的 复活点 
    public static void Restore(int str)
    {
        // Restore rebuilds one model per mapreb row of the first map with Id str. IsComleted
        // records whether the current row already has an entry in playerdata.completed. It is
        // reset to false after each found row, so each row is judged on its own.
        bool IsComleted = false;
        for (int i = 0; i < DataManager._Instance.map.Count; i++)
        {

            if (DataManager._Instance.map[i].Id == str)
            {

                for (int k = 0; k < DataManager._Instance.mapreb.Count; k++)
                {
                    if (DataManager._Instance.mapreb[k].MapId == DataManager._Instance.map[i].Id)
                    {
                        for (int m = 0; m < UiManager._Instance.playerdata.completed.Count; m++)
                        {
                            // A saved entry with the same Id means the row was already reached.
                            // Its model is spawned with the saved Npcid instead of the row's
                            // NpcId, with the row Id as the last argument, and the result is kept
                            // for parenting below.
                            if (DataManager._Instance.mapreb[k].Id == UiManager._Instance.playerdata.completed[m].Id)//抵达官员
                            {                    
                                Vector3 mVector3 = new Vector3(DataManager._Instance.mapreb[k].PositionX, DataManager._Instance.mapreb[k].PositionY, DataManager._Instance.mapreb[k].PositionZ);
                                //m.Npcid 是否存在npc
                                //委托官员
                                GameObject mm =    GenerateTWO(DataManager._Instance.mapreb[k].MapId, UiManager._Instance.playerdata.completed[m].Npcid, mVector3, DataManager._Instance.mapreb[k].RotationX, DataManager._Instance.mapreb[k].RotationY, DataManager._Instance.mapreb[k].RotationZ, UiManager._Instance.WeaponRig, UiManager._Instance.WeaponLeft, UiManager._Instance.BackObj,UiManager._Instance.playerdata.completed[m].Id);
                             
                                 // The flag is set before the Npcid check, so an entry with Npcid
                                 // 0 still counts as existing and is not added again below; only
                                 // the restaurant search is skipped for it.
                                 IsComleted = true;
                                if (UiManager._Instance.playerdata.completed[m].Npcid == 0)
                                {
                                    //没有npc跳出
                                    break;
                                }
                                // This finds the first mapreb row with the saved Id, which
                                // supplies the ShopA animator parameter used below; the visitor
                                // itself is placed from row k.
                                for (int n = 0; n < DataManager._Instance.mapreb.Count; n++)
                                {
                                    if (DataManager._Instance.mapreb[n].Id == UiManager._Instance.playerdata.completed[m].Id)//抵达官员
                                    {
                                        // Only the first inn row attached to this mapreb Id is
                                        // checked, since the break after the inner scan ends this
                                        // loop whether or not a visitor was found.
                                        for (int j = 0; j < DataManager._Instance.inn.Count; j++)
                                        {
                                            //判断该官员是不是可以点餐
                                            if (DataManager._Instance.inn[j].RebMapId == DataManager._Instance.mapreb[n].Id)
                                            {
                                                //在玩家的记录找 判断点了菜没有
                                                for (int a = 0; a < UiManager._Instance.playerdata.shopinn.Count; a++)
                                                {
                                                    // A shopinn record qualifies when it belongs to this
                                                    // inn, has a nonzero State and has a positive NpcId.
                                                    // The first one found is handled and the scan stops.
                                                    if (UiManager._Instance.playerdata.shopinn[a].Id == DataManager._Instance.inn[j].Id && UiManager._Instance.playerdata.shopinn[a].State != 0 && UiManager._Instance.playerdata.shopinn[a].NpcId > 0)//餐馆与官员匹配 //点了没有取走我们加载      //有npc我们才加载
                                                        {
                                                              //首先有没有还有时间需要计算
                                                        int T = 0;
                                                            // T stays 0 when the record has no pending time.
                                                            // Otherwise the remaining seconds are the saved T
                                                            // minus the seconds since AcctonArchive[0].ByTime,
                                                            // cut to a whole number by the Int32 cast. Example:
                                                            // saved T 600 and 450.8 s elapsed give T 150, while
                                                            // with 700 s elapsed, 600 < 700 and the record is
                                                            // cleared instead.
                                                            if (UiManager._Instance.playerdata.shopinn[a].T > 0)
                                                            {

                                                                DateTime t1 = DateTime.Now;
                                                                //计算当前时间和档案创建的时间差 知道经历了多少时间
                                                                TimeSpan ts = t1 - UiManager._Instance.playerdata.AcctonArchive[0].ByTime;
                                                                Debug.Log("当前世界时间" + t1 + "/时间间隔" + ts.TotalSeconds+ "/需要的时间"+ UiManager._Instance.playerdata.shopinn[a].T);
                                                                //经历的时间小于购物npc需要的时间
                                                                T = UiManager._Instance.playerdata.shopinn[a].T - (Int32)ts.TotalSeconds;
                                                                //如果取菜的时间小于经历的时间 直接下架
                                                                if (UiManager._Instance.playerdata.shopinn[a].T < ts.TotalSeconds)
                                                                {
                                                                    //购物npc需要的时间改变
                                                                    UiManager._Instance.playerdata.shopinn[a].T = 0;
                                                                    // Clearing T, OrderDishes, State and NpcId makes the
                                                                    // record fail the State and NpcId test on later
                                                                    // calls, and break leaves no visitor spawned this
                                                                    // time.
                                                                    UiManager._Instance.playerdata.shopinn[a].OrderDishes = 0;
                                                                    UiManager._Instance.playerdata.shopinn[a].State = 0;
                                                                    UiManager._Instance.playerdata.shopinn[a].NpcId = 0;
                                                                    break;
                                                                }
                                                            }

                                                        // The visitor uses the record's NpcId at row k's
                                                        // position and rotation. GetComponent results are
                                                        // used directly, so the spawned object needs
                                                        // ShopNpcMove. That component gets isMove false,
                                                        // isGoods true, the order and Index from the record,
                                                        // and exit points from ShopNpcLeve keyed by the same
                                                        // Index.
                                                        GameObject mGameObject = GenerateTWO(DataManager._Instance.mapreb[k].MapId, UiManager._Instance.playerdata.shopinn[a].NpcId, mVector3, DataManager._Instance.mapreb[k].RotationX, DataManager._Instance.mapreb[k].RotationY, DataManager._Instance.mapreb[k].RotationZ, UiManager._Instance.WeaponRig, UiManager._Instance.WeaponLeft, UiManager._Instance.BackObj, 0);

                                                        mGameObject.GetComponent<ShopNpcMove>().isMove = false;
                                                        mGameObject.GetComponent<ShopNpcMove>().isGoods = true;
                                                        mGameObject.GetComponent<ShopNpcMove>().RebMapId = DataManager._Instance.inn[j].RebMapId;
                                                        mGameObject.GetComponent<ShopNpcMove>().shopid = UiManager._Instance.playerdata.shopinn[a].OrderDishes;
                                                        mGameObject.GetComponent<ShopNpcMove>().id = UiManager._Instance.playerdata.shopinn[a].Index;
                                                        mGameObject.GetComponent<ShopNpcMove>().LeavePositions = ShopNpcLeve(UiManager._Instance.playerdata.shopinn[a].Index);

                                                            //给这个obj 增加特效
                                                        GameObject Texiao = Instantiate(Resources.Load("Obj/Effects/Effects_zzz") as GameObject, mGameObject.transform);
                                                        // The effect prefab from Resources is created as a
                                                        // child of the visitor, named Tm and left inactive.
                                                        // It sits 0.2 units along -z from the visitor and is
                                                        // turned -90 degrees about x relative to its parent.
                                                        Texiao.name = "Tm";
                                                        Texiao.transform.name = "Tm";
                                                        Texiao.gameObject.SetActive(false);

                                                        Texiao.transform.position = new Vector3(mGameObject.transform.position.x, mGameObject.transform.position.y, mGameObject.transform.position.z- 0.2f);
                                                        Texiao.transform.localRotation = Quaternion.Euler(-90, 0, 0);


                                                        // The animator parameter name comes from the ShopA
                                                        // field of mapreb row n, and the visitor needs an
                                                        // Animator component.
                                                        mGameObject.GetComponent<Animator>().SetBool(DataManager._Instance.mapreb[n].ShopA, true);



                                                            //显示状态
                                                        mGameObject.GetComponent<ShopNpcMove>().displayStatus();
                                                        mGameObject.GetComponent<ShopNpcMove>().isTrigger = true;

                                                        // The visitor is parented under the child named
                                                        // hang_yizi of the model spawned at the start of
                                                        // this branch, so that model has to contain such a
                                                        // child. Its local position and rotation are then
                                                        // zeroed so it sits exactly on that child.
                                                        GameObject mp = mm.transform.Find("hang_yizi").gameObject;
                                                        mGameObject.transform.SetParent(mp.transform);
                                                        mGameObject.transform.localEulerAngles = Vector3.zero;
                                                        mGameObject.transform.localPosition = Vector3.zero;

                                                        // T is 0 when the record had no pending time or
                                                        // exactly the needed seconds had passed, and then
                                                        // the visitor stays without a timer. Otherwise
                                                        // DoThing gets the remaining seconds.
                                                        if (T == 0)
                                                        {
                                                            break;
                                                        }
                                                        //让商店模型经历剩余时间结束后消失
                                                        mGameObject.GetComponent<ShopNpcMove>().DoThing(T, 1);
                                                        break;
                                                    }
                                                }
                                                break;
                                            }
                                        }
                                        break;
                                    }
                                }
                                // These breaks end the inn, mapreb and completed scans after the
                                // first match, so each row k gets at most one saved entry, one
                                // restaurant check and one visitor.
                                break;
                            }
                        }
                        // With no saved entry, the row is recorded as reached now with its own Id
                        // and NpcId, and its model is spawned. Later calls then take the
                        // saved-entry path above for it.
                        if (!IsComleted)//没有这个模型，就需要生成
                        {

                            
                            Completed mCompleted = new Completed();
                            mCompleted.Id = DataManager._Instance.mapreb[k].Id;
                            mCompleted.Npcid = DataManager._Instance.mapreb[k].NpcId;
                            UiManager._Instance.playerdata.completed.Add(mCompleted);

                            Vector3 mVector3 = new Vector3(DataManager._Instance.mapreb[k].PositionX, DataManager._Instance.mapreb[k].PositionY, DataManager._Instance.mapreb[k].PositionZ);

                            GenerateTWO(DataManager._Instance.mapreb[k].MapId, DataManager._Instance.mapreb[k].NpcId, mVector3, DataManager._Instance.mapreb[k].RotationX, DataManager._Instance.mapreb[k].RotationY, DataManager._Instance.mapreb[k].RotationZ, UiManager._Instance.WeaponRig, UiManager._Instance.WeaponLeft, UiManager._Instance.BackObj, DataManager._Instance.mapreb[k].Id);
                        }
                        else
                        {
                            IsComleted = false;
                        }
                    }
                }
                // Only the first map row with Id str is processed; a str with no map row spawns
                // nothing.
                return;
            }
        }
    }
    //生成购物npc的离开点
    public static Vector3[] ShopNpcLeve(int str)
    {
        // ShopNpcLeve builds the exit path for the inn whose Id is str in two passes. The first
        // counts innway rows whose Id equals that inn's OutWay, and the second fills an array of
        // exactly that size in table order. Both passes use the same conditions, which keeps k
        // inside the array. Example: OutWay 12 with three innway rows of Id 12 yields three points
        // in list order, and an unknown str yields an empty array.
        Vector3[] mLeavePositions;
        int T = 0;
        //获取餐馆的离开路径
        int k = 0;
        for (int i = 0; i < DataManager._Instance.inn.Count; i++)
        {
            if (DataManager._Instance.inn[i].Id == str)
            {
                for (int j = 0; j < DataManager._Instance.innway.Count; j++)
                {
                    if (DataManager._Instance.innway[j].Id == DataManager._Instance.inn[i].OutWay)
                    {
                        T++;
                    }
                }
            }
        }
        mLeavePositions = new Vector3[T];
        for (int i = 0; i < DataManager._Instance.inn.Count; i++)
        {
            if (DataManager._Instance.inn[i].Id == str)
            {
                for (int j = 0; j < DataManager._Instance.innway.Count; j++)
                {
                    if (DataManager._Instance.innway[j].Id == DataManager._Instance.inn[i].OutWay)
                    {
                        // Each point is built from the row's WayX, WayY and WayZ.
                        Vector3 mVector3 = new Vector3(DataManager._Instance.innway[j].WayX, DataManager._Instance.innway[j].WayY, DataManager._Instance.innway[j].WayZ);
                        mLeavePositions[k] = mVector3;
                        k++;
                    }
                }
            }
        }

        return mLeavePositions;
    }



    //已知官员ID 资源Npc ID  制造该官员的模型
    public static void RestoreTwoModel(int ReBID, int NpcID)
    {
        // Spawns NpcID at the position and rotation of the first mapreb row with Id ReBID, passing
        // ReBID as the last argument as Restore does. If no row matches, nothing is spawned.
        for (int k = 0; k < DataManager._Instance.mapreb.Count; k++)
        {
            if (DataManager._Instance.mapreb[k].Id == ReBID)
            {
                Vector3 mVector3 = new Vector3(DataManager._Instance.mapreb[k].PositionX, DataManager._Instance.mapreb[k].PositionY, DataManager._Instance.mapreb[k].PositionZ);
                GenerateTWO(DataManager._Instance.mapreb[k].MapId, NpcID, mVector3, DataManager._Instance.mapreb[k].RotationX, DataManager._Instance.mapreb[k].RotationY, DataManager._Instance.mapreb[k].RotationZ, UiManager._Instance.WeaponRig, UiManager._Instance.WeaponLeft, UiManager._Instance.BackObj, ReBID);
                break;
            }
        }
    }
    //进入地图 id为地图编号
    public static void MapInto(int id)
    {
        // MapInto takes the first map row with this Id; an unknown id returns without any change.
        for (int i = 0; i < DataManager._Instance.map.Count; i++)
        {
            if (DataManager._Instance.map[i].Id == id)
            {
                //地图的传送点
                for (int j = 0; j < DataManager._Instance.convey.Count; j++)
                {
                    // The first convey row for the map sets the saved spawn coordinates. With
                    // none, the archive keeps its previous PlaceX, PlaceY and PlaceZ while the
                    // scene still changes.
                    if (DataManager._Instance.convey[j].MapId == id)
                    {
                        UiManager._Instance.playerdata.AcctonArchive[0].PlaceX = DataManager._Instance.convey[j].PosX;
                        UiManager._Instance.playerdata.AcctonArchive[0].PlaceY = DataManager._Instance.convey[j].PosY;
                        UiManager._Instance.playerdata.AcctonArchive[0].PlaceZ = DataManager._Instance.convey[j].PosZ;
                        break;
                    }
                }
                // The scene name and map Id are written before UpdateAccount and InitLoadpanl are
                // called, and Rebate is set to 1 before the load starts.
                UiManager._Instance.playerdata.AcctonArchive[0].PlayerSence = DataManager._Instance.map[i].MapRes;
                UiManager._Instance.playerdata.MapId = DataManager._Instance.map[i].Id;
                UpdateAccount(DataManager._Instance.Curret);
                UiManager._Instance.Rebate = 1;
                // The load panel receives the map's MapRes scene name.
                UiManager._Instance.InitLoadpanl(DataManager._Instance.map[i].MapRes);
                return;
            }
        }
    }
    //触发器切换地图 name为场景名
    public static void MapShift(string name)
    {
        // MapShift matches the scene name against MapRes and passes the first match's Id to
        // MapInto, which searches the map list again by Id. A name with no row does nothing.
        for (int i = 0; i < DataManager._Instance.map.Count; i++)
        {
            if (DataManager._Instance.map[i].MapRes == name)
            {
                MapInto(DataManager._Instance.map[i].Id);
                return;
            }
        }
    }
}
