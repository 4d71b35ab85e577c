/*
 * Drives the prayer panel that raises the player's level cap (MaxLV) in exchange for level,
 * renown, talent, gold and up to four item stacks. Refresh clears the panel with Eliminate, then
 * picks the first entry in DataManager's praygods list whose NowLv equals the player's current
 * MaxLV and whose NpcId equals NpcID. It fills the header and tip text and builds one item row per
 * required item. While building the rows it sets the flags AT to DT for each item the player holds
 * enough of. PrayGo later reads those flags, so Refresh must run before PrayGo. On success PrayGo
 * charges gold and items, writes the new MaxLV, refreshes the main panel and closes this one
 * through Back.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


public class PrayPanelCtrl : MonoBehaviour
{
    /// <summary>
    /// Taken from this same GameObject in Init. Refresh, Eliminate and PrayGo all reach the view
    /// through it, so Init must run before any of them.
    /// </summary>
    public PrayPanelManager PrayPanelmanager;

    /// <summary>
    /// Item-ready flags for the slots InAP, InBP, InCP and InDP in that order. Eliminate clears
    /// them; Refresh sets one to true only when its item row is built and
    /// Tools.PlayerPackMackNumber accepts the required count. PrayGo reads them instead of checking
    /// the bag again.
    /// </summary>
    public bool AT;
    public bool BT;
    public bool CT;
    public bool DT;

    /// <summary>
    /// Set by Refresh when a praygods entry matches. It is cleared only by Back, not by Eliminate,
    /// so a value from an earlier Refresh stays until the panel is closed.
    /// </summary>
    private bool isLv;
    /// <summary>
    /// Must be set by the caller before Refresh, which only accepts entries whose NpcId equals it.
    /// Back resets it to 0.
    /// </summary>
    public int NpcID;

    /// <summary>
    /// Caches the manager component. It must be called once before the panel is refreshed or used.
    /// </summary>
    public void Init()
    {
        PrayPanelmanager = this.gameObject.GetComponent<PrayPanelManager>();
    }

    /// <summary>
    /// Closes the panel and resets the match flag and NPC id, so the next opening starts from a
    /// clean state. Both Refresh (no matching entry) and a successful PrayGo end here.
    /// </summary>
    public void Back()
    {
        isLv = false;
        NpcID = 0;
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Rebuilds the panel for the current MaxLV and NpcID. Only the first matching entry is shown,
    /// because every branch ends with a break. If nothing matches, a hint is shown and the panel
    /// closes itself.
    /// </summary>
    public void Refresh()
    {
        // Resets AT to DT and deletes the old item rows first, so flags and rows only reflect the
        // entry found below.
        Eliminate();
        for (int i = 0; i < DataManager._Instance.praygods.Count; i++)
        {
            // An entry matches when its NowLv equals the account's MaxLV (the cap the entry
            // upgrades from) and it belongs to the current NPC. Only the first account archive,
            // index 0, is consulted throughout.
            if (UiManager._Instance.playerdata.AcctonArchive[0].MaxLV == DataManager._Instance.praygods[i].NowLv && NpcID == DataManager._Instance.praygods[i].NpcId)
            {
                isLv = true;
                // The god image always uses the fixed icon id 1001, whatever entry matched.
                PrayPanelmanager.PrayPanelview.Gods.sprite = Tools.PlayerAccoutIcon(1001);
                PrayPanelmanager.PrayPanelview.Name.text = Tools.StrHin(DataManager._Instance.praygods[i].Tips);
                // Shows the entry's MaxLv, the cap this prayer grants, wrapped between text ids
                // 688 and 33.
                PrayPanelmanager.PrayPanelview.ShowLv.text = Tools.StrHin(688) + DataManager._Instance.praygods[i].MaxLv + Tools.StrHin(33);


                // The tip reports only the first unmet requirement, checked in the order level,
                // renown (Mw), talent (Cn). For example, with LV 30 and NowLv 40 it shows text 681
                // followed by "(30/40)", even if renown is also short.
                if (UiManager._Instance.playerdata.AcctonArchive[0].LV < DataManager._Instance.praygods[i].NowLv)
                {
                    PrayPanelmanager.PrayPanelview.Tips.text = Tools.StrHin(681) + "(" + UiManager._Instance.playerdata.AcctonArchive[0].LV + "/" + DataManager._Instance.praygods[i].NowLv + ")";
                }
                else if (UiManager._Instance.playerdata.AcctonArchive[0].Mw < DataManager._Instance.praygods[i].Renown)
                {
                    PrayPanelmanager.PrayPanelview.Tips.text = Tools.StrHin(682) + "(" + UiManager._Instance.playerdata.AcctonArchive[0].Mw + "/" + DataManager._Instance.praygods[i].Renown + ")";
                }
                else if (UiManager._Instance.playerdata.AcctonArchive[0].Cn < DataManager._Instance.praygods[i].Talent)
                {
                    PrayPanelmanager.PrayPanelview.Tips.text = Tools.StrHin(683) + "(" + UiManager._Instance.playerdata.AcctonArchive[0].Cn + "/" + DataManager._Instance.praygods[i].Talent + ")";
                }
                else
                {
                    // All stat requirements are met, so the tip shows the gold cost. Gold is not
                    // compared here; PrayGo checks it.
                    PrayPanelmanager.PrayPanelview.Tips.text = Tools.StrHin(684) + DataManager._Instance.praygods[i].Gold + Tools.StrHin(106);
                }
                // InNum is the number of item slots in use, filled in the order A, B, C, D. Each
                // branch builds rows for the first InNum slots only, so 3 builds rows for A, B and
                // C.
                if (DataManager._Instance.praygods[i].InNum == 4)
                {
                    // Finds the prop definition for slot A by id. If no prop has that id, no row
                    // is built and AT stays false, and PrayGo will then refuse with text 524.
                    for (int o = 0; o < DataManager._Instance.prop.Count; o++)
                    {
                        if (DataManager._Instance.prop[o].Id == DataManager._Instance.praygods[i].InAP)
                        {
                            // Each row is a Grid cell under Content with a ShowItem inside it.
                            // Eliminate finds the rows to delete by looking at Content's direct
                            // children.
                            GameObject temple = GameObject.Instantiate(PrayPanelmanager.PrayPanelview.Grid, PrayPanelmanager.PrayPanelview.Content.transform);
                            GameObject obj = GameObject.Instantiate(PrayPanelmanager.PrayPanelview.ShowItem, temple.transform);
                            // Label format is "<item name> x <required count>", for example "Name
                            // x 5".
                            obj.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.prop[o].NameTX) + " x " + DataManager._Instance.praygods[i].InAPN;
                            obj.GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(DataManager._Instance.prop[o].IconId);
                            // A red label marks an item the player does not hold enough of. White
                            // means the count is met, and only that case sets the slot's flag.
                            if (!Tools.PlayerPackMackNumber(DataManager._Instance.praygods[i].InAP, DataManager._Instance.praygods[i].InAPN))
                            {
                                obj.transform.Find("Text").GetComponent<Text>().color = Color.red;
                            }
                            else
                            {
                                obj.transform.Find("Text").GetComponent<Text>().color = Color.white;
                                AT = true;
                            }
                            // Stops at the first prop with a matching id. Duplicate ids in the
                            // prop list would otherwise add extra rows for the same slot.
                            break;
                        }
                    }
                    // Slot B, handled the same way as slot A: its row uses InBP and InBPN and sets
                    // BT.
                    for (int i1 = 0; i1 < DataManager._Instance.prop.Count; i1++)
                    {
                        if (DataManager._Instance.prop[i1].Id == DataManager._Instance.praygods[i].InBP)
                        {
                            GameObject temple = GameObject.Instantiate(PrayPanelmanager.PrayPanelview.Grid, PrayPanelmanager.PrayPanelview.Content.transform);
                            GameObject obj = GameObject.Instantiate(PrayPanelmanager.PrayPanelview.ShowItem, temple.transform);
                            obj.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.prop[i1].NameTX) + " x " + DataManager._Instance.praygods[i].InBPN;
                            obj.GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(DataManager._Instance.prop[i1].IconId);
                            if (!Tools.PlayerPackMackNumber(DataManager._Instance.praygods[i].InBP, DataManager._Instance.praygods[i].InBPN))
                            {
                                obj.transform.Find("Text").GetComponent<Text>().color = Color.red;
                            }
                            else
                            {
                                obj.transform.Find("Text").GetComponent<Text>().color = Color.white;
                                BT = true;
                            }
                            break;
                        }
                    }
                    // Slot C: row from InCP and InCPN, sets CT.
                    for (int i2 = 0; i2 < DataManager._Instance.prop.Count; i2++)
                    {
                        if (DataManager._Instance.prop[i2].Id == DataManager._Instance.praygods[i].InCP)
                        {
                            GameObject temple = GameObject.Instantiate(PrayPanelmanager.PrayPanelview.Grid, PrayPanelmanager.PrayPanelview.Content.transform);
                            GameObject obj = GameObject.Instantiate(PrayPanelmanager.PrayPanelview.ShowItem, temple.transform);
                            obj.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.prop[i2].NameTX) + " x " + DataManager._Instance.praygods[i].InCPN;
                            obj.GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(DataManager._Instance.prop[i2].IconId);
                            if (!Tools.PlayerPackMackNumber(DataManager._Instance.praygods[i].InCP, DataManager._Instance.praygods[i].InCPN))
                            {
                                obj.transform.Find("Text").GetComponent<Text>().color = Color.red;
                            }
                            else
                            {
                                obj.transform.Find("Text").GetComponent<Text>().color = Color.white;
                                CT = true;
                            }
                            break;
                        }
                    }
                    // Slot D: row from InDP and InDPN, sets DT.
                    for (int i3 = 0; i3 < DataManager._Instance.prop.Count; i3++)
                    {
                        if (DataManager._Instance.prop[i3].Id == DataManager._Instance.praygods[i].InDP)
                        {
                            GameObject temple = GameObject.Instantiate(PrayPanelmanager.PrayPanelview.Grid, PrayPanelmanager.PrayPanelview.Content.transform);
                            GameObject obj = GameObject.Instantiate(PrayPanelmanager.PrayPanelview.ShowItem, temple.transform);
                            obj.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.prop[i3].NameTX) + " x " + DataManager._Instance.praygods[i].InDPN;
                            obj.GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(DataManager._Instance.prop[i3].IconId);
                            if (!Tools.PlayerPackMackNumber(DataManager._Instance.praygods[i].InDP, DataManager._Instance.praygods[i].InDPN))
                            {
                                obj.transform.Find("Text").GetComponent<Text>().color = Color.red;
                            }
                            else
                            {
                                obj.transform.Find("Text").GetComponent<Text>().color = Color.white;
                                DT = true;
                            }
                            break;
                        }
                    }
                    // Ends the search over praygods once the matching entry is drawn.
                    break;
                }
                else if (DataManager._Instance.praygods[i].InNum == 3)
                {
                    for (int i1 = 0; i1 < DataManager._Instance.prop.Count; i1++)
                    {
                        if (DataManager._Instance.prop[i1].Id == DataManager._Instance.praygods[i].InAP)
                        {
                            GameObject temple = GameObject.Instantiate(PrayPanelmanager.PrayPanelview.Grid, PrayPanelmanager.PrayPanelview.Content.transform);
                            GameObject obj = GameObject.Instantiate(PrayPanelmanager.PrayPanelview.ShowItem, temple.transform);
                            obj.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.prop[i1].NameTX) + " x " + DataManager._Instance.praygods[i].InAPN;
                            obj.GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(DataManager._Instance.prop[i1].IconId);
                            if (!Tools.PlayerPackMackNumber(DataManager._Instance.praygods[i].InAP, DataManager._Instance.praygods[i].InAPN))
                            {
                                obj.transform.Find("Text").GetComponent<Text>().color = Color.red;
                            }
                            else
                            {
                                obj.transform.Find("Text").GetComponent<Text>().color = Color.white;
                                AT = true;
                            }
                            break;
                        }
                    }
                    for (int i1 = 0; i1 < DataManager._Instance.prop.Count; i1++)
                    {
                        if (DataManager._Instance.prop[i1].Id == DataManager._Instance.praygods[i].InBP)
                        {
                            GameObject temple = GameObject.Instantiate(PrayPanelmanager.PrayPanelview.Grid, PrayPanelmanager.PrayPanelview.Content.transform);
                            GameObject obj = GameObject.Instantiate(PrayPanelmanager.PrayPanelview.ShowItem, temple.transform);
                            obj.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.prop[i1].NameTX) + " x " + DataManager._Instance.praygods[i].InBPN;
                            obj.GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(DataManager._Instance.prop[i1].IconId);
                            if (!Tools.PlayerPackMackNumber(DataManager._Instance.praygods[i].InBP, DataManager._Instance.praygods[i].InBPN))
                            {
                                obj.transform.Find("Text").GetComponent<Text>().color = Color.red;
                            }
                            else
                            {
                                obj.transform.Find("Text").GetComponent<Text>().color = Color.white;
                                BT = true;
                            }
                            break;
                        }
                    }
                    for (int i2 = 0; i2 < DataManager._Instance.prop.Count; i2++)
                    {
                        if (DataManager._Instance.prop[i2].Id == DataManager._Instance.praygods[i].InCP)
                        {
                            GameObject temple = GameObject.Instantiate(PrayPanelmanager.PrayPanelview.Grid, PrayPanelmanager.PrayPanelview.Content.transform);
                            GameObject obj = GameObject.Instantiate(PrayPanelmanager.PrayPanelview.ShowItem, temple.transform);
                            obj.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.prop[i2].NameTX) + " x " + DataManager._Instance.praygods[i].InCPN;
                            obj.GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(DataManager._Instance.prop[i2].IconId);
                            if (!Tools.PlayerPackMackNumber(DataManager._Instance.praygods[i].InCP, DataManager._Instance.praygods[i].InCPN))
                            {
                                obj.transform.Find("Text").GetComponent<Text>().color = Color.red;
                            }
                            else
                            {
                                obj.transform.Find("Text").GetComponent<Text>().color = Color.white;
                                CT = true;
                            }
                            break;
                        }
                    }
                    break;
                }
                else if (DataManager._Instance.praygods[i].InNum == 2)
                {
                    for (int i1 = 0; i1 < DataManager._Instance.prop.Count; i1++)
                    {
                        if (DataManager._Instance.prop[i1].Id == DataManager._Instance.praygods[i].InAP)
                        {
                            GameObject temple = GameObject.Instantiate(PrayPanelmanager.PrayPanelview.Grid, PrayPanelmanager.PrayPanelview.Content.transform);
                            GameObject obj = GameObject.Instantiate(PrayPanelmanager.PrayPanelview.ShowItem, temple.transform);
                            obj.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.prop[i1].NameTX) + " x " + DataManager._Instance.praygods[i].InAPN;
                            obj.GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(DataManager._Instance.prop[i1].IconId);
                            if (!Tools.PlayerPackMackNumber(DataManager._Instance.praygods[i].InAP, DataManager._Instance.praygods[i].InAPN))
                            {
                                obj.transform.Find("Text").GetComponent<Text>().color = Color.red;
                            }
                            else
                            {
                                obj.transform.Find("Text").GetComponent<Text>().color = Color.white;
                                AT = true;
                            }
                            break;
                        }
                    }
                    for (int i1 = 0; i1 < DataManager._Instance.prop.Count; i1++)
                    {
                        if (DataManager._Instance.prop[i1].Id == DataManager._Instance.praygods[i].InBP)
                        {
                            GameObject temple = GameObject.Instantiate(PrayPanelmanager.PrayPanelview.Grid, PrayPanelmanager.PrayPanelview.Content.transform);
                            GameObject obj = GameObject.Instantiate(PrayPanelmanager.PrayPanelview.ShowItem, temple.transform);
                            obj.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.prop[i1].NameTX) + " x " + DataManager._Instance.praygods[i].InBPN;
                            obj.GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(DataManager._Instance.prop[i1].IconId);
                            if (!Tools.PlayerPackMackNumber(DataManager._Instance.praygods[i].InBP, DataManager._Instance.praygods[i].InBPN))
                            {
                                obj.transform.Find("Text").GetComponent<Text>().color = Color.red;
                            }
                            else
                            {
                                obj.transform.Find("Text").GetComponent<Text>().color = Color.white;
                                BT = true;
                            }
                            break;
                        }
                    }
                    break;
                }
                else if (DataManager._Instance.praygods[i].InNum == 1)
                {
                    for (int i1 = 0; i1 < DataManager._Instance.prop.Count; i1++)
                    {
                        if (DataManager._Instance.prop[i1].Id == DataManager._Instance.praygods[i].InAP)
                        {
                            GameObject temple = GameObject.Instantiate(PrayPanelmanager.PrayPanelview.Grid, PrayPanelmanager.PrayPanelview.Content.transform);
                            GameObject obj = GameObject.Instantiate(PrayPanelmanager.PrayPanelview.ShowItem, temple.transform);
                            obj.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.prop[i1].NameTX) + " x " + DataManager._Instance.praygods[i].InAPN;
                            obj.GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(DataManager._Instance.prop[i1].IconId);
                            if (!Tools.PlayerPackMackNumber(DataManager._Instance.praygods[i].InAP, DataManager._Instance.praygods[i].InAPN))
                            {
                                obj.transform.Find("Text").GetComponent<Text>().color = Color.red;
                            }
                            else
                            {
                                obj.transform.Find("Text").GetComponent<Text>().color = Color.white;
                                AT = true;
                            }
                            break;
                        }
                    }
                    break;
                }
                // Reached when InNum is outside 1 to 4. No item rows are built, but the search
                // still ends at this first match.
                break;
            }
        }
        // No entry matched the current MaxLV and NPC. A hint is shown and the panel closes itself
        // instead of staying empty.
        if (!isLv)
        {
            Tools.HinPanel(Tools.StrHin(689));
            Back();
        }
    }

    /// <summary>
    /// Clears everything Refresh fills in: the four item flags, the texts, the god sprite and the
    /// item rows. ShowLv and isLv are left untouched.
    /// </summary>
    public void Eliminate()
    {
        AT = false;
        BT = false;
        CT = false;
        DT = false;

        PrayPanelmanager.PrayPanelview.Name.text = null;
        PrayPanelmanager.PrayPanelview.Tips.text = null;
        PrayPanelmanager.PrayPanelview.Gods.sprite = null;
        // Unity's Destroy is deferred to the end of the frame, so childCount stays the same during
        // the loop and each child index is visited once.
        if (PrayPanelmanager.PrayPanelview.Content.transform.childCount > 0)
        {
            for (int i = 0; i < PrayPanelmanager.PrayPanelview.Content.transform.childCount; i++)
            {
                Destroy(PrayPanelmanager.PrayPanelview.Content.transform.GetChild(i).gameObject);
            }
        }
    }

    /// <summary>
    /// Runs the prayer for the first praygods entry whose NowLv equals the current MaxLV. Unlike
    /// Refresh, it does not compare NpcId. It relies on the AT to DT flags left by the last
    /// Refresh.
    /// </summary>
    public void PrayGo()
    {

        for (int i = 0; i < DataManager._Instance.praygods.Count; i++)
        {
            if (UiManager._Instance.playerdata.AcctonArchive[0].MaxLV == DataManager._Instance.praygods[i].NowLv)
            {
                // Requirements are checked in the same order as the tips in Refresh: level,
                // renown, talent, then gold. The first failure shows its hint and returns with the
                // panel still open.
                if (UiManager._Instance.playerdata.AcctonArchive[0].LV < DataManager._Instance.praygods[i].NowLv)
                {
                    Tools.HinPanel(Tools.StrHin(685));
                    return;
                }
                else if (UiManager._Instance.playerdata.AcctonArchive[0].Mw < DataManager._Instance.praygods[i].Renown)
                {
                    Tools.HinPanel(Tools.StrHin(686));
                    return;
                }
                else if (UiManager._Instance.playerdata.AcctonArchive[0].Cn < DataManager._Instance.praygods[i].Talent)
                {
                    Tools.HinPanel(Tools.StrHin(687));
                    return;
                }
                else if (UiManager._Instance.playerdata.AcctonArchive[0].Gold >= DataManager._Instance.praygods[i].Gold)
                {
                    if (DataManager._Instance.praygods[i].InNum == 4)
                    {
                        // All four flags must be true. A false flag can come from too few items or
                        // from a slot whose prop id was not found. Nothing is charged unless every
                        // flag is set.
                        if (AT&&BT&&CT&&DT)
                        {
                            // Gold is charged first, then each slot's item count is taken through
                            // Tools.PlayerCosProp, then MaxLV is raised to the entry's MaxLv.
                            UiManager._Instance.playerdata.AcctonArchive[0].Gold = UiManager._Instance.playerdata.AcctonArchive[0].Gold - DataManager._Instance.praygods[i].Gold;
                            Tools.PlayerCosProp(DataManager._Instance.praygods[i].InAP, DataManager._Instance.praygods[i].InAPN);
                            Tools.PlayerCosProp(DataManager._Instance.praygods[i].InBP, DataManager._Instance.praygods[i].InBPN);
                            Tools.PlayerCosProp(DataManager._Instance.praygods[i].InCP, DataManager._Instance.praygods[i].InCPN);
                            Tools.PlayerCosProp(DataManager._Instance.praygods[i].InDP, DataManager._Instance.praygods[i].InDPN);
                            UiManager._Instance.playerdata.AcctonArchive[0].MaxLV = DataManager._Instance.praygods[i].MaxLv;
                            // Only this four-slot branch updates the guide. It looks up the guide
                            // step whose Id equals the account's GuideId.
                            for (int i1 = 0; i1 < DataManager._Instance.guide.Count; i1++)
                            {
                                if (DataManager._Instance.guide[i1].Id == UiManager._Instance.playerdata.AcctonArchive[0].GuideId)
                                {
                                    // Type 10 guide steps track the level cap. If the new MaxLV
                                    // reaches Par, the step completes: hint 619 is shown, GuidePar
                                    // resets and GuideId moves to the next step. Otherwise
                                    // GuidePar records the current MaxLV as progress. For example,
                                    // with Par 60 and a new MaxLV of 50, GuidePar becomes 50.
                                    if (DataManager._Instance.guide[i1].Type == 10)
                                    {
                                        if (UiManager._Instance.playerdata.AcctonArchive[0].MaxLV >= DataManager._Instance.guide[i1].Par)
                                        {
                                            Tools.HinPanel(Tools.StrHin(619));
                                            UiManager._Instance.playerdata.AcctonArchive[0].GuidePar = 0;
                                            UiManager._Instance.playerdata.AcctonArchive[0].GuideId = UiManager._Instance.playerdata.AcctonArchive[0].GuideId + 1;
                                        }
                                        else
                                        {
                                            UiManager._Instance.playerdata.AcctonArchive[0].GuidePar = UiManager._Instance.playerdata.AcctonArchive[0].MaxLV;
                                        }
                                        // The main panel's diary view is redrawn after any change
                                        // to a Type 10 guide step.
                                        UiManager._Instance.MainPanelManager.MainPanelctrl.DiaryR();
                                    }
                                    break;
                                }
                            }
                            // Redraws the main panel so it shows the new gold and MaxLV.
                            UiManager._Instance.MainPanelManager.MainPanelctrl.Refresh();
                        }
                        else
                        {
                            Tools.HinPanel(Tools.StrHin(524));
                            return;
                        }

                    }
                    else if (DataManager._Instance.praygods[i].InNum == 3)
                    {
                        // Three slots: the same charge as above without slot D, and without the
                        // guide update.
                        if (AT && BT && CT)
                        {
                            UiManager._Instance.playerdata.AcctonArchive[0].Gold = UiManager._Instance.playerdata.AcctonArchive[0].Gold - DataManager._Instance.praygods[i].Gold;
                            Tools.PlayerCosProp(DataManager._Instance.praygods[i].InAP, DataManager._Instance.praygods[i].InAPN);
                            Tools.PlayerCosProp(DataManager._Instance.praygods[i].InBP, DataManager._Instance.praygods[i].InBPN);
                            Tools.PlayerCosProp(DataManager._Instance.praygods[i].InCP, DataManager._Instance.praygods[i].InCPN);
                            UiManager._Instance.playerdata.AcctonArchive[0].MaxLV = DataManager._Instance.praygods[i].MaxLv;
                            UiManager._Instance.MainPanelManager.MainPanelctrl.Refresh();
                        }
                        else
                        {
                            Tools.HinPanel(Tools.StrHin(524));
                            return;
                        }
                    }
                    else if (DataManager._Instance.praygods[i].InNum == 2)
                    {
                        // Two slots: charges gold and slots A and B.
                        if (AT && BT)
                        {
                            UiManager._Instance.playerdata.AcctonArchive[0].Gold = UiManager._Instance.playerdata.AcctonArchive[0].Gold - DataManager._Instance.praygods[i].Gold;
                            Tools.PlayerCosProp(DataManager._Instance.praygods[i].InAP, DataManager._Instance.praygods[i].InAPN);
                            Tools.PlayerCosProp(DataManager._Instance.praygods[i].InBP, DataManager._Instance.praygods[i].InBPN);
                            UiManager._Instance.playerdata.AcctonArchive[0].MaxLV = DataManager._Instance.praygods[i].MaxLv;
                            UiManager._Instance.MainPanelManager.MainPanelctrl.Refresh();
                        }
                        else
                        {
                            Tools.HinPanel(Tools.StrHin(524));
                            return;
                        }
                    }
                    else if (DataManager._Instance.praygods[i].InNum == 1)
                    {
                        // One slot: charges gold and slot A.
                        if (AT)
                        {
                            UiManager._Instance.playerdata.AcctonArchive[0].Gold = UiManager._Instance.playerdata.AcctonArchive[0].Gold - DataManager._Instance.praygods[i].Gold;
                            Tools.PlayerCosProp(DataManager._Instance.praygods[i].InAP, DataManager._Instance.praygods[i].InAPN);
                            UiManager._Instance.playerdata.AcctonArchive[0].MaxLV = DataManager._Instance.praygods[i].MaxLv;
                            UiManager._Instance.MainPanelManager.MainPanelctrl.Refresh();
                        }
                        else
                        {
                            Tools.HinPanel(Tools.StrHin(524));
                            return;
                        }
                    }
                    else
                    {
                        UiManager._Instance.playerdata.AcctonArchive[0].Gold = UiManager._Instance.playerdata.AcctonArchive[0].Gold - DataManager._Instance.praygods[i].Gold;
                        UiManager._Instance.playerdata.AcctonArchive[0].MaxLV = DataManager._Instance.praygods[i].MaxLv;
                        UiManager._Instance.MainPanelManager.MainPanelctrl.Refresh();
                    }
                    // Closes the panel after a successful prayer (the failure paths have already
                    // returned). The return stops the loop, so the raised MaxLV cannot match a
                    // later entry whose NowLv equals it and apply a second step in the same call.
                    Back();
                    return;
                }
                else
                {
                    // Every stat requirement is met but gold is below the cost.
                    Tools.HinPanel(Tools.StrHin(536));
                    return;
                }
            }
        }
    }

}
