/*
 * Fills and draws a scrolling list of research books on LoopList, locking books by the player's
 * level. Init loads the gray material, getData copies the books whose Type equals
 * SciencePanelctrl.str into preList, and showData runs. For each row, updatePre finds the player's
 * AcctonBook entry: state 2 shows the plain icon with sta 2, otherwise the icon is grayed and
 * AcctonArchive[0].LV compared with TalentA picks sta 0 with a level hint or sta 1. IconB marks
 * the book equal to isBuild.
 */
using Newtonsoft.Json;
using System;
using UnityEngine;
using UnityEngine.UI;

public class TestList : LoopList
{
    public Material MatGray;

    private Color overlayColor;
    private bool overlayColorSaved;

    public void Init()
    {
        MatGray = Resources.Load("ImageGray") as Material;
        getData();
        showData();
    }


    public override void getData()
    {
        // Emptied first so repeated calls rebuild preList instead of adding to it.
        preList.Clear();
        for (int i = 0; i < DataManager._Instance.book.Count; i++)
        {
            if (DataManager._Instance.book[i].Type == UiManager._Instance.SciencePanelManager.SciencePanelctrl.str)
            {
                // New Book objects with the same field values, kept in DataManager.book order.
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
        pre.GetComponent<SciencePanelItem>().str = book.Id;

        // Rows whose Id has no AcctonBook entry get only the str set above.
        for (int i = 0; i < UiManager._Instance.playerdata.AcctonBook.Count; i++)
        {
            if (book.Id == UiManager._Instance.playerdata.AcctonBook[i].Id)
            {
                if (UiManager._Instance.playerdata.AcctonBook[i].state == 2)
                {
                    // The sprite comes straight from IconId here, without the PropIcon step the
                    // TLoopList version uses.
                    pre.transform.Find("Icon").GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(book.IconId);
                    // State 2 sets the tint to white, hides the overlay and its text, and sets sta
                    // 2.
                    pre.transform.Find("Icon").GetComponent<Image>().color = Color.white;
                    pre.transform.Find("Icon").GetComponent<Image>().material = null;
                    pre.transform.Find("Image").GetComponent<Image>().color = Color.clear;
                    pre.transform.Find("Image/Text").GetComponent<Text>().text = null;
                    pre.GetComponent<SciencePanelItem>().sta = 2;
                }
                else
                {
                    pre.transform.Find("Icon").GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(book.IconId);
                    pre.transform.Find("Icon").GetComponent<Image>().material = MatGray;
                    pre.transform.Find("Image").GetComponent<Image>().color = overlayColor;
                    
                    // AcctonArchive must hold at least one entry. The test is strict: with LV 5
                    // and TalentA 8 the row shows "8" followed by hint 559 and sta 0; with LV 8
                    // and TalentA 8 it is unlocked with sta 1.
                    if (UiManager._Instance.playerdata.AcctonArchive[0].LV< book.TalentA)
                    {
                        //最低等级要求
                        pre.transform.Find("Image/Text").GetComponent<Text>().text = book.TalentA.ToString()+ Tools.StrHin(559);
                        pre.GetComponent<SciencePanelItem>().sta = 0;
                    }
                    else
                    {
                        //可传授
                        pre.transform.Find("Image/Text").GetComponent<Text>().text = Tools.StrHin(566);
                        // Cn is copied only for rows that reach sta 1.
                        pre.GetComponent<SciencePanelItem>().Cn = book.Cn;
                        pre.GetComponent<SciencePanelItem>().sta = 1;
                    }
                }

                // Runs for each matching AcctonBook entry, so with duplicate entries the last one
                // decides the row; IconB shows only on the book equal to isBuild.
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
