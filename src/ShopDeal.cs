/*
 * Chooses which inn route a shop visitor uses and spawns that visitor, keeping the results in
 * static fields. Init(0) collects every Type 0 inn the player holds in shopinn with State 0 whose
 * RebMapId is a completed entry with an Npcid found in innorder, picks one at random, and fills
 * Positions and LeavePositions from the innway rows of its InWay and OutWay. Any other argument
 * runs the same check for the inn with that Id only. Generate clears all shared state, picks a
 * random innguest and spawns its NPC with a hidden effect child, so Init has to follow Generate
 * for its waypoints to be kept.
 */
using UnityEngine;

public class ShopDeal : MonoBehaviour {
    /// <summary>
    /// Entry waypoints of the chosen inn, in innway table order; empty until Init finds an eligible
    /// inn.
    /// </summary>
    public static Vector3[] Positions;
    /// <summary>
    /// Id of the inn chosen by Init, 0 after Generate.
    /// </summary>
    public static int id;
    /// <summary>
    /// Indices into DataManager.inn of the eligible inns from Init(0), sized by the counting pass.
    /// </summary>
    static int[] shopGui;
    /// <summary>
    /// Index into DataManager.innguest picked by Generate.
    /// </summary>
    public static int str;
    public static int RebMapId;
    /// <summary>
    /// Exit waypoints, built the same way as Positions but from the inn's OutWay.
    /// </summary>
    public static Vector3[] LeavePositions;

    public int innway;


    public static void Init(int type)
    {
        // Type 0 means pick among all eligible inns; any other value is taken as a specific inn
        // Id.
        if (type == 0)
        {


            int sl = 0;
            int gsl = 0;
            // The first pass only counts eligible inns so shopGui can be allocated at the exact
            // size; the break after a hit ends the innorder scan, so one completed entry adds one
            // count.
            for (int i = 0; i < DataManager._Instance.inn.Count; i++)
            {
                if (DataManager._Instance.inn[i].Type == 0)
                {
                    for (int j = 0; j < UiManager._Instance.playerdata.shopinn.Count; j++)
                    {
                        if (DataManager._Instance.inn[i].Id == UiManager._Instance.playerdata.shopinn[j].Id)
                        {
                            for (int k = 0; k < UiManager._Instance.playerdata.completed.Count; k++)
                            {
                                if (DataManager._Instance.inn[i].RebMapId == UiManager._Instance.playerdata.completed[k].Id)
                                {
                                    for (int c = 0; c < DataManager._Instance.innorder.Count; c++)
                                    {
                                        if (DataManager._Instance.innorder[c].NpcId == UiManager._Instance.playerdata.completed[k].Npcid
                                            && UiManager._Instance.playerdata.shopinn[j].State == 0)
                                        {
                                            gsl++;
                                            break;
                                        }
                                    }
                                }
                            }
                            break;
                        }
                    }
                }
            }
            shopGui = new int[gsl];

            // The second pass walks the same conditions and stores the inn index i for each hit,
            // so shopGui lists eligible inns in table order, for example {2, 5, 7}.
            for (int i = 0; i < DataManager._Instance.inn.Count; i++)
            {
                if (DataManager._Instance.inn[i].Type == 0)
                {
                    for (int j = 0; j < UiManager._Instance.playerdata.shopinn.Count; j++)
                    {
                        if (DataManager._Instance.inn[i].Id == UiManager._Instance.playerdata.shopinn[j].Id)
                        {
                            for (int k = 0; k < UiManager._Instance.playerdata.completed.Count; k++)
                            {
                                if (DataManager._Instance.inn[i].RebMapId == UiManager._Instance.playerdata.completed[k].Id)
                                {
                                    for (int c = 0; c < DataManager._Instance.innorder.Count; c++)
                                    {
                                        if (DataManager._Instance.innorder[c].NpcId == UiManager._Instance.playerdata.completed[k].Npcid
                                            && UiManager._Instance.playerdata.shopinn[j].State == 0)
                                        {
                                            shopGui[sl] = i;
                                            sl++;
                                            break;
                                        }
                                    }
                                }
                            }
                            break;
                        }
                    }
                }
            }


            // With no eligible inn, id, RebMapId and both waypoint arrays keep their previous
            // values.
            if (shopGui.Length != 0)
            {
                // Reseeds Unity's random generator from the clock; the long tick count is cast to
                // int, keeping its low 32 bits.
                Random.InitState((int)System.DateTime.Now.Ticks);
                // Range with int arguments excludes the upper bound: for shopGui {2, 5, 7} a is 0,
                // 1 or 2, and a of 1 gives b of 5, so inn[5] is used.
                int a = Random.Range(0, shopGui.Length);
                int b = shopGui[a];
                id = DataManager._Instance.inn[b].Id;
                RebMapId = DataManager._Instance.inn[b].RebMapId;
                int sla = 0;
                int slb = 0;
                int slc = 0;
                int sld = 0;
                // Counting pass so both arrays get their exact size. Example: innway Ids 3, 3, 4,
                // 3 with InWay 3 and OutWay 4 give three entry points and one exit point, each in
                // table order; if InWay equals OutWay, a row lands in both arrays.
                for (int i = 0; i < DataManager._Instance.innway.Count; i++)
                {
                    if (DataManager._Instance.innway[i].Id == DataManager._Instance.inn[b].InWay)
                    {
                        slc++;
                    }
                    if (DataManager._Instance.innway[i].Id == DataManager._Instance.inn[b].OutWay)
                    {
                        sld++;
                    }
                }

                Positions = new Vector3[slc];
                LeavePositions = new Vector3[sld];

                for (int i = 0; i < DataManager._Instance.innway.Count; i++)
                {
                    if (DataManager._Instance.innway[i].Id == DataManager._Instance.inn[b].InWay)
                    {
                        Vector3 vector = new Vector3(DataManager._Instance.innway[i].WayX, DataManager._Instance.innway[i].WayY, DataManager._Instance.innway[i].WayZ);
                        Positions[sla] = vector;
                        sla++;
                    }
                    if (DataManager._Instance.innway[i].Id == DataManager._Instance.inn[b].OutWay)
                    {
                        Vector3 vector = new Vector3(DataManager._Instance.innway[i].WayX, DataManager._Instance.innway[i].WayY, DataManager._Instance.innway[i].WayZ);
                        LeavePositions[slb] = vector;
                        slb++;
                    }
                }

            }
            return;
        }
        else
        {

            Debug.Log("gej");
            bool tf = false;
            // Only the first inn row with this Id is checked, and tf ends true only if that row
            // passes the same shopinn, State 0, completed and innorder tests as above.
            for (int i = 0; i < DataManager._Instance.inn.Count; i++)
            {
                if (DataManager._Instance.inn[i].Id == type)
                {
                    for (int j = 0; j < UiManager._Instance.playerdata.shopinn.Count; j++)
                    {
                        if (DataManager._Instance.inn[i].Id == UiManager._Instance.playerdata.shopinn[j].Id)
                        {
                            for (int k = 0; k < UiManager._Instance.playerdata.completed.Count; k++)
                            {
                                if (DataManager._Instance.inn[i].RebMapId == UiManager._Instance.playerdata.completed[k].Id)
                                {
                                    for (int c = 0; c < DataManager._Instance.innorder.Count; c++)
                                    {
                                        if (DataManager._Instance.innorder[c].NpcId == UiManager._Instance.playerdata.completed[k].Npcid
                                            && UiManager._Instance.playerdata.shopinn[j].State == 0)
                                        {
                                            tf = true;
                                            break;
                                        }
                                    }
                                    break;
                                }
                            }
                            break;
                        }
                    }
                    break;
                }
            }

            // When tf stays false, nothing shared is changed, so earlier results remain.
            if (tf)
            {
                for (int i = 0; i < DataManager._Instance.inn.Count; i++)
                {
                    if (DataManager._Instance.inn[i].Id == type)
                    {
                        // id takes the requested value directly; the waypoint arrays are filled
                        // exactly as in the random branch.
                        id = type;
                        RebMapId = DataManager._Instance.inn[i].RebMapId;
                        int sla = 0;
                        int slb = 0;
                        int slc = 0;
                        int sld = 0;
                        for (int j = 0; j < DataManager._Instance.innway.Count; j++)
                        {
                            if (DataManager._Instance.innway[j].Id == DataManager._Instance.inn[i].InWay)
                            {
                                slc++;
                            }
                            if (DataManager._Instance.innway[j].Id == DataManager._Instance.inn[i].OutWay)
                            {
                                sld++;
                            }
                        }

                        Positions = new Vector3[slc];
                        LeavePositions = new Vector3[sld];

                        for (int j = 0; j < DataManager._Instance.innway.Count; j++)
                        {
                            if (DataManager._Instance.innway[j].Id == DataManager._Instance.inn[i].InWay)
                            {
                                Vector3 vector = new Vector3(DataManager._Instance.innway[j].WayX, DataManager._Instance.innway[j].WayY, DataManager._Instance.innway[j].WayZ);
                                Positions[sla] = vector;
                                sla++;
                            }
                            if (DataManager._Instance.innway[j].Id == DataManager._Instance.inn[i].OutWay)
                            {
                                Vector3 vector = new Vector3(DataManager._Instance.innway[j].WayX, DataManager._Instance.innway[j].WayY, DataManager._Instance.innway[j].WayZ);
                                LeavePositions[slb] = vector;
                                slb++;
                            }
                        }
                        // Stops after the first inn row with this Id.
                        break;
                    }
                }
            }


        }
    }


    public static void Generate()
    {
        // Everything Init sets is reset first, so waypoints from an earlier Init are gone after
        // this call.
        Positions = new Vector3[0];
        shopGui = new int[0];
        LeavePositions = new Vector3[0];
        id = 0;
        str = 0;
        RebMapId = 0;

        //获得游客信息
        str = Random.Range(0, DataManager._Instance.innguest.Count);

        //初始位置
        Vector3 pos = new Vector3(50f, 2f, 31f);

        // Needs a non-empty innguest list, since str indexes it. The guest's NpcId is spawned at
        // the fixed start point (50, 2, 31), and the spawned object must carry ShopNpcMove for the
        // next lines.
        GameObject gameObject = Tools.GenerateTWO(1, DataManager._Instance.innguest[str].NpcId, pos, 0
           , 0, 0, UiManager._Instance.WeaponRig, UiManager._Instance.WeaponLeft, UiManager._Instance.BackObj,0);

        gameObject.GetComponent<ShopNpcMove>().isMove = true;
        // innway takes the guest's InnId, and that same value picks the effect below: 0 loads
        // Effects_zzz, anything else Effects_yinfu.
        gameObject.GetComponent<ShopNpcMove>().innway = DataManager._Instance.innguest[str].InnId;

        if (gameObject.GetComponent<ShopNpcMove>().innway == 0)
        {
            // Parented to the NPC so it moves with it; it starts inactive, and both branches name
            // it Tm, so either effect sits under the same child name.
            GameObject effecto = Instantiate(Resources.Load("Obj/Effects/Effects_zzz"), gameObject.transform) as GameObject;
            effecto.name = "Tm";
            effecto.transform.name = "Tm";

            effecto.gameObject.SetActive(false);
            // World position is set after parenting: 0.2 units toward negative z from the NPC,
            // with a local -90 degree x rotation.
            effecto.transform.position = new Vector3(gameObject.transform.position.x,
                gameObject.transform.position.y, gameObject.transform.position.z-0.2f);
            effecto.transform.localRotation = Quaternion.Euler(-90, 0, 0);
        }
        else
        {
            GameObject effecto = Instantiate(Resources.Load("Obj/Effects/Effects_yinfu"), gameObject.transform) as GameObject;
            effecto.name = "Tm";
            effecto.transform.name = "Tm";

            effecto.gameObject.SetActive(false);
            // This effect sits 0.5 lower on x, 2 higher on y and 1 higher on z than the NPC in
            // world axes, so an NPC at (50, 2, 31) puts it at (49.5, 4, 32).
            effecto.transform.position = new Vector3(gameObject.transform.position.x-0.5f,
                gameObject.transform.position.y+2f, gameObject.transform.position.z+1f);
            effecto.transform.localRotation = Quaternion.Euler(-90, 0, 0);
        }
    }
    public static void SeatNpc()
    {
    }

}
