/*
 * Starts a game on the map chosen in the list. Refresh fills the list with one FoundItem per map,
 * ID and type hold the chosen map, and StarGame builds it. For type 1, it places every object that
 * mapprop lists for the map, records each one in the current account's map data and saves the
 * account file. For other types, it attaches a RandomMapMaker to the game map, configured from
 * maprandom, and stops after the first match. Both paths hide the panel and start loading the Main
 * scene; Back returns to the archive panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class FoundPanelCtrl : MonoBehaviour
{
    public FoundPanelManager FoundPanelmanager;
    //选中的地图ID
    public int ID;
    //选中地图的类型
    public int type;
    /// <summary>
    /// 初始化界面
    /// </summary>
    public void Init()
    {
        FoundPanelmanager = base.gameObject.GetComponent<FoundPanelManager>();
    }
    /// <summary>
    /// 关闭面板
    /// </summary>
    public void Back()
    {
        base.gameObject.SetActive(false);
        // Closing returns the player to the archive panel and refreshes its list.
        UiManager._Instance.InitArchivePanel();
        UiManager._Instance.ArchivePanelManager.ArchivePanelctrl.Refresh();
    }
    /// <summary>
    /// 开始游戏
    /// </summary>
    public void StarGame()
    {
        // Type 1 is a fixed layout read from mapprop; any other type is generated by
        // RandomMapMaker.
        if (type == 1)
        {
            base.gameObject.SetActive(false);
            // Rebate is reset to 1 and loading of the Main scene starts before the objects below
            // are spawned.
            UiManager._Instance.Rebate = 1f;
            UiManager._Instance.InitLoadpanl("Main");
            for (int i = 0; i < DataManager._Instance.map.Count; i++)
            {
                if (DataManager._Instance.map[i].Id == ID)
                {
                    for (int j = 0; j < DataManager._Instance.mapprop.Count; j++)
                    {
                        if (DataManager._Instance.map[i].Id == DataManager._Instance.mapprop[j].MapId)
                        {
                            for (int k = 0; k < DataManager._Instance.worldnpc.Count; k++)
                            {
                                if (DataManager._Instance.worldnpc[k].Id == DataManager._Instance.mapprop[j].NpcId)
                                {
                                    Vector3 v = new Vector3(DataManager._Instance.mapprop[j].PositionX, DataManager._Instance.mapprop[j].PositionY, DataManager._Instance.mapprop[j].PositionZ);
                                    Tools.GenerateTWO(0, DataManager._Instance.worldnpc[k].Id, v, DataManager._Instance.mapprop[j].RotationX, DataManager._Instance.mapprop[j].RotationY, DataManager._Instance.mapprop[j].RotationZ, UiManager._Instance.WeaponRig, UiManager._Instance.WeaponLeft, UiManager._Instance.BackObj, DataManager._Instance.mapprop[j].Id);

                                    // Only the account entry whose Id equals AcctonDataId is
                                    // updated. It receives the map ids and a MapProp copy of this
                                    // object's position and rotation, tagged with the current
                                    // GetIntId.
                                    for (int o = 0; o < DataManager._Instance.Curret.AcctonData.Count; o++)
                                    {
                                        Debug.Log(DataManager._Instance.Curret.AcctonData[o].Id + "/" + DataManager._Instance.Curret.AcctonDataId);
                                        if (DataManager._Instance.Curret.AcctonData[o].Id == DataManager._Instance.Curret.AcctonDataId)
                                        {
                                            DataManager._Instance.Curret.AcctonData[o].MapId = DataManager._Instance.map[i].Id;
                                            DataManager._Instance.Curret.AcctonData[o].AcctonMapId = ID;
                                            MapProp M = new MapProp
                                            {
                                                GetIntID = UiManager._Instance.GetIntId,
                                                MapId = DataManager._Instance.map[i].Id,
                                                NpcId = DataManager._Instance.worldnpc[k].Id,
                                                PositionX = DataManager._Instance.mapprop[j].PositionX,
                                                PositionY = DataManager._Instance.mapprop[j].PositionY,
                                                PositionZ = DataManager._Instance.mapprop[j].PositionZ,
                                                RotationX = DataManager._Instance.mapprop[j].RotationX,
                                                RotationY = DataManager._Instance.mapprop[j].RotationY,
                                                RotationZ = DataManager._Instance.mapprop[j].RotationZ,
                                            };//当前地图信息
                                            DataManager._Instance.Curret.AcctonData[o].AcctonCurretMap.Add(M);
                                            // The whole account list is serialized with
                                            // Newtonsoft.Json and written to Accout.txt inside the
                                            // loop, so the file is rewritten once for every placed
                                            // object.
                                            string jsondata = Newtonsoft.Json.JsonConvert.SerializeObject(DataManager._Instance.acc);
                                            Tools.Save("Accout.txt", jsondata);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        else
        {
            for (int i = 0; i < DataManager._Instance.map.Count; i++)
            {
                if (DataManager._Instance.map[i].Id == ID)
                {
                    // Random map: the first maprandom row for this map that finds a matching
                    // object configures the maker, then the method returns, so later rows are
                    // ignored.
                    for (int j = 0; j < DataManager._Instance.maprandom.Count; j++)
                    {
                        if (DataManager._Instance.map[i].Id == DataManager._Instance.maprandom[j].MapId)
                        {
                            for (int k = 0; k < DataManager._Instance.Object.Count; k++)
                            {
                                if (DataManager._Instance.maprandom[j].NpcId == DataManager._Instance.worldnpc[k].Id)
                                {
                                    for (int o = 0; o < DataManager._Instance.Curret.AcctonData.Count; o++)
                                    {
                                        Debug.Log(DataManager._Instance.Curret.AcctonData[o].Id + "/" + DataManager._Instance.Curret.AcctonDataId);
                                        if (DataManager._Instance.Curret.AcctonData[o].Id == DataManager._Instance.Curret.AcctonDataId)
                                        {
                                            DataManager._Instance.Curret.AcctonData[o].AcctonMapId = ID;
                                            // RandomMapMaker is added to GameMap and takes its
                                            // width, depth, maximum height and origin from
                                            // maprandom and its area from Object[k]. GameMap is
                                            // moved to the origin before Init runs.
                                            RandomMapMaker R = UiManager._Instance.GameMap.AddComponent<RandomMapMaker>();
                                            R._width = DataManager._Instance.maprandom[j].LandX;
                                            R._depth = DataManager._Instance.maprandom[j].LandZ;
                                            R._maxHeight = DataManager._Instance.maprandom[j].LandY;
                                            R._originX = DataManager._Instance.maprandom[j].OriginX;
                                            R._originY = DataManager._Instance.maprandom[j].OriginY;
                                            R._originZ = DataManager._Instance.maprandom[j].OriginZ;
                                            R.transform.position = new Vector3(R._originX, R._originY, R._originZ);
                                            R.id = ID;
                                            R.GameObjectId = DataManager._Instance.maprandom[j].NpcId;
                                            R.MapId = DataManager._Instance.map[i].Id;
                                            R._AreaX = DataManager._Instance.Object[k].AreaX;
                                            R._AreaY = DataManager._Instance.Object[k].AreaY;
                                            R.Init();
                                            base.gameObject.SetActive(false);
                                            UiManager._Instance.Rebate = 1f;
                                            UiManager._Instance.InitLoadpanl("Main");
                                            // LightMove is added to the directional light, and
                                            // PlayLight is called only after the random map has
                                            // been initialised.
                                            UiManager._Instance.Directionallight.AddComponent<LightMove>();
                                            Tools.PlayLight();
                                            return;
                                        }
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
    /// 刷新界面
    /// </summary>
    public void Refresh()
    {
        // Cancel clears the old items first so repeated refreshes do not duplicate the list.
        Cancel();
        for (int i = 0; i < DataManager._Instance.map.Count; i++)
        {
            GameObject O = Instantiate(FoundPanelmanager.FoundPanelview.FoundItem, FoundPanelmanager.FoundPanelview.Content.transform);
            // Each item gets its map's Id and Type.
            O.GetComponent<FoundItem>().str= DataManager._Instance.map[i].Id;
            O.GetComponent<FoundItem>().type = DataManager._Instance.map[i].Type;
            // The currently chosen map is only logged; no highlight is set here.
            if (ID==DataManager._Instance.map[i].Id)
            {
                Debug.LogFormat("选中了" + DataManager._Instance.map[i].Id);
            }
        }
    }
    /// <summary>
    /// 清除选项
    /// </summary>
    public void Cancel()
    {
        // Destroy is deferred to the end of the frame, so childCount stays fixed during the loop
        // and every item is removed.
        for (int i = 0; i < FoundPanelmanager.FoundPanelview.Content.transform.childCount; i++)
        {
            Destroy(FoundPanelmanager.FoundPanelview.Content.transform.GetChild(i).gameObject);
        }
    }
}
