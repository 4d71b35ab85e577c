/*
 * Drives an object tied to a placed building. It wanders near an anchor point, runs back to lie
 * there for a timed production, spawns the product at the anchor, and waits until it is taken. Zt
 * holds the state: 0 until the saved record is found, 1 and 4 for wandering, 2 for running home
 * and 3 for lying. That state is mirrored into the matching PlayerArchitecture record, so a reload
 * resumes it. FixedUpdate finds that record once, then ticks movement, the countdown and the spawn
 * watch. OpenLay starts a cycle, and Storage writes each transition back.
 */
using UnityEngine;

public class DWji : MonoBehaviour
{
    public int Zt;

    /// <summary>
    /// Set once the saved record for this building is found; until then FixedUpdate keeps searching
    /// and both trigger handlers do nothing.
    /// </summary>
    bool isJC;
    bool isBackH;
    /// <summary>
    /// Production length in seconds, saved as MakingTime and copied into Ztime for the countdown.
    /// </summary>
    int MakeTime;
    /// <summary>
    /// Object id saved as MakingObj and handed to LayEgg when production ends.
    /// </summary>
    int str;
    int Number;
    GameObject Build;
    GameObject JW;
    float WalkSpeed;
    float RunSpeed;
    /// <summary>
    /// Home target rebuilt by MoveH every step at this object's own height, so the 0.1 arrival
    /// check ignores vertical offset.
    /// </summary>
    Vector3 mb;
    GameObject JD;

    /// <summary>
    /// Seconds left in production; it only counts down while iskeepTiem is false.
    /// </summary>
    float Ztime;
    bool iskeepTiem;

    /// <summary>
    /// Current wander target, placed 5 units away on the horizontal plane whenever it is chosen.
    /// </summary>
    Vector3 End;
    public float WorkRange;

    public GameObject go;

    bool istalk;
    /// <summary>
    /// Turn counter: after more than five turns the object stands still for RestTime seconds, then
    /// both reset.
    /// </summary>
    int Times;
    bool isRest;
    float RestTime;

    /// <summary>
    /// True while a spawned object is expected under JW; FixedUpdate resets the record once JW has
    /// no children.
    /// </summary>
    bool isEgg;

    void Start()
    {
        isJC = false;
        // Build is the grandparent. The record is found by Build's ObjectControlManager Id
        // together with the world position of Build's own parent.
        Build = gameObject.transform.parent.transform.parent.gameObject;
        // JW is Build's child named FZ; it serves as the home point and as the parent of each
        // spawned object.
        JW = gameObject.transform.parent.transform.parent.gameObject.transform.Find("FZ").gameObject;
        // Starting End at the current position makes the first Move call see the target as
        // reached, so it picks a random direction right away.
        End = transform.position;
        Zt = 0;
        isBackH = false;
        MakeTime = 30;
        str = 3054;
        Number = 1;
        iskeepTiem = true;
        Ztime = 30f;
        WalkSpeed = 0.5f;
        RunSpeed = 1;
        WorkRange = 3;
        istalk = false;
        Times = 0;
        isRest = false;
        RestTime = 5;
        JD = null;
        isEgg = false;
    }

    void FixedUpdate()
    {
        Debug.Log("DWJ");

        // This search runs every step until a record matches. If none ever matches, Zt stays 0 and
        // the object never moves.
        if (!isJC)
        {
            for (int i = 0; i < UiManager._Instance.playerdata.PlayerArchitecture.Count; i++)
            {
                // A record matches on Id and on exact world x, y and z of the building's parent.
                if (UiManager._Instance.playerdata.PlayerArchitecture[i].ID == Build.transform.GetComponent<ObjectControlManager>().Id && Build.transform.parent.position.x == UiManager._Instance.playerdata.PlayerArchitecture[i].x && Build.transform.parent.position.y == UiManager._Instance.playerdata.PlayerArchitecture[i].y && Build.transform.parent.position.z == UiManager._Instance.playerdata.PlayerArchitecture[i].z)
                {
                    isJC = true;

                    if (UiManager._Instance.playerdata.PlayerArchitecture[i].isManufacture == 0)
                    {                       
                        Zt = 1;
                        gameObject.GetComponent<Animator>().SetFloat("speed",0.9f);
                        break;
                    }

                    // Production was running when saved. The object lies on JW with its collider
                    // off, and CurrentTime either resumes the countdown or finishes it from
                    // elapsed real time.
                    if (UiManager._Instance.playerdata.PlayerArchitecture[i].isManufacture == 1)
                    {
                        Zt = 3;
                        gameObject.transform.GetComponent<CapsuleCollider>().enabled = false;
                        gameObject.transform.position = JW.transform.position;
                        gameObject.transform.rotation = JW.transform.rotation;
                        gameObject.GetComponent<Animator>().SetFloat("speed", 0);
                        gameObject.GetComponent<Animator>().SetBool("lay", true);
                        // UtcNow ticks wrapped in a TimeSpan give seconds since DateTime's zero
                        // point. UpTime holds the same measure, so subtracting the two yields
                        // elapsed seconds across sessions.
                        System.DateTime dt = System.DateTime.UtcNow;
                        System.TimeSpan ts = new System.TimeSpan(dt.Ticks);
                        double a = ts.TotalSeconds;
                        CurrentTime(a);
                        break;
                    }

                    if (UiManager._Instance.playerdata.PlayerArchitecture[i].isManufacture == 2)
                    {
                        Zt = 4;
                        gameObject.GetComponent<Animator>().SetFloat("speed", 0.9f);
                        // The product was finished but not collected, so it is spawned again at JW
                        // while the object wanders.
                        LayEgg(UiManager._Instance.playerdata.PlayerArchitecture[i].MakingObj);
                        break;
                    }

                    // Any other isManufacture value still marks the record found but leaves Zt at
                    // 0.
                    break;
                }
            }
        }

        if (Zt == 1 || Zt == 4)
        {
            // While the player is inside the trigger, the object stays still (speed was set to 0
            // on enter) and turns to face the player on the horizontal plane.
            if (istalk)
            {
                Vector3 v3 = new Vector3(UiManager._Instance.player.gameObject.transform.position.x, transform.position.y, UiManager._Instance.player.gameObject.transform.position.z);
                gameObject.transform.LookAt(v3);
            }
            else
            {
                if (isRest)
                {
                    gameObject.GetComponent<Animator>().SetFloat("speed", 0);
                    // A RestTime of 5 at a 0.02 s step lasts 250 steps. After that the turn count
                    // and timer reset, and walking resumes.
                    RestTime -= Time.fixedDeltaTime;
                    if (RestTime < 0)
                    {
                        isRest = false;
                        Times = 0;
                        RestTime = 5;
                        gameObject.GetComponent<Animator>().SetFloat("speed", 0.9f);
                    }
                }
                else
                {
                    Move();
                }
            }
        }
        if (Zt == 2)
        {
            // MoveH runs before the arrival check, so mb already holds this step's target.
            MoveH();

            if (isBackH)
            {
                // On arrival within 0.1 units, the object snaps onto JW and lies down. The record
                // then gets a fresh UpTime, so production is timed from arrival rather than from
                // OpenLay.
                if (Vector3.Distance(gameObject.transform.position, mb) < 0.1f)
                {
                    isBackH = false;

                    for (int i = 0; i < UiManager._Instance.playerdata.PlayerArchitecture.Count; i++)
                    {
                        if (UiManager._Instance.playerdata.PlayerArchitecture[i].ID == Build.transform.GetComponent<ObjectControlManager>().Id && Build.transform.parent.position.x == UiManager._Instance.playerdata.PlayerArchitecture[i].x && Build.transform.parent.position.y == UiManager._Instance.playerdata.PlayerArchitecture[i].y && Build.transform.parent.position.z == UiManager._Instance.playerdata.PlayerArchitecture[i].z)
                        {
                            gameObject.transform.position = JW.transform.position;
                            gameObject.transform.rotation = JW.transform.rotation;
                            gameObject.GetComponent<Animator>().SetFloat("speed", 0);
                            gameObject.GetComponent<Animator>().SetBool("lay", true);

                            System.DateTime dt = System.DateTime.UtcNow;
                            System.TimeSpan ts = new System.TimeSpan(dt.Ticks);
                            double a = ts.TotalSeconds;

                            UiManager._Instance.playerdata.PlayerArchitecture[i].isManufacture = 1;
                            UiManager._Instance.playerdata.PlayerArchitecture[i].UpTime = a;
                            UiManager._Instance.playerdata.PlayerArchitecture[i].MakingTime = MakeTime;
                            UiManager._Instance.playerdata.PlayerArchitecture[i].MakingObj = str;
                            UiManager._Instance.playerdata.PlayerArchitecture[i].MakingNumberObj = Number;

                            Ztime = MakeTime;

                            Zt = 3;
                            // Clearing iskeepTiem starts the countdown below, which ends in
                            // Storage(0).
                            iskeepTiem = false;
                            break;
                        }
                    }
                }
            }
        }

        // Example: Ztime 30 at a 0.02 s step reaches 0 after 1500 steps. The collider and walking
        // then return, and Storage(0) marks the record finished and spawns the product.
        if (!iskeepTiem)
        {
            Ztime -= Time.fixedDeltaTime;
            if (Ztime <= 0)
            {
                Zt = 4;
                iskeepTiem = true;
                gameObject.transform.GetComponent<CapsuleCollider>().enabled = true;
                gameObject.GetComponent<Animator>().SetBool("lay", false);
                gameObject.GetComponent<Animator>().SetFloat("speed", 0.9f);

                Storage(0);
            }
        }

        if (isEgg)
        {
            // The reset waits until JW has no children at all, so any other child under JW keeps
            // it from firing.
            if(JW.gameObject.transform.childCount <1)
            {
                Storage(2);
                isEgg = false;
            }
            
        }
        
    }

    private void OutBusy()
    {

    }

    private void OnTriggerEnter(Collider other)
    {
        // Triggers count only after the record is found, and they are ignored while running home
        // or lying; the collider is also disabled in those states.
        if (isJC)
        {
            if (Zt == 2 || Zt == 3)
            {
                return;
            }

            // Only an object named Player with tag Role pauses the wander; it is released in
            // OnTriggerExit.
            if (other.tag == "Role" && other.gameObject.transform.name == "Player")
            {
                istalk = true;
                gameObject.GetComponent<Animator>().SetFloat("speed", 0);
                return;
            }

            // Any collider not tagged Role turns the object to its right. For example, facing +z,
            // right is +x, so End becomes position + (5, 0, 0), and the turn counts toward
            // resting.
            if (other.tag != "Role")
            {
                Vector3 v = new Vector3(transform.right.x, 0, transform.right.z);
                v = v.normalized * 5f;
                End = new Vector3(transform.position.x + v.x, transform.position.y, transform.position.z + v.z);
                gameObject.transform.LookAt(End);

                Times++;
                if (Times > 5)
                {
                    isRest = true;
                }
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (isJC)
        {
            if (Zt == 2 || Zt == 3)
            {
                return;
            }

            if (other.tag == "Role" && other.gameObject.transform.name == "Player")
            {
                istalk = false;
                gameObject.GetComponent<Animator>().SetFloat("speed", 0.9f);
                return;
            }
        }
    }

    /// <summary>
    /// Spawns object NpcID through Tools.GenerateTWO, names it JD and parents it to JW at local
    /// zero. This places it exactly on the anchor and lets the isEgg watch track it through JW's
    /// child count.
    /// </summary>
    public void LayEgg(int NpcID)
    {
        JD = Tools.GenerateTWO(1, NpcID, JW.transform.position, 0, 0, 0,
        UiManager._Instance.WeaponRig, UiManager._Instance.WeaponLeft, UiManager._Instance.BackObj, 0);
        JD.name = "JD";
        JD.transform.name = "JD";
        JD.transform.SetParent(JW.gameObject.transform);
        JD.transform.localPosition = Vector3.zero;

        isEgg = true;
    }

    /// <summary>
    /// Starts a production cycle. The wander and talk flags are cleared so FixedUpdate goes
    /// straight to running home, and the collider is disabled so triggers cannot interrupt.
    /// Storage(1) saves the start now; arrival later rewrites UpTime.
    /// </summary>
    public void OpenLay()
    {
        Zt = 2;
        gameObject.transform.GetComponent<CapsuleCollider>().enabled = false;
        isBackH = true;
        isRest = false;
        istalk = false;
        Times = 0;
        RestTime = 5;
        gameObject.GetComponent<Animator>().SetFloat("speed", 1.5f);
        Storage(1);
    }

    private void Move()
    {
        // The wander is leashed to JW. Beyond 10 units, the target becomes a point 5 units toward
        // JW, recomputed every step. Example: JW 12 units along +x gives End = position + (5, 0,
        // 0).
        if (Vector3.Distance(gameObject.transform.position, JW.transform.position) > 10f)
        {
            End = JW.transform.position - transform.position;
            End = End.normalized * 5f;
            End = new Vector3(transform.position.x + End.x, transform.position.y, transform.position.z + End.z);
        }
        else
        {
            // A new random direction is picked only after the current target is reached within 0.1
            // units.
            if (Vector3.Distance(gameObject.transform.position, End) < 0.1f)
            {
                float x = Random.Range(-1f, 1f);
                float z = Random.Range(-1f, 1f);

                // Avoids a zero vector, whose normalization would leave End at the current
                // position.
                if (x == 0 && z == 0)
                {
                    x = 0.01f;
                }

                // Example: x 0.6 and z -0.8 already form a unit vector, so End becomes position +
                // (3, 0, -4).
                End = new Vector3(transform.position.x + x, transform.position.y, transform.position.z + z);
                End = End - transform.position;
                End = End.normalized * 5f;
                End = new Vector3(transform.position.x + End.x, transform.position.y, transform.position.z + End.z);

                Times++;
                if (Times > 5)
                {
                    isRest = true;
                }
            }
        }

        gameObject.transform.LookAt(End);
        // WalkSpeed 0.5 covers 0.01 units per 0.02 s step, and MoveTowards never overshoots End.
        transform.position = Vector3.MoveTowards(transform.position, End, WalkSpeed * Time.fixedDeltaTime);
    }

    private void MoveH()
    {
        // The target keeps this object's height, so it runs level toward JW at RunSpeed units per
        // second.
        mb = new Vector3(JW.transform.position.x, transform.position.y, JW.transform.position.z);
        transform.LookAt(mb);
        transform.position = Vector3.MoveTowards(transform.position, mb, RunSpeed * Time.fixedDeltaTime);
    }

    /// <summary>
    /// Resumes a saved production from real time T. Example: UpTime 1000, MakingTime 30 and T 1012
    /// give stime 12, so the countdown continues. T 1040 gives 40 ≥ 30, so the object stands up,
    /// wanders and spawns the saved MakingObj.
    /// </summary>
    public void CurrentTime(double T)
    {
        for (int i = 0; i < UiManager._Instance.playerdata.PlayerArchitecture.Count; i++)
        {
            if (Build.GetComponent<ObjectControlManager>().Id == UiManager._Instance.playerdata.PlayerArchitecture[i].ID && Build.transform.parent.localPosition.x == UiManager._Instance.playerdata.PlayerArchitecture[i].x && Build.transform.parent.localPosition.y == UiManager._Instance.playerdata.PlayerArchitecture[i].y && Build.transform.parent.localPosition.z == UiManager._Instance.playerdata.PlayerArchitecture[i].z)
            {
                double stime = T - UiManager._Instance.playerdata.PlayerArchitecture[i].UpTime;
                if (stime >= UiManager._Instance.playerdata.PlayerArchitecture[i].MakingTime)
                {
                    //制作完成
                    Zt = 4;
                    iskeepTiem = true;
                    gameObject.transform.GetComponent<CapsuleCollider>().enabled = true;
                    gameObject.GetComponent<Animator>().SetFloat("speed", 0.9f);
                    gameObject.GetComponent<Animator>().SetBool("lay", false);

                    LayEgg(UiManager._Instance.playerdata.PlayerArchitecture[i].MakingObj);

                }
                else
                {
                    //没有制作完成
                    int st = UiManager._Instance.playerdata.PlayerArchitecture[i].MakingTime - (int)stime;
                    // The cast truncates elapsed seconds, so 12.7 of 30 leaves Ztime 30 - 12 = 18.
                    Ztime = st;

                    iskeepTiem = false;
                }
            }
        }
    }

    /// <summary>
    /// Writes a transition to every record matching this building. Order 1 starts production with
    /// the current time, 0 marks it finished and spawns str, and any other value clears it back to
    /// idle with Zt 1.
    /// </summary>
    public void Storage(int order)
    {
        for (int i = 0; i < UiManager._Instance.playerdata.PlayerArchitecture.Count; i++)
        {
            if (Build.GetComponent<ObjectControlManager>().Id == UiManager._Instance.playerdata.PlayerArchitecture[i].ID && Build.transform.parent.position.x == UiManager._Instance.playerdata.PlayerArchitecture[i].x && Build.transform.parent.position.y == UiManager._Instance.playerdata.PlayerArchitecture[i].y && Build.transform.parent.position.z == UiManager._Instance.playerdata.PlayerArchitecture[i].z)
            {
                if (order == 1)
                {
                    System.DateTime dt = System.DateTime.UtcNow;
                    System.TimeSpan ts = new System.TimeSpan(dt.Ticks);
                    double a = ts.TotalSeconds;

                    UiManager._Instance.playerdata.PlayerArchitecture[i].isManufacture = 1;
                    UiManager._Instance.playerdata.PlayerArchitecture[i].UpTime = a;
                    UiManager._Instance.playerdata.PlayerArchitecture[i].MakingTime = MakeTime;
                    UiManager._Instance.playerdata.PlayerArchitecture[i].MakingObj = str;
                    UiManager._Instance.playerdata.PlayerArchitecture[i].MakingNumberObj = Number;
                }
                else if (order == 0)
                {
                    UiManager._Instance.playerdata.PlayerArchitecture[i].isManufacture = 2;
                    UiManager._Instance.playerdata.PlayerArchitecture[i].MakingObj = str;
                    UiManager._Instance.playerdata.PlayerArchitecture[i].MakingNumberObj = Number;

                    // The product is spawned here, so the countdown branch in FixedUpdate gets its
                    // object through this call.
                    LayEgg(str);

                    Zt = 4;

                }
                else
                {
                    // Reached via Storage(2) once the spawned object has left JW, so the next
                    // reload starts wandering with nothing in production.
                    UiManager._Instance.playerdata.PlayerArchitecture[i].isManufacture = 0;
                    UiManager._Instance.playerdata.PlayerArchitecture[i].MakingObj = 0;
                    UiManager._Instance.playerdata.PlayerArchitecture[i].MakingNumberObj = 0;
                    Zt = 1;
                }
            }
        }
    }
}
