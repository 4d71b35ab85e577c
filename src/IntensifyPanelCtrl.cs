/*
 * Lets the player pick an owned item and try to raise its level, driven by DataManager's tables
 * and a random roll. EquipRefresh builds the selectable list by joining the weapon, suit and back
 * tables with the player's owned lists. PresentRefresh shows the chosen item's current-level and
 * next-level rows from the improve table, along with its prop slots and gold cost. It also stores
 * the selection in id, type, Eqlv and EqIcon and sets the AT to DT flags. Intensify reads that
 * stored state when it spends gold, PlayerPower and props, rolls against Rate, then calls
 * RefreshGo to redraw. Init must run first, because every method reaches the view through
 * IntensifyPanelmanager.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the current selection between button presses, so the fields below stay valid only until
/// the next PresentRefresh or StrongShow overwrites them. The Instantiate and Destroy calls used
/// throughout come from UnityEngine.Object through MonoBehaviour.
/// </summary>
public class IntensifyPanelCtrl : MonoBehaviour
{
    /// <summary>
    /// Init fills this from a component on the same GameObject, replacing any value set in the
    /// Inspector. Every other method reaches IntensifyPanelview through it without checking, so
    /// calling them before Init, with nothing set in the Inspector, throws a
    /// NullReferenceException.
    /// </summary>
    public IntensifyPanelManager IntensifyPanelmanager;//强化管理器

    /// <summary>
    /// Equipment id of the selection, matched against improve[].EqId by Intensify, RefreshGo and
    /// StrongShow. PresentRefresh and StrongShow set it, and the owned lists are searched by the
    /// row's EqId, so it has to equal an owned entry's Id for a level change to land anywhere.
    /// </summary>
    int id;//装备ID
    /// <summary>
    /// Chooses which owned list a level change is written to. In Intensify, 1 means AcctonWeapon, 2
    /// means AcctonSuit and any other non-zero value means AcctonBack, while PresentRefresh draws
    /// only for 1, 2 and 3. It stays 0 until the first PresentRefresh, Intensify returns at once on
    /// 0, and StrongShow leaves it unchanged.
    /// </summary>
    int type;//装备类型
    /// <summary>
    /// Copy of the owned item's Lv, used to pick the improve row. Intensify rewrites it right after
    /// each Lv change so RefreshGo looks up the row of the new level; for example, Lv 3 raised to 4
    /// makes RefreshGo search for EqId equal to id with Lv 4.
    /// </summary>
    int Eqlv;//装备强化等级
    /// <summary>
    /// Icon id kept only so it can be handed back to PresentRefresh or StrongShow when RefreshGo
    /// redraws the same item.
    /// </summary>
    int EqIcon;//装备icon


    /// <summary>
    /// True when Tools.PlayerPackMackNumber accepted the InAP prop and count during the last
    /// PresentRefresh. PresentClear resets all four flags to false and afterwards they can only be
    /// set true, so a prop missing from the prop table leaves its flag false. Intensify reads the
    /// flags as they were at display time and does not check the pack again.
    /// </summary>
    public bool AT;//材料1是否足够的判断
    /// <summary>
    /// Same rule for the InBP prop; Intensify requires it only when InNum is 2, 3 or 4.
    /// </summary>
    public bool BT;//材料2是否足够的判断
    /// <summary>
    /// Same rule for the InCP prop; Intensify requires it only when InNum is 3 or 4.
    /// </summary>
    public bool CT;//材料3是否足够的判断
    /// <summary>
    /// Same rule for the InDP prop; Intensify requires it only when InNum is 4.
    /// </summary>
    public bool DT;//材料4是否足够的判断
    /// <summary>
    /// 初始加载
    /// </summary>
    public void Init()
    {
        //加载挂载脚本方法
        IntensifyPanelmanager = this.gameObject.GetComponent<IntensifyPanelManager>();
    }
    /// <summary>
    /// 返回主页
    /// </summary>
    public void Back()
    {
        //返回主页
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// 装备刷新
    /// </summary>
    public void EquipRefresh()
    {
        //刷新
        IntensifyPanelmanager.IntensifyPanelview.OptionalEquip.gameObject.SetActive(true);
        // Strong and lvMax are hidden whenever the list is rebuilt. No method in this class sets
        // them active again, so their visibility after this point depends on other code.
        IntensifyPanelmanager.IntensifyPanelview.Strong.gameObject.SetActive(false);
        IntensifyPanelmanager.IntensifyPanelview.lvMax.gameObject.SetActive(false);
        //预制体实例化前先清空
        Clear();
        //预制体实例化
        #region 武器实例化
        for (int i = 0; i < DataManager._Instance.weapon.Count; i++)
        {
            // Joins the weapon table with the player's AcctonWeapon list by Id, creating a row for
            // every matching pair. Rows therefore follow the table's order, an owned id missing
            // from the table gets no row, and an id owned twice gets two rows. The cost is the
            // table size times the owned count in comparisons.
            for (int j = 0; j < UiManager._Instance.playerdata.AcctonWeapon.Count; j++)
            {
                if (UiManager._Instance.playerdata.AcctonWeapon[j].Id == DataManager._Instance.weapon[i].Id)
                {

                    // Each row is a fresh copy of the IntensifyItem prefab parented to Content,
                    // which Clear emptied just above. Destroy is deferred, so the old children
                    // still exist alongside the new ones until the frame ends.
                    GameObject PackItem = Instantiate(IntensifyPanelmanager.IntensifyPanelview.IntensifyItem, IntensifyPanelmanager.IntensifyPanelview.Content.transform);

                    PackItem.transform.Find("Text").GetComponent<Text>().text = "";
                    // The row label comes from Tools.StrHin applied to the table entry's NameTX,
                    // not from the owned entry.
                    PackItem.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.weapon[i].NameTX);

                    // The row image uses the table entry's IconId through Tools.PlayerAccoutIcon,
                    // the same lookup PresentRefresh uses for the large Equip image.
                    PackItem.GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(DataManager._Instance.weapon[i].IconId);
                    //给对象的脚本进行赋值
                    PackItem.gameObject.GetComponent<IntensifyItem>().str = 1;
                    // The four IntensifyItem fields line up with PresentRefresh's parameters (str,
                    // Id, LV, Icon). Here str is 1, the value that sends both PresentRefresh and
                    // Intensify to the AcctonWeapon branch.
                    PackItem.gameObject.GetComponent<IntensifyItem>().Id = DataManager._Instance.weapon[i].Id;
                    // The level is copied from the owned entry when the list is built. The row
                    // keeps this value until EquipRefresh runs again, even after Intensify changes
                    // the owned Lv.
                    PackItem.gameObject.GetComponent<IntensifyItem>().lv = UiManager._Instance.playerdata.AcctonWeapon[j].Lv;
                    PackItem.gameObject.GetComponent<IntensifyItem>().Icon = DataManager._Instance.weapon[i].IconId;

                }
            }
        }
        #endregion
        #region 服装
        // Same join for the suit table and AcctonSuit. These rows carry str 2, which
        // PresentRefresh and Intensify map to AcctonSuit.
        for (int i = 0; i < DataManager._Instance.suit.Count; i++)
        {
            for (int j = 0; j < UiManager._Instance.playerdata.AcctonSuit.Count; j++)
            {
                if (UiManager._Instance.playerdata.AcctonSuit[j].Id == DataManager._Instance.suit[i].Id)
                {

                    GameObject PackItem = Instantiate(IntensifyPanelmanager.IntensifyPanelview.IntensifyItem, IntensifyPanelmanager.IntensifyPanelview.Content.transform);

                    PackItem.transform.Find("Text").GetComponent<Text>().text = "";
                    PackItem.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.suit[i].NameTX);

                    PackItem.GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(DataManager._Instance.suit[i].IconId);
                    //给对象的脚本进行赋值
                    PackItem.gameObject.GetComponent<IntensifyItem>().str = 2;
                    PackItem.gameObject.GetComponent<IntensifyItem>().Id = DataManager._Instance.suit[i].Id;
                    // As with weapons, lv is the owned suit's level at the time the list is built.
                    PackItem.gameObject.GetComponent<IntensifyItem>().lv = UiManager._Instance.playerdata.AcctonSuit[j].Lv;
                    PackItem.gameObject.GetComponent<IntensifyItem>().Icon = DataManager._Instance.suit[i].IconId;

                }
            }
        }
        #endregion
        #region 装备
        // Same join for the back table and AcctonBack. These rows carry str 3, which
        // PresentRefresh maps to AcctonBack and which Intensify reaches through its final else.
        for (int i = 0; i < DataManager._Instance.back.Count; i++)
        {
            for (int j = 0; j < UiManager._Instance.playerdata.AcctonBack.Count; j++)
            {
                if (UiManager._Instance.playerdata.AcctonBack[j].Id == DataManager._Instance.back[i].Id)
                {

                    GameObject PackItem = Instantiate(IntensifyPanelmanager.IntensifyPanelview.IntensifyItem, IntensifyPanelmanager.IntensifyPanelview.Content.transform);

                    PackItem.transform.Find("Text").GetComponent<Text>().text = "";
                    PackItem.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.back[i].NameTX);

                    PackItem.GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(DataManager._Instance.back[i].IconId);
                    //给对象的脚本进行赋值
                    PackItem.gameObject.GetComponent<IntensifyItem>().str = 3;
                    PackItem.gameObject.GetComponent<IntensifyItem>().Id = DataManager._Instance.back[i].Id;
                    // lv again comes from the owned AcctonBack entry, not from the table.
                    PackItem.gameObject.GetComponent<IntensifyItem>().lv = UiManager._Instance.playerdata.AcctonBack[j].Lv;
                    PackItem.gameObject.GetComponent<IntensifyItem>().Icon = DataManager._Instance.back[i].IconId;

                }
            }
        }
        #endregion
    }
    /// <summary>
    /// 刷新前清理
    /// </summary>
    public void Clear()
    {
        // Destroys every child of Content. Unity defers the actual destruction to the end of the
        // frame, so childCount and GetChild(i) stay stable during the loop and each child is
        // visited once. EquipRefresh relies on this when it calls Clear and then adds new rows in
        // the same frame.
        for (int i = 0; i < IntensifyPanelmanager.IntensifyPanelview.Content.transform.childCount; i++)
        {
            Destroy(IntensifyPanelmanager.IntensifyPanelview.Content.transform.GetChild(i).gameObject);
        }
    }
    /// <summary>
    /// 展示面板刷新
    /// </summary>
    public void PresentRefresh(int str, int Id, int LV, int Icon)
    {
        // Clearing comes first because it resets the AT to DT flags and removes the previous prop
        // and star objects. The flags below can only turn true, so without this reset a prop that
        // was enough for an earlier item would still count as enough here.
        PresentClear();//先清理
        // The selection is stored before any lookup, so Intensify and RefreshGo work with these
        // values even when no owned entry or improve row matches below.
        id = Id;
        type = str;
        // Eqlv takes the caller's LV, and Intensify looks up its row by this value. The display
        // below reads the level from the owned entry's Lv instead.
        Eqlv = LV;
        EqIcon = Icon;
        // The large image is set from Icon for every str value. If str matches no branch below,
        // this image is the only thing drawn.
        IntensifyPanelmanager.IntensifyPanelview.Equip.GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(Icon);
        // str 1 reads AcctonWeapon; the str 2 and str 3 branches repeat the same steps for
        // AcctonSuit and AcctonBack.
        if (str == 1)//武器
        {
            // Finds the owned weapon with this Id. If the player does not own it, nothing beyond
            // the image is drawn and every flag stays false. An id listed twice in the owned list
            // runs the whole block twice.
            for (int i = 0; i < UiManager._Instance.playerdata.AcctonWeapon.Count; i++)
            {
                if (UiManager._Instance.playerdata.AcctonWeapon[i].Id == Id)
                {
                    // Looks for the improve row of the current level, where EqId equals the item's
                    // Id and Lv equals its owned Lv. The break at the end of this block makes the
                    // first such row win. If none exists, no cost, stars, props or attribute are
                    // shown for the current level.
                    for (int j = 0; j < DataManager._Instance.improve.Count; j++)
                    {
                        if (DataManager._Instance.improve[j].EqId == UiManager._Instance.playerdata.AcctonWeapon[i].Id && DataManager._Instance.improve[j].Lv == UiManager._Instance.playerdata.AcctonWeapon[i].Lv)
                        {
                            // Draws one star per current level into OStarContent. For Lv 5 that is
                            // five stars: three of tier 1 and two of tier 2.
                            OStarShow(DataManager._Instance.improve[j].Lv);

                            // Ep is appended to the text Tools.StrHin returns for 102. Intensify
                            // later compares this same Ep with PlayerPower and subtracts it.
                            IntensifyPanelmanager.IntensifyPanelview.Ep.text = Tools.StrHin(102) + DataManager._Instance.improve[j].Ep;
                            // Rate is shown as a whole percentage. Intensify compares it with a
                            // roll from 1 to 100, so a Rate of 35 shows as 35% and succeeds on
                            // rolls 1 to 35.
                            IntensifyPanelmanager.IntensifyPanelview.RateTips.text = Tools.StrHin(103) + DataManager._Instance.improve[j].Rate + "%" + Tools.StrHin(104);


                            // Current attribute line: AtId goes through Tools.AbiTypeName to get a
                            // text id, Tools.StrHin turns that into the label, and AtNum follows
                            // after a colon. The next-level line below is built the same way into
                            // Vealue.
                            IntensifyPanelmanager.IntensifyPanelview.NumberVealue.text = Tools.StrHin(Tools.AbiTypeName(DataManager._Instance.improve[j].AtId)) + ":" + DataManager._Instance.improve[j].AtNum;

                            // InNum sets how many prop slots are drawn, always starting from A: 4
                            // draws A to D, 3 draws A to C, 2 draws A and B, and 1 draws A only.
                            // Any other value draws no slot and leaves every flag false. Intensify
                            // matches this by skipping the material check for such rows.
                            if (DataManager._Instance.improve[j].InNum == 4)
                            {
                                // Searches the prop table for InAP, and the break means only the
                                // first match is drawn. If InAP is not in the table, no slot
                                // appears and AT stays false, so Intensify later stops at its
                                // missing-material branch.
                                for (int k = 0; k < DataManager._Instance.prop.Count; k++)
                                {
                                    if (DataManager._Instance.prop[k].Id == DataManager._Instance.improve[j].InAP)
                                    {
                                        // Each slot is a Grid wrapper under PropContent holding
                                        // one ShowItem. PropClear later destroys the wrappers, and
                                        // their ShowItem children go with them.
                                        GameObject grid = Instantiate(IntensifyPanelmanager.IntensifyPanelview.Grid, IntensifyPanelmanager.IntensifyPanelview.PropContent.transform);
                                        GameObject gridchild = Instantiate(IntensifyPanelmanager.IntensifyPanelview.ShowItem, grid.transform);
                                        // The label reads as the prop name, then " x ", then the
                                        // required count; a count of 3 gives the name followed by
                                        // x 3.
                                        gridchild.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.prop[k].NameTX) + " x " + DataManager._Instance.improve[j].InAPN;
                                        gridchild.GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(DataManager._Instance.prop[k].IconId);
                                        // Tools.PlayerPackMackNumber receives the prop id and the
                                        // required count. A false result tints the slot red and
                                        // leaves AT false. A true result tints it green and sets
                                        // AT, which is the only check Intensify makes for this
                                        // prop.
                                        if (!Tools.PlayerPackMackNumber(DataManager._Instance.improve[j].InAP, DataManager._Instance.improve[j].InAPN))
                                        {
                                            gridchild.GetComponent<Image>().color = Color.red;
                                        }
                                        else
                                        {
                                            gridchild.GetComponent<Image>().color = Color.green;
                                            AT = true;
                                        }
                                        // Stops at the first prop row with this id, so a
                                        // duplicated table id does not draw two slots.
                                        break;
                                    }
                                }
                                // Second slot: the same lookup for InBP and InBPN, feeding BT.
                                for (int k = 0; k < DataManager._Instance.prop.Count; k++)
                                {
                                    if (DataManager._Instance.prop[k].Id == DataManager._Instance.improve[j].InBP)
                                    {
                                        GameObject grid = Instantiate(IntensifyPanelmanager.IntensifyPanelview.Grid, IntensifyPanelmanager.IntensifyPanelview.PropContent.transform);
                                        GameObject gridchild = Instantiate(IntensifyPanelmanager.IntensifyPanelview.ShowItem, grid.transform);
                                        gridchild.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.prop[k].NameTX) + " x " + DataManager._Instance.improve[j].InBPN;
                                        gridchild.GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(DataManager._Instance.prop[k].IconId);
                                        if (!Tools.PlayerPackMackNumber(DataManager._Instance.improve[j].InBP, DataManager._Instance.improve[j].InBPN))
                                        {
                                            gridchild.GetComponent<Image>().color = Color.red;
                                        }
                                        else
                                        {
                                            gridchild.GetComponent<Image>().color = Color.green;
                                            BT = true;
                                        }
                                        break;
                                    }
                                }
                                // Third slot: the same lookup for InCP and InCPN, feeding CT.
                                for (int k = 0; k < DataManager._Instance.prop.Count; k++)
                                {
                                    if (DataManager._Instance.prop[k].Id == DataManager._Instance.improve[j].InCP)
                                    {
                                        GameObject grid = Instantiate(IntensifyPanelmanager.IntensifyPanelview.Grid, IntensifyPanelmanager.IntensifyPanelview.PropContent.transform);
                                        GameObject gridchild = Instantiate(IntensifyPanelmanager.IntensifyPanelview.ShowItem, grid.transform);
                                        gridchild.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.prop[k].NameTX) + " x " + DataManager._Instance.improve[j].InCPN;
                                        gridchild.GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(DataManager._Instance.prop[k].IconId);
                                        if (!Tools.PlayerPackMackNumber(DataManager._Instance.improve[j].InCP, DataManager._Instance.improve[j].InCPN))
                                        {
                                            gridchild.GetComponent<Image>().color = Color.red;
                                        }
                                        else
                                        {
                                            gridchild.GetComponent<Image>().color = Color.green;
                                            CT = true;
                                        }
                                        break;
                                    }
                                }
                                // Fourth slot: the same lookup for InDP and InDPN, feeding DT.
                                // Only the InNum 4 branch reaches it.
                                for (int k = 0; k < DataManager._Instance.prop.Count; k++)
                                {
                                    if (DataManager._Instance.prop[k].Id == DataManager._Instance.improve[j].InDP)
                                    {
                                        GameObject grid = Instantiate(IntensifyPanelmanager.IntensifyPanelview.Grid, IntensifyPanelmanager.IntensifyPanelview.PropContent.transform);
                                        GameObject gridchild = Instantiate(IntensifyPanelmanager.IntensifyPanelview.ShowItem, grid.transform);
                                        gridchild.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.prop[k].NameTX) + " x " + DataManager._Instance.improve[j].InDPN;
                                        gridchild.GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(DataManager._Instance.prop[k].IconId);
                                        if (!Tools.PlayerPackMackNumber(DataManager._Instance.improve[j].InDP, DataManager._Instance.improve[j].InDPN))
                                        {
                                            gridchild.GetComponent<Image>().color = Color.red;
                                        }
                                        else
                                        {
                                            gridchild.GetComponent<Image>().color = Color.green;
                                            DT = true;
                                        }
                                        break;
                                    }
                                }
                            }
                            else if (DataManager._Instance.improve[j].InNum == 3)
                            {
                                // InNum 3 repeats the A, B and C slots exactly as above and never
                                // touches DT. DT stays false from PresentClear, and Intensify does
                                // not read it for such rows.
                                for (int k = 0; k < DataManager._Instance.prop.Count; k++)
                                {
                                    if (DataManager._Instance.prop[k].Id == DataManager._Instance.improve[j].InAP)
                                    {
                                        GameObject grid = Instantiate(IntensifyPanelmanager.IntensifyPanelview.Grid, IntensifyPanelmanager.IntensifyPanelview.PropContent.transform);
                                        GameObject gridchild = Instantiate(IntensifyPanelmanager.IntensifyPanelview.ShowItem, grid.transform);
                                        gridchild.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.prop[k].NameTX) + " x " + DataManager._Instance.improve[j].InAPN;
                                        gridchild.GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(DataManager._Instance.prop[k].IconId);
                                        if (!Tools.PlayerPackMackNumber(DataManager._Instance.improve[j].InAP, DataManager._Instance.improve[j].InAPN))
                                        {
                                            gridchild.GetComponent<Image>().color = Color.red;
                                        }
                                        else
                                        {
                                            gridchild.GetComponent<Image>().color = Color.green;
                                            AT = true;
                                        }
                                        break;
                                    }
                                }
                                for (int k = 0; k < DataManager._Instance.prop.Count; k++)
                                {
                                    if (DataManager._Instance.prop[k].Id == DataManager._Instance.improve[j].InBP)
                                    {
                                        GameObject grid = Instantiate(IntensifyPanelmanager.IntensifyPanelview.Grid, IntensifyPanelmanager.IntensifyPanelview.PropContent.transform);
                                        GameObject gridchild = Instantiate(IntensifyPanelmanager.IntensifyPanelview.ShowItem, grid.transform);
                                        gridchild.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.prop[k].NameTX) + " x " + DataManager._Instance.improve[j].InBPN;
                                        gridchild.GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(DataManager._Instance.prop[k].IconId);
                                        if (!Tools.PlayerPackMackNumber(DataManager._Instance.improve[j].InBP, DataManager._Instance.improve[j].InBPN))
                                        {
                                            gridchild.GetComponent<Image>().color = Color.red;
                                        }
                                        else
                                        {
                                            gridchild.GetComponent<Image>().color = Color.green;
                                            BT = true;
                                        }
                                        break;
                                    }
                                }
                                for (int k = 0; k < DataManager._Instance.prop.Count; k++)
                                {
                                    if (DataManager._Instance.prop[k].Id == DataManager._Instance.improve[j].InCP)
                                    {
                                        GameObject grid = Instantiate(IntensifyPanelmanager.IntensifyPanelview.Grid, IntensifyPanelmanager.IntensifyPanelview.PropContent.transform);
                                        GameObject gridchild = Instantiate(IntensifyPanelmanager.IntensifyPanelview.ShowItem, grid.transform);
                                        gridchild.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.prop[k].NameTX) + " x " + DataManager._Instance.improve[j].InCPN;
                                        gridchild.GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(DataManager._Instance.prop[k].IconId);
                                        if (!Tools.PlayerPackMackNumber(DataManager._Instance.improve[j].InCP, DataManager._Instance.improve[j].InCPN))
                                        {
                                            gridchild.GetComponent<Image>().color = Color.red;
                                        }
                                        else
                                        {
                                            gridchild.GetComponent<Image>().color = Color.green;
                                            CT = true;
                                        }
                                        break;
                                    }
                                }
                            }
                            else if (DataManager._Instance.improve[j].InNum == 2)
                            {
                                // InNum 2 draws only the A and B slots, leaving CT and DT false.
                                for (int k = 0; k < DataManager._Instance.prop.Count; k++)
                                {
                                    if (DataManager._Instance.prop[k].Id == DataManager._Instance.improve[j].InAP)
                                    {
                                        GameObject grid = Instantiate(IntensifyPanelmanager.IntensifyPanelview.Grid, IntensifyPanelmanager.IntensifyPanelview.PropContent.transform);
                                        GameObject gridchild = Instantiate(IntensifyPanelmanager.IntensifyPanelview.ShowItem, grid.transform);
                                        gridchild.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.prop[k].NameTX) + " x " + DataManager._Instance.improve[j].InAPN;
                                        gridchild.GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(DataManager._Instance.prop[k].IconId);
                                        if (!Tools.PlayerPackMackNumber(DataManager._Instance.improve[j].InAP, DataManager._Instance.improve[j].InAPN))
                                        {
                                            gridchild.GetComponent<Image>().color = Color.red;
                                        }
                                        else
                                        {
                                            gridchild.GetComponent<Image>().color = Color.green;
                                            AT = true;
                                        }
                                        break;
                                    }
                                }
                                for (int k = 0; k < DataManager._Instance.prop.Count; k++)
                                {
                                    if (DataManager._Instance.prop[k].Id == DataManager._Instance.improve[j].InBP)
                                    {
                                        GameObject grid = Instantiate(IntensifyPanelmanager.IntensifyPanelview.Grid, IntensifyPanelmanager.IntensifyPanelview.PropContent.transform);
                                        GameObject gridchild = Instantiate(IntensifyPanelmanager.IntensifyPanelview.ShowItem, grid.transform);
                                        gridchild.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.prop[k].NameTX) + " x " + DataManager._Instance.improve[j].InBPN;
                                        gridchild.GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(DataManager._Instance.prop[k].IconId);
                                        if (!Tools.PlayerPackMackNumber(DataManager._Instance.improve[j].InBP, DataManager._Instance.improve[j].InBPN))
                                        {
                                            gridchild.GetComponent<Image>().color = Color.red;
                                        }
                                        else
                                        {
                                            gridchild.GetComponent<Image>().color = Color.green;
                                            BT = true;
                                        }
                                        break;
                                    }
                                }
                            }
                            else if (DataManager._Instance.improve[j].InNum == 1)
                            {
                                // InNum 1 draws only the A slot, so AT is the only flag that can
                                // become true.
                                for (int k = 0; k < DataManager._Instance.prop.Count; k++)
                                {
                                    if (DataManager._Instance.prop[k].Id == DataManager._Instance.improve[j].InAP)
                                    {
                                        GameObject grid = Instantiate(IntensifyPanelmanager.IntensifyPanelview.Grid, IntensifyPanelmanager.IntensifyPanelview.PropContent.transform);
                                        GameObject gridchild = Instantiate(IntensifyPanelmanager.IntensifyPanelview.ShowItem, grid.transform);
                                        gridchild.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.prop[k].NameTX) + " x " + DataManager._Instance.improve[j].InAPN;
                                        gridchild.GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(DataManager._Instance.prop[k].IconId);
                                        if (!Tools.PlayerPackMackNumber(DataManager._Instance.improve[j].InAP, DataManager._Instance.improve[j].InAPN))
                                        {
                                            gridchild.GetComponent<Image>().color = Color.red;
                                        }
                                        else
                                        {
                                            gridchild.GetComponent<Image>().color = Color.green;
                                            AT = true;
                                        }
                                        break;
                                    }
                                }
                            }
                            IntensifyPanelmanager.IntensifyPanelview.IntensifyBtn.transform.Find("Text").GetComponent<Text>().text = "";
                            // The button shows the gold cost of the current-level row.
                            // PresentClear does not touch this text, so it changes only when a
                            // current-level row is found.
                            IntensifyPanelmanager.IntensifyPanelview.IntensifyBtn.transform.Find("Text").GetComponent<Text>().text = DataManager._Instance.improve[j].Gold.ToString();
                            // Leaves the row search after the first match, so later rows with the
                            // same EqId and Lv are ignored for display.
                            break;
                        }
                    }
                    // A second pass over improve finds the row for Lv + 1 to preview the next
                    // level. When no such row exists, the preview stars and Vealue stay empty from
                    // PresentClear.
                    for (int j = 0; j < DataManager._Instance.improve.Count; j++)
                    {
                        if (DataManager._Instance.improve[j].EqId == UiManager._Instance.playerdata.AcctonWeapon[i].Id && DataManager._Instance.improve[j].Lv == UiManager._Instance.playerdata.AcctonWeapon[i].Lv + 1)
                        {
                            // Draws the next row's Lv in stars into PStarContent. A weapon at Lv 5
                            // therefore shows five current stars and six preview stars.
                            PStarShow(DataManager._Instance.improve[j].Lv);

                            // Vealue shows the next row's attribute in the same label:value form
                            // as NumberVealue, so the two lines set the current AtNum beside the
                            // next one.
                            IntensifyPanelmanager.IntensifyPanelview.Vealue.text = Tools.StrHin(Tools.AbiTypeName(DataManager._Instance.improve[j].AtId)) + ":" + DataManager._Instance.improve[j].AtNum;
                            break;
                        }
                    }
                }
            }
        }
        else if (str == 2)//装备
        {
            // Suit branch: the same steps as the weapon branch, reading the owned entry and its Lv
            // from AcctonSuit.
            for (int i = 0; i < UiManager._Instance.playerdata.AcctonSuit.Count; i++)
            {
                if (UiManager._Instance.playerdata.AcctonSuit[i].Id == Id)
                {
                    for (int j = 0; j < DataManager._Instance.improve.Count; j++)
                    {
                        // Current-level row of the suit, matched on EqId and the owned Lv; the
                        // first match is used.
                        if (DataManager._Instance.improve[j].EqId == UiManager._Instance.playerdata.AcctonSuit[i].Id && DataManager._Instance.improve[j].Lv == UiManager._Instance.playerdata.AcctonSuit[i].Lv)
                        {
                            OStarShow(DataManager._Instance.improve[j].Lv);

                            IntensifyPanelmanager.IntensifyPanelview.Ep.text = Tools.StrHin(102) + DataManager._Instance.improve[j].Ep;
                            IntensifyPanelmanager.IntensifyPanelview.RateTips.text = Tools.StrHin(103) + DataManager._Instance.improve[j].Rate + "%" + Tools.StrHin(104);


                            IntensifyPanelmanager.IntensifyPanelview.NumberVealue.text = Tools.StrHin(Tools.AbiTypeName(DataManager._Instance.improve[j].AtId)) + ":" + DataManager._Instance.improve[j].AtNum;

                            // Same InNum slot rules as the weapon branch, from A to D for 4 down
                            // to A alone for 1.
                            if (DataManager._Instance.improve[j].InNum == 4)
                            {
                                for (int k = 0; k < DataManager._Instance.prop.Count; k++)
                                {
                                    // Suit slot A, with the same red or green check as for
                                    // weapons, feeding AT.
                                    if (DataManager._Instance.prop[k].Id == DataManager._Instance.improve[j].InAP)
                                    {
                                        GameObject grid = Instantiate(IntensifyPanelmanager.IntensifyPanelview.Grid, IntensifyPanelmanager.IntensifyPanelview.PropContent.transform);
                                        GameObject gridchild = Instantiate(IntensifyPanelmanager.IntensifyPanelview.ShowItem, grid.transform);
                                        gridchild.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.prop[k].NameTX) + " x " + DataManager._Instance.improve[j].InAPN;
                                        gridchild.GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(DataManager._Instance.prop[k].IconId);
                                        if (!Tools.PlayerPackMackNumber(DataManager._Instance.improve[j].InAP, DataManager._Instance.improve[j].InAPN))
                                        {
                                            gridchild.GetComponent<Image>().color = Color.red;
                                        }
                                        else
                                        {
                                            gridchild.GetComponent<Image>().color = Color.green;
                                            AT = true;
                                        }
                                        break;
                                    }
                                }
                                for (int k = 0; k < DataManager._Instance.prop.Count; k++)
                                {
                                    // Suit slot B, feeding BT.
                                    if (DataManager._Instance.prop[k].Id == DataManager._Instance.improve[j].InBP)
                                    {
                                        GameObject grid = Instantiate(IntensifyPanelmanager.IntensifyPanelview.Grid, IntensifyPanelmanager.IntensifyPanelview.PropContent.transform);
                                        GameObject gridchild = Instantiate(IntensifyPanelmanager.IntensifyPanelview.ShowItem, grid.transform);
                                        gridchild.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.prop[k].NameTX) + " x " + DataManager._Instance.improve[j].InBPN;
                                        gridchild.GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(DataManager._Instance.prop[k].IconId);
                                        if (!Tools.PlayerPackMackNumber(DataManager._Instance.improve[j].InBP, DataManager._Instance.improve[j].InBPN))
                                        {
                                            gridchild.GetComponent<Image>().color = Color.red;
                                        }
                                        else
                                        {
                                            gridchild.GetComponent<Image>().color = Color.green;
                                            BT = true;
                                        }
                                        break;
                                    }
                                }
                                for (int k = 0; k < DataManager._Instance.prop.Count; k++)
                                {
                                    if (DataManager._Instance.prop[k].Id == DataManager._Instance.improve[j].InCP)
                                    {
                                        GameObject grid = Instantiate(IntensifyPanelmanager.IntensifyPanelview.Grid, IntensifyPanelmanager.IntensifyPanelview.PropContent.transform);
                                        GameObject gridchild = Instantiate(IntensifyPanelmanager.IntensifyPanelview.ShowItem, grid.transform);
                                        gridchild.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.prop[k].NameTX) + " x " + DataManager._Instance.improve[j].InCPN;
                                        gridchild.GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(DataManager._Instance.prop[k].IconId);
                                        if (!Tools.PlayerPackMackNumber(DataManager._Instance.improve[j].InCP, DataManager._Instance.improve[j].InCPN))
                                        {
                                            gridchild.GetComponent<Image>().color = Color.red;
                                        }
                                        else
                                        {
                                            gridchild.GetComponent<Image>().color = Color.green;
                                            CT = true;
                                        }
                                        break;
                                    }
                                }
                                // Fourth suit slot, feeding DT and reached only when InNum is 4.
                                for (int k = 0; k < DataManager._Instance.prop.Count; k++)
                                {
                                    if (DataManager._Instance.prop[k].Id == DataManager._Instance.improve[j].InDP)
                                    {
                                        GameObject grid = Instantiate(IntensifyPanelmanager.IntensifyPanelview.Grid, IntensifyPanelmanager.IntensifyPanelview.PropContent.transform);
                                        GameObject gridchild = Instantiate(IntensifyPanelmanager.IntensifyPanelview.ShowItem, grid.transform);
                                        gridchild.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.prop[k].NameTX) + " x " + DataManager._Instance.improve[j].InDPN;
                                        gridchild.GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(DataManager._Instance.prop[k].IconId);
                                        if (!Tools.PlayerPackMackNumber(DataManager._Instance.improve[j].InDP, DataManager._Instance.improve[j].InDPN))
                                        {
                                            gridchild.GetComponent<Image>().color = Color.red;
                                        }
                                        else
                                        {
                                            gridchild.GetComponent<Image>().color = Color.green;
                                            DT = true;
                                        }
                                        break;
                                    }
                                }
                            }
                            else if (DataManager._Instance.improve[j].InNum == 3)
                            {
                                for (int k = 0; k < DataManager._Instance.prop.Count; k++)
                                {
                                    if (DataManager._Instance.prop[k].Id == DataManager._Instance.improve[j].InAP)
                                    {
                                        GameObject grid = Instantiate(IntensifyPanelmanager.IntensifyPanelview.Grid, IntensifyPanelmanager.IntensifyPanelview.PropContent.transform);
                                        GameObject gridchild = Instantiate(IntensifyPanelmanager.IntensifyPanelview.ShowItem, grid.transform);
                                        gridchild.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.prop[k].NameTX) + " x " + DataManager._Instance.improve[j].InAPN;
                                        gridchild.GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(DataManager._Instance.prop[k].IconId);
                                        if (!Tools.PlayerPackMackNumber(DataManager._Instance.improve[j].InAP, DataManager._Instance.improve[j].InAPN))
                                        {
                                            gridchild.GetComponent<Image>().color = Color.red;
                                        }
                                        else
                                        {
                                            gridchild.GetComponent<Image>().color = Color.green;
                                            AT = true;
                                        }
                                        break;
                                    }
                                }
                                for (int k = 0; k < DataManager._Instance.prop.Count; k++)
                                {
                                    if (DataManager._Instance.prop[k].Id == DataManager._Instance.improve[j].InBP)
                                    {
                                        GameObject grid = Instantiate(IntensifyPanelmanager.IntensifyPanelview.Grid, IntensifyPanelmanager.IntensifyPanelview.PropContent.transform);
                                        GameObject gridchild = Instantiate(IntensifyPanelmanager.IntensifyPanelview.ShowItem, grid.transform);
                                        gridchild.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.prop[k].NameTX) + " x " + DataManager._Instance.improve[j].InBPN;
                                        gridchild.GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(DataManager._Instance.prop[k].IconId);
                                        if (!Tools.PlayerPackMackNumber(DataManager._Instance.improve[j].InBP, DataManager._Instance.improve[j].InBPN))
                                        {
                                            gridchild.GetComponent<Image>().color = Color.red;
                                        }
                                        else
                                        {
                                            gridchild.GetComponent<Image>().color = Color.green;
                                            BT = true;
                                        }
                                        break;
                                    }
                                }
                                for (int k = 0; k < DataManager._Instance.prop.Count; k++)
                                {
                                    if (DataManager._Instance.prop[k].Id == DataManager._Instance.improve[j].InCP)
                                    {
                                        GameObject grid = Instantiate(IntensifyPanelmanager.IntensifyPanelview.Grid, IntensifyPanelmanager.IntensifyPanelview.PropContent.transform);
                                        GameObject gridchild = Instantiate(IntensifyPanelmanager.IntensifyPanelview.ShowItem, grid.transform);
                                        gridchild.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.prop[k].NameTX) + " x " + DataManager._Instance.improve[j].InCPN;
                                        gridchild.GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(DataManager._Instance.prop[k].IconId);
                                        if (!Tools.PlayerPackMackNumber(DataManager._Instance.improve[j].InCP, DataManager._Instance.improve[j].InCPN))
                                        {
                                            gridchild.GetComponent<Image>().color = Color.red;
                                        }
                                        else
                                        {
                                            gridchild.GetComponent<Image>().color = Color.green;
                                            CT = true;
                                        }
                                        break;
                                    }
                                }
                            }
                            else if (DataManager._Instance.improve[j].InNum == 2)
                            {
                                for (int k = 0; k < DataManager._Instance.prop.Count; k++)
                                {
                                    if (DataManager._Instance.prop[k].Id == DataManager._Instance.improve[j].InAP)
                                    {
                                        GameObject grid = Instantiate(IntensifyPanelmanager.IntensifyPanelview.Grid, IntensifyPanelmanager.IntensifyPanelview.PropContent.transform);
                                        GameObject gridchild = Instantiate(IntensifyPanelmanager.IntensifyPanelview.ShowItem, grid.transform);
                                        gridchild.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.prop[k].NameTX) + " x " + DataManager._Instance.improve[j].InAPN;
                                        gridchild.GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(DataManager._Instance.prop[k].IconId);
                                        if (!Tools.PlayerPackMackNumber(DataManager._Instance.improve[j].InAP, DataManager._Instance.improve[j].InAPN))
                                        {
                                            gridchild.GetComponent<Image>().color = Color.red;
                                        }
                                        else
                                        {
                                            gridchild.GetComponent<Image>().color = Color.green;
                                            AT = true;
                                        }
                                        break;
                                    }
                                }
                                for (int k = 0; k < DataManager._Instance.prop.Count; k++)
                                {
                                    if (DataManager._Instance.prop[k].Id == DataManager._Instance.improve[j].InBP)
                                    {
                                        GameObject grid = Instantiate(IntensifyPanelmanager.IntensifyPanelview.Grid, IntensifyPanelmanager.IntensifyPanelview.PropContent.transform);
                                        GameObject gridchild = Instantiate(IntensifyPanelmanager.IntensifyPanelview.ShowItem, grid.transform);
                                        gridchild.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.prop[k].NameTX) + " x " + DataManager._Instance.improve[j].InBPN;
                                        gridchild.GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(DataManager._Instance.prop[k].IconId);
                                        if (!Tools.PlayerPackMackNumber(DataManager._Instance.improve[j].InBP, DataManager._Instance.improve[j].InBPN))
                                        {
                                            gridchild.GetComponent<Image>().color = Color.red;
                                        }
                                        else
                                        {
                                            gridchild.GetComponent<Image>().color = Color.green;
                                            BT = true;
                                        }
                                        break;
                                    }
                                }
                            }
                            else if (DataManager._Instance.improve[j].InNum == 1)
                            {
                                for (int k = 0; k < DataManager._Instance.prop.Count; k++)
                                {
                                    if (DataManager._Instance.prop[k].Id == DataManager._Instance.improve[j].InAP)
                                    {
                                        GameObject grid = Instantiate(IntensifyPanelmanager.IntensifyPanelview.Grid, IntensifyPanelmanager.IntensifyPanelview.PropContent.transform);
                                        GameObject gridchild = Instantiate(IntensifyPanelmanager.IntensifyPanelview.ShowItem, grid.transform);
                                        gridchild.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.prop[k].NameTX) + " x " + DataManager._Instance.improve[j].InAPN;
                                        gridchild.GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(DataManager._Instance.prop[k].IconId);
                                        if (!Tools.PlayerPackMackNumber(DataManager._Instance.improve[j].InAP, DataManager._Instance.improve[j].InAPN))
                                        {
                                            gridchild.GetComponent<Image>().color = Color.red;
                                        }
                                        else
                                        {
                                            gridchild.GetComponent<Image>().color = Color.green;
                                            AT = true;
                                        }
                                        break;
                                    }
                                }
                            }
                            IntensifyPanelmanager.IntensifyPanelview.IntensifyBtn.transform.Find("Text").GetComponent<Text>().text = "";
                            // Gold cost of the suit's current-level row shown on the button.
                            IntensifyPanelmanager.IntensifyPanelview.IntensifyBtn.transform.Find("Text").GetComponent<Text>().text = DataManager._Instance.improve[j].Gold.ToString();

                            break;
                        }
                    }
                    // Next-level preview for the suit, taken from the row whose Lv is one above
                    // the owned Lv.
                    for (int j = 0; j < DataManager._Instance.improve.Count; j++)
                    {
                        if (DataManager._Instance.improve[j].EqId == UiManager._Instance.playerdata.AcctonSuit[i].Id && DataManager._Instance.improve[j].Lv == UiManager._Instance.playerdata.AcctonSuit[i].Lv + 1)
                        {
                            PStarShow(DataManager._Instance.improve[j].Lv);

                            IntensifyPanelmanager.IntensifyPanelview.Vealue.text = Tools.StrHin(Tools.AbiTypeName(DataManager._Instance.improve[j].AtId)) + ":" + DataManager._Instance.improve[j].AtNum;
                            break;
                        }
                    }
                }
            }
        }
        else if (str == 3)//装备
        {

            // Back branch for str 3: the same steps again, reading the owned entry from
            // AcctonBack.
            for (int i = 0; i < UiManager._Instance.playerdata.AcctonBack.Count; i++)
            {
                if (UiManager._Instance.playerdata.AcctonBack[i].Id == Id)
                {
                    for (int j = 0; j < DataManager._Instance.improve.Count; j++)
                    {
                        // Current-level row for the back item; only the first match is used.
                        if (DataManager._Instance.improve[j].EqId == UiManager._Instance.playerdata.AcctonBack[i].Id && DataManager._Instance.improve[j].Lv == UiManager._Instance.playerdata.AcctonBack[i].Lv)
                        {
                            OStarShow(DataManager._Instance.improve[j].Lv);

                            IntensifyPanelmanager.IntensifyPanelview.Ep.text = Tools.StrHin(102) + DataManager._Instance.improve[j].Ep;
                            IntensifyPanelmanager.IntensifyPanelview.RateTips.text = Tools.StrHin(103) + DataManager._Instance.improve[j].Rate + "%" + Tools.StrHin(104);


                            IntensifyPanelmanager.IntensifyPanelview.NumberVealue.text = Tools.StrHin(Tools.AbiTypeName(DataManager._Instance.improve[j].AtId)) + ":" + DataManager._Instance.improve[j].AtNum;
                            // Same InNum slot rules: A first, then B, C and D as InNum grows to 4.
                            if (DataManager._Instance.improve[j].InNum == 4)
                            {
                                for (int k = 0; k < DataManager._Instance.prop.Count; k++)
                                {
                                    // Back slot A, feeding AT; the check and colouring match the
                                    // other branches.
                                    if (DataManager._Instance.prop[k].Id == DataManager._Instance.improve[j].InAP)
                                    {
                                        GameObject grid = Instantiate(IntensifyPanelmanager.IntensifyPanelview.Grid, IntensifyPanelmanager.IntensifyPanelview.PropContent.transform);
                                        GameObject gridchild = Instantiate(IntensifyPanelmanager.IntensifyPanelview.ShowItem, grid.transform);
                                        gridchild.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.prop[k].NameTX) + " x " + DataManager._Instance.improve[j].InAPN;
                                        gridchild.GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(DataManager._Instance.prop[k].IconId);
                                        if (!Tools.PlayerPackMackNumber(DataManager._Instance.improve[j].InAP, DataManager._Instance.improve[j].InAPN))
                                        {
                                            gridchild.GetComponent<Image>().color = Color.red;
                                        }
                                        else
                                        {
                                            gridchild.GetComponent<Image>().color = Color.green;
                                            AT = true;
                                        }
                                        break;
                                    }
                                }
                                for (int k = 0; k < DataManager._Instance.prop.Count; k++)
                                {
                                    if (DataManager._Instance.prop[k].Id == DataManager._Instance.improve[j].InBP)
                                    {
                                        GameObject grid = Instantiate(IntensifyPanelmanager.IntensifyPanelview.Grid, IntensifyPanelmanager.IntensifyPanelview.PropContent.transform);
                                        GameObject gridchild = Instantiate(IntensifyPanelmanager.IntensifyPanelview.ShowItem, grid.transform);
                                        gridchild.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.prop[k].NameTX) + " x " + DataManager._Instance.improve[j].InBPN;
                                        gridchild.GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(DataManager._Instance.prop[k].IconId);
                                        if (!Tools.PlayerPackMackNumber(DataManager._Instance.improve[j].InBP, DataManager._Instance.improve[j].InBPN))
                                        {
                                            gridchild.GetComponent<Image>().color = Color.red;
                                        }
                                        else
                                        {
                                            gridchild.GetComponent<Image>().color = Color.green;
                                            BT = true;
                                        }
                                        break;
                                    }
                                }
                                for (int k = 0; k < DataManager._Instance.prop.Count; k++)
                                {
                                    if (DataManager._Instance.prop[k].Id == DataManager._Instance.improve[j].InCP)
                                    {
                                        GameObject grid = Instantiate(IntensifyPanelmanager.IntensifyPanelview.Grid, IntensifyPanelmanager.IntensifyPanelview.PropContent.transform);
                                        GameObject gridchild = Instantiate(IntensifyPanelmanager.IntensifyPanelview.ShowItem, grid.transform);
                                        gridchild.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.prop[k].NameTX) + " x " + DataManager._Instance.improve[j].InCPN;
                                        gridchild.GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(DataManager._Instance.prop[k].IconId);
                                        if (!Tools.PlayerPackMackNumber(DataManager._Instance.improve[j].InCP, DataManager._Instance.improve[j].InCPN))
                                        {
                                            gridchild.GetComponent<Image>().color = Color.red;
                                        }
                                        else
                                        {
                                            gridchild.GetComponent<Image>().color = Color.green;
                                            CT = true;
                                        }
                                        break;
                                    }
                                }
                                // Back slot D, feeding DT and reached only for InNum 4.
                                for (int k = 0; k < DataManager._Instance.prop.Count; k++)
                                {
                                    if (DataManager._Instance.prop[k].Id == DataManager._Instance.improve[j].InDP)
                                    {
                                        GameObject grid = Instantiate(IntensifyPanelmanager.IntensifyPanelview.Grid, IntensifyPanelmanager.IntensifyPanelview.PropContent.transform);
                                        GameObject gridchild = Instantiate(IntensifyPanelmanager.IntensifyPanelview.ShowItem, grid.transform);
                                        gridchild.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.prop[k].NameTX) + " x " + DataManager._Instance.improve[j].InDPN;
                                        gridchild.GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(DataManager._Instance.prop[k].IconId);
                                        if (!Tools.PlayerPackMackNumber(DataManager._Instance.improve[j].InDP, DataManager._Instance.improve[j].InDPN))
                                        {
                                            gridchild.GetComponent<Image>().color = Color.red;
                                        }
                                        else
                                        {
                                            gridchild.GetComponent<Image>().color = Color.green;
                                            DT = true;
                                        }
                                        break;
                                    }
                                }
                            }
                            else if (DataManager._Instance.improve[j].InNum == 3)
                            {
                                for (int k = 0; k < DataManager._Instance.prop.Count; k++)
                                {
                                    if (DataManager._Instance.prop[k].Id == DataManager._Instance.improve[j].InAP)
                                    {
                                        GameObject grid = Instantiate(IntensifyPanelmanager.IntensifyPanelview.Grid, IntensifyPanelmanager.IntensifyPanelview.PropContent.transform);
                                        GameObject gridchild = Instantiate(IntensifyPanelmanager.IntensifyPanelview.ShowItem, grid.transform);
                                        gridchild.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.prop[k].NameTX) + " x " + DataManager._Instance.improve[j].InAPN;
                                        gridchild.GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(DataManager._Instance.prop[k].IconId);
                                        if (!Tools.PlayerPackMackNumber(DataManager._Instance.improve[j].InAP, DataManager._Instance.improve[j].InAPN))
                                        {
                                            gridchild.GetComponent<Image>().color = Color.red;
                                        }
                                        else
                                        {
                                            gridchild.GetComponent<Image>().color = Color.green;
                                            AT = true;
                                        }
                                        break;
                                    }
                                }
                                for (int k = 0; k < DataManager._Instance.prop.Count; k++)
                                {
                                    if (DataManager._Instance.prop[k].Id == DataManager._Instance.improve[j].InBP)
                                    {
                                        GameObject grid = Instantiate(IntensifyPanelmanager.IntensifyPanelview.Grid, IntensifyPanelmanager.IntensifyPanelview.PropContent.transform);
                                        GameObject gridchild = Instantiate(IntensifyPanelmanager.IntensifyPanelview.ShowItem, grid.transform);
                                        gridchild.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.prop[k].NameTX) + " x " + DataManager._Instance.improve[j].InBPN;
                                        gridchild.GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(DataManager._Instance.prop[k].IconId);
                                        if (!Tools.PlayerPackMackNumber(DataManager._Instance.improve[j].InBP, DataManager._Instance.improve[j].InBPN))
                                        {
                                            gridchild.GetComponent<Image>().color = Color.red;
                                        }
                                        else
                                        {
                                            gridchild.GetComponent<Image>().color = Color.green;
                                            BT = true;
                                        }
                                        break;
                                    }
                                }
                                for (int k = 0; k < DataManager._Instance.prop.Count; k++)
                                {
                                    if (DataManager._Instance.prop[k].Id == DataManager._Instance.improve[j].InCP)
                                    {
                                        GameObject grid = Instantiate(IntensifyPanelmanager.IntensifyPanelview.Grid, IntensifyPanelmanager.IntensifyPanelview.PropContent.transform);
                                        GameObject gridchild = Instantiate(IntensifyPanelmanager.IntensifyPanelview.ShowItem, grid.transform);
                                        gridchild.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.prop[k].NameTX) + " x " + DataManager._Instance.improve[j].InCPN;
                                        gridchild.GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(DataManager._Instance.prop[k].IconId);
                                        if (!Tools.PlayerPackMackNumber(DataManager._Instance.improve[j].InCP, DataManager._Instance.improve[j].InCPN))
                                        {
                                            gridchild.GetComponent<Image>().color = Color.red;
                                        }
                                        else
                                        {
                                            gridchild.GetComponent<Image>().color = Color.green;
                                            CT = true;
                                        }
                                        break;
                                    }
                                }
                            }
                            else if (DataManager._Instance.improve[j].InNum == 2)
                            {
                                for (int k = 0; k < DataManager._Instance.prop.Count; k++)
                                {
                                    if (DataManager._Instance.prop[k].Id == DataManager._Instance.improve[j].InAP)
                                    {
                                        GameObject grid = Instantiate(IntensifyPanelmanager.IntensifyPanelview.Grid, IntensifyPanelmanager.IntensifyPanelview.PropContent.transform);
                                        GameObject gridchild = Instantiate(IntensifyPanelmanager.IntensifyPanelview.ShowItem, grid.transform);
                                        gridchild.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.prop[k].NameTX) + " x " + DataManager._Instance.improve[j].InAPN;
                                        gridchild.GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(DataManager._Instance.prop[k].IconId);
                                        if (!Tools.PlayerPackMackNumber(DataManager._Instance.improve[j].InAP, DataManager._Instance.improve[j].InAPN))
                                        {
                                            gridchild.GetComponent<Image>().color = Color.red;
                                        }
                                        else
                                        {
                                            gridchild.GetComponent<Image>().color = Color.green;
                                            AT = true;
                                        }
                                        break;
                                    }
                                }
                                for (int k = 0; k < DataManager._Instance.prop.Count; k++)
                                {
                                    if (DataManager._Instance.prop[k].Id == DataManager._Instance.improve[j].InBP)
                                    {
                                        GameObject grid = Instantiate(IntensifyPanelmanager.IntensifyPanelview.Grid, IntensifyPanelmanager.IntensifyPanelview.PropContent.transform);
                                        GameObject gridchild = Instantiate(IntensifyPanelmanager.IntensifyPanelview.ShowItem, grid.transform);
                                        gridchild.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.prop[k].NameTX) + " x " + DataManager._Instance.improve[j].InBPN;
                                        gridchild.GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(DataManager._Instance.prop[k].IconId);
                                        if (!Tools.PlayerPackMackNumber(DataManager._Instance.improve[j].InBP, DataManager._Instance.improve[j].InBPN))
                                        {
                                            gridchild.GetComponent<Image>().color = Color.red;
                                        }
                                        else
                                        {
                                            gridchild.GetComponent<Image>().color = Color.green;
                                            BT = true;
                                        }
                                        break;
                                    }
                                }
                            }
                            else if (DataManager._Instance.improve[j].InNum == 1)
                            {
                                for (int k = 0; k < DataManager._Instance.prop.Count; k++)
                                {
                                    if (DataManager._Instance.prop[k].Id == DataManager._Instance.improve[j].InAP)
                                    {
                                        GameObject grid = Instantiate(IntensifyPanelmanager.IntensifyPanelview.Grid, IntensifyPanelmanager.IntensifyPanelview.PropContent.transform);
                                        GameObject gridchild = Instantiate(IntensifyPanelmanager.IntensifyPanelview.ShowItem, grid.transform);
                                        gridchild.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.prop[k].NameTX) + " x " + DataManager._Instance.improve[j].InAPN;
                                        gridchild.GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(DataManager._Instance.prop[k].IconId);
                                        if (!Tools.PlayerPackMackNumber(DataManager._Instance.improve[j].InAP, DataManager._Instance.improve[j].InAPN))
                                        {
                                            gridchild.GetComponent<Image>().color = Color.red;
                                        }
                                        else
                                        {
                                            gridchild.GetComponent<Image>().color = Color.green;
                                            AT = true;
                                        }
                                        break;
                                    }
                                }
                            }
                            IntensifyPanelmanager.IntensifyPanelview.IntensifyBtn.transform.Find("Text").GetComponent<Text>().text = "";
                            // Gold cost of the back item's current-level row shown on the button.
                            IntensifyPanelmanager.IntensifyPanelview.IntensifyBtn.transform.Find("Text").GetComponent<Text>().text = DataManager._Instance.improve[j].Gold.ToString();
                            break;
                        }
                    }
                    // Preview row for Lv + 1 of the back item, drawn into PStarContent and Vealue.
                    for (int j = 0; j < DataManager._Instance.improve.Count; j++)
                    {
                        if (DataManager._Instance.improve[j].EqId == UiManager._Instance.playerdata.AcctonBack[i].Id && DataManager._Instance.improve[j].Lv == UiManager._Instance.playerdata.AcctonBack[i].Lv + 1)
                        {
                            PStarShow(DataManager._Instance.improve[j].Lv);

                            IntensifyPanelmanager.IntensifyPanelview.Vealue.text = Tools.StrHin(Tools.AbiTypeName(DataManager._Instance.improve[j].AtId)) + ":" + DataManager._Instance.improve[j].AtNum;
                            break;
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// 清理属性以及道具以及星星  
    /// </summary>
    public void PresentClear()
    {
        IntensifyPanelmanager.IntensifyPanelview.NumberVealue.text = "";
        IntensifyPanelmanager.IntensifyPanelview.Vealue.text = "";
        IntensifyPanelmanager.IntensifyPanelview.Ep.text = "";
        IntensifyPanelmanager.IntensifyPanelview.RateTips.text = "";
        // All four flags go back to false, so only the prop checks of the next PresentRefresh can
        // set them.
        AT = BT = CT = DT = false;
        // Removes the prop slots; the texts above and the two star rows below are the other parts
        // PresentRefresh redraws. StarContent and AddDataText, used by StrongShow, are not touched
        // here.
        PropClear();
        OStarClear();
        PStarClear();
    }
    /// <summary>
    /// 清理道具
    /// </summary>
    public void PropClear()
    {
        // Destroys each Grid wrapper under PropContent. As in Clear, deferred destruction keeps
        // childCount stable during the loop.
        for (int i = 0; i < IntensifyPanelmanager.IntensifyPanelview.PropContent.transform.childCount; i++)
        {
            Destroy(IntensifyPanelmanager.IntensifyPanelview.PropContent.transform.GetChild(i).gameObject);
        }
    }
    /// <summary>
    /// 清理星星 预知星星默认是0 但是默认第一次出现也需要增加星星的实例化 
    /// </summary>
    public void StarClear()
    {
        // Empties StarContent, the star row StrongShow fills. StrongShow calls this before
        // StarShow, so repeated calls do not stack stars.
        for (int i = 0; i < IntensifyPanelmanager.IntensifyPanelview.StarContent.transform.childCount; i++)
        {
            Destroy(IntensifyPanelmanager.IntensifyPanelview.StarContent.transform.GetChild(i).gameObject);
        }
    }
    public void OStarClear()
    {
        // Empties the current-level star row that OStarShow fills.
        for (int i = 0; i < IntensifyPanelmanager.IntensifyPanelview.OStarContent.transform.childCount; i++)
        {
            Destroy(IntensifyPanelmanager.IntensifyPanelview.OStarContent.transform.GetChild(i).gameObject);
        }
    }
    public void PStarClear()
    {
        // Empties the next-level star row that PStarShow fills.
        for (int i = 0; i < IntensifyPanelmanager.IntensifyPanelview.PStarContent.transform.childCount; i++)
        {
            Destroy(IntensifyPanelmanager.IntensifyPanelview.PStarContent.transform.GetChild(i).gameObject);
        }
    }
    /// <summary>
    /// 展示星星
    /// </summary>
    public void StarShow(int strlv)
    {

        // Adds one Grid plus ShowItem per level into StarContent. A strlv of 0 or less draws
        // nothing.
        for (int i = 0; i < strlv; i++)
        {
            GameObject grid = Instantiate(IntensifyPanelmanager.IntensifyPanelview.Grid, IntensifyPanelmanager.IntensifyPanelview.StarContent.transform);
            GameObject gridchild = Instantiate(IntensifyPanelmanager.IntensifyPanelview.ShowItem, grid.transform);
            // Stars come in tiers of three: indices 0 to 2 get icon 1, 3 to 5 get icon 2, and so
            // on up to indices 15 to 17 with icon 6. For strlv 8 that is three tier 1 stars, three
            // tier 2 stars and two tier 3 stars.
            if (i < 3)
            {
                gridchild.GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(1);
            }
            else if (i < 6)
            {
                gridchild.GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(2);
            }
            else if (i < 9)
            {
                gridchild.GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(3);
            }
            else if (i < 12)
            {
                gridchild.GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(4);
            }
            else if (i < 15)
            {
                gridchild.GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(5);
            }
            else if (i < 18)
            {
                // An index of 18 or more matches no branch, so that star keeps whatever sprite the
                // ShowItem prefab already has.
                gridchild.GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(6);
            }


        }
    }
    /// <summary>
    /// Same tiered stars as StarShow, but placed in OStarContent for the current level.
    /// PresentRefresh calls it with the current row's Lv.
    /// </summary>
    public void OStarShow(int strlv)
    {

        for (int i = 0; i < strlv; i++)
        {
            GameObject grid = Instantiate(IntensifyPanelmanager.IntensifyPanelview.Grid, IntensifyPanelmanager.IntensifyPanelview.OStarContent.transform);
            GameObject gridchild = Instantiate(IntensifyPanelmanager.IntensifyPanelview.ShowItem, grid.transform);
            if (i < 3)
            {
                gridchild.GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(1);
            }
            else if (i < 6)
            {
                gridchild.GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(2);
            }
            else if (i < 9)
            {
                gridchild.GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(3);
            }
            else if (i < 12)
            {
                gridchild.GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(4);
            }
            else if (i < 15)
            {
                gridchild.GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(5);
            }
            else if (i < 18)
            {
                gridchild.GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(6);
            }


        }
    }
    /// <summary>
    /// Same tiered stars again, placed in PStarContent for the next level. PresentRefresh calls it
    /// with the Lv of the Lv + 1 row.
    /// </summary>
    public void PStarShow(int strlv)
    {

        for (int i = 0; i < strlv; i++)
        {
            GameObject grid = Instantiate(IntensifyPanelmanager.IntensifyPanelview.Grid, IntensifyPanelmanager.IntensifyPanelview.PStarContent.transform);
            GameObject gridchild = Instantiate(IntensifyPanelmanager.IntensifyPanelview.ShowItem, grid.transform);
            if (i < 3)
            {
                gridchild.GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(1);
            }
            else if (i < 6)
            {
                gridchild.GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(2);
            }
            else if (i < 9)
            {
                gridchild.GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(3);
            }
            else if (i < 12)
            {
                gridchild.GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(4);
            }
            else if (i < 15)
            {
                gridchild.GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(5);
            }
            else if (i < 18)
            {
                gridchild.GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(6);
            }

        }
    }
    /// <summary>
    /// 强化方法 关键 算出能不能强化 就强化 不能强化等级不够等问题
    /// </summary>
    public void Intensify()
    {
        // type is 0 until PresentRefresh has run once. Pressing the button before any item was
        // shown logs and returns without spending anything.
        if (type == 0)
        {
            Debug.Log("数据错误");
            return;
        }
        // Finds the improve row for the stored id and Eqlv. If none matches, nothing is spent or
        // changed, the loop simply ends, and RefreshGo still runs afterwards.
        for (int i = 0; i < DataManager._Instance.improve.Count; i++)
        {
            // The row is chosen by Eqlv, not by re-reading the owned Lv. The two agree because
            // every Lv change below updates Eqlv at the same time.
            if (DataManager._Instance.improve[i].EqId == id && DataManager._Instance.improve[i].Lv == Eqlv)
            {
                // Gold must cover the row's Gold and PlayerPower must cover its Ep, both read from
                // AcctonArchive element 0, which therefore has to exist. With Gold 500 against a
                // cost of 800, the method returns here before any spending and without RefreshGo.
                if (UiManager._Instance.playerdata.AcctonArchive[0].Gold < DataManager._Instance.improve[i].Gold || UiManager._Instance.playerdata.AcctonArchive[0].PlayerPower < DataManager._Instance.improve[i].Ep)
                {
                    Debug.Log("当前无法强化");
                    return;
                }

                // InNum sets which flags must all be true: A to D for 4, A to C for 3, A and B for
                // 2, and A alone for 1. Any other value skips the material check.
                if (DataManager._Instance.improve[i].InNum == 4)
                {
                    // The flags come from the last PresentRefresh. RefreshGo calls PresentRefresh
                    // after each attempt, so they are evaluated again once props have been spent.
                    if (AT && BT && CT && DT)
                    {
                        // A Rate above zero allows an attempt. Zero or less is treated as the end
                        // of the chain by the else below, which returns without spending anything.
                        if (DataManager._Instance.improve[i].Rate > 0)
                        {
                            //消耗货币
                            UiManager._Instance.playerdata.AcctonArchive[0].Gold -= DataManager._Instance.improve[i].Gold;//消耗金币
                            // Gold and PlayerPower are spent before the roll, so a failed attempt
                            // costs the same as a successful one.
                            UiManager._Instance.playerdata.AcctonArchive[0].PlayerPower -= DataManager._Instance.improve[i].Ep;//和耗体力
                            //消耗道具
                            Tools.PlayerCosProp(DataManager._Instance.improve[i].InAP, DataManager._Instance.improve[i].InAPN);
                            // Each required prop id and count is handed to Tools.PlayerCosProp.
                            // The InNum 4 case passes all four props; the smaller cases pass only
                            // A to C, A and B, or A.
                            Tools.PlayerCosProp(DataManager._Instance.improve[i].InBP, DataManager._Instance.improve[i].InBPN);
                            Tools.PlayerCosProp(DataManager._Instance.improve[i].InCP, DataManager._Instance.improve[i].InCPN);
                            Tools.PlayerCosProp(DataManager._Instance.improve[i].InDP, DataManager._Instance.improve[i].InDPN);
                            //算概率
                            UnityEngine.Random.InitState((int)(DateTime.Now.Ticks));
                            // The generator is reseeded from DateTime.Now.Ticks, cast to int, just
                            // before the roll. Random.Range with int arguments excludes the upper
                            // bound, so the roll runs from 1 to 100. With Rate 40, rolls 1 to 40
                            // succeed, and a Rate of 100 or more always succeeds.
                            if (UnityEngine.Random.Range(1, 101) <= DataManager._Instance.improve[i].Rate)
                            {
                                //强化成功
                                if (type == 1)//武器
                                {
                                    // Success for weapons: finds the owned weapon whose Id equals
                                    // the row's EqId and raises its Lv by one. If no owned entry
                                    // matches, no level changes, but the costs above have already
                                    // been paid.
                                    for (int j = 0; j < UiManager._Instance.playerdata.AcctonWeapon.Count; j++)
                                    {
                                        if (UiManager._Instance.playerdata.AcctonWeapon[j].Id == DataManager._Instance.improve[i].EqId)
                                        {
                                            UiManager._Instance.playerdata.AcctonWeapon[j].Lv++;
                                            // Eqlv is synced to the new Lv so RefreshGo reads the
                                            // row for the level just reached.
                                            Eqlv = UiManager._Instance.playerdata.AcctonWeapon[j].Lv;
                                            break;
                                        }
                                    }
                                }
                                else if (type == 2)//服装
                                {
                                    // Success for suits: the owned AcctonSuit entry whose Id
                                    // equals EqId goes up by one level.
                                    for (int j = 0; j < UiManager._Instance.playerdata.AcctonSuit.Count; j++)
                                    {
                                        if (UiManager._Instance.playerdata.AcctonSuit[j].Id == DataManager._Instance.improve[i].EqId)
                                        {
                                            UiManager._Instance.playerdata.AcctonSuit[j].Lv++;
                                            Eqlv = UiManager._Instance.playerdata.AcctonSuit[j].Lv;
                                            break;
                                        }
                                    }
                                }
                                else//装备
                                {
                                    // Any type other than 0, 1 or 2 lands here and changes
                                    // AcctonBack. type holds whatever str PresentRefresh last
                                    // received.
                                    for (int j = 0; j < UiManager._Instance.playerdata.AcctonBack.Count; j++)
                                    {
                                        if (UiManager._Instance.playerdata.AcctonBack[j].Id == DataManager._Instance.improve[i].EqId)
                                        {
                                            UiManager._Instance.playerdata.AcctonBack[j].Lv++;
                                            Eqlv = UiManager._Instance.playerdata.AcctonBack[j].Lv;
                                            break;
                                        }
                                    }
                                }
                                // Leaving the improve loop here matters. Eqlv now equals the next
                                // level, and a later row with that Lv would otherwise match the
                                // loop condition and run a second attempt in the same call.
                                break;
                            }
                            else
                            {
                                //强化失败
                                if (type == 1)//武器
                                {
                                    for (int j = 0; j < UiManager._Instance.playerdata.AcctonWeapon.Count; j++)
                                    {
                                        if (UiManager._Instance.playerdata.AcctonWeapon[j].Id == DataManager._Instance.improve[i].EqId)
                                        {
                                            // A failure never drops the level below 1. At Lv 1 or
                                            // less the item and Eqlv stay unchanged; at Lv 4 the
                                            // item falls to 3 and Eqlv follows.
                                            if (UiManager._Instance.playerdata.AcctonWeapon[j].Lv <= 1)
                                            {
                                                break;
                                            }
                                            // The lowered Lv is written into the owned list and
                                            // copied into Eqlv on the next line, so RefreshGo
                                            // shows the lower level's row.
                                            UiManager._Instance.playerdata.AcctonWeapon[j].Lv--;
                                            Eqlv = UiManager._Instance.playerdata.AcctonWeapon[j].Lv;
                                            break;
                                        }
                                    }
                                }
                                else if (type == 2)//服装
                                {
                                    for (int j = 0; j < UiManager._Instance.playerdata.AcctonSuit.Count; j++)
                                    {
                                        if (UiManager._Instance.playerdata.AcctonSuit[j].Id == DataManager._Instance.improve[i].EqId)
                                        {
                                            // Suit failure, with the same floor at Lv 1.
                                            if (UiManager._Instance.playerdata.AcctonSuit[j].Lv <= 1)
                                            {
                                                break;
                                            }
                                            UiManager._Instance.playerdata.AcctonSuit[j].Lv--;
                                            Eqlv = UiManager._Instance.playerdata.AcctonSuit[j].Lv;
                                            break;
                                        }
                                    }
                                }
                                else//装备
                                {
                                    for (int j = 0; j < UiManager._Instance.playerdata.AcctonBack.Count; j++)
                                    {
                                        if (UiManager._Instance.playerdata.AcctonBack[j].Id == DataManager._Instance.improve[i].EqId)
                                        {
                                            // Back failure, with the same floor at Lv 1.
                                            if (UiManager._Instance.playerdata.AcctonBack[j].Lv <= 1)
                                            {
                                                break;
                                            }
                                            UiManager._Instance.playerdata.AcctonBack[j].Lv--;
                                            Eqlv = UiManager._Instance.playerdata.AcctonBack[j].Lv;
                                            break;
                                        }
                                    }
                                }
                                Debug.Log("强化失败");
                                // The break ends the improve scan after a failure for the same
                                // reason as after a success: Eqlv may have changed, and another
                                // row could match it.
                                break;
                            }
                        }
                        else
                        {
                            // Reached when the row's Rate is not above zero. Nothing is spent and
                            // RefreshGo is skipped, so the panel stays as drawn.
                            Debug.Log("当前强化已满级");
                            return;
                        }
                    }
                    else
                    {
                        // At least one required flag is false. Nothing is spent and the panel is
                        // not redrawn.
                        Debug.Log("材料不够");
                        return;
                    }
                }
                else if (DataManager._Instance.improve[i].InNum == 3)
                {
                    // InNum 3: the A, B and C props must all be satisfied; DT is not read.
                    if (AT && BT && CT)
                    {

                        if (DataManager._Instance.improve[i].Rate > 0)
                        {
                            //消耗货币
                            UiManager._Instance.playerdata.AcctonArchive[0].Gold -= DataManager._Instance.improve[i].Gold;//消耗金币
                            UiManager._Instance.playerdata.AcctonArchive[0].PlayerPower -= DataManager._Instance.improve[i].Ep;//和耗体力
                            //消耗道具
                            Tools.PlayerCosProp(DataManager._Instance.improve[i].InAP, DataManager._Instance.improve[i].InAPN);
                            Tools.PlayerCosProp(DataManager._Instance.improve[i].InBP, DataManager._Instance.improve[i].InBPN);
                            // Props A to C are handed to Tools.PlayerCosProp; InDP is not used for
                            // this row.
                            Tools.PlayerCosProp(DataManager._Instance.improve[i].InCP, DataManager._Instance.improve[i].InCPN);
                            //算概率
                            UnityEngine.Random.InitState((int)(DateTime.Now.Ticks));
                            // Same 1 to 100 roll against Rate as in the InNum 4 case.
                            if (UnityEngine.Random.Range(1, 101) <= DataManager._Instance.improve[i].Rate)
                            {
                                //强化成功
                                if (type == 1)//武器
                                {
                                    for (int j = 0; j < UiManager._Instance.playerdata.AcctonWeapon.Count; j++)
                                    {
                                        if (UiManager._Instance.playerdata.AcctonWeapon[j].Id == DataManager._Instance.improve[i].EqId)
                                        {
                                            UiManager._Instance.playerdata.AcctonWeapon[j].Lv++;
                                            Eqlv = UiManager._Instance.playerdata.AcctonWeapon[j].Lv;
                                            break;
                                        }
                                    }
                                }
                                else if (type == 2)//服装
                                {
                                    for (int j = 0; j < UiManager._Instance.playerdata.AcctonSuit.Count; j++)
                                    {
                                        if (UiManager._Instance.playerdata.AcctonSuit[j].Id == DataManager._Instance.improve[i].EqId)
                                        {
                                            UiManager._Instance.playerdata.AcctonSuit[j].Lv++;
                                            Eqlv = UiManager._Instance.playerdata.AcctonSuit[j].Lv;
                                            break;
                                        }
                                    }
                                }
                                else//装备
                                {
                                    for (int j = 0; j < UiManager._Instance.playerdata.AcctonBack.Count; j++)
                                    {
                                        if (UiManager._Instance.playerdata.AcctonBack[j].Id == DataManager._Instance.improve[i].EqId)
                                        {
                                            UiManager._Instance.playerdata.AcctonBack[j].Lv++;
                                            Eqlv = UiManager._Instance.playerdata.AcctonBack[j].Lv;
                                            break;
                                        }
                                    }
                                }
                                // Break after success, so the raised Eqlv cannot match a later row
                                // in this call.
                                break;
                            }
                            else
                            {
                                //强化失败
                                if (type == 1)//武器
                                {
                                    for (int j = 0; j < UiManager._Instance.playerdata.AcctonWeapon.Count; j++)
                                    {
                                        if (UiManager._Instance.playerdata.AcctonWeapon[j].Id == DataManager._Instance.improve[i].EqId)
                                        {
                                            // Same floor at Lv 1 on failure as in the InNum 4
                                            // case.
                                            if (UiManager._Instance.playerdata.AcctonWeapon[j].Lv <= 1)
                                            {
                                                break;
                                            }
                                            UiManager._Instance.playerdata.AcctonWeapon[j].Lv--;
                                            Eqlv = UiManager._Instance.playerdata.AcctonWeapon[j].Lv;
                                            break;
                                        }
                                    }
                                }
                                else if (type == 2)//服装
                                {
                                    for (int j = 0; j < UiManager._Instance.playerdata.AcctonSuit.Count; j++)
                                    {
                                        if (UiManager._Instance.playerdata.AcctonSuit[j].Id == DataManager._Instance.improve[i].EqId)
                                        {
                                            if (UiManager._Instance.playerdata.AcctonSuit[j].Lv <= 1)
                                            {
                                                break;
                                            }
                                            UiManager._Instance.playerdata.AcctonSuit[j].Lv--;
                                            Eqlv = UiManager._Instance.playerdata.AcctonSuit[j].Lv;
                                            break;
                                        }
                                    }
                                }
                                else//装备
                                {
                                    for (int j = 0; j < UiManager._Instance.playerdata.AcctonBack.Count; j++)
                                    {
                                        if (UiManager._Instance.playerdata.AcctonBack[j].Id == DataManager._Instance.improve[i].EqId)
                                        {
                                            if (UiManager._Instance.playerdata.AcctonBack[j].Lv <= 1)
                                            {
                                                break;
                                            }
                                            UiManager._Instance.playerdata.AcctonBack[j].Lv--;
                                            Eqlv = UiManager._Instance.playerdata.AcctonBack[j].Lv;
                                            break;
                                        }
                                    }
                                }
                                Debug.Log("强化失败");
                                // Break after failure, for the same reason as after success.
                                break;
                            }
                        }
                        else
                        {
                            Debug.Log("当前强化已满级");
                            return;
                        }
                    }
                    else
                    {
                        Debug.Log("材料不够");
                        return;
                    }
                }
                else if (DataManager._Instance.improve[i].InNum == 2)
                {
                    // InNum 2: only AT and BT are required.
                    if (AT && BT)
                    {
                        if (DataManager._Instance.improve[i].Rate > 0)
                        {
                            //消耗货币
                            UiManager._Instance.playerdata.AcctonArchive[0].Gold -= DataManager._Instance.improve[i].Gold;//消耗金币
                            UiManager._Instance.playerdata.AcctonArchive[0].PlayerPower -= DataManager._Instance.improve[i].Ep;//和耗体力
                            //消耗道具
                            Tools.PlayerCosProp(DataManager._Instance.improve[i].InAP, DataManager._Instance.improve[i].InAPN);
                            // Only props A and B are passed to Tools.PlayerCosProp.
                            Tools.PlayerCosProp(DataManager._Instance.improve[i].InBP, DataManager._Instance.improve[i].InBPN);
                            //算概率
                            UnityEngine.Random.InitState((int)(DateTime.Now.Ticks));
                            // Same roll: success raises the owned Lv and failure lowers it.
                            if (UnityEngine.Random.Range(1, 101) <= DataManager._Instance.improve[i].Rate)
                            {
                                //强化成功
                                if (type == 1)//武器
                                {
                                    for (int j = 0; j < UiManager._Instance.playerdata.AcctonWeapon.Count; j++)
                                    {
                                        if (UiManager._Instance.playerdata.AcctonWeapon[j].Id == DataManager._Instance.improve[i].EqId)
                                        {
                                            UiManager._Instance.playerdata.AcctonWeapon[j].Lv++;
                                            Eqlv = UiManager._Instance.playerdata.AcctonWeapon[j].Lv;
                                            break;
                                        }
                                    }
                                }
                                else if (type == 2)//服装
                                {
                                    for (int j = 0; j < UiManager._Instance.playerdata.AcctonSuit.Count; j++)
                                    {
                                        if (UiManager._Instance.playerdata.AcctonSuit[j].Id == DataManager._Instance.improve[i].EqId)
                                        {
                                            UiManager._Instance.playerdata.AcctonSuit[j].Lv++;
                                            Eqlv = UiManager._Instance.playerdata.AcctonSuit[j].Lv;
                                            break;
                                        }
                                    }
                                }
                                else//装备
                                {
                                    for (int j = 0; j < UiManager._Instance.playerdata.AcctonBack.Count; j++)
                                    {
                                        if (UiManager._Instance.playerdata.AcctonBack[j].Id == DataManager._Instance.improve[i].EqId)
                                        {
                                            UiManager._Instance.playerdata.AcctonBack[j].Lv++;
                                            Eqlv = UiManager._Instance.playerdata.AcctonBack[j].Lv;
                                            break;
                                        }
                                    }
                                }
                                break;
                            }
                            else
                            {
                                // Failure handling for InNum 2, with the same floor at Lv 1 for
                                // each list.
                                if (type == 1)//武器
                                {
                                    for (int j = 0; j < UiManager._Instance.playerdata.AcctonWeapon.Count; j++)
                                    {
                                        if (UiManager._Instance.playerdata.AcctonWeapon[j].Id == DataManager._Instance.improve[i].EqId)
                                        {
                                            if (UiManager._Instance.playerdata.AcctonWeapon[j].Lv <= 1)
                                            {
                                                break;
                                            }
                                            UiManager._Instance.playerdata.AcctonWeapon[j].Lv--;
                                            Eqlv = UiManager._Instance.playerdata.AcctonWeapon[j].Lv;
                                            break;
                                        }
                                    }
                                }
                                else if (type == 2)//服装
                                {
                                    for (int j = 0; j < UiManager._Instance.playerdata.AcctonSuit.Count; j++)
                                    {
                                        if (UiManager._Instance.playerdata.AcctonSuit[j].Id == DataManager._Instance.improve[i].EqId)
                                        {
                                            if (UiManager._Instance.playerdata.AcctonSuit[j].Lv <= 1)
                                            {
                                                break;
                                            }
                                            UiManager._Instance.playerdata.AcctonSuit[j].Lv--;
                                            Eqlv = UiManager._Instance.playerdata.AcctonSuit[j].Lv;
                                            break;
                                        }
                                    }
                                }
                                else//装备
                                {
                                    for (int j = 0; j < UiManager._Instance.playerdata.AcctonBack.Count; j++)
                                    {
                                        if (UiManager._Instance.playerdata.AcctonBack[j].Id == DataManager._Instance.improve[i].EqId)
                                        {
                                            if (UiManager._Instance.playerdata.AcctonBack[j].Lv <= 1)
                                            {
                                                break;
                                            }
                                            UiManager._Instance.playerdata.AcctonBack[j].Lv--;
                                            Eqlv = UiManager._Instance.playerdata.AcctonBack[j].Lv;
                                            break;
                                        }
                                    }
                                }
                                Debug.Log("强化失败");
                                break;
                            }
                        }
                        else
                        {
                            Debug.Log("当前强化已满级");
                            return;
                        }
                    }
                    else
                    {
                        Debug.Log("材料不够");
                        return;
                    }
                }
                else if (DataManager._Instance.improve[i].InNum == 1)
                {
                    // InNum 1: only AT is required and only prop A is spent.
                    if (AT)
                    {
                        if (DataManager._Instance.improve[i].Rate > 0)
                        {
                            //消耗货币
                            UiManager._Instance.playerdata.AcctonArchive[0].Gold -= DataManager._Instance.improve[i].Gold;//消耗金币
                            UiManager._Instance.playerdata.AcctonArchive[0].PlayerPower -= DataManager._Instance.improve[i].Ep;//和耗体力
                            //消耗道具
                            Tools.PlayerCosProp(DataManager._Instance.improve[i].InAP, DataManager._Instance.improve[i].InAPN);
                            //算概率
                            UnityEngine.Random.InitState((int)(DateTime.Now.Ticks));
                            // Same 1 to 100 roll against Rate.
                            if (UnityEngine.Random.Range(1, 101) <= DataManager._Instance.improve[i].Rate)
                            {
                                //强化成功
                                if (type == 1)//武器
                                {
                                    for (int j = 0; j < UiManager._Instance.playerdata.AcctonWeapon.Count; j++)
                                    {
                                        if (UiManager._Instance.playerdata.AcctonWeapon[j].Id == DataManager._Instance.improve[i].EqId)
                                        {
                                            UiManager._Instance.playerdata.AcctonWeapon[j].Lv++;
                                            Eqlv = UiManager._Instance.playerdata.AcctonWeapon[j].Lv;
                                            break;
                                        }
                                    }
                                }
                                else if (type == 2)//服装
                                {
                                    for (int j = 0; j < UiManager._Instance.playerdata.AcctonSuit.Count; j++)
                                    {
                                        if (UiManager._Instance.playerdata.AcctonSuit[j].Id == DataManager._Instance.improve[i].EqId)
                                        {
                                            UiManager._Instance.playerdata.AcctonSuit[j].Lv++;
                                            Eqlv = UiManager._Instance.playerdata.AcctonSuit[j].Lv;
                                            break;
                                        }
                                    }
                                }
                                else//装备
                                {
                                    for (int j = 0; j < UiManager._Instance.playerdata.AcctonBack.Count; j++)
                                    {
                                        if (UiManager._Instance.playerdata.AcctonBack[j].Id == DataManager._Instance.improve[i].EqId)
                                        {
                                            UiManager._Instance.playerdata.AcctonBack[j].Lv++;
                                            Eqlv = UiManager._Instance.playerdata.AcctonBack[j].Lv;
                                            break;
                                        }
                                    }
                                }
                                break;
                            }
                            else
                            {
                                if (type == 1)//武器
                                {
                                    for (int j = 0; j < UiManager._Instance.playerdata.AcctonWeapon.Count; j++)
                                    {
                                        if (UiManager._Instance.playerdata.AcctonWeapon[j].Id == DataManager._Instance.improve[i].EqId)
                                        {
                                            // A failure at Lv 1 or less leaves the level alone
                                            // here too.
                                            if (UiManager._Instance.playerdata.AcctonWeapon[j].Lv <= 1)
                                            {
                                                break;
                                            }
                                            UiManager._Instance.playerdata.AcctonWeapon[j].Lv--;
                                            Eqlv = UiManager._Instance.playerdata.AcctonWeapon[j].Lv;
                                            break;
                                        }
                                    }
                                }
                                else if (type == 2)//服装
                                {
                                    for (int j = 0; j < UiManager._Instance.playerdata.AcctonSuit.Count; j++)
                                    {
                                        if (UiManager._Instance.playerdata.AcctonSuit[j].Id == DataManager._Instance.improve[i].EqId)
                                        {
                                            if (UiManager._Instance.playerdata.AcctonSuit[j].Lv <= 1)
                                            {
                                                break;
                                            }
                                            UiManager._Instance.playerdata.AcctonSuit[j].Lv--;
                                            Eqlv = UiManager._Instance.playerdata.AcctonSuit[j].Lv;
                                            break;
                                        }
                                    }
                                }
                                else//装备
                                {
                                    for (int j = 0; j < UiManager._Instance.playerdata.AcctonBack.Count; j++)
                                    {
                                        if (UiManager._Instance.playerdata.AcctonBack[j].Id == DataManager._Instance.improve[i].EqId)
                                        {
                                            if (UiManager._Instance.playerdata.AcctonBack[j].Lv <= 1)
                                            {
                                                break;
                                            }
                                            UiManager._Instance.playerdata.AcctonBack[j].Lv--;
                                            Eqlv = UiManager._Instance.playerdata.AcctonBack[j].Lv;
                                            break;
                                        }
                                    }
                                }
                                Debug.Log("强化失败");
                                break;
                            }
                        }
                        else
                        {
                            Debug.Log("当前强化已满级");
                            return;
                        }
                    }
                    else
                    {
                        Debug.Log("材料不够");
                        return;
                    }
                }
                else
                {
                    // Rows whose InNum is not 1 to 4 need no props. No flag is checked, and only
                    // gold and PlayerPower are spent before the roll.
                    if (DataManager._Instance.improve[i].Rate > 0)
                    {
                        //消耗货币
                        UiManager._Instance.playerdata.AcctonArchive[0].Gold -= DataManager._Instance.improve[i].Gold;//消耗金币
                        UiManager._Instance.playerdata.AcctonArchive[0].PlayerPower -= DataManager._Instance.improve[i].Ep;//和耗体力

                        //算概率
                        UnityEngine.Random.InitState((int)(DateTime.Now.Ticks));
                        // Same roll; since no props are spent, a failure loses only gold and
                        // PlayerPower.
                        if (UnityEngine.Random.Range(1, 101) <= DataManager._Instance.improve[i].Rate)
                        {
                            //强化成功
                            if (type == 1)//武器
                            {
                                for (int j = 0; j < UiManager._Instance.playerdata.AcctonWeapon.Count; j++)
                                {
                                    if (UiManager._Instance.playerdata.AcctonWeapon[j].Id == DataManager._Instance.improve[i].EqId)
                                    {
                                        UiManager._Instance.playerdata.AcctonWeapon[j].Lv++;
                                        Eqlv = UiManager._Instance.playerdata.AcctonWeapon[j].Lv;
                                        break;
                                    }
                                }
                            }
                            else if (type == 2)//服装
                            {
                                for (int j = 0; j < UiManager._Instance.playerdata.AcctonSuit.Count; j++)
                                {
                                    if (UiManager._Instance.playerdata.AcctonSuit[j].Id == DataManager._Instance.improve[i].EqId)
                                    {
                                        UiManager._Instance.playerdata.AcctonSuit[j].Lv++;
                                        Eqlv = UiManager._Instance.playerdata.AcctonSuit[j].Lv;
                                        break;
                                    }
                                }
                            }
                            else//装备
                            {
                                for (int j = 0; j < UiManager._Instance.playerdata.AcctonBack.Count; j++)
                                {
                                    if (UiManager._Instance.playerdata.AcctonBack[j].Id == DataManager._Instance.improve[i].EqId)
                                    {
                                        UiManager._Instance.playerdata.AcctonBack[j].Lv++;
                                        Eqlv = UiManager._Instance.playerdata.AcctonBack[j].Lv;
                                        break;
                                    }
                                }
                            }
                            // Break after success, so the new Eqlv is not matched again within
                            // this call.
                            break;
                        }
                        else
                        {
                            //强化失败
                            if (type == 1)//武器
                            {
                                for (int j = 0; j < UiManager._Instance.playerdata.AcctonWeapon.Count; j++)
                                {
                                    if (UiManager._Instance.playerdata.AcctonWeapon[j].Id == DataManager._Instance.improve[i].EqId)
                                    {
                                        // Same floor at Lv 1 for failures on rows without props.
                                        if (UiManager._Instance.playerdata.AcctonWeapon[j].Lv <= 1)
                                        {
                                            break;
                                        }
                                        UiManager._Instance.playerdata.AcctonWeapon[j].Lv--;
                                        Eqlv = UiManager._Instance.playerdata.AcctonWeapon[j].Lv;
                                        break;
                                    }
                                }
                            }
                            else if (type == 2)//服装
                            {
                                for (int j = 0; j < UiManager._Instance.playerdata.AcctonSuit.Count; j++)
                                {
                                    if (UiManager._Instance.playerdata.AcctonSuit[j].Id == DataManager._Instance.improve[i].EqId)
                                    {
                                        if (UiManager._Instance.playerdata.AcctonSuit[j].Lv <= 1)
                                        {
                                            break;
                                        }
                                        UiManager._Instance.playerdata.AcctonSuit[j].Lv--;
                                        Eqlv = UiManager._Instance.playerdata.AcctonSuit[j].Lv;
                                        break;
                                    }
                                }
                            }
                            else//装备
                            {
                                for (int j = 0; j < UiManager._Instance.playerdata.AcctonBack.Count; j++)
                                {
                                    if (UiManager._Instance.playerdata.AcctonBack[j].Id == DataManager._Instance.improve[i].EqId)
                                    {
                                        if (UiManager._Instance.playerdata.AcctonBack[j].Lv <= 1)
                                        {
                                            break;
                                        }
                                        UiManager._Instance.playerdata.AcctonBack[j].Lv--;
                                        Eqlv = UiManager._Instance.playerdata.AcctonBack[j].Lv;
                                        break;
                                    }
                                }
                            }
                            Debug.Log("强化失败");
                            // Break after failure ends the scan.
                            break;
                        }
                    }
                    else
                    {
                        // Rate not above zero on a row without props: nothing is spent and the
                        // panel is not redrawn.
                        Debug.Log("当前强化已满级");
                        return;
                    }
                }
            }
        }
        // Runs after any attempt that ended in a break, and also when no row matched id and Eqlv.
        // The early returns above skip it.
        RefreshGo();
    }
    /// <summary>
    /// Redraws the panel after an attempt by looking up the row for the stored id and the updated
    /// Eqlv. A positive Rate means another attempt is possible, so the normal view is rebuilt;
    /// otherwise StrongShow draws the end view. If no row matches, nothing is redrawn and the
    /// previous view, including its flags, stays.
    /// </summary>
    public void RefreshGo()//强化成功和不成功的刷新构造
    {
        for (int i = 0; i < DataManager._Instance.improve.Count; i++)
        {
            if (DataManager._Instance.improve[i].EqId == id && DataManager._Instance.improve[i].Lv == Eqlv)
            {
                if (DataManager._Instance.improve[i].Rate > 0)
                {
                    // PresentClear inside PresentRefresh resets the flags, so the pack is checked
                    // again after the props just spent. For example, a weapon that went from Lv 2
                    // to 3 is redrawn with the Lv 3 row and a Lv 4 preview.
                    PresentRefresh(type, id, Eqlv, EqIcon);
                    return;
                }
                else
                {
                    // When the reached level's Rate is zero or less, the item goes to StrongShow
                    // with the same id, level and icon.
                    StrongShow(Eqlv,id,EqIcon);
                    return;
                }
            }
        }

    }
    /// <summary>
    /// Draws the end view for an item: the Equip image, the attribute of the row for lv in
    /// AddDataText, and lv tiered stars in StarContent. It stores id, Eqlv and EqIcon but leaves
    /// type as it was.
    /// </summary>
    public void StrongShow(int lv,int EqID,int Icon)
    {
        Debug.Log("强化满了");
        id = EqID;
        Eqlv = lv;
        EqIcon = Icon;
        //展示
        StarClear();
        // The image is set from Icon before any row lookup, so it changes even when no row exists
        // for EqID and lv.
        IntensifyPanelmanager.IntensifyPanelview.Equip.GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(Icon);
        // The first row matching EqID and lv supplies the attribute text; the return after
        // StarShow stops at that match.
        for (int i = 0; i < DataManager._Instance.improve.Count; i++)
        {
            if (DataManager._Instance.improve[i].EqId == EqID && DataManager._Instance.improve[i].Lv == lv)
            {
                IntensifyPanelmanager.IntensifyPanelview.AddDataText.text = "";
                // AddDataText is built the same way as NumberVealue in PresentRefresh: the
                // AbiTypeName text for AtId, a colon, then AtNum.
                IntensifyPanelmanager.IntensifyPanelview.AddDataText.text = Tools.StrHin(Tools.AbiTypeName(DataManager._Instance.improve[i].AtId)) + ":" + DataManager._Instance.improve[i].AtNum;
                // Stars for lv go into StarContent, which StarClear emptied above. With lv 10 that
                // is three stars each of tiers 1 to 3 and one star of tier 4.
                StarShow(lv);
                return;
            }
        }
    }


}
