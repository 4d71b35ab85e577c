/*
 * Builds the equipment screen: three lists for weapons, suits and back items, plus a slot button
 * per category showing the worn item's icon and its bonus at the current level. Refresh walks each
 * catalogue table in DataManager, creates one entry per row and fills it from the player's owned
 * record with the same Id. The three passes differ only in table, list parent, owned list,
 * worn-item field, slot button and category number 1, 2 or 3. Init must have fetched the manager
 * before Refresh or Eliminate runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class EquipPanelCtrl : MonoBehaviour
{
    public EquipPanelManager EquipPanelmanager;
    public void Init()//初始化
    {
        EquipPanelmanager = gameObject.GetComponent<EquipPanelManager>();
    }
    public void Back()//返回
    {

        gameObject.SetActive(false);
    }
    public void Refresh()//刷新页面
    {
        // Called first so the slot texts start empty; a slot keeps empty text when no bonus row
        // matches the worn item.
        Eliminate();//消除
        for (int i = 0; i < DataManager._Instance.weapon.Count; i++) 
        {
            // Every catalogue row gets an entry, even one the player does not own. Such an entry
            // keeps empty text and the prefab's default EquipItem values.
            GameObject game = Instantiate(EquipPanelmanager.EquipPanelview.EquipItem, EquipPanelmanager.EquipPanelview.AContent.transform);
            game.transform.Find("Text").GetComponent<Text>().text = "";
            for (int a = 0; a < UiManager._Instance.playerdata.AcctonWeapon.Count; a++) 
            {
                // The first owned record with the same Id decides the entry; the break at the end
                // of this block stops the search there.
                if (UiManager._Instance.playerdata.AcctonWeapon[a].Id==DataManager._Instance.weapon[i].Id) 
                {
                    // State 2 shows the item's name and its icon in white; any other owned state
                    // shows hint 600 and hides the icon.
                    if (UiManager._Instance.playerdata.AcctonWeapon[a].State==2) 
                    {
                        game.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.weapon[i].NameTX);
                        game.transform.Find("Icon").GetComponent<Image>().sprite= Tools.PlayerAccoutIcon(DataManager._Instance.weapon[i].IconId);
                        game.transform.Find("Icon").GetComponent<Image>().color= Color.white;
                    }
                    else 
                    {
                        game.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(600);
                        game.transform.Find("Icon").gameObject.SetActive(false);
                        game.transform.Find("Icon").GetComponent<Image>().color = Color.black;
                    }
                    // str carries the category (1 weapon, 2 suit, 3 back), the same numbers that
                    // select improve rows by Type below; sta copies the owned record's State.
                    game.GetComponent<EquipItem>().id = UiManager._Instance.playerdata.AcctonWeapon[a].Id;
                    game.GetComponent<EquipItem>().str = 1;
                    game.GetComponent<EquipItem>().sta = UiManager._Instance.playerdata.AcctonWeapon[a].State;
                    // Only the worn weapon gets the "Image" marker, type 1, and its icon on the
                    // slot button.
                    if (UiManager._Instance.playerdata.AcctonArchive[0].Weapon== DataManager._Instance.weapon[i].Id) 
                    {
                        game.transform.Find("Image").gameObject.SetActive(true);
                        game.GetComponent<EquipItem>().type = 1;
                        // The slot icon is set only from the worn row; if no row matches the worn
                        // Id, the button keeps the sprite it already had.
                        EquipPanelmanager.EquipPanelview.EquipBtn.transform.Find("Image").GetComponent<Image>().sprite= Tools.PlayerAccoutIcon(DataManager._Instance.weapon[i].IconId);
                        for (int r = 0; r < DataManager._Instance.improve.Count; r++) 
                        {
                            // The bonus row must match category 1, the worn Id and the owned
                            // level. For example, worn weapon 3 at Lv 2 uses the improve row with
                            // Type 1, EqId 3, Lv 2, whose AtId selects the abitype name shown as
                            // "name + AtNum".
                            if (DataManager._Instance.improve[r].Type==1 && DataManager._Instance.improve[r].EqId== UiManager._Instance.playerdata.AcctonArchive[0].Weapon &&
                                DataManager._Instance.improve[r].Lv== UiManager._Instance.playerdata.AcctonWeapon[a].Lv) 
                            {
                                //找到这一级加的属性
                                for (int rr = 0; rr < DataManager._Instance.abitype.Count; rr++) 
                                {
                                    if (DataManager._Instance.abitype[rr].Id== DataManager._Instance.improve[r].AtId) 
                                    {
                                        EquipPanelmanager.EquipPanelview.EquipBtn.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.abitype[rr].NameTX) + " + " + DataManager._Instance.improve[r].AtNum;
                                        break;
                                    }
                                }
                                // Only the first matching improve row is used, and within it only
                                // the first matching abitype row.
                                break;
                            }

                        }
                    }
                    // Owned records after the first match are not examined.
                    break;
                }
            }

        }

        for (int i = 0; i < DataManager._Instance.suit.Count; i++)
        {
            // Same pass for suits, using BContent, AcctonSuit, the Clothing field, ClothingBtn and
            // category 2.
            GameObject game = Instantiate(EquipPanelmanager.EquipPanelview.EquipItem, EquipPanelmanager.EquipPanelview.BContent.transform);
            game.transform.Find("Text").GetComponent<Text>().text = "";
            for (int a = 0; a < UiManager._Instance.playerdata.AcctonSuit.Count; a++)
            {
                if (UiManager._Instance.playerdata.AcctonSuit[a].Id == DataManager._Instance.suit[i].Id)
                {
                    if (UiManager._Instance.playerdata.AcctonSuit[a].State == 2)
                    {
                        game.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.suit[i].NameTX);
                        game.transform.Find("Icon").GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(DataManager._Instance.suit[i].IconId);
                        game.transform.Find("Icon").GetComponent<Image>().color = Color.white;
                    }
                    else
                    {
                        game.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(600);
                        game.transform.Find("Icon").gameObject.SetActive(false);
                        game.transform.Find("Icon").GetComponent<Image>().color = Color.black;
                    }
                    game.GetComponent<EquipItem>().id = UiManager._Instance.playerdata.AcctonSuit[a].Id;
                    game.GetComponent<EquipItem>().str = 2;
                    game.GetComponent<EquipItem>().sta = UiManager._Instance.playerdata.AcctonSuit[a].State;
                    if (UiManager._Instance.playerdata.AcctonArchive[0].Clothing == DataManager._Instance.suit[i].Id)
                    {
                        game.transform.Find("Image").gameObject.SetActive(true);
                        game.GetComponent<EquipItem>().type = 1;
                        EquipPanelmanager.EquipPanelview.ClothingBtn.transform.Find("Image").GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(DataManager._Instance.suit[i].IconId);
                        for (int r = 0; r < DataManager._Instance.improve.Count; r++)
                        {
                            // Suit bonuses use improve rows of Type 2 matched on the worn Clothing
                            // Id and the suit's owned Lv.
                            if (DataManager._Instance.improve[r].Type == 2 && DataManager._Instance.improve[r].EqId == UiManager._Instance.playerdata.AcctonArchive[0].Clothing &&
                                DataManager._Instance.improve[r].Lv == UiManager._Instance.playerdata.AcctonSuit[a].Lv)
                            {
                                //找到这一级加的属性
                                for (int rr = 0; rr < DataManager._Instance.abitype.Count; rr++)
                                {
                                    if (DataManager._Instance.abitype[rr].Id == DataManager._Instance.improve[r].AtId)
                                    {
                                        EquipPanelmanager.EquipPanelview.ClothingBtn.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.abitype[rr].NameTX) + " + " + DataManager._Instance.improve[r].AtNum;
                                        break;
                                    }
                                }
                                break;
                            }

                        }
                    }
                    break;
                }
            }

        }

        for (int i = 0; i < DataManager._Instance.back.Count; i++)
        {
            // Same pass for back items, using CContent, AcctonBack, the Back field, MostBtn and
            // category 3.
            GameObject game = Instantiate(EquipPanelmanager.EquipPanelview.EquipItem, EquipPanelmanager.EquipPanelview.CContent.transform);
            game.transform.Find("Text").GetComponent<Text>().text = "";
            for (int a = 0; a < UiManager._Instance.playerdata.AcctonBack.Count; a++)
            {
                if (UiManager._Instance.playerdata.AcctonBack[a].Id == DataManager._Instance.back[i].Id)
                {
                    if (UiManager._Instance.playerdata.AcctonBack[a].State == 2)
                    {
                        game.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.back[i].NameTX);
                        game.transform.Find("Icon").GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(DataManager._Instance.back[i].IconId);
                        game.transform.Find("Icon").GetComponent<Image>().color = Color.white;
                    }
                    else
                    {
                        game.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(600);
                        game.transform.Find("Icon").gameObject.SetActive(false);
                        game.transform.Find("Icon").GetComponent<Image>().color = Color.black;
                    }
                    game.GetComponent<EquipItem>().id = UiManager._Instance.playerdata.AcctonBack[a].Id;
                    game.GetComponent<EquipItem>().str = 3;
                    game.GetComponent<EquipItem>().sta = UiManager._Instance.playerdata.AcctonBack[a].State;
                    if (UiManager._Instance.playerdata.AcctonArchive[0].Back == DataManager._Instance.back[i].Id)
                    {
                        game.transform.Find("Image").gameObject.SetActive(true);
                        game.GetComponent<EquipItem>().type = 1;
                        EquipPanelmanager.EquipPanelview.MostBtn.transform.Find("Image").GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(DataManager._Instance.back[i].IconId);
                        for (int r = 0; r < DataManager._Instance.improve.Count; r++)
                        {
                            // Back-item bonuses use improve rows of Type 3 matched on the worn
                            // Back Id and the item's owned Lv.
                            if (DataManager._Instance.improve[r].Type == 3 && DataManager._Instance.improve[r].EqId == UiManager._Instance.playerdata.AcctonArchive[0].Back &&
                                DataManager._Instance.improve[r].Lv == UiManager._Instance.playerdata.AcctonBack[a].Lv)
                            {
                                //找到这一级加的属性
                                for (int rr = 0; rr < DataManager._Instance.abitype.Count; rr++)
                                {
                                    if (DataManager._Instance.abitype[rr].Id == DataManager._Instance.improve[r].AtId)
                                    {
                                        EquipPanelmanager.EquipPanelview.MostBtn.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.abitype[rr].NameTX) + " + " + DataManager._Instance.improve[r].AtNum;
                                        break;
                                    }
                                }
                                break;
                            }

                        }
                    }
                    break;
                }
            }

        }
        // A Back of 0 means no catalogue row above set the slot sprite. Making the color clear
        // hides whatever sprite it holds, and any other value shows it in white.
        if (UiManager._Instance.playerdata.AcctonArchive[0].Back==0) 
        {
            EquipPanelmanager.EquipPanelview.MostBtn.transform.Find("Image").GetComponent<Image>().color = Color.clear;
        }
        else 
        {
            EquipPanelmanager.EquipPanelview.MostBtn.transform.Find("Image").GetComponent<Image>().color = Color.white;
        }
    }


    /// <summary>
    /// Clears the three slot texts and destroys every entry in the three lists; the slot icons are
    /// left as they are. Destroy is deferred to the end of the frame, so each childCount stays
    /// fixed during its loop.
    /// </summary>
    public void Eliminate()//消除
    {
        EquipPanelmanager.EquipPanelview.ClothingBtn.transform.Find("Text").GetComponent<Text>().text = "";
        EquipPanelmanager.EquipPanelview.EquipBtn.transform.Find("Text").GetComponent<Text>().text = "";
        EquipPanelmanager.EquipPanelview.MostBtn.transform.Find("Text").GetComponent<Text>().text = "";
        for (int i = 0; i < EquipPanelmanager.EquipPanelview.AContent.transform.childCount; i++)
        {
            Destroy(EquipPanelmanager.EquipPanelview.AContent.transform.GetChild(i).gameObject);
        }
        for (int i = 0; i < EquipPanelmanager.EquipPanelview.BContent.transform.childCount; i++)
        {
            Destroy(EquipPanelmanager.EquipPanelview.BContent.transform.GetChild(i).gameObject);
        }
        for (int i = 0; i < EquipPanelmanager.EquipPanelview.CContent.transform.childCount; i++)
        {
            Destroy(EquipPanelmanager.EquipPanelview.CContent.transform.GetChild(i).gameObject);
        }
    }
}
