/*
 * Builds and drives a two-tab panel that lists catalogue entries from DataManager._Instance.book,
 * of Type 1 on the building tab and of any other Type on the prop tab, and colours each one from
 * the player's AcctonBook records. Init must run first, because every other method reaches the
 * view through the cached SciencePanelManager. ReScience and ReScienceTWO reset the selection and
 * call Refresh(int), which rebuilds the chosen list and then fills its detail pane through
 * ReBuildShow or RePropShow. The fields isBuild and isProp hold the selected book Ids that
 * RefreshBuild, RefreshProp and the detail methods all compare against. The Cancel methods empty a
 * container before it is filled again.
 */
using System;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;


public class SciencePanelCtrl : MonoBehaviour
{

    /// <summary>
    /// Cached by Init from the same GameObject; every method below reads views through it, so
    /// calling any of them before Init throws a null reference.
    /// </summary>
    public SciencePanelManager SciencePanelmanager;

    /// <summary>
    /// Tab flag: ReScience sets it to 0 and ReScienceTWO sets it to 1; Back clears it to 0.
    /// </summary>
    public int Science;

    /// <summary>
    /// Last tab passed to Refresh(int): 1 means the building list, any other value the prop list.
    /// Inside Refresh(int) the parameter of the same name hides this field.
    /// </summary>
    public int str;
    /// <summary>
    /// Book Id of the selected building. RefreshBuild marks the list item whose str equals it,
    /// ReBuildShow shows its details and ADgo forwards it to UiManager.
    /// </summary>
    public int isBuild = 1;
    /// <summary>
    /// Book Id of the selected prop, matched by RefreshProp and RePropShow. ReScience and
    /// ReScienceTWO set it to 100; Back sets it to 1.
    /// </summary>
    public int isProp = 100;


    public Transform fristChild;
    public int count;

    /// <summary>
    /// whenClose returns at once while this is 0.
    /// </summary>
    protected int preListLength;

    /// <summary>
    /// Number of children whenClose removes from BuildContent; it must not exceed that container's
    /// child count, since GetChild(0) on an empty transform throws.
    /// </summary>
    public int maxNum;

    // Use this for initialization
    public void Init()
    {
        // GetComponent returns null if the GameObject has no SciencePanelManager, and every later
        // call would then fail.
        SciencePanelmanager = gameObject.GetComponent<SciencePanelManager>();
    }

    /// <summary>
    /// Restores the tab labels and moves the building highlight to isBuild without rebuilding any
    /// list or switching which tab is visible.
    /// </summary>
    public void Refresh()
    {
        // Label text comes from Tools.StrHin by numeric key. White marks the active tab and grey
        // the inactive one, the same rule ReScience and ReScienceTWO follow.
        SciencePanelmanager.SciencePanelview.Architecture.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(10);
        SciencePanelmanager.SciencePanelview.Architecture.transform.Find("Text").GetComponent<Text>().color = Color.white;
        SciencePanelmanager.SciencePanelview.Resident.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(11);
        SciencePanelmanager.SciencePanelview.Resident.transform.Find("Text").GetComponent<Text>().color = Color.grey;
        // Only toggles markers on items already under BuildShow, so it shows nothing new unless a
        // Refresh(1) filled that list earlier.
        RefreshBuild();
    }

    /// <summary>
    /// Resets the tab flag and both selections before hiding the panel, so the values left behind
    /// are the ones seen on the next open unless ReScience or ReScienceTWO overwrites them.
    /// </summary>
    public void Back() {
        Science = 0;
        isBuild = 1;
        isProp = 1;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// dreamType 6 and keji set to the selected building Id are stored on the shared UiManager
    /// before the ad is loaded and shown, so they are in place before any ad callback runs.
    /// </summary>
    public void ADgo() {
        UiManager._Instance.dreamType = 6;
        UiManager._Instance.keji = isBuild;
        // Load and Show are called back to back on the Example component of the UiManager canvas.
        UiManager._Instance.Canvas.GetComponent<Example>().LoadExpressRewardAd();
        UiManager._Instance.Canvas.GetComponent<Example>().ShowExpressRewardAd();
    }

    /// <summary>
    /// Opens the building tab: resets the tab flag and both selections, sets the tab colours, shows
    /// TipsH, loads a reward ad and rebuilds the building list.
    /// </summary>
    public void ReScience() {
        Science = 0;
        isBuild = 1;
        isProp = 100;
        SciencePanelmanager.SciencePanelview.Architecture.transform.Find("Text").GetComponent<Text>().color = Color.white;
        SciencePanelmanager.SciencePanelview.Resident.transform.Find("Text").GetComponent<Text>().color = Color.grey;
        SciencePanelmanager.SciencePanelview.TipsH.gameObject.SetActive(true);
        // Only this entry point loads an ad ahead of time; ReScienceTWO does not.
        UiManager._Instance.Canvas.GetComponent<Example>().LoadExpressRewardAd();
        // Runs last, so the list is built with isBuild already reset to 1 and the first item with
        // that Id gets the marker.
        Refresh(1);
    }
    /// <summary>
    /// Opens the prop tab: same resets as ReScience but with Science 1, the tab colours swapped and
    /// TipsH hidden, then the prop list is rebuilt.
    /// </summary>
    public void ReScienceTWO() {
        Science = 1;
        isBuild = 1;
        isProp = 100;
        SciencePanelmanager.SciencePanelview.Architecture.transform.Find("Text").GetComponent<Text>().color = Color.grey;
        SciencePanelmanager.SciencePanelview.Resident.transform.Find("Text").GetComponent<Text>().color = Color.white;
        SciencePanelmanager.SciencePanelview.TipsH.gameObject.SetActive(false);
        Refresh(2);
    }
    /// <summary>
    /// Rebuilds one tab from scratch: it empties the old containers, shows that tab's header and
    /// body, creates one item per book entry of Type str and sets each item's icon, overlay text
    /// and sta from the player's record. It then fills the detail pane for the current selection.
    /// The sta codes set here are 0 for locked, 1 for ready to unlock and 2 for unlocked.
    /// </summary>
    public void Refresh(int str)
    {
        this.str = str;
        // Only the value 1 selects buildings; 0, 2 or any other value takes the prop branch.
        if (str == 1) //建筑
        {
            // Destroy in Unity is deferred to the end of the frame, so the old items are still
            // children when the new ones are added during this call.
            CancelBuild();
            CancelBuildItem();
            CancelPropItem();
            CancelPropText();
            // Top bar and body are switched together, so only one tab's content is visible at a
            // time.
            SciencePanelmanager.SciencePanelview.BuildTop.gameObject.SetActive(true);
            SciencePanelmanager.SciencePanelview.PropTop.gameObject.SetActive(false);
            SciencePanelmanager.SciencePanelview.Build.gameObject.SetActive(true);
            SciencePanelmanager.SciencePanelview.Prop.gameObject.SetActive(false);
            // One item per matching catalogue entry, created in catalogue order under BuildShow.
            for (int i = 0; i < DataManager._Instance.book.Count; i++)
            {
                if (DataManager._Instance.book[i].Type == str)
                {
                    GameObject go = Instantiate(SciencePanelmanager.SciencePanelview.ScienceBuildItem, SciencePanelmanager.SciencePanelview.BuildShow.transform);
                    // The book Id stored on the item is the key RefreshBuild compares with
                    // isBuild.
                    go.GetComponent<SciencePanelItem>().str = DataManager._Instance.book[i].Id;
                    // Scans every player record. A catalogue entry with no matching record keeps
                    // the prefab's look, sta and IconB state. If several records match, each is
                    // applied in turn and the last one decides.
                    for (int a = 0; a < UiManager._Instance.playerdata.AcctonBook.Count; a++)
                    {
                        if (DataManager._Instance.book[i].Id == UiManager._Instance.playerdata.AcctonBook[a].Id)
                        {
                            // State 2: full-colour icon, overlay made transparent and its text
                            // cleared.
                            if (UiManager._Instance.playerdata.AcctonBook[a].state == 2)
                            {
                                go.transform.Find("Icon").GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(DataManager._Instance.book[i].IconId);
                                go.transform.Find("Icon").GetComponent<Image>().material = null;
                                go.transform.Find("Image").GetComponent<Image>().color = Color.clear;
                                go.transform.Find("Image/Text").GetComponent<Text>().text = null;
                                go.GetComponent<SciencePanelItem>().sta = 2;//已解锁
                            }
                            else
                            {
                                go.transform.Find("Icon").GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(DataManager._Instance.book[i].IconId);
                                // Every state other than 2 gets the gray material, and the
                                // player's level then decides between locked and ready to unlock.
                                go.transform.Find("Icon").GetComponent<Image>().material = SciencePanelmanager.SciencePanelview.MatGray;
                                // Player level comes from the first AcctonArchive entry. Example:
                                // TalentA 5 and LV 3 gives 3 < 5, so the text is "5" plus text 559
                                // and sta 0. With LV 7 the item turns green with text 566 and sta
                                // 1.
                                if (UiManager._Instance.playerdata.AcctonArchive[0].LV < DataManager._Instance.book[i].TalentA)
                                {
                                    go.transform.Find("Image/Text").GetComponent<Text>().text = DataManager._Instance.book[i].TalentA.ToString() + Tools.StrHin(559);
                                    go.GetComponent<SciencePanelItem>().sta = 0;//未解锁
                                }
                                else
                                {
                                    // Only ready-to-unlock items get the green overlay and a copy
                                    // of the entry's Cn; locked items keep the prefab's overlay
                                    // colour and Cn.
                                    go.transform.Find("Image").GetComponent<Image>().color = Color.green;
                                    go.transform.Find("Image/Text").GetComponent<Text>().text = Tools.StrHin(566);
                                    go.GetComponent<SciencePanelItem>().Cn = DataManager._Instance.book[i].Cn;
                                    go.GetComponent<SciencePanelItem>().sta = 1;//可解锁
                                }
                                
                            }
                            // The IconB marker is set here only for entries that have a player
                            // record; RefreshBuild later sets it on every child.
                            if (DataManager._Instance.book[i].Id == isBuild)
                            {
                                go.transform.Find("IconB").GetComponent<Image>().gameObject.SetActive(true);
                            }
                            else
                            {
                                go.transform.Find("IconB").GetComponent<Image>().gameObject.SetActive(false);
                            }
                        }
                    }
                }
            }

            // Fills the detail pane for isBuild after the list exists.
            ReBuildShow();
        }
        else //道具
        {
            // Only the prop list is emptied; the old building items stay under the hidden Build
            // view.
            CancelProp();
            CancelBuildItem();
            CancelPropItem();
            CancelPropText();
            SciencePanelmanager.SciencePanelview.BuildTop.gameObject.SetActive(false);
            SciencePanelmanager.SciencePanelview.PropTop.gameObject.SetActive(true);
            SciencePanelmanager.SciencePanelview.Build.gameObject.SetActive(false);
            SciencePanelmanager.SciencePanelview.Prop.gameObject.SetActive(true);
            // Both detail panes start hidden, and RePropShow shows at most one of them, depending
            // on the selected entry's state.
            SciencePanelmanager.SciencePanelview.PropShow01.gameObject.SetActive(false);
            SciencePanelmanager.SciencePanelview.PropShow02.gameObject.SetActive(false);
            for (int i = 0; i < DataManager._Instance.book.Count; i++)
            {
                if (DataManager._Instance.book[i].Type == str)
                {
                    // Prop items go under PropShow, which is the container RefreshProp scans.
                    GameObject go = Instantiate(SciencePanelmanager.SciencePanelview.SciencePropItem, SciencePanelmanager.SciencePanelview.PropShow.transform);
                    go.GetComponent<SciencePanelItem>().str = DataManager._Instance.book[i].Id;
                    for (int a = 0; a < UiManager._Instance.playerdata.AcctonBook.Count; a++)
                    {
                        if (DataManager._Instance.book[i].Id == UiManager._Instance.playerdata.AcctonBook[a].Id)
                        {
                            if (UiManager._Instance.playerdata.AcctonBook[a].state == 2)
                            {
                                // Prop icons first map IconId through Tools.PropIcon, while
                                // building icons pass IconId straight to PlayerAccoutIcon.
                                go.transform.Find("Icon").GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(Tools.PropIcon(DataManager._Instance.book[i].IconId));
                                go.transform.Find("Icon").GetComponent<Image>().material = null;
                                go.transform.Find("Image").GetComponent<Image>().color = Color.clear;
                                go.transform.Find("Image/Text").GetComponent<Text>().text = null;
                                // Here sta copies the record's state, which is 2 inside this
                                // branch.
                                go.GetComponent<SciencePanelItem>().sta = UiManager._Instance.playerdata.AcctonBook[a].state;//已解锁
                            }
                            else
                            {
                                go.transform.Find("Icon").GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(Tools.PropIcon(DataManager._Instance.book[i].IconId));
                                go.transform.Find("Icon").GetComponent<Image>().material = SciencePanelmanager.SciencePanelview.MatGray;
                                // This value is always replaced by one of the two branches below.
                                go.GetComponent<SciencePanelItem>().sta = UiManager._Instance.playerdata.AcctonBook[a].state;
                                // Unlike the building branch, this test uses Tools.BookOpen
                                // instead of the player level and does not change the overlay
                                // colour.
                                if (Tools.BookOpen(DataManager._Instance.book[i].Id) != 1)
                                {
                                    go.transform.Find("Image/Text").GetComponent<Text>().text = Tools.StrHin(567);
                                    go.GetComponent<SciencePanelItem>().sta = 0;//未解锁
                                }
                                else
                                {
                                    go.transform.Find("Image/Text").GetComponent<Text>().text = Tools.StrHin(566);
                                    go.GetComponent<SciencePanelItem>().Cn = DataManager._Instance.book[i].Cn;
                                    go.GetComponent<SciencePanelItem>().sta = 1;//可解锁
                                }
                            }
                            // The marker follows isProp instead of isBuild.
                            if (DataManager._Instance.book[i].Id == isProp)
                            {
                                go.transform.Find("IconB").GetComponent<Image>().gameObject.SetActive(true);
                            }
                            else
                            {
                                go.transform.Find("IconB").GetComponent<Image>().gameObject.SetActive(false);
                            }
                        }
                    }
                }
            }
            // Fills the detail pane first, then RefreshProp sets IconB on every child of PropShow,
            // including items without a player record.
            RePropShow();
            RefreshProp();
        }
    }
    /// <summary>
    /// Marks exactly those BuildShow children whose SciencePanelItem.str equals isBuild and clears
    /// the rest. Call it after changing isBuild so the list highlight follows the new selection.
    /// </summary>
    public void RefreshBuild()
    {
        // Each child must have a SciencePanelItem and an "IconB" child, or this throws. Children
        // already passed to Destroy this frame are still counted.
        for (int a = 0; a < SciencePanelmanager.SciencePanelview.BuildShow.transform.childCount; a++)
        {
            if (SciencePanelmanager.SciencePanelview.BuildShow.transform.GetChild(a).GetComponent<SciencePanelItem>().str == isBuild)
            {
                SciencePanelmanager.SciencePanelview.BuildShow.transform.GetChild(a).Find("IconB").GetComponent<Image>().gameObject.SetActive(true);
            }
            else
            {
                SciencePanelmanager.SciencePanelview.BuildShow.transform.GetChild(a).Find("IconB").GetComponent<Image>().gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Same marking as RefreshBuild, applied to PropShow children against isProp.
    /// </summary>
    public void RefreshProp() {
        for (int a = 0; a < SciencePanelmanager.SciencePanelview.PropShow.transform.childCount; a++)
        {
            if (SciencePanelmanager.SciencePanelview.PropShow.transform.GetChild(a).GetComponent<SciencePanelItem>().str == isProp)
            {
                SciencePanelmanager.SciencePanelview.PropShow.transform.GetChild(a).Find("IconB").GetComponent<Image>().gameObject.SetActive(true);
            }
            else
            {
                SciencePanelmanager.SciencePanelview.PropShow.transform.GetChild(a).Find("IconB").GetComponent<Image>().gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Clears the building material cells when preListLength is nonzero, removing maxNum children,
    /// and moves the content back to the origin.
    /// </summary>
    public virtual void whenClose()
    {
        if (preListLength == 0)
        {
            return;
        }

        // DestroyImmediate removes the child at once, so the next child moves to index 0. With
        // maxNum 3, the first three children are removed.
        for (int i = 0; i < maxNum; i++)
        {
            DestroyImmediate(SciencePanelmanager.SciencePanelview.BuildContent.transform.GetChild(0).gameObject);
        }
        // Resets the content's local position to zero, so the next fill starts at the origin.
        SciencePanelmanager.SciencePanelview.BuildContent.GetComponent<RectTransform>().localPosition = Vector3.zero;
    }

    /// <summary>
    /// Shows the name, count and area labels for the building whose Id equals isBuild, one Grid
    /// cell per required material, and the AD button only when that building is still blocked by
    /// player level.
    /// </summary>
    public void ReBuildShow() {
        CancelBuildItem();
        // Set before the search, so the tip text changes even when no entry matches.
        SciencePanelmanager.SciencePanelview.BuildTips.text = Tools.StrHin(552);
        // Only the first entry whose Id equals isBuild is used, because both exits below return.
        // If none matches, the labels keep their previous text.
        for (int i = 0; i < DataManager._Instance.book.Count; i++)
        {
            if (DataManager._Instance.book[i].Id == isBuild)
            {
                // Each label is a fixed text from StrHin followed by the entry's value; name and
                // area are themselves StrHin keys, while the count is printed as a number.
                SciencePanelmanager.SciencePanelview.BuildName.text = Tools.StrHin(549) + Tools.StrHin(DataManager._Instance.book[i].NameTX);
                SciencePanelmanager.SciencePanelview.BuildNum.text = Tools.StrHin(550) + DataManager._Instance.book[i].BuiNum.ToString();
                SciencePanelmanager.SciencePanelview.BuildMianji.text = Tools.StrHin(551) + Tools.StrHin(DataManager._Instance.book[i].BuiMJ);
                // Up to six material slots, A to F. A slot appears only when its Id is above 0 and
                // a prop with that Id exists; the first such prop is used. Example: a prop named
                // "Wood" with PropAQTY 3 shows "Wood×3".
                if (DataManager._Instance.book[i].PropAId > 0)
                {
                    for (int a = 0; a < DataManager._Instance.prop.Count; a++)
                    {
                        if (DataManager._Instance.prop[a].Id == DataManager._Instance.book[i].PropAId)
                        {
                            // Each material is a Grid cell with a ShowItem inside it, created
                            // under BuildContent, which CancelBuildItem empties at the start of
                            // this method.
                            GameObject goP = Instantiate(SciencePanelmanager.SciencePanelview.Grid, SciencePanelmanager.SciencePanelview.BuildContent.transform);
                            GameObject go = Instantiate(SciencePanelmanager.SciencePanelview.ShowItem, goP.transform);
                            go.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.prop[a].NameTX) + "×" + DataManager._Instance.book[i].PropAQTY.ToString();
                            go.GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(DataManager._Instance.prop[a].IconId);
                            break;
                        }
                    }
                }
                if (DataManager._Instance.book[i].PropBId > 0)
                {
                    for (int a = 0; a < DataManager._Instance.prop.Count; a++)
                    {
                        if (DataManager._Instance.prop[a].Id == DataManager._Instance.book[i].PropBId)
                        {
                            GameObject goP = Instantiate(SciencePanelmanager.SciencePanelview.Grid, SciencePanelmanager.SciencePanelview.BuildContent.transform);
                            GameObject go = Instantiate(SciencePanelmanager.SciencePanelview.ShowItem, goP.transform);
                            go.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.prop[a].NameTX) + "×" + DataManager._Instance.book[i].PropBQTY.ToString();
                            go.GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(DataManager._Instance.prop[a].IconId);
                            break;
                        }
                    }
                }
                if (DataManager._Instance.book[i].PropCId > 0)
                {
                    for (int a = 0; a < DataManager._Instance.prop.Count; a++)
                    {
                        if (DataManager._Instance.prop[a].Id == DataManager._Instance.book[i].PropCId)
                        {
                            GameObject goP = Instantiate(SciencePanelmanager.SciencePanelview.Grid, SciencePanelmanager.SciencePanelview.BuildContent.transform);
                            GameObject go = Instantiate(SciencePanelmanager.SciencePanelview.ShowItem, goP.transform);
                            go.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.prop[a].NameTX) + "×" + DataManager._Instance.book[i].PropCQTY.ToString();
                            go.GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(DataManager._Instance.prop[a].IconId);
                            break;
                        }
                    }
                }
                if (DataManager._Instance.book[i].PropDId > 0)
                {
                    for (int a = 0; a < DataManager._Instance.prop.Count; a++)
                    {
                        if (DataManager._Instance.prop[a].Id == DataManager._Instance.book[i].PropDId)
                        {
                            GameObject goP = Instantiate(SciencePanelmanager.SciencePanelview.Grid, SciencePanelmanager.SciencePanelview.BuildContent.transform);
                            GameObject go = Instantiate(SciencePanelmanager.SciencePanelview.ShowItem, goP.transform);
                            go.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.prop[a].NameTX) + "×" + DataManager._Instance.book[i].PropDQTY.ToString();
                            go.GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(DataManager._Instance.prop[a].IconId);
                            break;
                        }
                    }
                }
                if (DataManager._Instance.book[i].PropEId > 0)
                {
                    for (int a = 0; a < DataManager._Instance.prop.Count; a++)
                    {
                        if (DataManager._Instance.prop[a].Id == DataManager._Instance.book[i].PropEId)
                        {
                            GameObject goP = Instantiate(SciencePanelmanager.SciencePanelview.Grid, SciencePanelmanager.SciencePanelview.BuildContent.transform);
                            GameObject go = Instantiate(SciencePanelmanager.SciencePanelview.ShowItem, goP.transform);
                            go.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.prop[a].NameTX) + "×" + DataManager._Instance.book[i].PropEQTY.ToString();
                            go.GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(DataManager._Instance.prop[a].IconId);
                            break;
                        }
                    }
                }
                if (DataManager._Instance.book[i].PropFId > 0)
                {
                    for (int a = 0; a < DataManager._Instance.prop.Count; a++)
                    {
                        if (DataManager._Instance.prop[a].Id == DataManager._Instance.book[i].PropFId)
                        {
                            GameObject goP = Instantiate(SciencePanelmanager.SciencePanelview.Grid, SciencePanelmanager.SciencePanelview.BuildContent.transform);
                            GameObject go = Instantiate(SciencePanelmanager.SciencePanelview.ShowItem, goP.transform);
                            go.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.prop[a].NameTX) + "×" + DataManager._Instance.book[i].PropFQTY.ToString();
                            go.GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(DataManager._Instance.prop[a].IconId);
                            break;
                        }
                    }
                }
                // The AD button depends on the first player record for this building.
                for (int a = 0; a < UiManager._Instance.playerdata.AcctonBook.Count; a++)
                {
                    if (DataManager._Instance.book[i].Id == UiManager._Instance.playerdata.AcctonBook[a].Id)
                    {
                        // Shown only when the building is not unlocked and the player is below
                        // TalentA. For example, state 1, LV 2 and TalentA 4 shows it; state 2
                        // hides it at any level.
                        if (UiManager._Instance.playerdata.AcctonBook[a].state != 2 && UiManager._Instance.playerdata.AcctonArchive[0].LV < DataManager._Instance.book[i].TalentA)
                        {
                            SciencePanelmanager.SciencePanelview.AD.gameObject.SetActive(true);
                        }
                        else
                        {
                            SciencePanelmanager.SciencePanelview.AD.gameObject.SetActive(false);
                        }
                        // Returns after the first matching record. Without any record the AD
                        // button keeps whatever visibility it had before.
                        return;
                    }
                }
                // Stops after the first catalogue match, so a later entry with the same Id is
                // ignored.
                return;
            }
        }
    }
    /// <summary>
    /// Fills the prop detail pane for isProp: an unlocked entry shows its recipe in PropShow01, any
    /// other state lists its requirements in PropShow02, each coloured by whether the player meets
    /// it.
    /// </summary>
    public void RePropShow() {
        // Both detail containers are emptied so that neither pane keeps rows from an earlier
        // selection.
        CancelPropItem();
        CancelPropText();
        // Unlike ReBuildShow there is no early return, so every entry with Id equal to isProp, and
        // every matching player record, adds rows.
        for (int i = 0; i < DataManager._Instance.book.Count; i++)
        {
            if (DataManager._Instance.book[i].Id == isProp)
            {
                SciencePanelmanager.SciencePanelview.PropTips1.text = Tools.StrHin(558)+ Tools.StrHin(DataManager._Instance.book[i].NameTX);
                // The header pairs text 558 with the entry's name and shows the entry's BuildIcon
                // sprite.
                SciencePanelmanager.SciencePanelview.BuildIcon.sprite = Tools.PlayerAccoutIcon(DataManager._Instance.book[i].BuildIcon);

                for (int a = 0; a < UiManager._Instance.playerdata.AcctonBook.Count; a++)
                {
                    if (DataManager._Instance.book[i].Id == UiManager._Instance.playerdata.AcctonBook[a].Id)
                    {
                        // State 2 shows the recipe pane; every other state shows the requirements
                        // pane.
                        if (UiManager._Instance.playerdata.AcctonBook[a].state == 2)
                        {
                            SciencePanelmanager.SciencePanelview.PropShow01.gameObject.SetActive(true);
                            SciencePanelmanager.SciencePanelview.PropShow02.gameObject.SetActive(false);
                            // The item name is found through Tools.PropName on the entry's IconId
                            // and placed between texts 553 and 557.
                            SciencePanelmanager.SciencePanelview.Show01Tips.text = Tools.StrHin(553) + "   " + Tools.StrHin(Tools.PropName(DataManager._Instance.book[i].IconId)) + "    " + Tools.StrHin(557);
                            // Time and Ep values are printed as numbers after their fixed labels.
                            SciencePanelmanager.SciencePanelview.Show01Time.text = Tools.StrHin(554) + DataManager._Instance.book[i].PropTime.ToString();
                            SciencePanelmanager.SciencePanelview.Show01Ep.text = Tools.StrHin(555) + DataManager._Instance.book[i].PropEp.ToString();
                            // Only slots A to D are shown here, in the same Grid and ShowItem
                            // layout as ReBuildShow, but under Show01Content.
                            if (DataManager._Instance.book[i].PropAId > 0)
                            {
                                for (int b = 0; b < DataManager._Instance.prop.Count; b++)
                                {
                                    if (DataManager._Instance.prop[b].Id == DataManager._Instance.book[i].PropAId)
                                    {
                                        // Cells go under Show01Content, which CancelPropItem
                                        // empties.
                                        GameObject goP = Instantiate(SciencePanelmanager.SciencePanelview.Grid, SciencePanelmanager.SciencePanelview.Show01Content.transform);
                                        GameObject go = Instantiate(SciencePanelmanager.SciencePanelview.ShowItem, goP.transform);
                                        go.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.prop[b].NameTX) + "×" + DataManager._Instance.book[i].PropAQTY.ToString();
                                        go.GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(DataManager._Instance.prop[b].IconId);
                                        break;
                                    }
                                }
                            }
                            if (DataManager._Instance.book[i].PropBId > 0)
                            {
                                for (int b = 0; b < DataManager._Instance.prop.Count; b++)
                                {
                                    if (DataManager._Instance.prop[b].Id == DataManager._Instance.book[i].PropBId)
                                    {
                                        GameObject goP = Instantiate(SciencePanelmanager.SciencePanelview.Grid, SciencePanelmanager.SciencePanelview.Show01Content.transform);
                                        GameObject go = Instantiate(SciencePanelmanager.SciencePanelview.ShowItem, goP.transform);
                                        go.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.prop[b].NameTX) + "×" + DataManager._Instance.book[i].PropBQTY.ToString();
                                        go.GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(DataManager._Instance.prop[b].IconId);
                                        break;
                                    }
                                }
                            }
                            if (DataManager._Instance.book[i].PropCId > 0)
                            {
                                for (int b = 0; b < DataManager._Instance.prop.Count; b++)
                                {
                                    if (DataManager._Instance.prop[b].Id == DataManager._Instance.book[i].PropCId)
                                    {
                                        GameObject goP = Instantiate(SciencePanelmanager.SciencePanelview.Grid, SciencePanelmanager.SciencePanelview.Show01Content.transform);
                                        GameObject go = Instantiate(SciencePanelmanager.SciencePanelview.ShowItem, goP.transform);
                                        go.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.prop[b].NameTX) + "×" + DataManager._Instance.book[i].PropCQTY.ToString();
                                        go.GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(DataManager._Instance.prop[b].IconId);
                                        break;
                                    }
                                }
                            }
                            if (DataManager._Instance.book[i].PropDId > 0)
                            {
                                for (int b = 0; b < DataManager._Instance.prop.Count; b++)
                                {
                                    if (DataManager._Instance.prop[b].Id == DataManager._Instance.book[i].PropDId)
                                    {
                                        GameObject goP = Instantiate(SciencePanelmanager.SciencePanelview.Grid, SciencePanelmanager.SciencePanelview.Show01Content.transform);
                                        GameObject go = Instantiate(SciencePanelmanager.SciencePanelview.ShowItem, goP.transform);
                                        go.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.prop[b].NameTX) + "×" + DataManager._Instance.book[i].PropDQTY.ToString();
                                        go.GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(DataManager._Instance.prop[b].IconId);
                                        break;
                                    }
                                }
                            }
                           
                        }
                        else
                        {
                            // Requirements pane: up to two talent lines and two friendship lines,
                            // each one created only when its Id is above 0 and found in its table.
                            SciencePanelmanager.SciencePanelview.PropShow01.gameObject.SetActive(false);
                            SciencePanelmanager.SciencePanelview.PropShow02.gameObject.SetActive(true);
                            SciencePanelmanager.SciencePanelview.Show02Tips.text = Tools.StrHin(556);
                            // In this branch TalentA is a study table Id, which the first matching
                            // study row resolves to a name and a required level.
                            if (DataManager._Instance.book[i].TalentA > 0)
                            {
                                for (int b = 0; b < DataManager._Instance.study.Count; b++)
                                {
                                    if (DataManager._Instance.study[b].Id == DataManager._Instance.book[i].TalentA)
                                    {
                                        // Rows go under Show02Content, which CancelPropText
                                        // empties.
                                        GameObject goP = Instantiate(SciencePanelmanager.SciencePanelview.ShowText, SciencePanelmanager.SciencePanelview.Show02Content.transform);
                                        goP.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(568) + Tools.StrHin(DataManager._Instance.study[b].NameTX) + DataManager._Instance.study[b].Lv.ToString() + Tools.StrHin(33);
                                        // The player talent whose ID equals the study row's Type
                                        // decides the colour: red when the player's Lv is below
                                        // the required Lv, green otherwise. Without such a talent
                                        // the prefab colour stays. Example: required Lv 3 and
                                        // player Lv 2 gives red.
                                        for (int c = 0; c < UiManager._Instance.playerdata.Talentdata.Count; c++)
                                        {
                                            if (UiManager._Instance.playerdata.Talentdata[c].ID == DataManager._Instance.study[b].Type) //玩家实际数据
                                            {
                                                if (UiManager._Instance.playerdata.Talentdata[c].Lv < DataManager._Instance.study[b].Lv)
                                                {
                                                    goP.transform.Find("Text").GetComponent<Text>().color = Color.red;
                                                }
                                                else
                                                {
                                                    goP.transform.Find("Text").GetComponent<Text>().color = Color.green;
                                                }
                                                break;
                                            }
                                        }
                                        break;
                                    }
                                }
                            }
                            // Same lookup and colouring as the TalentA line, using TalentB.
                            if (DataManager._Instance.book[i].TalentB > 0)
                            {
                                for (int b = 0; b < DataManager._Instance.study.Count; b++)
                                {
                                    if (DataManager._Instance.study[b].Id == DataManager._Instance.book[i].TalentB)
                                    {
                                        GameObject goP = Instantiate(SciencePanelmanager.SciencePanelview.ShowText, SciencePanelmanager.SciencePanelview.Show02Content.transform);
                                        goP.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(568) + Tools.StrHin(DataManager._Instance.study[b].NameTX) + DataManager._Instance.study[b].Lv.ToString() + Tools.StrHin(33);
                                        for (int c = 0; c < UiManager._Instance.playerdata.Talentdata.Count; c++)
                                        {
                                            if (UiManager._Instance.playerdata.Talentdata[c].ID == DataManager._Instance.study[b].Type) //玩家实际数据
                                            {
                                                if (UiManager._Instance.playerdata.Talentdata[c].Lv < DataManager._Instance.study[b].Lv)
                                                {
                                                    goP.transform.Find("Text").GetComponent<Text>().color = Color.red;
                                                }
                                                else
                                                {
                                                    goP.transform.Find("Text").GetComponent<Text>().color = Color.green;
                                                }
                                                break;
                                            }
                                        }
                                        break;
                                    }
                                }
                            }
                            // FriendC is a friendship table Id. The line shows the friend's name
                            // from Tools.FriendName and the required level.
                            if (DataManager._Instance.book[i].FriendC > 0)
                            {
                                for (int b = 0; b < DataManager._Instance.friendship.Count; b++)
                                {
                                    if (DataManager._Instance.friendship[b].Id == DataManager._Instance.book[i].FriendC)
                                    {
                                        GameObject goP = Instantiate(SciencePanelmanager.SciencePanelview.ShowText, SciencePanelmanager.SciencePanelview.Show02Content.transform);
                                        goP.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(568) + Tools.StrHin(Tools.FriendName(DataManager._Instance.friendship[b].FriendId)) + " "+Tools.StrHin(598) + DataManager._Instance.friendship[b].Lv.ToString() + Tools.StrHin(33);
                                        // The player's friend record with the same FriendId
                                        // decides red or green by level, in the same way as the
                                        // talent lines.
                                        for (int c = 0; c < UiManager._Instance.playerdata.Frienddata.Count; c++)
                                        {
                                            if (UiManager._Instance.playerdata.Frienddata[c].Id == DataManager._Instance.friendship[b].FriendId) //玩家实际数据
                                            {
                                                if (UiManager._Instance.playerdata.Frienddata[c].Lv < DataManager._Instance.friendship[b].Lv)
                                                {
                                                    goP.transform.Find("Text").GetComponent<Text>().color = Color.red;
                                                }
                                                else
                                                {
                                                    goP.transform.Find("Text").GetComponent<Text>().color = Color.green;
                                                }
                                                break;
                                            }
                                        }
                                        break;
                                    }
                                }
                            }
                            // Same as the FriendC line, using FriendD.
                            if (DataManager._Instance.book[i].FriendD > 0)
                            {
                                for (int b = 0; b < DataManager._Instance.friendship.Count; b++)
                                {
                                    if (DataManager._Instance.friendship[b].Id == DataManager._Instance.book[i].FriendD)
                                    {
                                        GameObject goP = Instantiate(SciencePanelmanager.SciencePanelview.ShowText, SciencePanelmanager.SciencePanelview.Show02Content.transform);
                                        goP.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(568) + Tools.StrHin(Tools.FriendName(DataManager._Instance.friendship[b].FriendId)) + " " + Tools.StrHin(598) + DataManager._Instance.friendship[b].Lv.ToString() + Tools.StrHin(33);
                                        for (int c = 0; c < UiManager._Instance.playerdata.Frienddata.Count; c++)
                                        {
                                            if (UiManager._Instance.playerdata.Frienddata[c].Id == DataManager._Instance.friendship[b].FriendId) //玩家实际数据
                                            {
                                                if (UiManager._Instance.playerdata.Frienddata[c].Lv < DataManager._Instance.friendship[b].Lv)
                                                {
                                                    goP.transform.Find("Text").GetComponent<Text>().color = Color.red;
                                                }
                                                else
                                                {
                                                    goP.transform.Find("Text").GetComponent<Text>().color = Color.green;
                                                }
                                                break;
                                            }
                                        }
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Empties the prop list. Because Destroy is deferred, childCount stays fixed during the loop
    /// and every index is visited.
    /// </summary>
    public void CancelProp() {
        for (int a = 0; a < SciencePanelmanager.SciencePanelview.PropShow.transform.childCount; a++) {
           Destroy(SciencePanelmanager.SciencePanelview.PropShow.transform.GetChild(a).gameObject);
        }
    }
    /// <summary>
    /// Empties the recipe cells of the unlocked-prop pane.
    /// </summary>
    public void CancelPropItem() {
        for (int a = 0; a < SciencePanelmanager.SciencePanelview.Show01Content.transform.childCount; a++)
        {
            Destroy(SciencePanelmanager.SciencePanelview.Show01Content.transform.GetChild(a).gameObject);
        }
    }
    /// <summary>
    /// Empties the requirement rows of the prop pane.
    /// </summary>
    public void CancelPropText() {
        for (int a = 0; a < SciencePanelmanager.SciencePanelview.Show02Content.transform.childCount; a++)
        {
            Destroy(SciencePanelmanager.SciencePanelview.Show02Content.transform.GetChild(a).gameObject);
        }
    }
    /// <summary>
    /// Empties the building list before Refresh(1) creates it again.
    /// </summary>
    public void CancelBuild() {
        for (int a = 0; a < SciencePanelmanager.SciencePanelview.BuildShow.transform.childCount; a++)
        {
            Destroy(SciencePanelmanager.SciencePanelview.BuildShow.transform.GetChild(a).gameObject);
        }
    }
    /// <summary>
    /// Empties the material cells shown by ReBuildShow.
    /// </summary>
    public void CancelBuildItem() {
        for (int a = 0; a < SciencePanelmanager.SciencePanelview.BuildContent.transform.childCount; a++)
        {
            Destroy(SciencePanelmanager.SciencePanelview.BuildContent.transform.GetChild(a).gameObject);
        }
    }
}
