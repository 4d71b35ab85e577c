/*
 * Collects the player's items from three sources in player data and shows them as a grid of item
 * rows. The three sources are the AcctonProp list, petGrid, and the prop list of each
 * PlayerArchitecture entry. PropInfo rebuilds NowProp by merging entries with the same Id and
 * capping merged quantities at 1000. Refresh clears the old rows, rebuilds the list, updates the
 * pile counter and instantiates one row per entry, or shows Tips when there is nothing. Init must
 * run first, because Refresh, Back and Expurgate all reach the view through InventoryPanelmanager.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class InventoryPanelCtrl : MonoBehaviour
{
    /// <summary>
    /// Taken from the same GameObject by Init, and null until then.
    /// </summary>
    public InventoryPanelManager InventoryPanelmanager;

    /// <summary>
    /// Merged item list rebuilt by PropInfo on every Refresh; it never holds two entries with the
    /// same Id, because a matching Id is merged instead of added.
    /// </summary>
    public List<AcctonProp> NowProp = new List<AcctonProp>();
    #region
    /// <summary>
    /// Must be called before Refresh or Back, since both dereference InventoryPanelmanager.
    /// </summary>
    public void Init()
    {
        InventoryPanelmanager = gameObject.GetComponent<InventoryPanelManager>();

    }
    #endregion

    /// <summary>
    /// 返回
    /// </summary>
    public void Back()
    {
        // Destroys the row objects and empties the list before hiding, so the panel holds no stale
        // rows or counts until the next Refresh.
        Expurgate();
        NowProp.Clear();
        gameObject.SetActive(false);
    }
    /// <summary>
    /// 点击可自动添加以堆叠物品
    /// </summary>
    public void PileUp()
    {
        // The shared dreamType is set to 7 before the ad is loaded and shown, so it already holds
        // this value while the ad runs.
        UiManager._Instance.dreamType = 7;
        // Load and show are called back to back on the Example component of the shared Canvas.
        UiManager._Instance.Canvas.GetComponent<Example>().LoadExpressRewardAd();
        UiManager._Instance.Canvas.GetComponent<Example>().ShowExpressRewardAd();
    }
    /// <summary>
    /// 道具信息
    /// </summary>
    void PropInfo()
    {
        // Starts from an empty list; without this, every Refresh would add the same quantities
        // again on top of the previous totals.
        NowProp.Clear();
        // Set when the current source entry matched an existing Id, and reset to false after each
        // entry so the next one starts unflagged.
        bool no = false;
        if (UiManager._Instance.playerdata.AcctonProp.Count > 0)
        {
            for (int i = 0; i < UiManager._Instance.playerdata.AcctonProp.Count; i++)
            {
                // When NowProp is still empty, the match loop is skipped and the entry is appended
                // directly in the else branch.
                if(NowProp.Count > 0)
                {
                    for (int a = 0; a < NowProp.Count; a++)
                    {
                        // At most one entry can match, since Ids are unique in NowProp. The source
                        // quantity is added and the total clamped, so 900 plus 250 gives 1150 and
                        // is then cut to 1000.
                        if(UiManager._Instance.playerdata.AcctonProp[i].Id == NowProp[a].Id)
                        {
                            no = true;
                            // An entry already at exactly 1000 is left unchanged, so further
                            // duplicates add nothing.
                            if (NowProp[a].Quantity != 1000)
                            {
                                NowProp[a].Quantity += UiManager._Instance.playerdata.AcctonProp[i].Quantity;
                                if (NowProp[a].Quantity > 1000)
                                {
                                    NowProp[a].Quantity = 1000;
                                }
                            }                            
                        }
                    }
                    if (no)
                    {
                        no = false;
                    }
                    else
                    {
                        AcctonProp Pro = new AcctonProp();
                        Pro.Id = UiManager._Instance.playerdata.AcctonProp[i].Id;
                        // Num is the 1-based position at insertion, so the third distinct Id gets
                        // 3.
                        Pro.Num = NowProp.Count + 1;
                        // A new entry takes the source quantity as is; the 1000 clamp applies only
                        // when a later entry with the same Id merges into it.
                        Pro.Quantity = UiManager._Instance.playerdata.AcctonProp[i].Quantity;
                        NowProp.Add(Pro);
                    }
                }
                else
                {
                    AcctonProp Pro = new AcctonProp();
                    Pro.Id = UiManager._Instance.playerdata.AcctonProp[i].Id;
                    Pro.Num = NowProp.Count + 1;
                    Pro.Quantity = UiManager._Instance.playerdata.AcctonProp[i].Quantity;
                    NowProp.Add(Pro);
                }

            }
        }
        // Pet grid entries follow the same merge rules, and Ids shared with AcctonProp fold into
        // the same entry: Id 5 with 3 there and 4 here gives one entry of 7.
        if (UiManager._Instance.playerdata.petGrid.Count > 0)
        {
            for (int i = 0; i < UiManager._Instance.playerdata.petGrid.Count; i++)
            {
                if (NowProp.Count > 0)
                {
                    for (int a = 0; a < NowProp.Count; a++)
                    {
                        if (UiManager._Instance.playerdata.petGrid[i].Id == NowProp[a].Id)
                        {
                            no = true;
                            if (NowProp[a].Quantity != 1000)
                            {
                                NowProp[a].Quantity += UiManager._Instance.playerdata.petGrid[i].Quantity;
                                if (NowProp[a].Quantity > 1000)
                                {
                                    NowProp[a].Quantity = 1000;
                                }
                            }
                        }
                    }
                    if (no)
                    {
                        no = false;
                    }
                    else
                    {
                        AcctonProp Pro = new AcctonProp();
                        Pro.Id = UiManager._Instance.playerdata.petGrid[i].Id;
                        Pro.Num = NowProp.Count + 1;
                        Pro.Quantity = UiManager._Instance.playerdata.petGrid[i].Quantity;
                        NowProp.Add(Pro);
                    }
                }
                else
                {
                    AcctonProp Pro = new AcctonProp();
                    Pro.Id = UiManager._Instance.playerdata.petGrid[i].Id;
                    Pro.Num = NowProp.Count + 1;
                    Pro.Quantity = UiManager._Instance.playerdata.petGrid[i].Quantity;
                    NowProp.Add(Pro);
                }

            }
        }
        // Each architecture carries its own prop list, so this pass needs a nested loop, but it
        // merges into the same NowProp with the same rules.
        if (UiManager._Instance.playerdata.PlayerArchitecture.Count > 0)
        {
            for (int i = 0; i < UiManager._Instance.playerdata.PlayerArchitecture.Count; i++)
            {
                if(UiManager._Instance.playerdata.PlayerArchitecture[i].prop.Count>0)
                {
                    for (int r = 0; r < UiManager._Instance.playerdata.PlayerArchitecture[i].prop.Count; r++)
                    {
                        if (NowProp.Count > 0)
                        {
                            for (int a = 0; a < NowProp.Count; a++)
                            {
                                if (UiManager._Instance.playerdata.PlayerArchitecture[i].prop[r].Id == NowProp[a].Id)
                                {
                                    no = true;
                                    if (NowProp[a].Quantity != 1000)
                                    {
                                        NowProp[a].Quantity += UiManager._Instance.playerdata.PlayerArchitecture[i].prop[r].Quantity;
                                        if (NowProp[a].Quantity > 1000)
                                        {
                                            NowProp[a].Quantity = 1000;
                                        }
                                    }
                                }
                            }
                            if (no)
                            {
                                no = false;
                            }
                            else
                            {
                                AcctonProp Pro = new AcctonProp();
                                Pro.Id = UiManager._Instance.playerdata.PlayerArchitecture[i].prop[r].Id;
                                Pro.Num = NowProp.Count + 1;
                                Pro.Quantity = UiManager._Instance.playerdata.PlayerArchitecture[i].prop[r].Quantity;
                                NowProp.Add(Pro);
                            }
                        }
                        else
                        {
                            AcctonProp Pro = new AcctonProp();
                            Pro.Id = UiManager._Instance.playerdata.PlayerArchitecture[i].prop[r].Id;
                            Pro.Num = NowProp.Count + 1;
                            Pro.Quantity = UiManager._Instance.playerdata.PlayerArchitecture[i].prop[r].Quantity;
                            NowProp.Add(Pro);
                        }

                    }
                }

            }
        }
    }
    #region 刷新显示
    public void RefreshRile()
    {
        // Shows 20 plus MaxPile of the first archive over a fixed 99, so MaxPile 5 displays "25 /
        // 99". AcctonArchive must hold at least one element.
        InventoryPanelmanager.InventoryPanelview.PileNum.text = (20 + UiManager. _Instance.playerdata.AcctonArchive[0].MaxPile).ToString() + " / 99";
    }
    public void Refresh()
    {
        // Loads the reward ad on every refresh, before the rows are rebuilt.
        UiManager._Instance.Canvas.GetComponent<Example>().LoadExpressRewardAd();
        // Old rows are removed before new ones are instantiated. Destroy takes effect at the end
        // of the frame, so both sets exist briefly within this frame.
        Expurgate();
        PropInfo();
        RefreshRile();
        if (NowProp.Count > 0)
        {
           
            InventoryPanelmanager.InventoryPanelview.Tips.gameObject.SetActive(false);
            for (int i = 0; i < NowProp.Count; i++)
            {
                GameObject prop = Instantiate(InventoryPanelmanager.InventoryPanelview.Prop, InventoryPanelmanager.InventoryPanelview.Inventory.transform);
                // Rows are named Prop0, Prop1 and so on by their index in NowProp.
                prop.name = "Prop" + i;
                prop.transform.name = "Prop"+i;
                // The icon is resolved from the item Id through Tools.PropIcon and then
                // Tools.PlayerAccoutIcon.
                prop.transform.Find("Icon").GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(Tools.PropIcon(NowProp[i].Id));
                // Quantities above 999 show as "999+", so a merged stack capped at 1000 displays
                // "999+" rather than 1000.
                if (NowProp[i].Quantity > 999)
                {
                    prop.transform.Find("Text").GetComponent<Text>().text = "999+";
                }
                else
                {
                    prop.transform.Find("Text").GetComponent<Text>().text = NowProp[i].Quantity.ToString();
                }

            }
        }
        else
        {
            // Tips is shown only when all three sources gave no items.
            InventoryPanelmanager.InventoryPanelview.Tips.gameObject.SetActive(true);
        }
    }
    #endregion
    #region 清除内容
    void Expurgate()
    {

        // Iterating by index over childCount works here because Destroy is deferred, so childCount
        // and the child order don't change during the loop.
        for (int i = 0; i < InventoryPanelmanager.InventoryPanelview.Inventory.transform.childCount; i++)
        {
            Destroy(InventoryPanelmanager.InventoryPanelview.Inventory.transform.GetChild(i).gameObject);
        }
    }
    #endregion
}
