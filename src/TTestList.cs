/*
 * Builds the data and the per-row look of a scrolling list of research books on top of TLoopList.
 * Init loads the gray material, then getData fills preList with copies of every DataManager book
 * whose Type equals SciencePanelctrl.str, and then showData runs. updatePre reads preList by row
 * index and uses the player's AcctonBook entry for that book to choose a full-color or grayed
 * icon, a hint text, the sta value on SciencePanelItem and whether the IconB marker shows.
 */
using Newtonsoft.Json;
using System;
using UnityEngine;
using UnityEngine.UI;

public class TTestList : TLoopList
{
    /// <summary>
    /// Loaded in Init; updatePre puts it on icons of books not in state 2, so Init has to run
    /// before rows are drawn.
    /// </summary>
    public Material MatGray;

    private Color overlayColor;
    private bool overlayColorSaved;

    public void Init()
    {
        // The as cast leaves MatGray null if no Material named ImageGray is found, and grayed
        // icons then draw with the default material.
        MatGray = Resources.Load("ImageGray") as Material;
        getData();
        showData();
    }


    public override void getData()
    {
        // Cleared first so repeated calls rebuild the list rather than append to it.
        preList.Clear();
        for (int i = 0; i < DataManager._Instance.book.Count; i++)
        {
            if (DataManager._Instance.book[i].Type == UiManager._Instance.SciencePanelManager.SciencePanelctrl.str)
            {
                // Each match becomes a new Book with the same field values, so preList holds its
                // own objects in DataManager.book order.
                Book book = new Book()
                {
                    Id = DataManager._Instance.book[i].Id,
                    Type = DataManager._Instance.book[i].Type,
                    IconId = DataManager._Instance.book[i].IconId,
                    NameTX = DataManager._Instance.book[i].NameTX,
                    State = DataManager._Instance.book[i].State,
                    Cn = DataManager._Instance.book[i].Cn,
                    BuiNum = DataManager._Instance.book[i].BuiNum,
                    BuiMJ = DataManager._Instance.book[i].BuiMJ,
                    PropAId = DataManager._Instance.book[i].PropAId,
                    PropAQTY = DataManager._Instance.book[i].PropAQTY,
                    PropBId = DataManager._Instance.book[i].PropBId,
                    PropBQTY = DataManager._Instance.book[i].PropBQTY,
                    PropCId = DataManager._Instance.book[i].PropCId,
                    PropCQTY = DataManager._Instance.book[i].PropCQTY,
                    PropDId = DataManager._Instance.book[i].PropDId,
                    PropDQTY = DataManager._Instance.book[i].PropDQTY,
                    PropEId = DataManager._Instance.book[i].PropEId,
                    PropEQTY = DataManager._Instance.book[i].PropEQTY,
                    PropFId = DataManager._Instance.book[i].PropFId,
                    PropFQTY = DataManager._Instance.book[i].PropFQTY,
                    BuildIcon = DataManager._Instance.book[i].BuildIcon,
                    PropTime = DataManager._Instance.book[i].PropTime,
                    PropEp = DataManager._Instance.book[i].PropEp,
                    TalentA = DataManager._Instance.book[i].TalentA,
                    TalentB = DataManager._Instance.book[i].TalentB,
                    FriendC = DataManager._Instance.book[i].FriendC,
                    FriendD = DataManager._Instance.book[i].FriendD
                };
                preList.Add(book);
            }
        }
    }



    protected override void updatePre(Transform pre, int num)
    {
        Book book = preList[num];
        if (!overlayColorSaved)
        {
            overlayColor = pre.transform.Find("Image").GetComponent<Image>().color;
            overlayColorSaved = true;
        }
        // str is set before the lookup, so it is the only field updated when AcctonBook has no
        // entry for this Id; the rest of the row keeps whatever it showed before.
        pre.GetComponent<SciencePanelItem>().str = book.Id;

        for (int i = 0; i < UiManager._Instance.playerdata.AcctonBook.Count; i++)
        {
            if (book.Id == UiManager._Instance.playerdata.AcctonBook[i].Id )
            {
                // State 2 gives the full-color icon, hides the overlay and its text, and leaves Cn
                // untouched.
                if (UiManager._Instance.playerdata.AcctonBook[i].state == 2)
                {
                    pre.transform.Find("Icon").GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(Tools.PropIcon(book.IconId));
                    pre.transform.Find("Icon").GetComponent<Image>().material = null;
                    pre.transform.Find("Image").GetComponent<Image>().color = Color.clear;
                    pre.transform.Find("Image/Text").GetComponent<Text>().text = null;
                    pre.GetComponent<SciencePanelItem>().sta = 2;
                }
                else
                {
                    pre.transform.Find("Icon").GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(Tools.PropIcon(book.IconId));
                    pre.transform.Find("Icon").GetComponent<Image>().material = MatGray;
                    pre.transform.Find("Image").GetComponent<Image>().color = overlayColor;
                    // BookOpen returning 1 is the only case that copies Cn and sets sta to 1; any
                    // other value gives hint 567 and sta 0.
                    if (Tools.BookOpen( book.Id ) != 1)
                    {
                        pre.transform.Find("Image/Text").GetComponent<Text>().text = Tools.StrHin(567);
                        pre.GetComponent<SciencePanelItem>().sta = 0;
                    }
                    else
                    {
                        pre.transform.Find("Image/Text").GetComponent<Text>().text = Tools.StrHin(566);
                        pre.GetComponent<SciencePanelItem>().Cn = book.Cn;
                        pre.GetComponent<SciencePanelItem>().sta = 1;
                    }
                }

                // IconB is set on every matched row, so a reused row drops the marker once isBuild
                // names a different book.
                if (book.Id == UiManager._Instance.SciencePanelManager.SciencePanelctrl.isBuild)
                {
                    pre.transform.Find("IconB").GetComponent<Image>().gameObject.SetActive(true);
                }
                else
                {
                    pre.transform.Find("IconB").GetComponent<Image>().gameObject.SetActive(false);
                }

            }
        }

    }

}
