/*
 * Drives a backpack panel with two slot grids: the main grid under Content and an optional pet
 * grid under Pet_Prop, both built from the player's saved data. Refresh rebuilds the empty slot
 * cells, and RefreshTwo fills them with item icons, counts and the two shortcut icons. Most
 * actions change the saved data through Tools, then call Cancel followed by RefreshTwo to wipe and
 * redraw the icons. The selection is shared state: Xuan holds the selected slot as a 1-based
 * index, with 0 meaning none, and Type names its grid, 1 for the main grid and 3 for the pet grid.
 * Init must run first, since every method reaches the view through the manager it caches and the
 * slot loops are bounded by the counts it reads.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Xuan and Type are read together: Xuan - 1 is the child index of the selected slot in the grid
/// that Type picks. That slot's first child is its item icon, and the icon's "Image" child is the
/// highlight.
/// </summary>
public class PackPanelCtrl : MonoBehaviour
{
    /// <summary>
    /// 主控制器
    /// </summary>
    public PackPanelManager PackPanelmanager;

    /// <summary>
    /// 道具编号
    /// </summary>
    public int Number;

    /// <summary>
    /// 选定道具编号
    /// </summary>
    public int Xuan;

    /// <summary>
    /// 选定道具类型
    /// </summary>
    public int Type;

    /// <summary>
    /// 当前背包格子数
    /// </summary>
    public int NowPackNum;

    /// <summary>
    /// 当前宠物背包格子数
    /// </summary>
    public int NowPetNum;

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        // Caches the manager on the same GameObject; all view access below goes through it.
        PackPanelmanager = this.gameObject.GetComponent<PackPanelManager>();
        
        // Slot counts are read once here, so NowPackNum and NowPetNum keep these values until
        // GetGridNum runs again, even if the saved grid sizes change.
        GetGridNum();
    }

    /// <summary>
    /// 获取格子数量
    /// </summary>
    public void GetGridNum()
    {
        // Finds the account entry whose Id matches AcctonDataId and reads the first archive's slot
        // counts. If no entry matches, both counts keep their previous values, which are 0 before
        // the first call.
        for (int i = 0; i < DataManager._Instance.Curret.AcctonData.Count; i++)
        {
            if (DataManager._Instance.Curret.AcctonData[i].Id == DataManager._Instance.Curret.AcctonDataId)
            {
                NowPackNum = DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].GridNumber;
                NowPetNum = DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].Petgrid;
                break;
            }
        }
    }

    /// <summary>
    ///返回
    /// </summary>
    public void Back()
    {
        // The selected slot is expected to hold an item here, because its first child is taken as
        // the icon whose highlight is switched off.
        if (Xuan > 0)
        {
            if (Type == 1)
            {
                PackPanelmanager.PackPanelview.Content.transform.GetChild(Xuan - 1).GetChild(0).transform.Find("Image").gameObject.SetActive(false);
            }
            else if (Type == 3)
            {
                PackPanelmanager.PackPanelview.Pet_Prop.transform.GetChild(Xuan - 1).GetChild(0).transform.Find("Image").gameObject.SetActive(false);
            }
            // Closes the prop show panel that goes with the selection before the selection is
            // dropped.
            UiManager._Instance.PropShowPanelManager.PropShowPanelctrl.Back();
            Xuan = 0;
        }
        // An open box panel is closed along with the backpack and its flag reset, so UiManager no
        // longer reports it open afterwards.
        if (UiManager._Instance.BoxOpen)
        {
            UiManager._Instance.BoxPanelManager.BoxPanelctrl.Back();
            UiManager._Instance.BoxOpen = false;
        }
        
        // PackFull on the main panel runs on every close, before the panel is hidden and PackOpen
        // is cleared.
        UiManager._Instance.MainPanelManager.MainPanelctrl.PackFull();
        this.gameObject.SetActive(false);
        UiManager._Instance.PackOpen = false;
    }

    /// <summary>
    /// 刷新页面
    /// </summary>
    public void Refresh()
    {
        // Old cells are destroyed and Type and Xuan reset before new cells are made, so a rebuild
        // always starts with nothing selected.
        ShanChu();
        // The pet grid exists only when the archive grants pet slots; with Petgrid at 0 its
        // container is hidden and no pet cells are made.
        if(UiManager._Instance.playerdata.AcctonArchive[0].Petgrid > 0)
        {
            PackPanelmanager.PackPanelview.PetPack.gameObject.SetActive(true);
            // One pet cell is made per granted pet slot, so Petgrid 4 gives children 0 to 3 under
            // Pet_Prop.
            for (int i = 0; i < UiManager._Instance.playerdata.AcctonArchive[0].Petgrid; i++)
            {
                //实例化
                GameObject go = GameObject.Instantiate(PackPanelmanager.PackPanelview.Grid, PackPanelmanager.PackPanelview.Pet_Prop.transform) as GameObject;

                // Cells are named by 0-based index and tagged "Grid"; GridItem gets the same index
                // and grid type 3, matching the Type value used for pet selections.
                go.name = "Grid" + i;
                go.transform.name = "Grid" + i;
                go.tag = "Grid";
                go.transform.GetComponent<GridItem>().Id = i;
                go.transform.GetComponent<GridItem>().Type = 3;
            }
        }
        else
        {
            PackPanelmanager.PackPanelview.PetPack.gameObject.SetActive(false);
        }
        //根据背包上限生成格子
        int num = UiManager._Instance.MaxPackNum;
        // The main grid always shows MaxPackNum cells: the first GridNumber are usable and the
        // rest are lock buttons. For example, with MaxPackNum 30 and GridNumber 20, indexes 0 to
        // 19 become grid cells and 20 to 29 become locks.
        for (int i = 0; i < num; i++)
        {
            if (i + 1 > UiManager._Instance.playerdata.AcctonArchive[0].GridNumber)
            {
                // Lock buttons come from the "LockBtn" resource and store the 1-based slot number
                // in LockBtnItem.str, so index 20 gets 21.
                GameObject go = Instantiate(Resources.Load("LockBtn"), PackPanelmanager.PackPanelview.Content.transform) as GameObject;
                go.name = "Lock";
                go.AddComponent<LockBtnItem>();
                go.GetComponent<LockBtnItem>().str = i + 1;
                continue;
            }
            else
            {
                //实例化
                GameObject go = GameObject.Instantiate(PackPanelmanager.PackPanelview.Grid, PackPanelmanager.PackPanelview.Content.transform) as GameObject;
                
                // Usable cells get their 0-based index and grid type 1, matching the Type value
                // for main-grid selections.
                go.name = "Grid" + i;
                go.transform.name = "Grid" + i;
                go.tag = "Grid";
                go.transform.GetComponent<GridItem>().Id = i;
                go.transform.GetComponent<GridItem>().Type = 1;
            }
           
        }
       
    }

    /// <summary>
    /// 清除
    /// </summary>
    public void ShanChu()
    {
        // Resets the selection together with the cells, since Xuan would otherwise point at slots
        // being destroyed.
        Type = 0;
        Xuan = 0;
        // Every child of Content is destroyed, lock buttons included; the pet container is cleared
        // only when pet slots exist.
        for (int i = 0; i < PackPanelmanager.PackPanelview.Content.transform.childCount; i++)
        {
            Destroy(PackPanelmanager.PackPanelview.Content.transform.GetChild(i).gameObject);
        }
        if(UiManager._Instance.playerdata.AcctonArchive[0].Petgrid > 0)
        {
            for (int i = 0; i < PackPanelmanager.PackPanelview.Pet_Prop.transform.childCount; i++)
            {
                Destroy(PackPanelmanager.PackPanelview.Pet_Prop.transform.GetChild(i).gameObject);
            }
        }
    }

    /// <summary>
    /// 刷新2
    /// </summary>
    public void RefreshTwo()
    {
        // Pet items are placed before main items. Each saved entry's Number is its 1-based slot,
        // so Number 3 lands in child 2 of Pet_Prop. Refresh creates Petgrid cells, so Numbers from
        // 1 to Petgrid have a slot.
        if(UiManager._Instance.playerdata.AcctonArchive[0].Petgrid > 0)
        {
            for (int i = 0; i < UiManager._Instance.playerdata.petGrid.Count; i++)
            {
                //实例化一个道具Item
                var obj = GameObject.Instantiate(PackPanelmanager.PackPanelview.PackPanelItem);
                //找到该图标对应的格子
                int num = UiManager._Instance.playerdata.petGrid[i].Number - 1;
                //将图标设置为格子的子物体
                obj.transform.SetParent(PackPanelmanager.PackPanelview.Pet_Prop.transform.GetChild(num).transform);
                //保持坐标一致
                obj.transform.position = obj.transform.parent.transform.position;
                //设置数量
                obj.transform.Find("Quantity").GetComponent<UnityEngine.UI.Text>().text = UiManager._Instance.playerdata.petGrid[i].Quantity.ToString();
                //添加标签
                obj.tag = "PetItem";
                //将ID传入道具Item
                obj.GetComponent<PackPanelItem>().str = UiManager._Instance.playerdata.petGrid[i].Id;
                // Num keeps the 0-based slot and Their the grid type 3; iskia is set only for pet
                // items.
                obj.GetComponent<PackPanelItem>().Num = num;
                obj.GetComponent<PackPanelItem>().Their = 3;
                obj.GetComponent<PackPanelItem>().iskia = true;
                //设置比例
                obj.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
                //赋值icon
                for (int iconnum = 0; iconnum < DataManager._Instance.prop.Count; iconnum++)
                {
                    // The icon is taken from the first prop table entry with the same Id; with no
                    // match, the prefab's own sprite stays.
                    if (DataManager._Instance.prop[iconnum].Id == UiManager._Instance.playerdata.petGrid[i].Id)
                    {
                        obj.GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(DataManager._Instance.prop[iconnum].IconId);
                        break;
                    }
                }
                // The highlight is shown only for the item in the currently selected pet slot, so
                // the selection survives a redraw: with Type 3 and Xuan 4, only the item with Num
                // 3 is lit.
                if(Type == 3)
                {
                    if(obj.GetComponent<PackPanelItem>().Num + 1 == Xuan)
                    {
                        obj.transform.Find("Image").gameObject.SetActive(true);
                    }
                    else
                    {
                        obj.transform.Find("Image").gameObject.SetActive(false);
                    }
                }
                else
                {
                    obj.transform.Find("Image").gameObject.SetActive(false);
                }
            }
        }
        // Main items follow the same pattern, with Num in AcctonProp counted from 1, so Num 1 goes
        // to child 0 of Content.
        for (int i = 0; i < UiManager._Instance.playerdata.AcctonProp.Count; i++)
        {
            //找到该图标对应的格子
            int num = UiManager._Instance.playerdata.AcctonProp[i].Num - 1;
            //实例化一个道具Item
            var obj = GameObject.Instantiate(PackPanelmanager.PackPanelview.PackPanelItem);
            //将ID传入道具Item
            obj.GetComponent<PackPanelItem>().str = UiManager._Instance.playerdata.AcctonProp[i].Id;
            obj.GetComponent<PackPanelItem>().Num = num;
            // Their 1 marks a main-grid item; iskia is not set here.
            obj.GetComponent<PackPanelItem>().Their = 1;
            //将图标设置为格子的子物体
            obj.transform.SetParent(PackPanelmanager.PackPanelview.Content.transform.GetChild(num).transform);
            //保持坐标一致
            obj.transform.position = obj.transform.parent.transform.position;
            //设置数量
            obj.transform.Find("Quantity").GetComponent<UnityEngine.UI.Text>().text = UiManager._Instance.playerdata.AcctonProp[i].Quantity.ToString();
            //给道具Item对象命名
            obj.name = "PackItem" ;
            //添加标签
            obj.tag = "PackItem";
            //设置比例
            obj.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
            // Same highlight rule as the pet grid, keyed on Type 1.
            if (Type == 1)
            {
                if(obj.GetComponent<PackPanelItem>().Num + 1 == Xuan)
                {
                    obj.transform.Find("Image").gameObject.SetActive(true);
                }
                else
                {
                    obj.transform.Find("Image").gameObject.SetActive(false);
                }
            }
            else
            {
                obj.transform.Find("Image").gameObject.SetActive(false);
            }
            //赋值icon
            for (int iconnum = 0; iconnum < DataManager._Instance.prop.Count; iconnum++)
            {
                // Icons use the same first-match lookup in the prop table as pet items.
                if (DataManager._Instance.prop[iconnum].Id == UiManager._Instance.playerdata.AcctonProp[i].Id)
                {
                    obj.GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(DataManager._Instance.prop[iconnum].IconId);
                    break;
                }
            }
        }

        //快捷栏A赋值
        if(UiManager._Instance.playerdata.AcctonArchive[0].ShortcutA == 0)
        {
            // A ShortcutA of 0 means the shortcut is empty; its image is cleared and made
            // transparent rather than hidden.
            PackPanelmanager.PackPanelview.ShortcutA.GetComponent<Image>().sprite = null;
            PackPanelmanager.PackPanelview.ShortcutA.GetComponent<Image>().color = Color.clear;
        }
        else
        {
            // A set shortcut keeps its icon only while Tools.PropNum gives more than 0 for that
            // id. Otherwise the saved shortcut is reset to 0, so this redraw can also change saved
            // data.
            if(Tools.PropNum(UiManager._Instance.playerdata.AcctonArchive[0].ShortcutA) > 0)
            {
                for (int iconnum = 0; iconnum < DataManager._Instance.prop.Count; iconnum++)
                {
                    if (DataManager._Instance.prop[iconnum].Id == UiManager._Instance.playerdata.AcctonArchive[0].ShortcutA)
                    {
                        PackPanelmanager.PackPanelview.ShortcutA.GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(DataManager._Instance.prop[iconnum].IconId);
                        PackPanelmanager.PackPanelview.ShortcutA.GetComponent<Image>().color = Color.white;
                        break;
                    }
                }
            }
            else
            {
                UiManager._Instance.playerdata.AcctonArchive[0].ShortcutA = 0;
                PackPanelmanager.PackPanelview.ShortcutA.GetComponent<Image>().sprite = null;
                PackPanelmanager.PackPanelview.ShortcutA.GetComponent<Image>().color = Color.clear;
            }
        }
        //快捷栏B赋值
        if(UiManager._Instance.playerdata.AcctonArchive[0].ShortcutB < 0)
        {
            // A negative ShortcutB shows ProB and leaves the B image untouched; from 0 upward,
            // ProB is hidden and B follows the same rules as A.
            PackPanelmanager.PackPanelview.ProB.gameObject.SetActive(true);
        }
        else
        {
            PackPanelmanager.PackPanelview.ProB.gameObject.SetActive(false);
            if (UiManager._Instance.playerdata.AcctonArchive[0].ShortcutB == 0)
            {
                PackPanelmanager.PackPanelview.ShortcutB.GetComponent<Image>().sprite = null;
                PackPanelmanager.PackPanelview.ShortcutB.GetComponent<Image>().color = Color.clear;
            }
            else
            {
                if(Tools.PropNum(UiManager._Instance.playerdata.AcctonArchive[0].ShortcutB) > 0)
                {
                    for (int iconnum = 0; iconnum < DataManager._Instance.prop.Count; iconnum++)
                    {
                        if (DataManager._Instance.prop[iconnum].Id == UiManager._Instance.playerdata.AcctonArchive[0].ShortcutB)
                        {
                            PackPanelmanager.PackPanelview.ShortcutB.GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(DataManager._Instance.prop[iconnum].IconId);
                            PackPanelmanager.PackPanelview.ShortcutB.GetComponent<Image>().color = Color.white;
                            break;
                        }
                    }
                }
                else
                {
                    UiManager._Instance.playerdata.AcctonArchive[0].ShortcutB = 0;
                    PackPanelmanager.PackPanelview.ShortcutB.GetComponent<Image>().sprite = null;
                    PackPanelmanager.PackPanelview.ShortcutB.GetComponent<Image>().color = Color.clear;
                    
                }
                
            }
        }    
    }

    /// <summary>
    /// 取消
    /// </summary>
    public void Cancel()
    {
        // Removes only item icons, the first child of each slot, and hides PackImage. Slot cells
        // and lock buttons stay, so RefreshTwo can fill them again.
        UiManager._Instance.PackPanelManager.PackPanelview.PackImage.gameObject.SetActive(false);
        // Only the first NowPackNum slots are visited; these are the usable cells, since Refresh
        // places locks after them.
        for (int i = 0; i < NowPackNum; i++)
        {
            if(PackPanelmanager.PackPanelview.Content.transform.GetChild(i).childCount > 0)
            {
                Destroy(PackPanelmanager.PackPanelview.Content.transform.GetChild(i).GetChild(0).gameObject);
            }
            
        }
        if(UiManager._Instance.playerdata.AcctonArchive[0].Petgrid > 0)
        {
            for (int i = 0; i < NowPetNum; i++)
            {
                if(PackPanelmanager.PackPanelview.Pet_Prop.transform.GetChild(i).childCount > 0)
                {
                    Destroy(PackPanelmanager.PackPanelview.Pet_Prop.transform.GetChild(i).GetChild(0).gameObject);
                }
            }
        }
        
    }

    /// <summary>
    /// 选中道具
    /// </summary>
    public void ExpurgatePlayer(int str)
    {
        // str is the 0-based index of the clicked slot. Type must already be set by the caller to
        // the grid the click came from, since this method only reads it.
        if(Type == 1)
        {
            for (int i = 0; i < NowPackNum; i++)
            {
                if (i == str)
                {
                    // Clicking a highlighted item unselects it and clicking an unhighlighted one
                    // selects it; the clicked slot is expected to hold an item.
                    if (PackPanelmanager.PackPanelview.Content.transform.GetChild(i).GetChild(0).transform.Find("Image").gameObject.activeSelf == false)
                    {
                        PackPanelmanager.PackPanelview.Content.transform.GetChild(i).GetChild(0).transform.Find("Image").gameObject.SetActive(true);
                        // Stores the slot 1-based, so slot index 4 becomes Xuan 5, and passes the
                        // item's id to Tools.ShowProp.
                        Xuan = i + 1;
                        Tools.ShowProp(PackPanelmanager.PackPanelview.Content.transform.GetChild(i).GetChild(0).GetComponent<PackPanelItem>().str);
                    }
                    else
                    {
                        PackPanelmanager.PackPanelview.Content.transform.GetChild(i).GetChild(0).transform.Find("Image").gameObject.SetActive(false);
                        Xuan = 0;
                        UiManager._Instance.PropShowPanelManager.PropShowPanelctrl.Back();
                    }

                }
                else
                {
                    // All other filled main slots lose their highlight, so at most one item in the
                    // grid stays lit.
                    if(PackPanelmanager.PackPanelview.Content.transform.GetChild(i).childCount > 0)
                    {
                        PackPanelmanager.PackPanelview.Content.transform.GetChild(i).GetChild(0).transform.Find("Image").gameObject.SetActive(false);
                    }
                }

            }
            // Pet grid highlights are cleared so that the main-grid selection is the only one
            // shown; this check uses the archive's Pet value, not Petgrid.
            if(UiManager._Instance.playerdata.AcctonArchive[0].Pet > 0)
            {
                for (int i = 0; i < PackPanelmanager.PackPanelview.Pet_Prop.transform.childCount; i++)
                {
                    if (PackPanelmanager.PackPanelview.Pet_Prop.transform.GetChild(i).childCount > 0)
                    {
                        PackPanelmanager.PackPanelview.Pet_Prop.transform.GetChild(i).GetChild(0).transform.Find("Image").gameObject.SetActive(false);
                    }
                }
            }
        }
        else if(Type == 3)
        {
            for (int i = 0; i < PackPanelmanager.PackPanelview.Pet_Prop.transform.childCount; i++)
            {
                if (i == str)
                {
                    if (PackPanelmanager.PackPanelview.Pet_Prop.transform.GetChild(i).GetChild(0).transform.Find("Image").gameObject.activeSelf == false)
                    {
                        PackPanelmanager.PackPanelview.Pet_Prop.transform.GetChild(i).GetChild(0).transform.Find("Image").gameObject.SetActive(true);
                        Xuan = i + 1;
                        Tools.ShowProp(PackPanelmanager.PackPanelview.Pet_Prop.transform.GetChild(i).GetChild(0).GetComponent<PackPanelItem>().str);
                    }
                    else
                    {
                        PackPanelmanager.PackPanelview.Pet_Prop.transform.GetChild(i).GetChild(0).transform.Find("Image").gameObject.SetActive(false);
                        Xuan = 0;
                        UiManager._Instance.PropShowPanelManager.PropShowPanelctrl.Back();
                    }

                }
                else
                {
                    if (PackPanelmanager.PackPanelview.Pet_Prop.transform.GetChild(i).childCount > 0)
                    {
                        PackPanelmanager.PackPanelview.Pet_Prop.transform.GetChild(i).GetChild(0).transform.Find("Image").gameObject.SetActive(false);
                    }
                }
            }
            // Likewise, a pet selection clears every main-grid highlight.
            for (int i = 0; i < NowPackNum; i++)
            {
                if (PackPanelmanager.PackPanelview.Content.transform.GetChild(i).childCount > 0)
                {
                    PackPanelmanager.PackPanelview.Content.transform.GetChild(i).GetChild(0).transform.Find("Image").gameObject.SetActive(false);
                }
            }
        }


    }

    /// <summary>
    /// 取消按钮
    /// </summary>
    public void CancelBtn()
    {
        // Removes the selected item: its icon object is destroyed and Tools gets the 1-based slot
        // in Xuan to update the saved data.
        if(Xuan > 0)
        {
            if (Type == 1)
            {
                Destroy(PackPanelmanager.PackPanelview.Content.transform.GetChild(Xuan - 1).GetChild(0).gameObject);
                Tools.CancelPlayer(Xuan);
                UiManager._Instance.PropShowPanelManager.PropShowPanelctrl.Back();
                Xuan = 0;
            }
            else if (Type == 3)
            {
                Destroy(PackPanelmanager.PackPanelview.Pet_Prop.transform.GetChild(Xuan - 1).GetChild(0).gameObject);
                Tools.CancelPetPlayer(Xuan);
                UiManager._Instance.PropShowPanelManager.PropShowPanelctrl.Back();
                Xuan = 0;
            }
        }
        // The redraw happens even with nothing selected, and the main panel is refreshed last so
        // it shows the changed data.
        UiManager._Instance.PackPanelManager.PackPanelctrl.Cancel();
        UiManager._Instance.PackPanelManager.PackPanelctrl.RefreshTwo();
        //刷新主页面
        UiManager._Instance.MainPanelManager.MainPanelctrl.Refresh();
    }
    /// <summary>
    /// 分解
    /// </summary>
    public void Resolution()
    {
        // Does nothing without a selection.
        if(Xuan == 0)
        {
            return;
        }

        if(Type == 1)
        {
            // Works on the current account's data in DataManager; when its item count already
            // reaches NowPackNum the grid is full and nothing happens.
            for (int u = 0; u < DataManager._Instance.Curret.AcctonData.Count; u++)
            {
                if (DataManager._Instance.Curret.AcctonData[u].Id == DataManager._Instance.Curret.AcctonDataId)
                {
                    int num = NowPackNum;
                    if (DataManager._Instance.Curret.AcctonData[u].AcctonProp.Count >= num)
                    {
                        break;
                    }
                    // With an empty AcctonProp this scan never runs and nothing is resolved.
                    for (int i = 0; i < DataManager._Instance.Curret.AcctonData[u].AcctonProp.Count; i++)
                    {
                        for (int y = 0; y < NowPackNum; y++)
                        {
                            // The first slot with no item child is taken as the free target.
                            // Tools.ResolutionPlayer gets the 1-based selected slot and that
                            // 0-based free slot, for example Xuan 3 for an item in child 2 and y 7
                            // for a free child 7.
                            if (PackPanelmanager.PackPanelview.Content.transform.GetChild(y).transform.childCount < 1)
                            {
                                Tools.ResolutionPlayer(Xuan, y);
                                UiManager._Instance.PackPanelManager.PackPanelctrl.Cancel();
                                UiManager._Instance.PackPanelManager.PackPanelctrl.RefreshTwo();
                                // After the redraw, the main panel is told when Tools.PackFullMax
                                // reports the grid full.
                                if (Tools.PackFullMax())
                                {
                                    //玩家满容量
                                    UiManager._Instance.MainPanelManager.MainPanelctrl.PackFull();
                                }
                                // The first free slot ends the method, so only one resolution runs
                                // per call.
                                return;
                            }
                        }

                    }
                    break;
                }
            }
            return;
        }
        else if(Type == 3)
        {
            // The pet branch mirrors the main one, using petGrid, NowPetNum and
            // Tools.ResolutionPet, with no full-grid check afterwards.
            for (int i = 0; i < DataManager._Instance.Curret.AcctonData.Count; i++)
            {
                if (DataManager._Instance.Curret.AcctonData[i].Id == DataManager._Instance.Curret.AcctonDataId)
                {
                    int num = NowPetNum;
                    if (DataManager._Instance.Curret.AcctonData[i].petGrid.Count >= num)
                    {
                        break;
                    }
                    for (int x = 0; x < DataManager._Instance.Curret.AcctonData[i].petGrid.Count; x++)
                    {
                        for (int y = 0; y < NowPetNum; y++)
                        {
                            if (PackPanelmanager.PackPanelview.Pet_Prop.transform.GetChild(y).transform.childCount < 1)
                            {
                                
                                Tools.ResolutionPet(Xuan, y);
                                UiManager._Instance.PackPanelManager.PackPanelctrl.Cancel();
                                UiManager._Instance.PackPanelManager.PackPanelctrl.RefreshTwo();
                                return;
                            }
                        }

                    }
                    break;
                }
            }
            
        }
        
    }

    /// <summary>
    /// 整理
    /// </summary>
    public void Tidy()
    {
        // Drops the selection before reordering, since slot positions change and Xuan would then
        // point at a different item.
        if (Xuan > 0)
        {
            UiManager._Instance.PropShowPanelManager.PropShowPanelctrl.Back();
            Xuan = 0;
        }
        // num counts stacks merged down to 0; that many removal passes run after merging.
        int num = 0;
        for (int i = 0; i < UiManager._Instance.playerdata.AcctonProp.Count; i++)
        {
            //获取最大数
            int MaxQTY = 0;
            for (int x = 0; x < DataManager._Instance.prop.Count; x++)
            {
                if (DataManager._Instance.prop[x].Id == UiManager._Instance.playerdata.AcctonProp[i].Id)
                {
                    // A stack's cap is the prop's MaxQTY plus the archive's MaxPile. An id missing
                    // from the prop table leaves the cap at 0, so its stacks are never merged.
                    MaxQTY = DataManager._Instance.prop[x].MaxQTY + UiManager._Instance.playerdata.AcctonArchive[0].MaxPile;
                    break;
                }
            }
            if (UiManager._Instance.playerdata.AcctonProp[i].Quantity < MaxQTY)
            {
                // Later stacks with the same id that are below the cap and above 0 are poured into
                // stack i. Example with cap 10 and stacks 4, 3, 8: stack 0 takes the 3 to reach 7,
                // then takes 3 of the 8 to reach 10, leaving 5 behind and stopping.
                for (int y = i + 1; y < UiManager._Instance.playerdata.AcctonProp.Count; y++)
                {
                    if (UiManager._Instance.playerdata.AcctonProp[y].Id == UiManager._Instance.playerdata.AcctonProp[i].Id && UiManager._Instance.playerdata.AcctonProp[y].Quantity < MaxQTY && UiManager._Instance.playerdata.AcctonProp[y].Quantity > 0)
                    {
                        //在子数组不为满
                        int num1 = UiManager._Instance.playerdata.AcctonProp[y].Quantity + UiManager._Instance.playerdata.AcctonProp[i].Quantity;
                        // Overflow fills stack i to the cap, leaves the rest in stack y and stops,
                        // since i is full; otherwise y becomes 0 and the scan continues.
                        if (num1 > MaxQTY)
                        {
                            //数量超过
                            UiManager._Instance.playerdata.AcctonProp[i].Quantity = MaxQTY;
                            UiManager._Instance.playerdata.AcctonProp[y].Quantity = num1 - MaxQTY;
                            break;
                        }
                        else
                        {
                            // Stack i may itself be 0 here after an earlier merge. In the example,
                            // stack 1 at 0 takes the 5 and stack 2 drops to 0, giving num 2.
                            UiManager._Instance.playerdata.AcctonProp[i].Quantity = num1;
                            UiManager._Instance.playerdata.AcctonProp[y].Quantity = 0;
                            num++;
                        }
                    }
                }
            }
        }
        // Each pass removes the first stack at 0, and passes that find none do nothing, so in the
        // example the result is stacks of 10 and 5.
        for (int i = 0; i < num; i++)
        {
            for (int y = 0; y < UiManager._Instance.playerdata.AcctonProp.Count; y++)
            {
                if (UiManager._Instance.playerdata.AcctonProp[y].Quantity == 0)
                {
                    UiManager._Instance.playerdata.AcctonProp.Remove(UiManager._Instance.playerdata.AcctonProp[y]);
                    break;
                }
            }
        }
        // Renumbers the stacks into slots 1 to n in list order, closing gaps left by removed
        // stacks.
        for (int i = 0; i < UiManager._Instance.playerdata.AcctonProp.Count; i++)
        {
            UiManager._Instance.playerdata.AcctonProp[i].Num = i + 1;
        }
        //开始排序
        for (int i = 0; i < UiManager._Instance.playerdata.AcctonProp.Count - 1; i++)
        {
            // Sorts by ascending Id, swapping both the entries and their Num values, so each
            // entry's Num stays equal to its list position plus 1.
            for (int y = i + 1; y < UiManager._Instance.playerdata.AcctonProp.Count; y++)
            {
                if (UiManager._Instance.playerdata.AcctonProp[i].Id > UiManager._Instance.playerdata.AcctonProp[y].Id)
                {
                    int temp = UiManager._Instance.playerdata.AcctonProp[y].Num;
                    UiManager._Instance.playerdata.AcctonProp[y].Num = UiManager._Instance.playerdata.AcctonProp[i].Num;
                    UiManager._Instance.playerdata.AcctonProp[i].Num = temp;
                    var tempProp = UiManager._Instance.playerdata.AcctonProp[y];
                    UiManager._Instance.playerdata.AcctonProp[y] = UiManager._Instance.playerdata.AcctonProp[i];
                    UiManager._Instance.playerdata.AcctonProp[i] = tempProp;
                }

            }
        }

        //数组都排查完毕 刷新包裹页面
        UiManager._Instance.PackPanelManager.PackPanelctrl.Cancel();
        UiManager._Instance.PackPanelManager.PackPanelctrl.RefreshTwo();
    }

    /// <summary>
    /// 使用
    /// </summary>
    public void Use()
    {
        // Nothing happens without a selection.
        if(Xuan > 0)
        {
            if (Type == 1)
            {
                int num = NowPackNum;
                // A result of 0 from Tools.PlayerUse is treated as the slot being emptied: the
                // icon is destroyed and both Xuan and Type are cleared. Any other result keeps the
                // item selected.
                if (Tools.PlayerUse(Xuan, num) == 0)
                {
                    Destroy(PackPanelmanager.PackPanelview.Content.transform.GetChild(Xuan - 1).GetChild(0).gameObject);
                    Xuan = 0;
                    Type = 0;
                }
            }
            else if (Type == 3)
            {
                int num = NowPetNum;
                if (Tools.PlayerPetUse(Xuan, num) == 0)
                {
                    Destroy(PackPanelmanager.PackPanelview.Pet_Prop.transform.GetChild(Xuan - 1).GetChild(0).gameObject);
                    Xuan = 0;
                    Type = 0;
                }
            }
            // The prop show panel closes only when the selection was cleared; otherwise it stays
            // open.
            if (Xuan == 0)
            {
                UiManager._Instance.PropShowPanelManager.PropShowPanelctrl.Back();
            }
            // The redraw runs in both cases, so the counts shown follow the saved data.
            UiManager._Instance.PackPanelManager.PackPanelctrl.Cancel();
            UiManager._Instance.PackPanelManager.PackPanelctrl.RefreshTwo();
        }
    }

    /// <summary>
    /// 取消选择
    /// </summary>
    public void PackDeselect()
    {
        // Clears the highlight and the selection but leaves Type unchanged, unlike Use.
        if (Xuan > 0)
        {
            if (Type == 1)
            {
                PackPanelmanager.PackPanelview.Content.transform.GetChild(Xuan - 1).GetChild(0).transform.Find("Image").gameObject.SetActive(false);
            }
            else if (Type == 3)
            {
                PackPanelmanager.PackPanelview.Pet_Prop.transform.GetChild(Xuan - 1).GetChild(0).transform.Find("Image").gameObject.SetActive(false);
            }
            Xuan = 0;
            UiManager._Instance.PropShowPanelManager.PropShowPanelctrl.Back();
        }
    }
    
    /// <summary>
    /// 快捷栏
    /// </summary>
    public void Shortcut(int str)
    {
        // A value of 1 clears shortcut A and its grid value; any other value clears B.
        if(str == 1)
        {
            UiManager._Instance.playerdata.AcctonArchive[0].ShortcutA = 0;
            UiManager._Instance.playerdata.AcctonArchive[0].ShortcutAGrid = 0;
        }
        else
        {
            UiManager._Instance.playerdata.AcctonArchive[0].ShortcutB = 0;
            UiManager._Instance.playerdata.AcctonArchive[0].ShortcutBGrid = 0;
        }
        UiManager._Instance.PackPanelManager.PackPanelctrl.Cancel();
        UiManager._Instance.PackPanelManager.PackPanelctrl.RefreshTwo();
        // After the redraw, the main panel updates its shortcut icons from the cleared data.
        UiManager._Instance.MainPanelManager.MainPanelctrl.MainPropIcon();
    }

    /// <summary>
    /// 阶界
    /// </summary>
    public void JiePanel()
    {
        // Opens the Jie panel through UiManager, then refreshes it with 0.
        UiManager._Instance.InitJiePanel();
        UiManager._Instance.JiePanelManager.JiePanelctrl.Refresh(0);
    }
}
