/*
 * Drives the storage-box panel. It finds the box record in the player data whose ID equals str and
 * whose x, y, z equal the position of the parent of the player's PlayerMoveAi go object. It builds
 * one grid cell per slot of that box, then fills the cells with item views placed by each prop's
 * one-based Num. Init must run first; Refresh builds the cells, RefreshTwo puts items in them, and
 * ExpurgatePlayer, BoxDeselect and Tidy work on those cells and on the Show detail area. Xuan
 * holds the one-based selected cell, with 0 meaning nothing is selected, and Back tears the panel
 * down.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoxPanelCtrl : MonoBehaviour{
    //箱子管理
    public BoxPanelManager BoxPanelmanager;
    //选中编号
    public int Number;
    //选中框
    public int Xuan;
    //物体种类
    public int Type;
    //建筑ID
    public int str;
    //箱子格子数量
    public int NowBoxNum;
    /// <summary>
    /// Must run before any other method here, because every one of them reaches the view through
    /// BoxPanelmanager, which is taken from a component on this same GameObject.
    /// </summary>
    public void Init() {
        BoxPanelmanager = this.gameObject.GetComponent<BoxPanelManager>();
    }
    /// <summary>
    /// 退出按钮
    /// </summary>
    public void Back() {
        // Clears the open flag and the selection state before tearing down; with str back to 0,
        // the next opening needs str set again to pick its box.
        UiManager._Instance.BoxOpen = false;
        BoxPanelmanager.BoxPanelview.BoxImage.gameObject.SetActive(false);
        Xuan = 0;
        str = 0;
        // Items are removed from their cells first, then omit removes the cells themselves. Both
        // use Destroy, which Unity carries out after the current frame's update, so the objects
        // stay in the hierarchy while these loops run.
        OmitTwo();
        omit();
        // When the pack panel is open alongside the box, it is closed through its own Back and its
        // flag is cleared too.
        if (UiManager._Instance.PackOpen) {
            UiManager._Instance.PackPanelManager.PackPanelctrl.Back();
            UiManager._Instance.PackOpen = false;
        }
        this.gameObject.SetActive(false);
    }
    /// <summary>
    /// 箱子背包道具生成
    /// </summary>
    public void RefreshTwo() {
        // Clears items already placed so that a repeated call does not stack duplicates in a cell.
        // The grid cells made by Refresh stay and must already exist, because each item is
        // parented to the cell at index Num - 1.
        OmitTwo();
        for (int j = 0; j < UiManager._Instance.playerdata.PlayerArchitecture.Count; j++) {
            // The box is matched by building ID and by exact equality of all three float
            // coordinates with the position of the parent of the player's go object. Only the
            // first match is filled; then the method returns.
            if (UiManager._Instance.playerdata.PlayerArchitecture[j].ID == str && UiManager._Instance.player.GetComponent<PlayerMoveAi>().go.transform.parent.position.x == UiManager._Instance.playerdata.PlayerArchitecture[j].x && UiManager._Instance.player.GetComponent<PlayerMoveAi>().go.transform.parent.position.y == UiManager._Instance.playerdata.PlayerArchitecture[j].y && UiManager._Instance.player.GetComponent<PlayerMoveAi>().go.transform.parent.position.z == UiManager._Instance.playerdata.PlayerArchitecture[j].z) {
                //这个是选中的箱子
                for (int i = 0; i < UiManager._Instance.playerdata.PlayerArchitecture[j].prop.Count; i++) {
                    // Example: a prop with Num 3 goes into the third cell, child index 2.
                    GameObject go = Instantiate(BoxPanelmanager.BoxPanelview.PackPanelItem,this.BoxPanelmanager.BoxPanelview.Content.transform.GetChild(UiManager._Instance.playerdata.PlayerArchitecture[j].prop[i].Num-1));
                    go.tag = "BoxItem";
                    go.transform.localPosition = Vector3.zero;
                    go.GetComponent<PackPanelItem>().str = UiManager._Instance.playerdata.PlayerArchitecture[j].prop[i].Id;
                    // The item view keeps its slot zero-based, one less than the prop's Num, and
                    // carries Their 2 and the box's building ID.
                    go.GetComponent<PackPanelItem>().Num = UiManager._Instance.playerdata.PlayerArchitecture[j].prop[i].Num - 1;
                    go.GetComponent<PackPanelItem>().Their = 2;
                    go.GetComponent<PackPanelItem>().BuildID = str;
                    go.transform.Find("Quantity").GetComponent<Text>().text = UiManager._Instance.playerdata.PlayerArchitecture[j].prop[i].Quantity.ToString();
                    // Sets the item's sprite from the matching DataManager entry.
                    Icon(UiManager._Instance.playerdata.PlayerArchitecture[j].prop[i],go);
                }
                return;
            }
        }
    }
    /// <summary>
    /// 取消选中
    /// </summary>
    public void BoxDeselect() {
        // With Xuan 0 nothing happens. Otherwise the highlight "Image" inside the item of cell
        // Xuan - 1 is hidden, and the Show area is emptied. It gets a clear icon, blank name and
        // type, and the same default text that ExpurgatePlayer and Tidy set.
        if (Xuan >0) {
            this.BoxPanelmanager.BoxPanelview.Content.transform.GetChild(Xuan-1).GetChild(0).transform.Find("Image").gameObject.SetActive(false);
            Xuan = 0;
            this.BoxPanelmanager.BoxPanelview.Show.transform.Find("Icon").GetComponent<Image>().sprite = null;
            this.BoxPanelmanager.BoxPanelview.Show.transform.Find("Icon").GetComponent<Image>().color = Color.clear;
            this.BoxPanelmanager.BoxPanelview.Show.transform.Find("Name").GetComponent<Text>().text = null;
            this.BoxPanelmanager.BoxPanelview.Show.transform.Find("Type").GetComponent<Text>().text = null;
            this.BoxPanelmanager.BoxPanelview.Show.transform.Find("Show").GetComponent<Text>().text = Tools.StrHin(743);
        }
    }
    /// <summary>
    /// 道具图标创建
    /// </summary>
    public void Icon(AcctonProp prop,GameObject go) {
        // Linear search of the DataManager props by Id; the first match sets the sprite from its
        // IconId. When no entry matches, the sprite is left as it was.
        for (int i = 0; i < DataManager._Instance.prop.Count; i++) {
            if (DataManager._Instance.prop[i].Id == prop.Id) {
                go.GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(DataManager._Instance.prop[i].IconId);
                return;
            }
        }
    }
    /// <summary>
    /// 创建格子
    /// </summary>
    public void Refresh() {
        // Removes the existing cells, then builds new ones for the matching box. NowBoxNum records
        // the slot count, which ExpurgatePlayer uses as its loop bound.
        omit();
        for (int j = 0; j < UiManager._Instance.playerdata.PlayerArchitecture.Count; j++) {
            if (UiManager._Instance.playerdata.PlayerArchitecture[j].ID == str && UiManager._Instance.player.GetComponent<PlayerMoveAi>().go.transform.parent.position.x == UiManager._Instance.playerdata.PlayerArchitecture[j].x && UiManager._Instance.player.GetComponent<PlayerMoveAi>().go.transform.parent.position.y == UiManager._Instance.playerdata.PlayerArchitecture[j].y && UiManager._Instance.player.GetComponent<PlayerMoveAi>().go.transform.parent.position.z == UiManager._Instance.playerdata.PlayerArchitecture[j].z) {
                NowBoxNum = UiManager._Instance.playerdata.PlayerArchitecture[j].Grid;
                for (int i = 0; i < UiManager._Instance.playerdata.PlayerArchitecture[j].Grid; i++) {
                    // The name and the GridItem Id both carry the zero-based index i; for example,
                    // the fifth cell is Grid4 with Id 4 and Type 2.
                    GameObject go = Instantiate(BoxPanelmanager.BoxPanelview.Grid, BoxPanelmanager.BoxPanelview.Content.transform);
                    go.name = "Grid"+i;
                    go.transform.name = "Grid" + i;
                    go.tag = "Grid";
                    go.transform.GetComponent<GridItem>().Id = i;
                    go.transform.GetComponent<GridItem>().Type = 2;
                }
                // Only the first matching box is used.
                break;
            }
        }
    }
    /// <summary>
    /// Destroys every child of Content, which removes the cells along with any item inside them.
    /// </summary>
    public void omit() {
        for (int i = 0; i < this.BoxPanelmanager.BoxPanelview.Content.transform.childCount; i++) {
            Destroy(this.BoxPanelmanager.BoxPanelview.Content.transform.GetChild(i).gameObject);
        }
    }
    /// <summary>
    /// Destroys only the first child of each cell that has one, the item view, and keeps the cells.
    /// It also hides BoxImage through UiManager's BoxPanelManager.
    /// </summary>
    public void OmitTwo() {
        UiManager._Instance.BoxPanelManager.BoxPanelview.BoxImage.gameObject.SetActive(false);
        for (int i = 0; i < this.BoxPanelmanager.BoxPanelview.Content.transform.childCount; i++) {
            if (BoxPanelmanager.BoxPanelview.Content.transform.GetChild(i).childCount>0) {
                Destroy(this.BoxPanelmanager.BoxPanelview.Content.transform.GetChild(i).GetChild(0).gameObject);
            }
        }
    }
    /// <summary>
    /// strid is the zero-based cell index of the clicked item. The clicked cell's highlight is
    /// toggled, and every other cell holding an item has its highlight hidden, so at most one stays
    /// lit. Example: for strid 2 with the highlight hidden, it is shown and Xuan becomes 3; a
    /// second click hides it and sets Xuan to 0.
    /// </summary>
    public void ExpurgatePlayer(int strid) {
        //背包编号加1才是道具编号
        for (int i = 0; i < NowBoxNum; i++) {
            if (i == strid) {
                if (!this.BoxPanelmanager.BoxPanelview.Content.transform.GetChild(i).GetChild(0).transform.Find("Image").gameObject.activeSelf) {
                    this.BoxPanelmanager.BoxPanelview.Content.transform.GetChild(i).GetChild(0).transform.Find("Image").gameObject.SetActive(true);
                    Xuan = i+1;
                }
                else {
                    this.BoxPanelmanager.BoxPanelview.Content.transform.GetChild(i).GetChild(0).transform.Find("Image").gameObject.SetActive(false);
                    Xuan = 0;
                }
            }else {
                if (BoxPanelmanager.BoxPanelview.Content.transform.GetChild(i).childCount>0) {
                    this.BoxPanelmanager.BoxPanelview.Content.transform.GetChild(i).GetChild(0).transform.Find("Image").gameObject.SetActive(false);
                }
            }
        }
        // With a selection, this finds the prop whose Num equals Xuan in the matching box, then
        // its DataManager entry by Id. It fills the Show icon (turned white so it is visible) and
        // the name, type and show texts from that entry's text ids. Each loop stops at its first
        // match.
        if (Xuan>0) {
            for (int j = 0; j < UiManager._Instance.playerdata.PlayerArchitecture.Count; j++) {
                if (UiManager._Instance.playerdata.PlayerArchitecture[j].ID == str && UiManager._Instance.player.GetComponent<PlayerMoveAi>().go.transform.parent.position.x == UiManager._Instance.playerdata.PlayerArchitecture[j].x && UiManager._Instance.player.GetComponent<PlayerMoveAi>().go.transform.parent.position.y == UiManager._Instance.playerdata.PlayerArchitecture[j].y && UiManager._Instance.player.GetComponent<PlayerMoveAi>().go.transform.parent.position.z == UiManager._Instance.playerdata.PlayerArchitecture[j].z) {
                    for (int i = 0; i < UiManager._Instance.playerdata.PlayerArchitecture[j].prop.Count; i++) {
                        if (UiManager._Instance.playerdata.PlayerArchitecture[j].prop[i].Num == Xuan) {
                            for (int l = 0; l < DataManager._Instance.prop.Count; l++) {
                                if (UiManager._Instance.playerdata.PlayerArchitecture[j].prop[i].Id == DataManager._Instance.prop[l].Id) {
                                    this.BoxPanelmanager.BoxPanelview.Show.transform.Find("Icon").GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(DataManager._Instance.prop[l].IconId);
                                    this.BoxPanelmanager.BoxPanelview.Show.transform.Find("Icon").GetComponent<Image>().color = Color.white;
                                    this.BoxPanelmanager.BoxPanelview.Show.transform.Find("Name").GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.prop[l].NameTX);
                                    this.BoxPanelmanager.BoxPanelview.Show.transform.Find("Type").GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.prop[l].TipsTX);
                                    this.BoxPanelmanager.BoxPanelview.Show.transform.Find("Show").GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.prop[l].ShowTX);
                                    break;
                                }
                            }
                            break;
                        }
                    }
                    break;
                }
            }
        }else {
            // With no selection, the Show area is reset the same way BoxDeselect does it.
            this.BoxPanelmanager.BoxPanelview.Show.transform.Find("Icon").GetComponent<Image>().sprite = null;
            this.BoxPanelmanager.BoxPanelview.Show.transform.Find("Icon").GetComponent<Image>().color = Color.clear;
            this.BoxPanelmanager.BoxPanelview.Show.transform.Find("Name").GetComponent<Text>().text = null;
            this.BoxPanelmanager.BoxPanelview.Show.transform.Find("Type").GetComponent<Text>().text = null;
            this.BoxPanelmanager.BoxPanelview.Show.transform.Find("Show").GetComponent<Text>().text = Tools.StrHin(743);
        }
    }
    /// <summary>
    /// 图标整理
    /// </summary>
    public void Tidy() {
        // The selection is cleared first because merging and sorting renumber the slots, so the
        // old Xuan would point at a different item.
        if (Xuan > 0) {
            this.BoxPanelmanager.BoxPanelview.Show.transform.Find("Icon").GetComponent<Image>().sprite = null;
            this.BoxPanelmanager.BoxPanelview.Show.transform.Find("Icon").GetComponent<Image>().color = Color.clear;
            this.BoxPanelmanager.BoxPanelview.Show.transform.Find("Name").GetComponent<Text>().text = null;
            this.BoxPanelmanager.BoxPanelview.Show.transform.Find("Type").GetComponent<Text>().text = null;
            this.BoxPanelmanager.BoxPanelview.Show.transform.Find("Show").GetComponent<Text>().text = Tools.StrHin(743);
            Xuan = 0;
        }
        for (int j = 0; j < UiManager._Instance.playerdata.PlayerArchitecture.Count; j++) {
            if (UiManager._Instance.playerdata.PlayerArchitecture[j].ID == str && UiManager._Instance.player.GetComponent<PlayerMoveAi>().go.transform.parent.position.x == UiManager._Instance.playerdata.PlayerArchitecture[j].x && UiManager._Instance.player.GetComponent<PlayerMoveAi>().go.transform.parent.position.y == UiManager._Instance.playerdata.PlayerArchitecture[j].y && UiManager._Instance.player.GetComponent<PlayerMoveAi>().go.transform.parent.position.z == UiManager._Instance.playerdata.PlayerArchitecture[j].z) {
                int k = 0;
                for (int i = 0; i < UiManager._Instance.playerdata.PlayerArchitecture[j].prop.Count; i++) {
                    // Pilemax is the stack limit for this item: its MaxQTY plus the MaxPile of the
                    // first AcctonArchive entry. If the Id is not in DataManager, it stays 0 and
                    // the check below skips the prop.
                    int Pilemax = 0;
                    for (int l = 0; l < DataManager._Instance.prop.Count; l++) {
                        if (DataManager._Instance.prop[l].Id == UiManager._Instance.playerdata.PlayerArchitecture[j].prop[i].Id) {
                            Pilemax = DataManager._Instance.prop[l].MaxQTY+ UiManager._Instance.playerdata.AcctonArchive[0].MaxPile;
                            break;
                        }
                    }
                    // Only partial stacks, from 1 to Pilemax - 1, are merged, and only into later
                    // partial stacks of the same Id. Example with Pilemax 10: stacks of 6 and 7
                    // make 13, so the first becomes 10, the later one 3, and the scan for this
                    // prop stops. Stacks of 4 and 3 make 7, and the later one drops to 0.
                    if (UiManager._Instance.playerdata.PlayerArchitecture[j].prop[i].Quantity< Pilemax && UiManager._Instance.playerdata.PlayerArchitecture[j].prop[i].Quantity>0) {
                        for (int l = i + 1; l < UiManager._Instance.playerdata.PlayerArchitecture[j].prop.Count; l++) {
                            if (UiManager._Instance.playerdata.PlayerArchitecture[j].prop[l].Id== UiManager._Instance.playerdata.PlayerArchitecture[j].prop[i].Id&&UiManager._Instance.playerdata.PlayerArchitecture[j].prop[l].Quantity< Pilemax && UiManager._Instance.playerdata.PlayerArchitecture[j].prop[l].Quantity > 0) {
                                int num = UiManager._Instance.playerdata.PlayerArchitecture[j].prop[l].Quantity + UiManager._Instance.playerdata.PlayerArchitecture[j].prop[i].Quantity;
                                if (num> Pilemax) {
                                    UiManager._Instance.playerdata.PlayerArchitecture[j].prop[i].Quantity = Pilemax;
                                    UiManager._Instance.playerdata.PlayerArchitecture[j].prop[l].Quantity=num- Pilemax;
                                    break;
                                }else {
                                    UiManager._Instance.playerdata.PlayerArchitecture[j].prop[i].Quantity = num; 
                                    UiManager._Instance.playerdata.PlayerArchitecture[j].prop[l].Quantity= 0;
                                    // k counts the emptied stacks. The scan goes on, so the
                                    // earlier stack can keep absorbing further stacks of the same
                                    // Id.
                                    k++;
                                }
                            }
                        }
                    }
                }
                // Removes k entries with Quantity 0, the first one found on each pass, using
                // List.Remove by reference.
                for (int i = 0; i < k; i++) {
                    for (int l = 0; l < UiManager._Instance.playerdata.PlayerArchitecture[j].prop.Count; l++) {
                        if (UiManager._Instance.playerdata.PlayerArchitecture[j].prop[l].Quantity==0) {
                            UiManager._Instance.playerdata.PlayerArchitecture[j].prop.Remove(UiManager._Instance.playerdata.PlayerArchitecture[j].prop[l]);
                            break;
                        }
                    }
                }
                // Renumbers Num to follow list order, one-based, which closes the gaps left by
                // removed entries.
                for (int i = 0; i < UiManager._Instance.playerdata.PlayerArchitecture[j].prop.Count; i++) {
                    UiManager._Instance.playerdata.PlayerArchitecture[j].prop[i].Num=i+1;
                }
                // Exchange sort by ascending Id. The Num values are swapped along with the
                // entries, so Num stays index + 1. For example, with prop[0] as Id 5, Num 1 and
                // prop[1] as Id 2, Num 2, after the swap prop[0] is Id 2 with Num 1 and prop[1] is
                // Id 5 with Num 2.
                for (int l = 0; l < UiManager._Instance.playerdata.PlayerArchitecture[j].prop.Count-1; l++) {
                    for (int m = l+1; m < UiManager._Instance.playerdata.PlayerArchitecture[j].prop.Count; m++) {
                        if (UiManager._Instance.playerdata.PlayerArchitecture[j].prop[l].Id> UiManager._Instance.playerdata.PlayerArchitecture[j].prop[m].Id) {
                            int num = UiManager._Instance.playerdata.PlayerArchitecture[j].prop[m].Num;
                            UiManager._Instance.playerdata.PlayerArchitecture[j].prop[m].Num = UiManager._Instance.playerdata.PlayerArchitecture[j].prop[l].Num;
                            UiManager._Instance.playerdata.PlayerArchitecture[j].prop[l].Num = num;
                            var temp = UiManager._Instance.playerdata.PlayerArchitecture[j].prop[m];
                            UiManager._Instance.playerdata.PlayerArchitecture[j].prop[m] = UiManager._Instance.playerdata.PlayerArchitecture[j].prop[l];
                            UiManager._Instance.playerdata.PlayerArchitecture[j].prop[l] = temp;
                        }
                    }
                }
                break;
            }
        }
        // Rebuilds the item views from the new Num values through the panel controller held by
        // UiManager; the cells built by Refresh are reused.
        UiManager._Instance.BoxPanelManager.BoxPanelctrl.RefreshTwo();
    }
}
