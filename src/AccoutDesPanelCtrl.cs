/*
 * Fills the account panel with the current account's profile, mount, pet and face icon, plus a
 * list of friends, and keeps one friend highlighted with its details shown. Init must run first,
 * because every other method reads views through the cached AccoutDesPanelmanager. Refresh clears
 * the panel through Cle and fills in the matching account's first archive entry. It then builds
 * one friend item per player friend record and calls RefreshF for the item whose Id equals
 * FriendID. RefreshItem moves the highlight among existing items after FriendID changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class AccoutDesPanelCtrl : MonoBehaviour
{
    public AccoutDesPanelManager AccoutDesPanelmanager;

    public void Init()
    {
        AccoutDesPanelmanager = this.gameObject.GetComponent<AccoutDesPanelManager>();
    }
    public void Back()
    {
        // Resetting here means the next Refresh highlights and shows the friend with Id 1 again.
        FriendID = 1;
        this.gameObject.SetActive(false);
    }
    public void Cle()
    {
        // Labels come from Tools.StrHin by fixed ids and every value field is blanked, so an
        // account with no matching entry shows labels with empty values.
        AccoutDesPanelmanager.AccoutDesPanelview.Title.text = Tools.StrHin(37);
        AccoutDesPanelmanager.AccoutDesPanelview.Acc.text = Tools.StrHin(38);
        AccoutDesPanelmanager.AccoutDesPanelview.Name.text = Tools.StrHin(39);
        AccoutDesPanelmanager.AccoutDesPanelview.Lv.text = Tools.StrHin(40);
        AccoutDesPanelmanager.AccoutDesPanelview.Mw.text = Tools.StrHin(41);
        AccoutDesPanelmanager.AccoutDesPanelview.Cn.text = Tools.StrHin(42);
        AccoutDesPanelmanager.AccoutDesPanelview.Ch.text = Tools.StrHin(43);
        AccoutDesPanelmanager.AccoutDesPanelview.FTips.text = Tools.StrHin(599);

        AccoutDesPanelmanager.AccoutDesPanelview.AccText.text = "";
        AccoutDesPanelmanager.AccoutDesPanelview.NameText.GetComponent<Text>().text = "";
        AccoutDesPanelmanager.AccoutDesPanelview.LvText.text = "";
        AccoutDesPanelmanager.AccoutDesPanelview.MwText.text = "";
        AccoutDesPanelmanager.AccoutDesPanelview.CnText.text = "";
        AccoutDesPanelmanager.AccoutDesPanelview.ChText.text = "";

        AccoutDesPanelmanager.AccoutDesPanelview.Fname.text = "";
        AccoutDesPanelmanager.AccoutDesPanelview.Fexp.text = "";
        AccoutDesPanelmanager.AccoutDesPanelview.Fxin.text = "";
        AccoutDesPanelmanager.AccoutDesPanelview.Fguan.text = "";
        for (int i = 0; i < AccoutDesPanelmanager.AccoutDesPanelview.Content.transform.childCount; i++)
        {
            Destroy(AccoutDesPanelmanager.AccoutDesPanelview.Content.transform.GetChild(i).gameObject);
        }
    }
    public void Refresh() //角色数据
    {
        Cle();
        for (int j = 0; j < DataManager._Instance.Curret.AcctonData.Count; j++)
        {
            // Only the entry whose Id equals AcctonDataId is shown, and all its values come from
            // the first archive element, so that list must not be empty.
            if (DataManager._Instance.Curret.AcctonDataId == DataManager._Instance.Curret.AcctonData[j].Id)
            {
                AccoutDesPanelmanager.AccoutDesPanelview.AccText.text = DataManager._Instance.Curret.AcctonData[j].Id.ToString();
                AccoutDesPanelmanager.AccoutDesPanelview.NameText.GetComponent<Text>().text = DataManager._Instance.Curret.AcctonData[j].DaName.ToString();
                AccoutDesPanelmanager.AccoutDesPanelview.LvText.text = DataManager._Instance.Curret.AcctonData[j].AcctonArchive[0].LV.ToString() + " / " + DataManager._Instance.Curret.AcctonData[j].AcctonArchive[0].MaxLV;
                AccoutDesPanelmanager.AccoutDesPanelview.MwText.text = DataManager._Instance.Curret.AcctonData[j].AcctonArchive[0].Mw.ToString();
                AccoutDesPanelmanager.AccoutDesPanelview.CnText.text = DataManager._Instance.Curret.AcctonData[j].AcctonArchive[0].Cn.ToString();
                AccoutDesPanelmanager.AccoutDesPanelview.ChText.text = Tools.StrHin(DataManager._Instance.Curret.AcctonData[j].AcctonArchive[0].Ch);

                // A Tools.PlayerAccoutCar result of 0 shows placeholder text instead of an icon;
                // any other result clears the text and loads the sprite for that id.
                if (Tools.PlayerAccoutCar(DataManager._Instance.Curret.AcctonData[j].AcctonArchive[0].Car) == 0)
                {
                    AccoutDesPanelmanager.AccoutDesPanelview.Mount.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(712);
                }
                else
                {
                    AccoutDesPanelmanager.AccoutDesPanelview.Mount.transform.Find("Text").GetComponent<Text>().text = null;
                    AccoutDesPanelmanager.AccoutDesPanelview.Mount.GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(Tools.PlayerAccoutCar(DataManager._Instance.Curret.AcctonData[j].AcctonArchive[0].Car));
                }

                if (Tools.PlayerAccoutPet(DataManager._Instance.Curret.AcctonData[j].AcctonArchive[0].Pet) == 0)
                {
                    AccoutDesPanelmanager.AccoutDesPanelview.Pet.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(713);
                    // The pet image is made clear when there is no pet and white when there is
                    // one, so an old sprite is not visible in the empty state.
                    AccoutDesPanelmanager.AccoutDesPanelview.Pet.GetComponent<Image>().color = Color.clear;
                }
                else
                {
                    AccoutDesPanelmanager.AccoutDesPanelview.Pet.transform.Find("Text").GetComponent<Text>().text = null;
                    AccoutDesPanelmanager.AccoutDesPanelview.Pet.GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(Tools.PlayerAccoutPet(DataManager._Instance.Curret.AcctonData[j].AcctonArchive[0].Pet));
                    AccoutDesPanelmanager.AccoutDesPanelview.Pet.GetComponent<Image>().color = Color.white;
                }

                for (int i = 0; i < DataManager._Instance.icon.Count; i++)
                {
                    if (DataManager._Instance.icon[i].Id == DataManager._Instance.Curret.AcctonData[j].Face)
                    {
                        // Every sprite at the icon's Picture path is loaded, and the one whose
                        // name equals the entry's Name is used; if several match, the last one
                        // wins.
                        foreach (var personicon in Resources.LoadAll<Sprite>(DataManager._Instance.icon[i].Picture))
                        {
                            if (personicon.name == DataManager._Instance.icon[i].Name.ToString())
                            {
                                AccoutDesPanelmanager.AccoutDesPanelview.IconBtn.GetComponent<Image>().sprite = personicon;
                            }
                        }
                    }
                }
            }
        }
        for (int i = 0; i < UiManager._Instance.playerdata.Frienddata.Count; i++) //好友数据
        {
            // Each Refresh instantiates a new item under Content for every friend record; FID is
            // set before the lookup, so RefreshItem can match the item even when no friend table
            // row is found.
            GameObject item = Instantiate(AccoutDesPanelmanager.AccoutDesPanelview.FriendItem, AccoutDesPanelmanager.AccoutDesPanelview.Content.transform);
            item.GetComponent<FriendItem>().FID = UiManager._Instance.playerdata.Frienddata[i].Id;
            for (int j = 0; j < DataManager._Instance.friend.Count; j++)
            {
                if (UiManager._Instance.playerdata.Frienddata[i].Id == DataManager._Instance.friend[j].Id)
                {
                    item.transform.Find("Lv").GetComponent<Text>().text = UiManager._Instance.playerdata.Frienddata[i].Lv.ToString();
                    item.transform.Find("Face").GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(DataManager._Instance.friend[j].NpcIcon);
                    // Friends whose Lv is above 1 show the face in white, and the rest tint it
                    // black, e.g. Lv 2 is white and Lv 1 is black.
                    if (UiManager._Instance.playerdata.Frienddata[i].Lv > 1)
                        item.transform.Find("Face").GetComponent<Image>().color = Color.white;
                    else
                        item.transform.Find("Face").GetComponent<Image>().color = Color.black;
                    // Only the item matching FriendID gets its Image child enabled, and its
                    // details are filled through RefreshF during the same pass.
                    if (UiManager._Instance.playerdata.Frienddata[i].Id == FriendID)
                    {
                        item.transform.Find("Image").GetComponent<Image>().gameObject.SetActive(true);
                        RefreshF(FriendID);
                    }
                    else
                    {
                        item.transform.Find("Image").GetComponent<Image>().gameObject.SetActive(false);
                    }
                    break;
                }
            }
        }
    }
    /// <summary>
    /// Id of the highlighted friend whose details are shown; it is 1 by default and after Back.
    /// </summary>
    public int FriendID = 1;
    /// <summary>
    /// Opens the gather panel and refreshes it with the given id, which is passed on unchanged.
    /// </summary>
    public void Particulars(int str)
    {
        UiManager._Instance.InitGatherPanel();
        UiManager._Instance.GatherPanelManager.GatherPanelctrl.Refresh(str);
    }
    public void Head()
    {
        UiManager._Instance.InitHeadPanel();
    }
    public void NameRename()
    {
        UiManager._Instance.InitRenamePanel();
    }
    /// <summary>
    /// Blanks the four detail fields first, so an fid with no friend row or no matching friendship
    /// level leaves them empty rather than showing the previous friend.
    /// </summary>
    public void RefreshF(int fid)//好友数据
    {
        AccoutDesPanelmanager.AccoutDesPanelview.Fname.text = "";
        AccoutDesPanelmanager.AccoutDesPanelview.Fexp.text = "";
        AccoutDesPanelmanager.AccoutDesPanelview.Fxin.text = "";
        AccoutDesPanelmanager.AccoutDesPanelview.Fguan.text = "";
        for (int i = 0; i < DataManager._Instance.friend.Count; i++)
        {
            if (DataManager._Instance.friend[i].Id == fid)
            {
                AccoutDesPanelmanager.AccoutDesPanelview.Fname.text = Tools.StrHin(DataManager._Instance.friend[i].NpcName);
                break;
            }
        }
        for (int i = 0; i < UiManager._Instance.playerdata.Frienddata.Count; i++)
        {
            if (UiManager._Instance.playerdata.Frienddata[i].Id == fid)
            {
                for (int j = 0; j < DataManager._Instance.friendship.Count; j++)
                {
                    // Finds the friendship row for the friend's current Lv, e.g. Exp 30 with a
                    // MaxExp of 100 shows as the Tools.StrHin(560) prefix followed by 30 / 100.
                    if (UiManager._Instance.playerdata.Frienddata[i].Lv == DataManager._Instance.friendship[j].Lv)
                    {
                        AccoutDesPanelmanager.AccoutDesPanelview.Fexp.text = Tools.StrHin(560) + UiManager._Instance.playerdata.Frienddata[i].Exp.ToString() + " / " + DataManager._Instance.friendship[j].MaxExp.ToString();
                        AccoutDesPanelmanager.AccoutDesPanelview.Fguan.text = Tools.StrHin(598) + Tools.StrHin(DataManager._Instance.friendship[j].LvName);
                        AccoutDesPanelmanager.AccoutDesPanelview.Fxin.text = Tools.StrHin(597) + Tools.StrHin(47);
                        break;
                    }
                }
                // Stops after the first friend record with this fid, so later duplicates in
                // Frienddata are ignored.
                break;
            }
        }
    }
    public void RefreshItem() //刷新好友item
    {
        // Compares each existing child's FriendItem FID with FriendID and toggles its Image child,
        // so every child of Content needs a FriendItem and a child named Image.
        for (int i = 0; i < AccoutDesPanelmanager.AccoutDesPanelview.Content.transform.childCount; i++)
        {
            if (AccoutDesPanelmanager.AccoutDesPanelview.Content.transform.GetChild(i).GetComponent<FriendItem>().FID == FriendID)
            {
                AccoutDesPanelmanager.AccoutDesPanelview.Content.transform.GetChild(i).transform.Find("Image").gameObject.SetActive(true);
            }
            else
                AccoutDesPanelmanager.AccoutDesPanelview.Content.transform.GetChild(i).transform.Find("Image").gameObject.SetActive(false);
        }
    }
}
