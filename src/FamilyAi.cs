/*
 * Runs one family member through work, leisure and sleep trips, using isMove as a state machine.
 * Init or a public Go method builds the outbound route and sets a walking state. FixedUpdate then
 * steps through the waypoints, and on arrival the member enters a waiting state (7, 8 or 9) that
 * counts WTime down from 10 seconds. When the wait ends, work spawns a marker and walks the return
 * route, while leisure and sleep detach the member from the building, reset the saved family entry
 * and walk back. Routes are built lazily from DataManager innway rows and cached.
 */
using UnityEngine;
using UnityEngine.UI;

public class FamilyAi : MonoBehaviour
{

    [HideInInspector]
    public int FamID;
    [HideInInspector]
    public int NpcId, Sta, Buff, WgP, WbP, RgP, RbP, SgP, SbP, Tr;
    [HideInInspector]
    public Vector3[] WgL, WbL, RgL, RbL, SgL, SbL;
    /// <summary>
    /// isMove is 0 idle, 1–6 walking a route, 7–9 waiting; index is the current waypoint, shared by
    /// all routes and reset to 0 at each route's end.
    /// </summary>
    private int isMove, index;
    /// <summary>
    /// Once true, the leisure availability check in DoYule is skipped on later trips.
    /// </summary>
    private bool isYLok;
    /// <summary>
    /// Seconds left in the current wait; every path that starts or ends a wait sets it back to 10.
    /// </summary>
    public float WTime=10;



    /// <summary>
    /// n = 1 enters the work wait directly without walking there; values other than 1–3 leave the
    /// state unchanged.
    /// </summary>
    public void Init(int n)
    {
        if (n == 1)
        {
            isMove = 7;
        }
        if (n == 2)
        {
            GoYule();
        }
        if (n == 3)
        {
            GoSleep();
        }
        
    }



    #region 上下班路线

    /// <summary>
    /// Built in two passes: first count the rows whose Id equals WgP to size the array, then copy
    /// WayX/Y/Z in list order, so waypoint order follows innway order.
    /// </summary>
    private void GWorkWay()
    {
        // The early return means later changes to WgP or innway never reach an already built
        // route.
        if (WgL != null)
        {
            return;
        }
        int aa = 0;
        for (int i = 0; i < DataManager._Instance.innway.Count; i++)
        {
            if (DataManager._Instance.innway[i].Id == WgP)
            {
                aa++;
            }
        }
        WgL = new Vector3[aa];
        int a = 0;
        for (int i = 0; i < DataManager._Instance.innway.Count; i++)
        {
            if (DataManager._Instance.innway[i].Id == WgP)
            {
                Vector3 v = new Vector3(DataManager._Instance.innway[i].WayX, DataManager._Instance.innway[i].WayY, DataManager._Instance.innway[i].WayZ);
                WgL[a] = v;
                a++;
            }
        }
    }
    /// <summary>
    /// Same two-pass build as GWorkWay, for the return route WbP; the leisure and sleep builders
    /// below follow it with RgP/RbP and SgP/SbP.
    /// </summary>
    private void BWorkWay()
    {
        if (WbL != null)
        {
            return;
        }
        int aa = 0;
        for (int i = 0; i < DataManager._Instance.innway.Count; i++)
        {
            if (DataManager._Instance.innway[i].Id == WbP)
            {
                aa++;
            }
        }
        WbL = new Vector3[aa];
        int a = 0;
        for (int i = 0; i < DataManager._Instance.innway.Count; i++)
        {
            if (DataManager._Instance.innway[i].Id == WbP)
            {
                Vector3 v = new Vector3(DataManager._Instance.innway[i].WayX, DataManager._Instance.innway[i].WayY, DataManager._Instance.innway[i].WayZ);
                WbL[a] = v;
                a++;
            }
        }
    }
    #endregion

    #region 娱乐路线

    private void GYuleWay()
    {
        if (RgL != null)
        {
            return;
        }
        int aa = 0;
        for (int i = 0; i < DataManager._Instance.innway.Count; i++)
        {
            if (DataManager._Instance.innway[i].Id == RgP)
            {
                aa++;
            }
        }
        RgL = new Vector3[aa];
        int a = 0;
        for (int i = 0; i < DataManager._Instance.innway.Count; i++)
        {
            if (DataManager._Instance.innway[i].Id == RgP)
            {
                Vector3 v = new Vector3(DataManager._Instance.innway[i].WayX, DataManager._Instance.innway[i].WayY, DataManager._Instance.innway[i].WayZ);
                RgL[a] = v;
                a++;
            }
        }
    }
    private void BYuleWay()
    {
        if (RbL != null)
        {
            return;
        }
        int aa = 0;
        for (int i = 0; i < DataManager._Instance.innway.Count; i++)
        {
            if (DataManager._Instance.innway[i].Id == RbP)
            {
                aa++;
            }
        }
        RbL = new Vector3[aa];
        int a = 0;
        for (int i = 0; i < DataManager._Instance.innway.Count; i++)
        {
            if (DataManager._Instance.innway[i].Id == RbP)
            {
                Vector3 v = new Vector3(DataManager._Instance.innway[i].WayX, DataManager._Instance.innway[i].WayY, DataManager._Instance.innway[i].WayZ);
                RbL[a] = v;
                a++;
            }
        }
    }
    #endregion

    #region 睡觉路线
    private void GSleepWay()
    {
        if (SgL != null)
        {
            return;
        }
        int aa = 0;
        for (int i = 0; i < DataManager._Instance.innway.Count; i++)
        {
            if (DataManager._Instance.innway[i].Id == SgP)
            {
                aa++;
            }
        }
        SgL = new Vector3[aa];
        int a = 0;
        for (int i = 0; i < DataManager._Instance.innway.Count; i++)
        {
            if (DataManager._Instance.innway[i].Id == SgP)
            {
                Vector3 v = new Vector3(DataManager._Instance.innway[i].WayX, DataManager._Instance.innway[i].WayY, DataManager._Instance.innway[i].WayZ);
                SgL[a] = v;
                a++;
            }
        }
    }
    private void BSleepWay()
    {
        if (SbL != null)
        {
            return;
        }
        int aa = 0;
        for (int i = 0; i < DataManager._Instance.innway.Count; i++)
        {
            if (DataManager._Instance.innway[i].Id == SbP)
            {
                aa++;
            }
        }
        SbL = new Vector3[aa];
        int a = 0;
        for (int i = 0; i < DataManager._Instance.innway.Count; i++)
        {
            if (DataManager._Instance.innway[i].Id == SbP)
            {
                Vector3 v = new Vector3(DataManager._Instance.innway[i].WayX, DataManager._Instance.innway[i].WayY, DataManager._Instance.innway[i].WayZ);
                SbL[a] = v;
                a++;
            }
        }
    }
    #endregion

    private void FixedUpdate()
    {
        if (isMove > 0)
        {
            if (isMove == 1)
            {
                WgMove();
            }
            else if (isMove == 2)
            {
                WbMove();
            }
            else if (isMove == 3)
            {
                RgMove();
            }
            else if (isMove == 4)
            {
                RbMove();
            }
            else if (isMove == 5)
            {
                SgMove();
            }
            else if (isMove == 6)
            {
                SbMove();
            }
            else if (isMove == 7)
            {
                // Work wait: after 10 seconds of fixed steps the member heads home through GoHome.
                WTime -= Time.fixedDeltaTime;
                if (WTime < 0)
                {
                    WTime = 10;
                    isMove = 0;
                    GoHome();
                }
            }
            else if (isMove == 8)
            {
                // Order matters: Tuoli must run while the member is still parented under the
                // building's Pd, because it finds PBuff and TL through that parent chain; HuiFu
                // and the return walk follow.
                WTime -= Time.fixedDeltaTime;
                if (WTime < 0)
                {
                    WTime = 10;
                    isMove=0;
                    Tuoli();//脱离
                    HuiFu();
                    YuleB();
                }
            }
            else if (isMove == 9)
            {
                // Sleep wait ends the same way as leisure but starts the sleep return route.
                WTime -= Time.fixedDeltaTime;
                if (WTime < 0)
                {
                    
                    WTime = 10;
                    isMove=0;
                    Tuoli();
                    HuiFu();
                    SleepB();
                }
            }
        }
    }

    /// <summary>
    /// Expects the parent to be a building's Pd. It hides PBuff on the building and snaps to Pd's
    /// child "TL" as the exit point. It then clears the leisure animator flags and unparents,
    /// keeping the world position at TL.
    /// </summary>
    private void Tuoli()
    {
        transform.parent.gameObject.transform.parent.gameObject.transform.Find("PBuff").gameObject.SetActive(false);

        transform.SetParent(transform.parent.gameObject.transform.Find("TL").gameObject.transform);

        transform.localPosition = Vector3.zero;
        transform.localRotation = Quaternion.Euler(0, 0, 0);
        gameObject.GetComponent<Animator>().SetBool("Yule", false);
        gameObject.GetComponent<Animator>().SetInteger("YLtype", 0);

        transform.SetParent(null);

    }
    /// <summary>
    /// Finds the player's family entry whose Id is FamID. Only when its state is 3 does it set
    /// state to 1 and zero buff, Prop and PropN; it stops at the first Id match either way.
    /// </summary>
    private void HuiFu()
    {
        for (int i = 0; i < UiManager._Instance.playerdata.myfamily.Count; i++)
        {
            if (UiManager._Instance.playerdata.myfamily[i].Id == FamID)
            {
                if (UiManager._Instance.playerdata.myfamily[i].state == 3)
                {
                    UiManager._Instance.playerdata.myfamily[i].state = 1;
                    UiManager._Instance.playerdata.myfamily[i].buff = 0;
                    UiManager._Instance.playerdata.myfamily[i].Prop = 0;
                    UiManager._Instance.playerdata.myfamily[i].PropN = 0;

                    break;
                }
                break;
            }
        }
    }

    /// <summary>
    /// Expects a child named "Buff", such as the marker GoYule creates.
    /// </summary>
    void QDbuff()
    {
        Destroy(transform.Find("Buff").gameObject);
    }

    /// <summary>
    /// SleepB and YuleB build the cached return route and start walking it in state 6 or 4.
    /// </summary>
    void SleepB()
    {
        BSleepWay();
        this.GetComponent<Animator>().SetFloat("Speed", 1.5f);
        isMove = 6;
    }
    void YuleB()
    {
        BYuleWay();
        this.GetComponent<Animator>().SetFloat("Speed", 1.5f);
        isMove = 4;

    }

    #region 上下班移动

    /// <summary>
    /// Each step faces the waypoint at the member's own height, moves 1.5 units per second (0.03 at
    /// a 0.02 s step), and moves to the next waypoint within 0.2 units. The move uses localPosition
    /// and the test uses world position, so the two agree only while the member has no offset
    /// parent.
    /// </summary>
    private void WgMove()
    {
        Vector3 p = new Vector3(WgL[index].x, transform.position.y, WgL[index].z);

        transform.LookAt(p);

        transform.localPosition = Vector3.MoveTowards(transform.localPosition, WgL[index], 1.5f * Time.fixedDeltaTime);

        if (Vector3.Distance(WgL[index], transform.position) < 0.2f)
        {
            index++;
        }
        // Past the last waypoint the member is parked at a fixed point out of the walk and starts
        // the 10-second work wait.
        if (index > WgL.Length - 1)
        {
            transform.position = WgL[index - 1];
            this.GetComponent<Animator>().SetFloat("Speed", 0);
            index = 0;
            transform.position = new Vector3(100, -100, 100);
            WTime = 10;
            isMove = 7;
        }
    }
    /// <summary>
    /// The return leg from work ends by handing control back to NpcMoveAi through InHome.
    /// </summary>
    private void WbMove()
    {
        Vector3 p = new Vector3(WbL[index].x, transform.position.y, WbL[index].z);

        transform.LookAt(p);

        transform.localPosition = Vector3.MoveTowards(transform.localPosition, WbL[index], 1.5f * Time.fixedDeltaTime);

        if (Vector3.Distance(WbL[index], transform.position) < 0.2f)
        {
            index++;
        }
        if (index > WbL.Length - 1)
        {
            transform.position = WbL[index - 1];
            this.GetComponent<Animator>().SetFloat("Speed", 0);
            isMove = 0;
            index = 0;
            InHome();

        }
    }

    /// <summary>
    /// Re-enables wandering and the collider, then turns the member to the stored yaw Tr.
    /// </summary>
    private void InHome()
    {
        gameObject.transform.GetComponent<NpcMoveAi>().enabled = true;
        gameObject.transform.GetComponent<CapsuleCollider>().enabled = true;
        transform.rotation = Quaternion.Euler(0, Tr, 0);
    }
    private void OnHome()
    {
        gameObject.transform.GetComponent<NpcMoveAi>().enabled = true;
        gameObject.transform.GetComponent<CapsuleCollider>().enabled = true;
        transform.rotation = Quaternion.Euler(0, Tr, 0);
    }
    #endregion

    #region 娱乐移动

    /// <summary>
    /// Leisure outbound leg; arriving hands over to InYule.
    /// </summary>
    private void RgMove()
    {
        Vector3 p = new Vector3(RgL[index].x, transform.position.y, RgL[index].z);

        transform.LookAt(p);

        transform.localPosition = Vector3.MoveTowards(transform.localPosition, RgL[index], 1.5f * Time.fixedDeltaTime);

        if (Vector3.Distance(RgL[index], transform.position) < 0.2f)
        {
            index++;
        }
        if (index > RgL.Length - 1)
        {
            transform.position = RgL[index - 1];
            this.GetComponent<Animator>().SetFloat("Speed", 0);
            isMove = 0;
            index = 0;
            InYule();
        }
    }

    /// <summary>
    /// The collider is re-enabled so the building's trigger can detect and seat the member. The
    /// 10-second leisure wait then starts and the leisure marker is removed.
    /// </summary>
    private void InYule()
    {
        gameObject.GetComponent<CapsuleCollider>().enabled = true;
        WTime = 10;
        isMove = 8;
        QDbuff();
    }

    /// <summary>
    /// Leisure return leg; it ends in OnHome, just as the sleep return does.
    /// </summary>
    private void RbMove()
    {
        Vector3 p = new Vector3(RbL[index].x, transform.position.y, RbL[index].z);

        transform.LookAt(p);

        transform.localPosition = Vector3.MoveTowards(transform.localPosition, RbL[index], 1.5f * Time.fixedDeltaTime);

        if (Vector3.Distance(RbL[index], transform.position) < 0.2f)
        {
            index++;
        }
        if (index > RbL.Length - 1)
        {
            transform.position = RbL[index - 1];
            this.GetComponent<Animator>().SetFloat("Speed", 0);
            isMove = 0;
            index = 0;
            OnHome();

        }
    }
    #endregion

    #region 睡觉移动
    /// <summary>
    /// Sleep outbound leg; arriving hands over to InSleep.
    /// </summary>
    private void SgMove()
    {
        Vector3 p = new Vector3(SgL[index].x, transform.position.y, SgL[index].z);

        transform.LookAt(p);

        transform.localPosition = Vector3.MoveTowards(transform.localPosition, SgL[index], 1.5f * Time.fixedDeltaTime);

        if (Vector3.Distance(SgL[index], transform.position) < 0.2f)
        {
            index++;
        }
        if (index > SgL.Length - 1)
        {
            transform.position = SgL[index - 1];
            this.GetComponent<Animator>().SetFloat("Speed", 0);
            isMove = 0;
            index = 0;
            InSleep();
        }
    }

    /// <summary>
    /// Same as InYule but starts the sleep wait (state 9) and keeps any Buff child.
    /// </summary>
    private void InSleep()
    {
        gameObject.GetComponent<CapsuleCollider>().enabled = true;
        WTime = 10;
        isMove = 9;
    }

    private void SbMove()
    {
        Vector3 p = new Vector3(SbL[index].x, transform.position.y, SbL[index].z);

        transform.LookAt(p);

        transform.localPosition = Vector3.MoveTowards(transform.localPosition, SbL[index], 1.5f * Time.fixedDeltaTime);

        if (Vector3.Distance(SbL[index], transform.position) < 0.2f)
        {
            index++;
        }
        if (index > SbL.Length - 1)
        {
            transform.position = SbL[index - 1];
            this.GetComponent<Animator>().SetFloat("Speed", 0);
            isMove = 0;
            index = 0;
            OnHome();
        }
    }
    #endregion

    #region 不同状态
    /// <summary>
    /// Spawns the Buff001 marker 0.85 above the member, teleports them to a fixed start point and
    /// walks the work return route.
    /// </summary>
    void GoHome()
    {
        GameObject go = Instantiate(Resources.Load("Obj/Scenery/Buff001"), transform) as GameObject;
        go.name = "Buff";
        go.transform.name = "Buff";
        go.transform.localPosition = Vector3.up * 0.85f;
        transform.position = new Vector3(31, 2, 21);
        BWorkWay();
        this.GetComponent<Animator>().SetFloat("Speed", 1.5f);
        isMove = 2;
    }
    /// <summary>
    /// NpcMoveAi is disabled so its own movement does not compete with the route walk.
    /// </summary>
    public void GoWork()
    {
        GWorkWay();
        gameObject.transform.GetComponent<NpcMoveAi>().enabled = false;
        this.GetComponent<Animator>().SetFloat("Speed", 1.5f);
        isMove = 1;
    }

    /// <summary>
    /// Removes every child named "Buff"; Destroy takes effect after the frame, so the child indices
    /// do not shift during the loop.
    /// </summary>
    void CLBuff()
    {
        for (int i = 0; i < this.gameObject.transform.childCount; i++)
        {
            if (this.gameObject.transform.GetChild(i).name == "Buff")
            {
                Destroy(this.gameObject.transform.GetChild(i).gameObject);
            }
        }
    }

    void JcYL()
    {
        DoYule();
    }

    /// <summary>
    /// Until isYLok is set, it checks the family record with Id FamID. The first completed entry
    /// whose Id equals RelaxReB decides the result: ok only if its Npcid equals Relax, and the
    /// record's ShowTX speech is shown either way. If still not ok, it retries through JcYL after 5
    /// seconds, which Invoke finds by its name string. Once ok, it builds the leisure route and
    /// starts walking in state 3.
    /// </summary>
    void DoYule()
    {
        if (!isYLok)
        {
            for (int i = 0; i < DataManager._Instance.family.Count; i++)
            {
                if (DataManager._Instance.family[i].Id == FamID)
                {
                    for (int j = 0; j < UiManager._Instance.playerdata.completed.Count; j++)
                    {
                        if (UiManager._Instance.playerdata.completed[j].Id == DataManager._Instance.family[i].RelaxReB)

                        {
                            if (UiManager._Instance.playerdata.completed[j].Npcid == DataManager._Instance.family[i].Relax)
                            {
                                isYLok = true;
                            }
                            else
                            {
                                isYLok = false;

                            }

                            Tools.HinSpeakPanel(this.gameObject, DataManager._Instance.family[i].ShowTX);
                            break;
                        }
                    }
                    break;
                }
            }

            if (!isYLok)
            {
                Invoke("JcYL", 5);
                return;
            }
        }
        GYuleWay();
        this.GetComponent<NpcMoveAi>().enabled = false;
        this.GetComponent<Animator>().SetFloat("Speed", 1.5f);
        isMove = 3;


    }
    /// <summary>
    /// Old markers are cleared before Buff002 is added, so the member carries one leisure marker
    /// while it walks.
    /// </summary>
    public void GoYule()
    {
        CLBuff();
        GameObject go = Instantiate(Resources.Load("Obj/Scenery/Buff002"), transform) as GameObject;
        go.name = "Buff";
        go.transform.name = "Buff";
        go.transform.localPosition = Vector3.up * 0.85f;
        DoYule();




    }
    /// <summary>
    /// Clears markers, shows speech 760, and starts the sleep outbound walk in state 5.
    /// </summary>
    public void GoSleep()
    {
        CLBuff();
        Tools.HinSpeakPanel(this.gameObject, 760);
        GSleepWay();
        gameObject.transform.GetComponent<NpcMoveAi>().enabled = false;
        this.GetComponent<Animator>().SetFloat("Speed", 1.5f);
        isMove = 5;





    }

    #endregion
}
