/*
 * Backs a world-map panel. It shows the name and description of a selected map, marks the current
 * scene's entry, and lets the player travel to another map for one unit of an item. Init must run
 * first to fetch the manager whose view holds the UI. MapName carries the selection between Show
 * and Fei; Show enables travel only when it differs from the active scene, and Back clears it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class WMapPanelCtrl : MonoBehaviour
{
    public WMapPanelManager WMapPanelmanager;

    /// <summary>
    /// Null means no selection, in which case Show falls back to the active scene.
    /// </summary>
    public string MapName = null;

    bool isFei = false;

    public void Init()
    {
        WMapPanelmanager = gameObject.GetComponent<WMapPanelManager>();
    }

    /// <summary>
    /// Example: if MapName was set to another scene beforehand, isFei becomes true. If it is null
    /// or equal to the active scene, travel stays off. The first wmap entry with that MapName fills
    /// the Name and Res texts.
    /// </summary>
    public void Show()
    {
        if (MapName == null)
        {
            MapName = SceneManager.GetActiveScene().name;
            isFei = false;
        }
        else
        {
            if (MapName == SceneManager.GetActiveScene().name)
            {
                isFei = false;
            }
            else
            {
                isFei = true;
            }
        }

        for (int i = 0; i < DataManager._Instance.wmap.Count; i++)
        {
            if (DataManager._Instance.wmap[i].MapName == MapName)
            {
                WMapPanelmanager.WMapPanelview.ShowMap.gameObject.transform.Find("Name").GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.wmap[i].NameTX);
                WMapPanelmanager.WMapPanelview.ShowMap.gameObject.transform.Find("Res").GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.wmap[i].RexTX);
                break;
            }
        }
    }

    public void NowPlayer()
    {
        for (int i = 0; i < WMapPanelmanager.WMapPanelview.Content.gameObject.transform.childCount; i++)
        {
            if (WMapPanelmanager.WMapPanelview.Content.gameObject.transform.GetChild(i).transform.name == SceneManager.GetActiveScene().name)
            {
                // Only the first child named after the active scene is tinted; BackPlayer makes
                // that same child transparent again.
                WMapPanelmanager.WMapPanelview.Content.gameObject.transform.GetChild(i).Find("Image").transform.GetComponent<Image>().color = Color.white;
                break;
            }
        }

        Show();
    }

    public void BackPlayer()
    {
        for (int i = 0; i < WMapPanelmanager.WMapPanelview.Content.gameObject.transform.childCount; i++)
        {
            if (WMapPanelmanager.WMapPanelview.Content.gameObject.transform.GetChild(i).transform.name == SceneManager.GetActiveScene().name)
            {
                WMapPanelmanager.WMapPanelview.Content.gameObject.transform.GetChild(i).Find("Image").transform.GetComponent<Image>().color = Color.clear;
                break;
            }
        }
    }

    public void Back()
    {
        MapName = null;
        BackPlayer();
        isFei = false;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Checks run in order: another map is selected, at least one of item 251 is held, the map has
    /// a nonzero FaId, and the completed record with that Id has the matching Npcid. Each failed
    /// check shows its own message. If no completed record has that Id, it returns without a
    /// message.
    /// </summary>
    public void Fei()
    {
        if (!isFei)
        {
            Tools.HinPanel(Tools.StrHin(737));
            return;
        }

        if (Tools.NowPropNum(251) < 1)
        {
            Tools.HinPanel(Tools.StrHin(740));
            return;
        }

        for (int i = 0; i < DataManager._Instance.map.Count; i++)
        {
            if (DataManager._Instance.map[i].MapRes == MapName)
            {
                if (DataManager._Instance.map[i].FaId == 0)
                {
                    Tools.HinPanel(Tools.StrHin(738));
                    return;
                }

                for (int j = 0; j < UiManager._Instance.playerdata.completed.Count; j++)
                {
                    if (UiManager._Instance.playerdata.completed[j].Id == DataManager._Instance.map[i].FaId)
                    {
                        if (UiManager._Instance.playerdata.completed[j].Npcid == DataManager._Instance.map[i].FaNpc)
                        {
                            // One item is consumed once the checks pass. The mapreb entry with the
                            // same Id then supplies the arrival position written into
                            // AcctonArchive[0].
                            Tools.PlayerCosProp(251, 1);

                            for (int p = 0; p < DataManager._Instance.mapreb.Count; p++)
                            {
                                if (DataManager._Instance.mapreb[p].Id == UiManager._Instance.playerdata.completed[j].Id)
                                {
                                    UiManager._Instance.player.transform.GetComponent<PlayerMoveAi>().isStorageLocation = false;
                                    UiManager._Instance.player.transform.GetComponent<PlayerMoveAi>().StorageLocation();
                                    UiManager._Instance.playerdata.AcctonArchive[0].PlaceX = DataManager._Instance.mapreb[p].PositionX;
                                    UiManager._Instance.playerdata.AcctonArchive[0].PlaceY = DataManager._Instance.mapreb[p].PositionY;
                                    UiManager._Instance.playerdata.AcctonArchive[0].PlaceZ = DataManager._Instance.mapreb[p].PositionZ;
                                    UiManager._Instance.Rebate = 1f;
                                    // Back sets MapName to null, which is why the load call reads
                                    // the scene name from map[i].MapRes instead.
                                    Back();
                                    UiManager._Instance.InitLoadpanl(DataManager._Instance.map[i].MapRes);
                                    break;
                                }
                            }                         
                        }
                        else
                        {
                            Tools.HinPanel(Tools.StrHin(739));
                            return;
                        }
                    }
                }
            }
        }
    }
}
