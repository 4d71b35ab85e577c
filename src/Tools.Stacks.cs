/*
 * Moves, swaps, merges, splits, removes and uses item stacks in three places: the hero bag
 * (AcctonProp), the pet bag (petGrid) and a building's storage (PlayerArchitecture[].prop). Some
 * methods work on the active account record, found by matching
 * DataManager._Instance.Curret.AcctonData[].Id to AcctonDataId, and others work directly on
 * UiManager._Instance.playerdata. Slots are identified by the stored 1-based Num or Number field,
 * not by list position. Most callers pass 0-based slot indexes that are stored as index + 1, while
 * the remove, split and use methods compare the stored number directly. Merges cap a stack at the
 * prop table's MaxQTY plus playerdata.AcctonArchive[0].MaxPile. PlayerPetUse uses a pet-bag item,
 * may roll a drop through DropOutTWO, and returns a status code.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Bson;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.Playables;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;
using Object = UnityEngine.Object;
public partial class Tools : MonoBehaviour
{
    /// <summary>
    /// Rolls one drop entry and returns the matching product, or null. Key is an index into
    /// DataManager drop, not a drop Id, so PlayerPetUse passes the loop index of the entry it
    /// found.
    /// </summary>
    public static Product DropOutTWO(int Key)
    {
        // First roll: Random.Range(0, 10000) gives 0..9999, so drop Ratio is out of 10000. For
        // example, Ratio 2500 passes on rolls 0..2499, a 25% chance; Ratio 0 never passes.
        if (UnityEngine.Random.Range(0, 10000) < DataManager._Instance.drop[Key].Ratio)
        {

            // Only the first product whose Id equals the drop's ProductId is considered, because
            // both outcomes below leave the loop.
            for (int i = 0; i < DataManager._Instance.product.Count; i++)
            {
                if (DataManager._Instance.product[i].Id == DataManager._Instance.drop[Key].ProductId)
                {
                    // Second, independent roll in 1..9999 for the product itself. For example,
                    // product Ratio 9999 always keeps the item, and Ratio 5000 keeps it when the
                    // roll is at most 5000.
                    int ergodic = UnityEngine.Random.Range(1, 10000);

                    if (DataManager._Instance.product[i].Ratio < ergodic)
                    {
                        // A failed product roll leaves the loop and falls through to the final
                        // null, the same result as when no product matches.
                        break;
                    }

                    return DataManager._Instance.product[i];
                }
            }
        }
        else
        {
            return null;
        }


        return null;
    }
    /// <summary>
    /// 宠物：取消背包道具
    /// </summary>
    /// <param name="str"></param>
    static public void CancelPetPlayer(int str)
    {
        // Finds the active account record. Only that record's pet bag is searched.
        for (int i = 0; i < DataManager._Instance.Curret.AcctonData.Count; i++)
        {
            if (DataManager._Instance.Curret.AcctonData[i].Id == DataManager._Instance.Curret.AcctonDataId)
            {
                for (int ergodicac = 0; ergodicac < DataManager._Instance.Curret.AcctonData[i].petGrid.Count; ergodicac++)
                {
                    // str is compared to the stored slot number as is, with no +1, so callers pass
                    // the 1-based Number.
                    if (DataManager._Instance.Curret.AcctonData[i].petGrid[ergodicac].Number == str)
                    {
                        // Only the first entry in that slot is removed. The method then returns,
                        // so any other entries sharing the number remain.
                        DataManager._Instance.Curret.AcctonData[i].petGrid.Remove(DataManager._Instance.Curret.AcctonData[i].petGrid[ergodicac]);
                        return;
                    }
                }
            }
        }
    }
    /// <summary>
    /// 主角：取消背包道具
    /// </summary>
    /// <param name="str"></param>
    static public void CancelPlayer(int str)
    {
        // Hero-bag counterpart of CancelPetPlayer. It matches on AcctonProp.Num and removes the
        // first match in the active account.
        for (int i = 0; i < DataManager._Instance.Curret.AcctonData.Count; i++)
        {
            if (DataManager._Instance.Curret.AcctonData[i].Id == DataManager._Instance.Curret.AcctonDataId)
            {
                for (int ergodicac = 0; ergodicac < DataManager._Instance.Curret.AcctonData[i].AcctonProp.Count; ergodicac++)
                {
                    if (DataManager._Instance.Curret.AcctonData[i].AcctonProp[ergodicac].Num == str)
                    {
                        DataManager._Instance.Curret.AcctonData[i].AcctonProp.Remove(DataManager._Instance.Curret.AcctonData[i].AcctonProp[ergodicac]);
                        return;
                    }
                }
            }
        }
    }
    /// <summary>
    /// 宠物：交换道具
    /// </summary>
    /// <param name="NumA"></param>
    /// <param name="NumB"></param>
    static public void InPetProp(int NumA, int NumB)
    {
        // Moves the pet-bag item in 0-based slot NumA to slot NumB by rewriting its Number. For
        // example, NumA 2 and NumB 5 turn Number 3 into 6. Only the entry found at NumA+1 is
        // changed, and it works on UiManager playerdata rather than the account record.
        for (int ergodicac = 0; ergodicac < UiManager._Instance.playerdata.petGrid.Count; ergodicac++)
        {
            if (UiManager._Instance.playerdata.petGrid[ergodicac].Number == NumA + 1)
            {
                UiManager._Instance.playerdata.petGrid[ergodicac].Number = NumB + 1;
                return;
            }
        }
    }

    /// <summary>
    /// 将建筑中的道具移动位置
    /// </summary>
    static public void InBoxProp(int NumA, int NumB, int BuildID)
    {
        Debug.Log("检索建筑");
        // A building is matched by ID and also by exact float equality between the stored x, y, z
        // and the position of the parent of the player's PlayerMoveAi.go. This tells apart
        // buildings that share an ID but stand elsewhere.
        for (int i = 0; i < UiManager._Instance.playerdata.PlayerArchitecture.Count; i++)
        {
            if (UiManager._Instance.playerdata.PlayerArchitecture[i].ID == BuildID
                && UiManager._Instance.player.GetComponent<PlayerMoveAi>().go.transform.parent.position.x == UiManager._Instance.playerdata.PlayerArchitecture[i].x
                && UiManager._Instance.player.GetComponent<PlayerMoveAi>().go.transform.parent.position.y == UiManager._Instance.playerdata.PlayerArchitecture[i].y
                && UiManager._Instance.player.GetComponent<PlayerMoveAi>().go.transform.parent.position.z == UiManager._Instance.playerdata.PlayerArchitecture[i].z)
            {
                Debug.Log("找到建筑");
                for (int ergodicac = 0; ergodicac < UiManager._Instance.playerdata.PlayerArchitecture[i].prop.Count; ergodicac++)
                {
                    // Stored slot numbers are 1-based, so 0-based NumA is shifted by one. The
                    // found item gets NumB+1.
                    if (UiManager._Instance.playerdata.PlayerArchitecture[i].prop[ergodicac].Num == NumA + 1)
                    {
                        Debug.Log("找到物品");
                        UiManager._Instance.playerdata.PlayerArchitecture[i].prop[ergodicac].Num = NumB + 1;

                        return;
                    }
                }
                // Returns once the matching building has been searched, even when no item was in
                // slot NumA+1, so no other building is checked.
                return;
            }
        }
    }
    /// <summary>
    /// 将建筑道具位置交换
    /// </summary>
    static public void HanWeiBoxProp(int NumA, int NumB, int BuildID)
    {
        // Indexes of the two list entries in the matching building, with -1 meaning not found yet.
        // They are positions in prop, not slot numbers.
        int NumAA = -1;
        int NumBB = -1;
        for (int i = 0; i < UiManager._Instance.playerdata.PlayerArchitecture.Count; i++)
        {
            if (UiManager._Instance.playerdata.PlayerArchitecture[i].ID == BuildID
                && UiManager._Instance.player.GetComponent<PlayerMoveAi>().go.transform.parent.position.x == UiManager._Instance.playerdata.PlayerArchitecture[i].x
                && UiManager._Instance.player.GetComponent<PlayerMoveAi>().go.transform.parent.position.y == UiManager._Instance.playerdata.PlayerArchitecture[i].y
                && UiManager._Instance.player.GetComponent<PlayerMoveAi>().go.transform.parent.position.z == UiManager._Instance.playerdata.PlayerArchitecture[i].z)
            {

                // A single pass records both positions and stops as soon as both are known. If
                // NumA equals NumB, both point to the same entry.
                for (int ergodicac = 0; ergodicac < UiManager._Instance.playerdata.PlayerArchitecture[i].prop.Count; ergodicac++)
                {
                    if (UiManager._Instance.playerdata.PlayerArchitecture[i].prop[ergodicac].Num == NumA + 1)
                    {
                        NumAA = ergodicac;
                    }
                    if (UiManager._Instance.playerdata.PlayerArchitecture[i].prop[ergodicac].Num == NumB + 1)
                    {
                        NumBB = ergodicac;
                    }
                    if (NumAA >= 0 && NumBB >= 0) { break; }
                }
                // If either slot is empty, the player is shown a message through HinPanel and
                // nothing changes.
                if (NumAA < 0 || NumBB < 0)
                {
                    HinPanel("合并道具不存在!");
                    return;
                }
                // Exchanging the two slot numbers exchanges the items' places. For example, NumA 0
                // and NumB 3 give the entry at Num 1 the value 4 and the entry at Num 4 the value
                // 1. The list order itself is not changed.
                UiManager._Instance.playerdata.PlayerArchitecture[i].prop[NumAA].Num = NumB + 1;
                UiManager._Instance.playerdata.PlayerArchitecture[i].prop[NumBB].Num = NumA + 1;
                return;
            }
        }
    }
    /// <summary>
    /// 宠物道具位置交换
    /// </summary>
    static public void HanWeiPetProp(int NumA, int NumB)
    {
        // Same two-slot exchange as HanWeiBoxProp, applied to UiManager playerdata.petGrid Number
        // fields with no building lookup.
        int NumAA = -1;
        int NumBB = -1;

        for (int ergodicac = 0; ergodicac < UiManager._Instance.playerdata.petGrid.Count; ergodicac++)
        {
            if (UiManager._Instance.playerdata.petGrid[ergodicac].Number == NumA + 1)
            {
                NumAA = ergodicac;
            }
            if (UiManager._Instance.playerdata.petGrid[ergodicac].Number == NumB + 1)
            {
                NumBB = ergodicac;
            }
            if (NumAA >= 0 && NumBB >= 0) { break; }
        }
        if (NumAA < 0 || NumBB < 0)
        {
            HinPanel("合并道具不存在!");
            return;
        }
        // Both writes use the positions found above, so the two entries' Number values trade
        // places. When both indexes are equal, the entry keeps its own number.
        UiManager._Instance.playerdata.petGrid[NumAA].Number = NumB + 1;
        UiManager._Instance.playerdata.petGrid[NumBB].Number = NumA + 1;


    }
    /// <summary>
    /// 主角道具位置交换
    /// </summary>
    static public void HanWeiPackProp(int NumA, int NumB)
    {
        // Same two-slot exchange for the hero bag in UiManager playerdata.AcctonProp, keyed by
        // Num.
        int NumAA = -1;
        int NumBB = -1;

        for (int ergodicac = 0; ergodicac < UiManager._Instance.playerdata.AcctonProp.Count; ergodicac++)
        {
            if (UiManager._Instance.playerdata.AcctonProp[ergodicac].Num == NumA + 1)
            {
                NumAA = ergodicac;
            }
            if (UiManager._Instance.playerdata.AcctonProp[ergodicac].Num == NumB + 1)
            {
                NumBB = ergodicac;
            }
            if (NumAA >= 0 && NumBB >= 0) { break; }
        }
        if (NumAA < 0 || NumBB < 0)
        {
            HinPanel("合并道具不存在!");
            return;
        }
        // If either slot is empty, the method has already returned via HinPanel above. Here the
        // two Num values simply trade.
        UiManager._Instance.playerdata.AcctonProp[NumAA].Num = NumB + 1;
        UiManager._Instance.playerdata.AcctonProp[NumBB].Num = NumA + 1;


    }
    /// <summary>
    /// 道具合并
    /// </summary>
    static public void MergePetProp(int NumA, int NumB)
    {
        // Merges the stack in pet-bag slot NumA into the stack in slot NumB inside the active
        // account record. The slots are 0-based and stored as +1.
        for (int i = 0; i < DataManager._Instance.Curret.AcctonData.Count; i++)
        {
            if (DataManager._Instance.Curret.AcctonData[i].Id == DataManager._Instance.Curret.AcctonDataId)
            {

                // NumAA and NumBB are list positions of the source and target. PropNumber is the
                // row of the item in the DataManager prop table.
                int NumAA = -1;
                int NumBB = -1;
                int PropNumber = -1;

                for (int ergodicac = 0; ergodicac < DataManager._Instance.Curret.AcctonData[i].petGrid.Count; ergodicac++)
                {
                    if (DataManager._Instance.Curret.AcctonData[i].petGrid[ergodicac].Number == NumA + 1)
                    {
                        NumAA = ergodicac;
                    }
                    if (DataManager._Instance.Curret.AcctonData[i].petGrid[ergodicac].Number == NumB + 1)
                    {
                        NumBB = ergodicac;
                    }
                    if (NumAA >= 0 && NumBB >= 0) { break; }
                }
                // A missing slot is reported to the player. The later failures (different items,
                // no table row) are only logged with Debug.LogError.
                if (NumAA < 0 || NumBB < 0)
                {
                    HinPanel("合并道具不存在!");
                    return;
                }

                // Only stacks of the same item Id can merge.
                if (DataManager._Instance.Curret.AcctonData[i].petGrid[NumAA].Id == DataManager._Instance.Curret.AcctonData[i].petGrid[NumBB].Id)
                {
                    // Looks up the item's table row to get MaxQTY. The first row with that Id is
                    // used.
                    for (int Presence = 0; Presence < DataManager._Instance.prop.Count; Presence++)
                    {
                        if (DataManager._Instance.Curret.AcctonData[i].petGrid[NumBB].Id == DataManager._Instance.prop[Presence].Id)
                        {
                            PropNumber = Presence;
                            break;
                        }
                    }
                    if (PropNumber >= 0)
                    {
                        // The stack cap is MaxQTY plus MaxPile from UiManager
                        // playerdata.AcctonArchive[0], not from the account record. If either
                        // stack already sits exactly at the cap, the quantities are exchanged
                        // instead of merged. For example, A=5 and B=20 with cap 20 become A=20 and
                        // B=5.
                        if (DataManager._Instance.Curret.AcctonData[i].petGrid[NumBB].Quantity == DataManager._Instance.prop[PropNumber].MaxQTY + UiManager._Instance.playerdata.AcctonArchive[0].MaxPile
                            || DataManager._Instance.Curret.AcctonData[i].petGrid[NumAA].Quantity == DataManager._Instance.prop[PropNumber].MaxQTY + UiManager._Instance.playerdata.AcctonArchive[0].MaxPile)
                        {
                            // A temporary holds B's quantity so that both values survive the
                            // exchange.
                            int HanWeiObj = DataManager._Instance.Curret.AcctonData[i].petGrid[NumBB].Quantity;
                            DataManager._Instance.Curret.AcctonData[i].petGrid[NumBB].Quantity = DataManager._Instance.Curret.AcctonData[i].petGrid[NumAA].Quantity;
                            DataManager._Instance.Curret.AcctonData[i].petGrid[NumAA].Quantity = HanWeiObj;
                            return;
                        }
                        else
                        {
                            // If the total fits within the cap, everything goes into B and A
                            // disappears. For example, A=3 and B=4 with cap 20 leave B=7 and A
                            // removed.
                            if (DataManager._Instance.prop[PropNumber].MaxQTY + UiManager._Instance.playerdata.AcctonArchive[0].MaxPile >= DataManager._Instance.Curret.AcctonData[i].petGrid[NumAA].Quantity + DataManager._Instance.Curret.AcctonData[i].petGrid[NumBB].Quantity)
                            {
                                DataManager._Instance.Curret.AcctonData[i].petGrid[NumBB].Quantity = DataManager._Instance.Curret.AcctonData[i].petGrid[NumAA].Quantity + DataManager._Instance.Curret.AcctonData[i].petGrid[NumBB].Quantity;
                                // B is updated before A is removed, because removing A first would
                                // shift B's position down by one whenever A lies earlier in the
                                // list.
                                DataManager._Instance.Curret.AcctonData[i].petGrid.Remove(DataManager._Instance.Curret.AcctonData[i].petGrid[NumAA]);
                                return;
                            }
                            else
                            {
                                // If the total exceeds the cap, B is filled and A keeps the
                                // remainder. For example, A=15 and B=12 with cap 20 give
                                // A=15+12-20=7, then B=20. A is computed first because it reads
                                // B's old quantity.
                                DataManager._Instance.Curret.AcctonData[i].petGrid[NumAA].Quantity = DataManager._Instance.Curret.AcctonData[i].petGrid[NumAA].Quantity + DataManager._Instance.Curret.AcctonData[i].petGrid[NumBB].Quantity - (DataManager._Instance.prop[PropNumber].MaxQTY + UiManager._Instance.playerdata.AcctonArchive[0].MaxPile);
                                DataManager._Instance.Curret.AcctonData[i].petGrid[NumBB].Quantity = DataManager._Instance.prop[PropNumber].MaxQTY + UiManager._Instance.playerdata.AcctonArchive[0].MaxPile;
                                return;
                            }
                        }
                    }
                    else
                    {
                        Debug.LogError("道具表中无此道具！");
                        return;
                    }
                }
                else
                {
                    Debug.LogError("合并道具类型不相同!");
                    return;
                }
            }
        }
    }

    /// <summary>
    /// 道具合并(建筑界面)
    /// </summary>
    static public void MergeBoxProp(int NumA, int NumB, int BuildID)
    {
        // Building version of the merge. It runs only when an active account record exists, while
        // the stacks themselves come from the matching building in UiManager playerdata.
        for (int i = 0; i < DataManager._Instance.Curret.AcctonData.Count; i++)
        {
            if (DataManager._Instance.Curret.AcctonData[i].Id == DataManager._Instance.Curret.AcctonDataId)
            {

                int NumAA = -1;
                int NumBB = -1;
                int PropNumber = -1;

                for (int i2 = 0; i2 < UiManager._Instance.playerdata.PlayerArchitecture.Count; i2++)
                {
                    // The building must match both BuildID and the exact position of the parent of
                    // the player's PlayerMoveAi.go, as in InBoxProp.
                    if (UiManager._Instance.playerdata.PlayerArchitecture[i2].ID == BuildID
                        && UiManager._Instance.player.GetComponent<PlayerMoveAi>().go.transform.parent.position.x == UiManager._Instance.playerdata.PlayerArchitecture[i2].x
                        && UiManager._Instance.player.GetComponent<PlayerMoveAi>().go.transform.parent.position.y == UiManager._Instance.playerdata.PlayerArchitecture[i2].y
                        && UiManager._Instance.player.GetComponent<PlayerMoveAi>().go.transform.parent.position.z == UiManager._Instance.playerdata.PlayerArchitecture[i2].z)
                    {


                        for (int ergodicac = 0; ergodicac < UiManager._Instance.playerdata.PlayerArchitecture[i2].prop.Count; ergodicac++)
                        {
                            if (UiManager._Instance.playerdata.PlayerArchitecture[i2].prop[ergodicac].Num == NumA + 1)
                            {
                                NumAA = ergodicac;
                            }
                            if (UiManager._Instance.playerdata.PlayerArchitecture[i2].prop[ergodicac].Num == NumB + 1)
                            {
                                NumBB = ergodicac;
                            }
                            if (NumAA >= 0 && NumBB >= 0) { break; }
                        }
                        // Every path after a building match returns, so at most one building is
                        // processed.
                        if (NumAA < 0 || NumBB < 0)
                        {
                            HinPanel("合并道具不存在!");
                            return;
                        }




                        // Only the same item Id can merge. The cap again comes from the prop
                        // table's MaxQTY plus playerdata.AcctonArchive[0].MaxPile.
                        if (UiManager._Instance.playerdata.PlayerArchitecture[i2].prop[NumAA].Id == UiManager._Instance.playerdata.PlayerArchitecture[i2].prop[NumBB].Id)
                        {
                            for (int Presence = 0; Presence < DataManager._Instance.prop.Count; Presence++)
                            {
                                if (UiManager._Instance.playerdata.PlayerArchitecture[i2].prop[NumBB].Id == DataManager._Instance.prop[Presence].Id)
                                {
                                    PropNumber = Presence;
                                    break;
                                }
                            }
                            if (PropNumber >= 0)
                            {
                                // If either stack is already at the cap, the two quantities are
                                // exchanged, exactly as in MergePetProp.
                                if (UiManager._Instance.playerdata.PlayerArchitecture[i2].prop[NumBB].Quantity == DataManager._Instance.prop[PropNumber].MaxQTY + UiManager._Instance.playerdata.AcctonArchive[0].MaxPile
                                    || UiManager._Instance.playerdata.PlayerArchitecture[i2].prop[NumAA].Quantity == DataManager._Instance.prop[PropNumber].MaxQTY + UiManager._Instance.playerdata.AcctonArchive[0].MaxPile)
                                {
                                    int HanWeiObj = UiManager._Instance.playerdata.PlayerArchitecture[i2].prop[NumBB].Quantity;
                                    UiManager._Instance.playerdata.PlayerArchitecture[i2].prop[NumBB].Quantity = UiManager._Instance.playerdata.PlayerArchitecture[i2].prop[NumAA].Quantity;
                                    UiManager._Instance.playerdata.PlayerArchitecture[i2].prop[NumAA].Quantity = HanWeiObj;
                                    return;
                                }
                                else
                                {
                                    // If the whole amount fits, B takes it and A is removed. B is
                                    // written first so that B's index is still valid during the
                                    // write.
                                    if (DataManager._Instance.prop[PropNumber].MaxQTY + UiManager._Instance.playerdata.AcctonArchive[0].MaxPile >= UiManager._Instance.playerdata.PlayerArchitecture[i2].prop[NumAA].Quantity + UiManager._Instance.playerdata.PlayerArchitecture[i2].prop[NumBB].Quantity)
                                    {
                                        UiManager._Instance.playerdata.PlayerArchitecture[i2].prop[NumBB].Quantity = UiManager._Instance.playerdata.PlayerArchitecture[i2].prop[NumAA].Quantity + UiManager._Instance.playerdata.PlayerArchitecture[i2].prop[NumBB].Quantity;
                                        UiManager._Instance.playerdata.PlayerArchitecture[i2].prop.Remove(UiManager._Instance.playerdata.PlayerArchitecture[i2].prop[NumAA]);
                                        return;
                                    }
                                    else
                                    {
                                        // Otherwise A keeps the overflow above the cap and B
                                        // becomes a full stack. For example, A=18 and B=10 with
                                        // cap 20 give A=8 and B=20.
                                        UiManager._Instance.playerdata.PlayerArchitecture[i2].prop[NumAA].Quantity = UiManager._Instance.playerdata.PlayerArchitecture[i2].prop[NumAA].Quantity + UiManager._Instance.playerdata.PlayerArchitecture[i2].prop[NumBB].Quantity - (DataManager._Instance.prop[PropNumber].MaxQTY + UiManager._Instance.playerdata.AcctonArchive[0].MaxPile);
                                        UiManager._Instance.playerdata.PlayerArchitecture[i2].prop[NumBB].Quantity = DataManager._Instance.prop[PropNumber].MaxQTY + UiManager._Instance.playerdata.AcctonArchive[0].MaxPile;
                                        return;
                                    }
                                }
                            }
                            else
                            {
                                Debug.LogError("道具表中无此道具！");
                                return;
                            }
                        }
                        else
                        {
                            Debug.LogError("合并道具类型不相同!");
                            return;
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// 将主角道具移动位置
    /// </summary>
    static public void InProp(int NumA, int NumB)
    {
        // Moves the hero-bag item in 0-based slot NumA to slot NumB by rewriting Num on UiManager
        // playerdata.AcctonProp. Only the first entry at NumA+1 is changed.
        for (int ergodicac = 0; ergodicac < UiManager._Instance.playerdata.AcctonProp.Count; ergodicac++)
        {
            if (UiManager._Instance.playerdata.AcctonProp[ergodicac].Num == NumA + 1)
            {
                UiManager._Instance.playerdata.AcctonProp[ergodicac].Num = NumB + 1;
                return;
            }
        }
    }
    /// <summary>
    /// 道具合并
    /// </summary>
    static public void MergeProp(int NumA, int NumB)
    {
        // Hero-bag merge inside the active account record. It follows the same three outcomes as
        // MergePetProp: exchange when either stack is full, combine when the total fits, otherwise
        // fill B and leave the rest in A.
        for (int i = 0; i < DataManager._Instance.Curret.AcctonData.Count; i++)
        {
            if (DataManager._Instance.Curret.AcctonData[i].Id == DataManager._Instance.Curret.AcctonDataId)
            {

                int NumAA = -1;
                int NumBB = -1;
                int PropNumber = -1;

                // The search stops once both list positions are found. Missing slots show a
                // HinPanel message.
                for (int ergodicac = 0; ergodicac < DataManager._Instance.Curret.AcctonData[i].AcctonProp.Count; ergodicac++)
                {
                    if (DataManager._Instance.Curret.AcctonData[i].AcctonProp[ergodicac].Num == NumA + 1)
                    {
                        NumAA = ergodicac;
                    }
                    if (DataManager._Instance.Curret.AcctonData[i].AcctonProp[ergodicac].Num == NumB + 1)
                    {
                        NumBB = ergodicac;
                    }
                    if (NumAA >= 0 && NumBB >= 0) { break; }
                }
                if (NumAA < 0 || NumBB < 0)
                {
                    HinPanel("合并道具不存在!");
                    return;
                }

                // Different item Ids are rejected with a log message only, so the player sees no
                // prompt.
                if (DataManager._Instance.Curret.AcctonData[i].AcctonProp[NumAA].Id == DataManager._Instance.Curret.AcctonData[i].AcctonProp[NumBB].Id)
                {
                    for (int Presence = 0; Presence < DataManager._Instance.prop.Count; Presence++)
                    {
                        if (DataManager._Instance.Curret.AcctonData[i].AcctonProp[NumBB].Id == DataManager._Instance.prop[Presence].Id)
                        {
                            PropNumber = Presence;
                            break;
                        }
                    }
                    if (PropNumber >= 0)
                    {
                        // The cap check uses exact equality. A stack already above the cap does
                        // not take this branch.
                        if (DataManager._Instance.Curret.AcctonData[i].AcctonProp[NumBB].Quantity == DataManager._Instance.prop[PropNumber].MaxQTY + UiManager._Instance.playerdata.AcctonArchive[0].MaxPile
                            || DataManager._Instance.Curret.AcctonData[i].AcctonProp[NumAA].Quantity == DataManager._Instance.prop[PropNumber].MaxQTY + UiManager._Instance.playerdata.AcctonArchive[0].MaxPile)
                        {
                            int HanWeiObj = DataManager._Instance.Curret.AcctonData[i].AcctonProp[NumBB].Quantity;
                            DataManager._Instance.Curret.AcctonData[i].AcctonProp[NumBB].Quantity = DataManager._Instance.Curret.AcctonData[i].AcctonProp[NumAA].Quantity;
                            DataManager._Instance.Curret.AcctonData[i].AcctonProp[NumAA].Quantity = HanWeiObj;
                            return;
                        }
                        else
                        {
                            if (DataManager._Instance.prop[PropNumber].MaxQTY + UiManager._Instance.playerdata.AcctonArchive[0].MaxPile >= DataManager._Instance.Curret.AcctonData[i].AcctonProp[NumAA].Quantity + DataManager._Instance.Curret.AcctonData[i].AcctonProp[NumBB].Quantity)
                            {
                                // The combined quantity is stored in B before A's removal, which
                                // keeps index NumBB valid.
                                DataManager._Instance.Curret.AcctonData[i].AcctonProp[NumBB].Quantity = DataManager._Instance.Curret.AcctonData[i].AcctonProp[NumAA].Quantity + DataManager._Instance.Curret.AcctonData[i].AcctonProp[NumBB].Quantity;
                                DataManager._Instance.Curret.AcctonData[i].AcctonProp.Remove(DataManager._Instance.Curret.AcctonData[i].AcctonProp[NumAA]);
                                return;
                            }
                            else
                            {
                                // A's remainder uses B's old quantity, so this line must come
                                // before B is set to the cap. For example, A=9 and B=14 with cap
                                // 20 give A=3 and B=20.
                                DataManager._Instance.Curret.AcctonData[i].AcctonProp[NumAA].Quantity = DataManager._Instance.Curret.AcctonData[i].AcctonProp[NumAA].Quantity + DataManager._Instance.Curret.AcctonData[i].AcctonProp[NumBB].Quantity - (DataManager._Instance.prop[PropNumber].MaxQTY + UiManager._Instance.playerdata.AcctonArchive[0].MaxPile);
                                DataManager._Instance.Curret.AcctonData[i].AcctonProp[NumBB].Quantity = DataManager._Instance.prop[PropNumber].MaxQTY + UiManager._Instance.playerdata.AcctonArchive[0].MaxPile;
                                return;
                            }
                        }
                    }
                    else
                    {
                        Debug.LogError("道具表中无此道具！");
                        return;
                    }
                }
                else
                {
                    Debug.LogError("合并道具类型不相同!");
                    return;
                }
            }
        }
    }
    /// <summary>
    /// 背包中主角道具拆分
    /// </summary>
    static public void ResolutionPlayer(int str, int Place)
    {
        // Splits the hero-bag stack whose stored Num equals str into two stacks. The new half is
        // placed in 0-based slot Place (stored as Place+1) in the active account.
        for (int i = 0; i < DataManager._Instance.Curret.AcctonData.Count; i++)
        {
            if (DataManager._Instance.Curret.AcctonData[i].Id == DataManager._Instance.Curret.AcctonDataId)
            {
                for (int ergodicac = 0; ergodicac < DataManager._Instance.Curret.AcctonData[i].AcctonProp.Count; ergodicac++)
                {
                    if (DataManager._Instance.Curret.AcctonData[i].AcctonProp[ergodicac].Num == str)
                    {
                        // A stack of 0 or 1 cannot be split and is left unchanged.
                        if (DataManager._Instance.Curret.AcctonData[i].AcctonProp[ergodicac].Quantity <= 1)
                        {
                            return;
                        }
                        else
                        {

                            // Even quantities split evenly. For example, 8 becomes 4 in the
                            // original slot and 4 in the new entry.
                            if (DataManager._Instance.Curret.AcctonData[i].AcctonProp[ergodicac].Quantity % 2 == 0)
                            {
                                int HanWeiPropDQ = DataManager._Instance.Curret.AcctonData[i].AcctonProp[ergodicac].Quantity / 2;
                                DataManager._Instance.Curret.AcctonData[i].AcctonProp[ergodicac].Quantity = HanWeiPropDQ;
                                // The new entry copies only Id, slot and quantity. It is appended
                                // to the end of the list, so list order does not follow slot order
                                // and lookups go by Num.
                                AcctonProp shuia = new AcctonProp();
                                shuia.Id = DataManager._Instance.Curret.AcctonData[i].AcctonProp[ergodicac].Id;
                                shuia.Num = Place + 1;
                                shuia.Quantity = HanWeiPropDQ;
                                DataManager._Instance.Curret.AcctonData[i].AcctonProp.Add(shuia);
                            }
                            else //3/2=1
                            {
                                // For odd quantities the original keeps the larger half. For
                                // example, 7 leaves (7-1)/2+1=4 in place and puts 3 in the new
                                // entry.
                                int HanWeiPropDQB = (DataManager._Instance.Curret.AcctonData[i].AcctonProp[ergodicac].Quantity - 1) / 2;
                                DataManager._Instance.Curret.AcctonData[i].AcctonProp[ergodicac].Quantity = HanWeiPropDQB + 1;
                                AcctonProp shuia = new AcctonProp();
                                shuia.Id = DataManager._Instance.Curret.AcctonData[i].AcctonProp[ergodicac].Id;
                                shuia.Num = Place + 1;
                                shuia.Quantity = HanWeiPropDQB;
                                DataManager._Instance.Curret.AcctonData[i].AcctonProp.Add(shuia);
                            }
                            return;
                        }
                    }
                }
                // Returns after searching the active account even when no entry has that Num, so
                // nothing else is searched.
                return;
            }
        }
    }
    /// <summary>
    /// 背包中宠物道具拆分
    /// </summary>
    /// <param name="str"></param>
    static public void ResolutionPet(int str, int Place)
    {
        // Pet-bag version of the split. It matches petGrid Number against str and puts the new
        // half at Number Place+1.
        for (int i = 0; i < DataManager._Instance.Curret.AcctonData.Count; i++)
        {
            if (DataManager._Instance.Curret.AcctonData[i].Id == DataManager._Instance.Curret.AcctonDataId)
            {
                for (int ergodicac = 0; ergodicac < DataManager._Instance.Curret.AcctonData[i].petGrid.Count; ergodicac++)
                {
                    if (DataManager._Instance.Curret.AcctonData[i].petGrid[ergodicac].Number == str)
                    {
                        // Quantities of 0 or 1 are left as they are.
                        if (DataManager._Instance.Curret.AcctonData[i].petGrid[ergodicac].Quantity <= 1)
                        {
                            return;
                        }
                        else
                        {

                            // Even split. For example, 6 gives 3 and 3, and the new PetGrid entry
                            // is appended at the end of petGrid.
                            if (DataManager._Instance.Curret.AcctonData[i].petGrid[ergodicac].Quantity % 2 == 0)
                            {
                                int HanWeiPropDQ = DataManager._Instance.Curret.AcctonData[i].petGrid[ergodicac].Quantity / 2;
                                DataManager._Instance.Curret.AcctonData[i].petGrid[ergodicac].Quantity = HanWeiPropDQ;
                                PetGrid shuia = new PetGrid();
                                shuia.Id = DataManager._Instance.Curret.AcctonData[i].petGrid[ergodicac].Id;
                                shuia.Number = Place + 1;
                                shuia.Quantity = HanWeiPropDQ;
                                DataManager._Instance.Curret.AcctonData[i].petGrid.Add(shuia);
                            }
                            else //3/2=1
                            {
                                // Odd split that keeps the extra item in the original slot. For
                                // example, 5 gives 3 kept and 2 new.
                                int HanWeiPropDQB = (DataManager._Instance.Curret.AcctonData[i].petGrid[ergodicac].Quantity - 1) / 2;
                                DataManager._Instance.Curret.AcctonData[i].petGrid[ergodicac].Quantity = HanWeiPropDQB + 1;
                                PetGrid shuia = new PetGrid();
                                shuia.Id = DataManager._Instance.Curret.AcctonData[i].petGrid[ergodicac].Id;
                                shuia.Number = Place + 1;
                                shuia.Quantity = HanWeiPropDQB;
                                DataManager._Instance.Curret.AcctonData[i].petGrid.Add(shuia);
                            }

                            return;
                        }
                    }
                }
                return;
            }
        }
    }


    /// <summary>
    /// 宠物背包使用
    /// </summary>
    /// <returns></returns>
    static public int PlayerPetUse(int str, int MaxPetNum)
    {


        // Uses the pet-bag item whose stored Number equals str in the active account. MaxPetNum is
        // the bag's slot capacity. The fall-through codes at the end tell which lookup failed:
        // item row, slot or account.
        for (int i = 0; i < DataManager._Instance.Curret.AcctonData.Count; i++)
        {
            if (DataManager._Instance.Curret.AcctonData[i].Id == DataManager._Instance.Curret.AcctonDataId)
            {

                for (int ergodicac = 0; ergodicac < DataManager._Instance.Curret.AcctonData[i].petGrid.Count; ergodicac++)
                {

                    // The first entry with this slot number is used. The item's behaviour then
                    // depends on the Type in its first matching prop-table row.
                    if (DataManager._Instance.Curret.AcctonData[i].petGrid[ergodicac].Number == str)
                    {

                        for (int Presence = 0; Presence < DataManager._Instance.prop.Count; Presence++)
                        {



                            if (DataManager._Instance.Curret.AcctonData[i].petGrid[ergodicac].Id == DataManager._Instance.prop[Presence].Id)
                            {

                                // Types other than 2 never reach the free-slot check, drop roll or
                                // stat changes below.
                                if (DataManager._Instance.prop[Presence].Type != 2)
                                {
                                    // Type 3 uses one item and spawns via GenerateTWO with the
                                    // row's CallNpcId at the player's position. It spawns whether
                                    // or not the stack runs out, and returns 0 when the stack is
                                    // emptied and removed, else 1.
                                    if (DataManager._Instance.prop[Presence].Type == 3)
                                    {

                                        DataManager._Instance.Curret.AcctonData[i].petGrid[ergodicac].Quantity = DataManager._Instance.Curret.AcctonData[i].petGrid[ergodicac].Quantity - 1;
                                        if (DataManager._Instance.Curret.AcctonData[i].petGrid[ergodicac].Quantity == 0)
                                        {
                                            DataManager._Instance.Curret.AcctonData[i].petGrid.Remove(DataManager._Instance.Curret.AcctonData[i].petGrid[ergodicac]);


                                            // When the stack empties, the panel refresh runs
                                            // before the spawn. In the other path below, the spawn
                                            // comes first.
                                            UiManager._Instance.MainPanelManager.MainPanelctrl.Refresh();

                                            GenerateTWO(1, DataManager._Instance.prop[Presence].CallNpcId, UiManager._Instance.player.gameObject.transform.position, 0, 160, 0, UiManager._Instance.WeaponRig, UiManager._Instance.WeaponLeft, UiManager._Instance.BackObj, 0);
                                            return 0;
                                        }
                                        GenerateTWO(1, DataManager._Instance.prop[Presence].CallNpcId, UiManager._Instance.player.gameObject.transform.position, 0, 160, 0, UiManager._Instance.WeaponRig, UiManager._Instance.WeaponLeft, UiManager._Instance.BackObj, 0);

                                        UiManager._Instance.MainPanelManager.MainPanelctrl.Refresh();

                                        return 1;

                                    }
                                    else if (DataManager._Instance.prop[Presence].Type == 4)
                                    {
                                        // Type 4 uses one item, then calls UpdateAccount on the
                                        // current data, refreshes the panel and calls
                                        // MapInto(7004), both when the stack empties and when it
                                        // does not.
                                        DataManager._Instance.Curret.AcctonData[i].petGrid[ergodicac].Quantity = DataManager._Instance.Curret.AcctonData[i].petGrid[ergodicac].Quantity - 1;
                                        if (DataManager._Instance.Curret.AcctonData[i].petGrid[ergodicac].Quantity == 0)
                                        {
                                            DataManager._Instance.Curret.AcctonData[i].petGrid.Remove(DataManager._Instance.Curret.AcctonData[i].petGrid[ergodicac]);
                                            UpdateAccount(DataManager._Instance.Curret);
                                            UiManager._Instance.MainPanelManager.MainPanelctrl.Refresh();
                                            MapInto(7004);
                                            return 0;
                                        }
                                        UpdateAccount(DataManager._Instance.Curret);
                                        UiManager._Instance.MainPanelManager.MainPanelctrl.Refresh();
                                        MapInto(7004);
                                        return 1;
                                    }
                                    // Any type other than 2, 3 or 4 is refused with a hint text
                                    // and changes nothing.
                                    HinPanel(StrHin(503));
                                    return -5;
                                }


                                // Type 2 needs free slots. For example, MaxPetNum 20 with 17
                                // entries allows Vacancy up to 3, while Vacancy 4 shows the hint
                                // and returns -1. The count still includes the stack being used.
                                if (MaxPetNum - DataManager._Instance.Curret.AcctonData[i].petGrid.Count >= DataManager._Instance.prop[Presence].Vacancy)
                                {

                                    // A DropId of 0 means the item rolls no drop.
                                    if (DataManager._Instance.prop[Presence].DropId != 0)
                                    {
                                        Debug.Log(DataManager._Instance.prop[Presence].DropId);
                                        // Every drop entry with this Id is rolled, since the loop
                                        // does not stop at the first match. The loop index is
                                        // passed because DropOutTWO reads drop by index.
                                        for (int iop = 0; iop < DataManager._Instance.drop.Count; iop++)
                                        {
                                            if (DataManager._Instance.drop[iop].Id == DataManager._Instance.prop[Presence].DropId)
                                            {

                                                // A null result covers both a failed roll and a
                                                // missing product, so it is logged and does not stop
                                                // the rest of the item's effect.
                                                Product HanWei = DropOutTWO(iop);
                                                if (HanWei == null)
                                                {
                                                    Debug.LogError("掉落物品不存在！");
                                                }
                                                else
                                                {
                                                    // A winning roll hands the product's PropId and
                                                    // Amount to PlayerGatherPet. This happens before
                                                    // this item's own stack is reduced.
                                                    PlayerGatherPet(HanWei.PropId, HanWei.Amount);
                                                    UiManager._Instance.MainPanelManager.MainPanelctrl.Refresh();

                                                }

                                            }
                                        }

                                    }




                                    //返回值  -1表示背包不足够放下宠物生成的道具 
                                    //        -2表示道具表中无此道具
                                    //        -3表示宠物档案中无此道具
                                    //        -4表示无宠物档案
                                    //        -5表示此道具不是宠物道具
                                    //        0表示为最后一个道具使用掉
                                    //        1表示道具使用成功
                                    DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].Hp = DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].Hp + DataManager._Instance.prop[Presence].Hp;//加血

                                    // Experience is only granted below MaxLV. Hp, power, gold and
                                    // crystal below are added at any level.
                                    if (DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].LV < DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].MaxLV)
                                    {
                                        DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].Exp = DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].Exp + DataManager._Instance.prop[Presence].Exp;//加经验
                                        // ExpStr is the experience left over after the current
                                        // level's need. A value of 0 or more means at least one
                                        // level-up.
                                        int ExpStr = DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].Exp - DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].MaxExp;//用当前经验值减去指定等级中的升级所需经验值
                                        // Repeats while experience still covers MaxExp, so one
                                        // item can raise several levels. For example, Exp
                                        // 80+150=230 with MaxExp 100 gives Exp 130 and LV+1; if
                                        // the next MaxExp is 200, ExpStr is -70 and the loop
                                        // stops.
                                        while (ExpStr >= 0)
                                        {
                                            DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].Exp = DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].Exp - DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].MaxExp;
                                            DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].LV = DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].LV + 1;
                                            // Each new level loads its row from PlayerLvMaxExp,
                                            // which sets MaxExp, MaxPlayerPower and MaxHp, and
                                            // refills Hp to the new MaxHp.
                                            Level levelData = PlayerLvMaxExp(DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].LV);
                                            DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].MaxExp = levelData.Exp;
                                            DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].MaxPlayerPower = levelData.Ep;
                                            DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].MaxHp = levelData.Hp;
                                            DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].MaxExp = levelData.Exp;
                                            DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].Hp = DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].MaxHp;
                                            // On reaching MaxLV, leftover experience is discarded
                                            // and ExpStr is forced negative so the loop ends.
                                            if (DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].LV >= DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].MaxLV)
                                            {
                                                DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].Exp = 0;
                                                ExpStr = -1;
                                            }
                                            else
                                            {
                                                ExpStr = DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].Exp - DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].MaxExp;//用当前经验值减去指定等级中的升级所需经验值
                                            }


                                        }//循环升级
                                    }

                                    // The item's Ep, Gold and Money are added to power, gold and
                                    // crystal. Gold and crystal have no upper bound here.
                                    DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].PlayerPower = DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].PlayerPower + DataManager._Instance.prop[Presence].Ep;//加体力
                                    DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].Gold = DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].Gold + DataManager._Instance.prop[Presence].Gold;//获得玩家金币
                                    DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].Crystal = DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].Crystal + DataManager._Instance.prop[Presence].Money;//获得玩家钻石




                                    // Hp and power are clamped after any level-up, so the new
                                    // maximums apply. For example, Hp 90+50 with MaxHp 120 becomes
                                    // 120.
                                    if (DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].Hp > DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].MaxHp)
                                    {
                                        DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].Hp = DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].MaxHp;
                                    }
                                    if (DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].PlayerPower > DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].MaxPlayerPower)
                                    {
                                        DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].PlayerPower = DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].MaxPlayerPower;
                                    }

                                    // One item is consumed after all effects are applied. When the
                                    // count reaches exactly 0, the entry is removed and 0 is
                                    // returned.
                                    DataManager._Instance.Curret.AcctonData[i].petGrid[ergodicac].Quantity = DataManager._Instance.Curret.AcctonData[i].petGrid[ergodicac].Quantity - 1;


                                    if (DataManager._Instance.Curret.AcctonData[i].petGrid[ergodicac].Quantity == 0)
                                    {
                                        DataManager._Instance.Curret.AcctonData[i].petGrid.Remove(DataManager._Instance.Curret.AcctonData[i].petGrid[ergodicac]);
                                        UiManager._Instance.MainPanelManager.MainPanelctrl.Refresh();
                                        return 0;
                                    }
                                    UiManager._Instance.MainPanelManager.MainPanelctrl.Refresh();
                                    return 1;
                                }
                                else
                                {

                                    HinPanel(StrHin(501) + DataManager._Instance.prop[Presence].Vacancy + StrHin(502));
                                    return -1;
                                }
                            }
                        }
                        // Reached when no prop-table row has the item's Id.
                        Debug.LogError("道具表中无此道具！");
                        return -2;
                    }
                }
                // Reached when the active account has no pet-bag entry with Number str.
                Debug.LogError("档案中无此道具！");
                return -3;
            }
        }
        // Reached when no account record's Id equals AcctonDataId.
        Debug.LogError("无此档案！");
        return -4;
    }





}
