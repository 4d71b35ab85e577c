/*
 * Builds and updates a talent panel. Refresh fills four title labels and creates one TalentItem
 * per talent row in DataManager, placing it in one of four containers by Type and labelling it
 * with the player's level for that talent. RefreshTalent then fills the detail area for one talent
 * id. NowType holds the talent Id whose "Image" child is switched on, and RefreshType re-applies
 * that highlight on the existing items. Expurgate clears the titles and destroys the items,
 * because Refresh only adds items and never removes old ones. Init must run before anything else,
 * since every other method reaches the view through TalentPanelmanager.
 */
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;


public class TalentPanelCtrl : MonoBehaviour
{

    /// <summary>
    /// Set by Init from a component on the same GameObject. Every label and container here is
    /// reached through its TalentPanelview.
    /// </summary>
    public TalentPanelManager TalentPanelmanager;

    /// <summary>
    /// Compared against each item's TalentItem.ID, which holds a talent Id, not a talent Type. The
    /// default 1 highlights the talent whose Id is 1.
    /// </summary>
    public int NowType = 1;


    /// <summary>
    /// Must be called before any other method. Without it TalentPanelmanager is null and every view
    /// access throws.
    /// </summary>
    public void Init()
    {
        TalentPanelmanager = gameObject.GetComponent<TalentPanelManager>();
    }

    /// <summary>
    /// Destroys the items before hiding, so the next Refresh starts from empty containers instead
    /// of adding a second set.
    /// </summary>
    public void BackBtn()
    {
        Expurgate();
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Worked example: a talent row with Type 3 and Id 7 goes into Talent03. If Talentdata has an
    /// entry with ID 7 and Lv 2, its Text becomes StrHin(NameTX) + "2" + StrHin(33). Rows whose
    /// Type is not 1 to 4 produce no item. If the player has no Talentdata entry for a talent, the
    /// Text child keeps the prefab's text.
    /// </summary>
    public void Refresh()
    {
        TalentPanelmanager.TalentPanelview.Title.text          = Tools.StrHin(12);
        TalentPanelmanager.TalentPanelview.TitleA.text          = Tools.StrHin(13);
        TalentPanelmanager.TalentPanelview.TitleB.text          = Tools.StrHin(14);
        TalentPanelmanager.TalentPanelview.TitleC.text          = Tools.StrHin(15);
        TalentPanelmanager.TalentPanelview.TitleD.text          = Tools.StrHin(16);
        // The order of DataManager's talent list sets the sibling order of items inside each
        // container.
        for (int i = 0; i < DataManager._Instance.talent.Count; i++)
        {
            if (DataManager._Instance.talent[i].Type == 1)
            {
                // Instantiating with a parent transform puts the copy straight under the
                // container, so RefreshType and Expurgate find it by walking the container's
                // children.
                var xz = GameObject.Instantiate(TalentPanelmanager.TalentPanelview.TalentItem, TalentPanelmanager.TalentPanelview.Talent01.transform);
                xz.transform.Find("Icon").GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(DataManager._Instance.talent[i].Icon);
                // RefreshType later reads this ID to decide the highlight, so every item must
                // carry a TalentItem component.
                xz.GetComponent<TalentItem>().ID = DataManager._Instance.talent[i].Id;
                // Sets the starting highlight. After this, RefreshType keeps it in step when
                // NowType changes.
                if (DataManager._Instance.talent[i].Id == NowType)
                {
                    xz.transform.Find("Image").gameObject.SetActive(true);
                }
                else
                {
                    xz.transform.Find("Image").gameObject.SetActive(false);
                }
                // Linear search of the player's talent entries. The break stops at the first
                // matching ID, so any duplicate entries are ignored.
                for (int x = 0; x < UiManager._Instance.playerdata.Talentdata.Count; x++)
                {
                    if (UiManager._Instance.playerdata.Talentdata[x].ID == DataManager._Instance.talent[i].Id)
                    {
                        xz.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.talent[i].NameTX) + UiManager._Instance.playerdata.Talentdata[x].Lv.ToString() + Tools.StrHin(33);
                        break;
                    }
                }


            }
            else if (DataManager._Instance.talent[i].Type == 2)
            {
                // Same steps as the Type 1 branch, but the item goes into Talent02.
                var xz = GameObject.Instantiate(TalentPanelmanager.TalentPanelview.TalentItem, TalentPanelmanager.TalentPanelview.Talent02.transform);
                xz.transform.Find("Icon").GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(DataManager._Instance.talent[i].Icon);
                xz.GetComponent<TalentItem>().ID = DataManager._Instance.talent[i].Id;
                if (DataManager._Instance.talent[i].Id == NowType)
                {
                    xz.transform.Find("Image").gameObject.SetActive(true);
                }
                else
                {
                    xz.transform.Find("Image").gameObject.SetActive(false);
                }
                for (int x = 0; x < UiManager._Instance.playerdata.Talentdata.Count; x++)
                {
                    if (UiManager._Instance.playerdata.Talentdata[x].ID == DataManager._Instance.talent[i].Id)
                    {
                        xz.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.talent[i].NameTX) + UiManager._Instance.playerdata.Talentdata[x].Lv.ToString() + Tools.StrHin(33);
                        break;
                    }
                }
            }
            else if (DataManager._Instance.talent[i].Type == 3)
            {
                // Same steps as the Type 1 branch, but the item goes into Talent03.
                var xz = GameObject.Instantiate(TalentPanelmanager.TalentPanelview.TalentItem, TalentPanelmanager.TalentPanelview.Talent03.transform);
                xz.transform.Find("Icon").GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(DataManager._Instance.talent[i].Icon);
                xz.GetComponent<TalentItem>().ID = DataManager._Instance.talent[i].Id;
                if (DataManager._Instance.talent[i].Id == NowType)
                {
                    xz.transform.Find("Image").gameObject.SetActive(true);
                }
                else
                {
                    xz.transform.Find("Image").gameObject.SetActive(false);
                }
                for (int x = 0; x < UiManager._Instance.playerdata.Talentdata.Count; x++)
                {
                    if (UiManager._Instance.playerdata.Talentdata[x].ID == DataManager._Instance.talent[i].Id)
                    {
                        xz.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.talent[i].NameTX) + UiManager._Instance.playerdata.Talentdata[x].Lv.ToString() + Tools.StrHin(33);
                        break;
                    }
                }
            }
            else if (DataManager._Instance.talent[i].Type == 4)
            {
                // Same steps as the Type 1 branch, but the item goes into Talent04.
                var xz = GameObject.Instantiate(TalentPanelmanager.TalentPanelview.TalentItem, TalentPanelmanager.TalentPanelview.Talent04.transform);
                xz.transform.Find("Icon").GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(DataManager._Instance.talent[i].Icon);
                xz.GetComponent<TalentItem>().ID = DataManager._Instance.talent[i].Id;
                if (DataManager._Instance.talent[i].Id == NowType)
                {
                    xz.transform.Find("Image").gameObject.SetActive(true);
                }
                else
                {
                    xz.transform.Find("Image").gameObject.SetActive(false);
                }
                for (int x = 0; x < UiManager._Instance.playerdata.Talentdata.Count; x++)
                {
                    if (UiManager._Instance.playerdata.Talentdata[x].ID == DataManager._Instance.talent[i].Id)
                    {
                        xz.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.talent[i].NameTX) + UiManager._Instance.playerdata.Talentdata[x].Lv.ToString() + Tools.StrHin(33);
                        break;
                    }
                }
            }

        }
        // The detail area always opens on talent Id 1, whatever NowType holds.
        RefreshTalent(1);
    }
    /// <summary>
    /// Title is not cleared here, but Refresh overwrites it. TitleA to TitleD are nulled along with
    /// the four containers' items.
    /// </summary>
    public void Expurgate()
    {
        TalentPanelmanager.TalentPanelview.TitleA.text          = null;
        TalentPanelmanager.TalentPanelview.TitleB.text          = null;
        TalentPanelmanager.TalentPanelview.TitleC.text          = null;
        TalentPanelmanager.TalentPanelview.TitleD.text          = null;


        // Unity's Destroy is deferred to the end of the frame, so childCount and the GetChild
        // indices stay stable while this loop runs. Until then the old items are still children,
        // so a Refresh in the same frame would sit beside them.
        for (int i = 0; i < TalentPanelmanager.TalentPanelview.Talent01.transform.childCount; i++)
        {
            Destroy(TalentPanelmanager.TalentPanelview.Talent01.transform.GetChild(i).gameObject);
        }
        for (int i = 0; i < TalentPanelmanager.TalentPanelview.Talent02.transform.childCount; i++)
        {
            Destroy(TalentPanelmanager.TalentPanelview.Talent02.transform.GetChild(i).gameObject);
        }
        for (int i = 0; i < TalentPanelmanager.TalentPanelview.Talent03.transform.childCount; i++)
        {
            Destroy(TalentPanelmanager.TalentPanelview.Talent03.transform.GetChild(i).gameObject);
        }
        for (int i = 0; i < TalentPanelmanager.TalentPanelview.Talent04.transform.childCount; i++)
        {
            Destroy(TalentPanelmanager.TalentPanelview.Talent04.transform.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// Clears the four detail labels. RefreshTalent calls it first, so a talent with no matching
    /// talent, player or study row shows blank fields instead of the previous talent's text.
    /// </summary>
    public void ExTalent()
    {
        TalentPanelmanager.TalentPanelview.TalentName.text = null;
        TalentPanelmanager.TalentPanelview.TalentText.text = null;
        TalentPanelmanager.TalentPanelview.TalentTips.text = null;
        TalentPanelmanager.TalentPanelview.TalentExp.text = null;

    }
    /// <summary>
    /// Updates the highlight on existing items without rebuilding them. An item is highlighted only
    /// if its ID equals NowType. Each child must have a TalentItem component and an "Image" child,
    /// or GetComponent or Find returns null and the call throws.
    /// </summary>
    public void RefreshType()
    {
        for (int i = 0; i < TalentPanelmanager.TalentPanelview.Talent01.transform.childCount; i++)
        {
            if (TalentPanelmanager.TalentPanelview.Talent01.transform.GetChild(i).GetComponent<TalentItem>().ID == NowType)
            {
                TalentPanelmanager.TalentPanelview.Talent01.transform.GetChild(i).transform.Find("Image").gameObject.SetActive(true);
            }
            else
            {
                TalentPanelmanager.TalentPanelview.Talent01.transform.GetChild(i).transform.Find("Image").gameObject.SetActive(false);
            }
        }
        for (int i = 0; i < TalentPanelmanager.TalentPanelview.Talent02.transform.childCount; i++)
        {
            if (TalentPanelmanager.TalentPanelview.Talent02.transform.GetChild(i).GetComponent<TalentItem>().ID == NowType)
            {
                TalentPanelmanager.TalentPanelview.Talent02.transform.GetChild(i).transform.Find("Image").gameObject.SetActive(true);
            }
            else
            {
                TalentPanelmanager.TalentPanelview.Talent02.transform.GetChild(i).transform.Find("Image").gameObject.SetActive(false);
            }
        }
        for (int i = 0; i < TalentPanelmanager.TalentPanelview.Talent03.transform.childCount; i++)
        {
            if (TalentPanelmanager.TalentPanelview.Talent03.transform.GetChild(i).GetComponent<TalentItem>().ID == NowType)
            {
                TalentPanelmanager.TalentPanelview.Talent03.transform.GetChild(i).transform.Find("Image").gameObject.SetActive(true);
            }
            else
            {
                TalentPanelmanager.TalentPanelview.Talent03.transform.GetChild(i).transform.Find("Image").gameObject.SetActive(false);
            }
        }
        for (int i = 0; i < TalentPanelmanager.TalentPanelview.Talent04.transform.childCount; i++)
        {
            if (TalentPanelmanager.TalentPanelview.Talent04.transform.GetChild(i).GetComponent<TalentItem>().ID == NowType)
            {
                TalentPanelmanager.TalentPanelview.Talent04.transform.GetChild(i).transform.Find("Image").gameObject.SetActive(true);
            }
            else
            {
                TalentPanelmanager.TalentPanelview.Talent04.transform.GetChild(i).transform.Find("Image").gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Fills the detail area through three nested lookups. First it finds the talent row with Id ==
    /// id, then the player's Talentdata entry with the same ID, then the study row whose Type
    /// equals the talent Id and whose Lv equals the player's level. Example: talent 7, player Lv 2
    /// and Exp 30, study row Type 7 Lv 2 Exp 50 gives TalentExp = StrHin(560) + "30 / 50".
    /// </summary>
    public void RefreshTalent(int id)
    {
        // Clearing first means that if any lookup below misses, the fields end up empty, not
        // stale.
        ExTalent();
        // The highlight follows NowType, not the id argument.
        RefreshType();
        for (int i = 0; i < DataManager._Instance.talent.Count; i++)
        {
            if (DataManager._Instance.talent[i].Id == id)
            {
                // The name is written as soon as the talent row matches, even if no player or
                // study data is found afterwards.
                TalentPanelmanager.TalentPanelview.TalentName.text = Tools.StrHin(DataManager._Instance.talent[i].NameTX);
                for (int x = 0; x < UiManager._Instance.playerdata.Talentdata.Count; x++)
                {
                    if (UiManager._Instance.playerdata.Talentdata[x].ID == DataManager._Instance.talent[i].Id)
                    {
                        for (int a = 0; a < DataManager._Instance.study.Count; a++)
                        {
                            // Study rows are linked to a talent by their Type field matching the
                            // talent's Id, and to the player's progress by an exact Lv match.
                            if (DataManager._Instance.study[a].Type == DataManager._Instance.talent[i].Id && DataManager._Instance.study[a].Lv == UiManager._Instance.playerdata.Talentdata[x].Lv)
                            {
                                // A study row with Exp 0 takes this branch. It shows StrHin(561)
                                // in place of an "x / y" counter and leaves the NPC name out of
                                // the tips.
                                if (DataManager._Instance.study[a].Exp == 0)
                                {
                                    TalentPanelmanager.TalentPanelview.TalentExp.text = Tools.StrHin(561);
                                    TalentPanelmanager.TalentPanelview.TalentTips.text = Tools.StrHin(DataManager._Instance.study[a].Tips);
                                    TalentPanelmanager.TalentPanelview.TalentText.text = Tools.StrHin(573);
                                }
                                else
                                {
                                    TalentPanelmanager.TalentPanelview.TalentExp.text = Tools.StrHin(560) + UiManager._Instance.playerdata.Talentdata[x].Exp.ToString() + " / " + DataManager._Instance.study[a].Exp.ToString();
                                    // The tips text adds a name, taken from Tools.PlayerName on
                                    // the study row's NpcId and passed through StrHin.
                                    TalentPanelmanager.TalentPanelview.TalentTips.text = Tools.StrHin(DataManager._Instance.study[a].Tips) + Tools.StrHin(Tools.PlayerName(DataManager._Instance.study[a].NpcId));
                                    TalentPanelmanager.TalentPanelview.TalentText.text = Tools.StrHin(573);
                                }
                                break;
                            }
                        }
                        // Each break ends the search at the first match, so only one study row,
                        // one player entry and one talent row are ever used.
                        break;
                    }
                }
                break;
            }

        }
    }
}
