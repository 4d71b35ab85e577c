/*
 * Drives an NPC that wanders near its building, runs back to a spot to lie down and produce an
 * item on a timer, then spawns that item under a holder object. Its state lives in Zt and is
 * mirrored into the matching entry of UiManager._Instance.playerdata.PlayerArchitecture, found by
 * the building's Id and its parent's position. FixedUpdate first syncs once from that saved entry
 * (isJC), then handles wandering, the run back, the countdown and the pickup check each step.
 * OpenLay starts a cycle, arrival at Np starts the countdown, expiry spawns the item through
 * Storage(0), and removing the item from Nc resets to Zt 1 through Storage(2).
 */
using UnityEngine;

public class DWnu : MonoBehaviour
{
    //0闲置 1工作中 2取出食物 3睡眠中生产 4工作完成
    public int Zt;
    /// <summary>
    /// Set once FixedUpdate has found and applied the saved record; until then both triggers are
    /// ignored and the lookup repeats every step, with Zt left at 0 so the NPC does not move.
    /// </summary>
    bool isJC;
    /// <summary>
    /// True while running back to Np after OpenLay; cleared on arrival so the record is written and
    /// the countdown started only once.
    /// </summary>
    private bool isBackH;

    /// <summary>
    /// Production length in seconds, written to the record's MakingTime and used as the countdown
    /// start.
    /// </summary>
    private int MakeTime;
    /// <summary>
    /// Item id written into MakingObj and passed to LayEgg when production finishes.
    /// </summary>
    private int str;
    private int Number;
    /// <summary>
    /// Grandparent of this object; its ObjectControlManager Id plus its parent's position identify
    /// the saved record in every lookup.
    /// </summary>
    private GameObject Build;
    /// <summary>
    /// Child named "Np" of Build: the lying spot, and the anchor that Move keeps the NPC within 10
    /// units of.
    /// </summary>
    private GameObject Np;
    /// <summary>
    /// Child named "Nc" of Build that holds the spawned item; its child count going to zero is how
    /// a pickup is detected.
    /// </summary>
    private GameObject Nc;
    private float WalkSpeed;
    private float RunSpeed;
    
    /// <summary>
    /// Target of MoveH: Np's x and z at the NPC's own height, so arrival can be measured without a
    /// height gap.
    /// </summary>
    private Vector3 mb;
    private GameObject Milk;

    /// <summary>
    /// False while Ztime is counting down; set back to true when the countdown ends or when
    /// CurrentTime finds production already done.
    /// </summary>
    private bool iskeepTiem;
    private float Ztime;

    /// <summary>
    /// Current wander target, always 5 units away horizontally when it is chosen, at the NPC's own
    /// height.
    /// </summary>
    private Vector3 End;
    public float WorkRange;
    
    public GameObject go;
    //和玩家对话
    private bool istalk;
    /// <summary>
    /// Turns and new targets since the last rest; the sixth one makes Times 6, which is above 5 and
    /// starts a rest.
    /// </summary>
    private int Times;
    private bool isRest;
    /// <summary>
    /// Seconds left in the current rest, reset to 5 after each rest and in OpenLay.
    /// </summary>
    private float RestTime;
    /// <summary>
    /// Assumes this object's parent's parent is the building and that the building has children
    /// named "Np" and "Nc"; otherwise Find returns null and reading .gameObject throws.
    /// </summary>
    void Start()
    {
        isJC = false;
        Build = this.gameObject.transform.parent.transform.parent.gameObject;
        Np = this.gameObject.transform.parent.transform.parent.gameObject.transform.Find("Np").gameObject;
        Nc = this.gameObject.transform.parent.transform.parent.gameObject.transform.Find("Nc").gameObject;
        End = transform.position;
        Zt = 0;
        isBackH = false;
        MakeTime = 30;
        str = 3059;
        Number = 1;
        iskeepTiem = true;
        Ztime = 30;
        WalkSpeed = 0.8f;
        RunSpeed = 1.4f;
        WorkRange = 3;
        istalk = false;
        Times = 0;
        isRest = false;
        RestTime = 5;
        Milk = null;
        isEgg = false;
    }
    private void OutBusy()
    {
        
    }
    /// <summary>
    /// Ignored until synced and during Zt 2 or 3. The player (tag "Role", name "Player") stops the
    /// NPC to talk; any object not tagged "Role" turns it aside and counts toward a rest; other
    /// Role objects are ignored.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (!isJC)
        {
            return;
        }
        if (Zt == 2 || Zt == 3 )
        {
            return;
        }
        if(other.tag== "Role" && other.gameObject.transform.name == "Player")
        {
            istalk = true;
            this.GetComponent<Animator>().SetFloat("speed", 0);
        }
        else if (other.tag != "Role")
        {
            // Sidesteps along the NPC's own right axis flattened to the ground, e.g. right
            // (0.6,0.8,0) becomes (0.6,0,0), normalized (1,0,0), times 5 gives a target 5 units
            // along x.
            Vector3 XY = new Vector3(this.transform.right.x, 0, this.transform.right.z);
            XY = XY.normalized * 5f;
            End = new Vector3(transform.position.x + XY.x, transform.position.y, transform.position.z + XY.z);
            this.gameObject.transform.LookAt(End);

            Times++;
            if(Times > 5)
            {
                isRest = true;
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (!isJC)
        {
            return;
        }
        if (Zt == 2 || Zt == 3)
        {
            return;
        }
        if (other.tag == "Role" && other.gameObject.transform.name == "Player")
        {
            istalk = false;
            // Restores the walk animation once the player leaves; FixedUpdate then resumes moving
            // because istalk is false.
            this.GetComponent<Animator>().SetFloat("speed", 0.9f);
        }
    }
    void FixedUpdate()
    {
        Debug.Log("DWN");
        // One-time sync from the saved record: isManufacture 0 starts wandering, 1 lays the NPC at
        // Np and lets CurrentTime compare elapsed real time, 2 means the item was already
        // finished, so it is spawned and the NPC wanders in Zt 4.
        if (!isJC) {
            for (int i = 0; i < UiManager._Instance.playerdata.PlayerArchitecture.Count; i++)
            {
                if (Build.transform.GetComponent<ObjectControlManager>().Id == UiManager._Instance.playerdata.PlayerArchitecture[i].ID && Build.transform.parent.position.x == UiManager._Instance.playerdata.PlayerArchitecture[i].x && Build.transform.parent.position.y == UiManager._Instance.playerdata.PlayerArchitecture[i].y && Build.transform.parent.position.z == UiManager._Instance.playerdata.PlayerArchitecture[i].z)
                {
                    isJC = true;
                    if (UiManager._Instance.playerdata.PlayerArchitecture[i].isManufacture == 0)
                    {
                        Zt = 1;
                        this.gameObject.GetComponent<Animator>().SetFloat("speed", 0.9f);
                    }
                    else if (UiManager._Instance.playerdata.PlayerArchitecture[i].isManufacture == 1)
                    {
                        Zt = 3;
                        this.gameObject.transform.GetComponent<CapsuleCollider>().enabled = false;
                        this.gameObject.transform.position = Np.transform.position;
                        this.gameObject.transform.rotation = Np.transform.rotation;
                        this.gameObject.GetComponent<Animator>().SetFloat("speed", 0);
                        this.gameObject.GetComponent<Animator>().SetBool("lay", true);
                        // Seconds since DateTime's tick origin in UTC, the same clock used for
                        // UpTime, so subtracting the two gives real seconds elapsed even across
                        // sessions.
                        System.DateTime time = System.DateTime.UtcNow;
                        System.TimeSpan ts = new System.TimeSpan(time.Ticks);
                        double nowTime = ts.TotalSeconds;
                        CurrentTime(nowTime);
                    }
                    else if (UiManager._Instance.playerdata.PlayerArchitecture[i].isManufacture == 2)
                    {
                        Zt = 4;
                        this.gameObject.GetComponent<Animator>().SetFloat("speed", 0.9f);
                        LayEgg(UiManager._Instance.playerdata.PlayerArchitecture[i].MakingObj);
                    }

                    break;
                }
            }
        }
        // Wandering happens in Zt 1 and 4; talking takes priority over resting, and resting over
        // moving.
        if (Zt == 1 || Zt == 4)
        {
            if (istalk)
            {
                Vector3 XY = new Vector3(UiManager._Instance.player.gameObject.transform.position.x, transform.position.y, UiManager._Instance.player.gameObject.transform.position.z);
                this.gameObject.transform.LookAt(XY);
            }
            else if (isRest)
            {
                this.GetComponent<Animator>().SetFloat("speed", 0);
                // Counts the 5-second pause in physics steps, then clears the turn count so five
                // more turns are allowed.
                RestTime -= Time.fixedDeltaTime;
                if(RestTime < 0)
                {
                    isRest = false;
                    Times = 0;
                    RestTime = 5;
                    this.GetComponent<Animator>().SetFloat("speed", 0.9f);
                }
            }
            else
            {
                Move();
            }
        }
            
        // Zt 2: runs toward Np at RunSpeed (1.4 units per second) until within 0.1 units of mb.
        if (Zt == 2)
        {
            //face Build
            MoveH();
            if (isBackH)
            {
                if (Vector3.Distance(this.gameObject.transform.position, mb) < 0.1f)
                {
                    isBackH = false;
                    //生产状态改变List重新装入房子
                    for (int i = 0; i < UiManager._Instance.playerdata.PlayerArchitecture.Count; i++)
                    {
                        if (UiManager._Instance.playerdata.PlayerArchitecture[i].ID == Build.transform.GetComponent<ObjectControlManager>().Id && Build.transform.parent.position.x == UiManager._Instance.playerdata.PlayerArchitecture[i].x && Build.transform.parent.position.y == UiManager._Instance.playerdata.PlayerArchitecture[i].y && Build.transform.parent.position.z == UiManager._Instance.playerdata.PlayerArchitecture[i].z)
                        {
                            this.gameObject.transform.position = Np.transform.position;
                            this.gameObject.transform.rotation = Np.transform.rotation;

                            this.gameObject.GetComponent<Animator>().SetFloat("speed", 0);
                            this.gameObject.GetComponent<Animator>().SetBool("lay", true);
                            System.DateTime time = System.DateTime.UtcNow;
                            System.TimeSpan ts = new System.TimeSpan(time.Ticks);
                            double nowTime = ts.TotalSeconds;
                            //装入时间，生产物与生产状态
                            UiManager._Instance.playerdata.PlayerArchitecture[i].isManufacture = 1;
                            UiManager._Instance.playerdata.PlayerArchitecture[i].UpTime = nowTime;
                            UiManager._Instance.playerdata.PlayerArchitecture[i].MakingTime = MakeTime;
                            UiManager._Instance.playerdata.PlayerArchitecture[i].MakingObj = str;
                            UiManager._Instance.playerdata.PlayerArchitecture[i].MakingNumberObj = Number;
                            // The countdown starts from the full MakeTime at arrival, and UpTime
                            // is rewritten to the arrival time so a later reload measures from the
                            // same moment.
                            Ztime = MakeTime;
                            Zt = 3;
                            iskeepTiem = false;
                            break;
                        }
                    }
                }
            }            
        }
        // Countdown for Zt 3; on expiry it re-enables the collider and walking, and Storage(0)
        // marks the record finished, spawns the item and sets Zt 4.
        if (!iskeepTiem)
        {
            Ztime -= Time.fixedDeltaTime;
            if(Ztime <= 0)
            {
                Zt = 4;
                iskeepTiem = true;
                this.gameObject.transform.GetComponent<CapsuleCollider>().enabled = true;
                this.gameObject.GetComponent<Animator>().SetBool("lay", false);
                this.gameObject.GetComponent<Animator>().SetFloat("speed", 0.9f);
                Storage(0);
            }
        }
        // isEgg is set by LayEgg; once Nc has no children, the item has been taken, so Storage(2)
        // clears the record and returns to Zt 1.
        if (isEgg && Nc.gameObject.transform.childCount < 1)
        {
            Storage(2);
            isEgg = false;
        }
    }  
    /// <summary>
    /// Spawns the item with Tools.GenerateTWO and parents it to Nc at zero local offset, which the
    /// child-count pickup check in FixedUpdate depends on.
    /// </summary>
    public void LayEgg(int NpcID)
    {
        Milk = Tools.GenerateTWO(1, NpcID, Nc.transform.position, 0, 0, 0, UiManager._Instance.WeaponRig, UiManager._Instance.WeaponLeft, UiManager._Instance.BackObj,0);
        Milk.name = "Milk";
        Milk.transform.name = "Milk";
        Milk.transform.SetParent(Nc.gameObject.transform);
        Milk.transform.localPosition = Vector3.zero;
        isEgg = true;

    }
    /// <summary>
    /// Public start of a production cycle: disables the collider so triggers cannot interrupt the
    /// run, clears talk and rest state, plays the run speed, and saves the production start right
    /// away through Storage(1).
    /// </summary>
    public void OpenLay()
    {
        Zt = 2;
        this.gameObject.transform.GetComponent<CapsuleCollider>().enabled = false;
        isBackH = true;
        isRest = false;
        istalk = false;
        Times = 0;
        RestTime = 5;
        this.GetComponent<Animator>().SetFloat("speed", 1.5f);
        Storage(1);
    }

    private bool isEgg;
    /// <summary>
    /// More than 10 units from Np, the NPC heads 5 units toward it; otherwise, on reaching End, it
    /// picks a random direction, e.g. x 0.3, z -0.4 normalizes to (0.6,-0.8) and gives an offset of
    /// (3,-4).
    /// </summary>
    private void Move()
    {
        if (Vector3.Distance(this.gameObject.transform.position, Np.transform.position) > 10)
        {
            End = Np.transform.position - transform.position;
            End = End.normalized * 5f;
            End = new Vector3(transform.position.x + End.x, transform.position.y, transform.position.z + End.z);
        }
        else if (Vector3.Distance(this.gameObject.transform.position, End) < 0.1f)
        {
            float x = Random.Range(-1f, 1);
            float z = Random.Range(-1f, 1);
            // Avoids a zero direction, whose normalized form is zero, which would leave End on the
            // NPC itself.
            if(x == 0 && z == 0)
            {
                x = 0.01f;
            }
            End = new Vector3(transform.position.x + x, transform.position.y, transform.position.z + z);
            End -= transform.position;
            End = End.normalized * 5f;
            End = new Vector3(transform.position.x + End.x, transform.position.y, transform.position.z + End.z);
            Times++;
            if (Times > 5)
            {
                isRest = true;
            }
        }
        //先旋转  
        this.gameObject.transform.LookAt(End);
        // 然后在计算物体位移坐标  
        transform.position = Vector3.MoveTowards(transform.position, End, WalkSpeed * Time.fixedDeltaTime);
    }
    /// <summary>
    /// Uses Np's x and z at the NPC's current height so the 0.1-unit arrival check in FixedUpdate
    /// can be met regardless of height.
    /// </summary>
    private void MoveH()
    {
        mb = new Vector3(Np.transform.position.x, transform.position.y, Np.transform.position.z);
        //先旋转  
        transform.LookAt(mb);
        // 然后在计算物体位移坐标  
        transform.position = Vector3.MoveTowards(transform.position, mb, RunSpeed * Time.fixedDeltaTime);
    }
    /// <summary>
    /// Elapsed time is T minus UpTime; if it reaches MakingTime the item is spawned at once,
    /// otherwise the remaining time goes to Ztime. E.g. MakingTime 30, elapsed 12.7 truncates to 12
    /// and leaves 18 seconds. On completion here the record keeps isManufacture 1 until pickup
    /// resets it.
    /// </summary>
    public void CurrentTime(double T)
    {
        for (int i = 0; i < UiManager._Instance.playerdata.PlayerArchitecture.Count; i++)
        {
            if (Build.GetComponent<ObjectControlManager>().Id == UiManager._Instance.playerdata.PlayerArchitecture[i].ID && Build.transform.parent.localPosition.x == UiManager._Instance.playerdata.PlayerArchitecture[i].x && Build.transform.parent.localPosition.y == UiManager._Instance.playerdata.PlayerArchitecture[i].y && Build.transform.parent.localPosition.z == UiManager._Instance.playerdata.PlayerArchitecture[i].z)
            {
                double TimeStep = T - UiManager._Instance.playerdata.PlayerArchitecture[i].UpTime;
                if (TimeStep >= UiManager._Instance.playerdata.PlayerArchitecture[i].MakingTime)
                {
                    Zt = 4;
                    iskeepTiem = true;
                    this.gameObject.transform.GetComponent<CapsuleCollider>().enabled = true;
                    this.gameObject.GetComponent<Animator>().SetFloat("speed", 0.9f);
                    this.gameObject.GetComponent<Animator>().SetBool("lay", false);
                    LayEgg(UiManager._Instance.playerdata.PlayerArchitecture[i].MakingObj);
                }
                else
                {
                    int StepNumber = (int)TimeStep;
                    int TotalNumber = UiManager._Instance.playerdata.PlayerArchitecture[i].MakingTime - StepNumber;
                    Ztime = TotalNumber;
                    iskeepTiem = false;
                }
            }
        }
    }
    /// <summary>
    /// order 1 saves a production start, 0 marks the item finished and spawns it, and any other
    /// value resets the record to idle. The loop has no break, so every matching record is updated,
    /// and with order 0 each match spawns an item.
    /// </summary>
    public void Storage(int order)
    {
        for (int i = 0; i < UiManager._Instance.playerdata.PlayerArchitecture.Count; i++)
        {
            if (Build.GetComponent<ObjectControlManager>().Id == UiManager._Instance.playerdata.PlayerArchitecture[i].ID && Build.transform.parent.position.x == UiManager._Instance.playerdata.PlayerArchitecture[i].x && Build.transform.parent.position.y == UiManager._Instance.playerdata.PlayerArchitecture[i].y && Build.transform.parent.position.z == UiManager._Instance.playerdata.PlayerArchitecture[i].z)
            {
                if (order == 1)
                {
                    System.DateTime time = System.DateTime.UtcNow;
                    System.TimeSpan ts = new System.TimeSpan(time.Ticks);
                    double nowTime = ts.TotalSeconds;
                    UiManager._Instance.playerdata.PlayerArchitecture[i].isManufacture = 1;
                    UiManager._Instance.playerdata.PlayerArchitecture[i].UpTime = nowTime;
                    UiManager._Instance.playerdata.PlayerArchitecture[i].MakingTime = MakeTime;
                    UiManager._Instance.playerdata.PlayerArchitecture[i].MakingObj = str;
                    UiManager._Instance.playerdata.PlayerArchitecture[i].MakingNumberObj = Number;
                }
                else if (order == 0)
                {
                    UiManager._Instance.playerdata.PlayerArchitecture[i].isManufacture = 2;
                    UiManager._Instance.playerdata.PlayerArchitecture[i].MakingObj = str;
                    UiManager._Instance.playerdata.PlayerArchitecture[i].MakingNumberObj = Number;
                    LayEgg(str);
                    Zt = 4;
                }
                else
                {
                    UiManager._Instance.playerdata.PlayerArchitecture[i].isManufacture = 0;
                    UiManager._Instance.playerdata.PlayerArchitecture[i].MakingObj = 0;
                    UiManager._Instance.playerdata.PlayerArchitecture[i].MakingNumberObj = 0;
                    Zt = 1;
                }
            }
        }
    }
}
