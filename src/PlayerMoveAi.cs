/*
 * Drives the player character: a joystick listener set up in Init turns stick input into
 * camera-relative rigidbody movement and switches the walk animation through Yd and Dj, while
 * FixedUpdate also runs scripted walks and turns and keeps the fishing line anchored to the rod.
 * Trigger enter and exit events, plus a downward sphere cast in FindEB, pick one nearby object as
 * the current target go. FindOpt reads that target's component to set the main panel's Opt and the
 * goName, GoId, GoType and isAttack fields. PlayerWork, PlayerAttack, PlayerArchery and PlayerFish
 * then act on that target; each returns early while isBusy is set or the player is mounted, and
 * each checks the player's power in the first AcctonArchive entry. Fish, FishNumber and LateUpdate
 * run a timed bite window, and StorageLocation saves the position on a 30-second repeat started in
 * Start.
 */
using UnityEngine;
using Newtonsoft.Json;
using System;

/// <summary>
/// Component on the player root. It uses a Rigidbody and CapsuleCollider on the same object, and
/// child objects Body (Animator and PlayerAction), Laser (LineRenderer) and, while mounted, Car
/// (Animator).
/// </summary>
public class PlayerMoveAi : MonoBehaviour
{
    //角色信息
    //角色移动速度
    public float Ospeed = 4.0f;
    /// <summary>
    /// Speed used while SkillRelease(true) is active; SkillAtt and SkillRelease(false) put speed
    /// back to Ospeed.
    /// </summary>
    private float BuffSpeeed = 2.0f;
    /// <summary>
    /// Current speed in units per second used by the joystick handler; Yd overwrites it with the
    /// mounted car's Speen when riding.
    /// </summary>
    public float speed = 4.0f;
    private float Hspeed = 80f;
    /// <summary>
    /// Copied from the archive in Init, which calls Tools.Dieing when it is zero or less;
    /// OnTriggerEnter ignores every trigger while this or the archive Hp is exactly zero.
    /// </summary>
    public int Hp = 10;
    //角色减少的体力
    public int SubtractPower = 1;
    //角色动画
    private InterludePlayer Interludeplayer;
    //角色控制
    public Rigidbody rig;
    //角色控制器
    private CapsuleCollider controller;

    /// <summary>
    /// Joystick whose OnValueChanged event Init replaces with the movement handler, so it must be
    /// assigned before Init runs.
    /// </summary>
    public Joystick end;
    //角色攻击
    public bool isAttack = false;
    //角色模型接口
    public Switch switcher;
    //角色采集
    public bool isPlayerGatherL = true;
    //NPC信息
    LayerMask mask_e = 1 << 21;
    /// <summary>
    /// Masks for layers 21 and 22; FindEB casts against mask_e first and tries mask_b only when
    /// that misses.
    /// </summary>
    LayerMask mask_b = 1 << 22;
    /// <summary>
    /// Shared lock: while true the joystick handler ignores input and every Player* action returns
    /// at once; it is set by actions, TZ triggers and Into, and OutBusy is the only method in this
    /// class that clears it.
    /// </summary>
    public bool isBusy;
    /// <summary>
    /// Read only by PlayerAttack for Type 2 weapons, where the hint with id 507 shows while it is
    /// false.
    /// </summary>
    public bool isYuan;
    public bool SubtractPlayerHp;

    //对象信息
    public GameObject go;
    /// <summary>
    /// Name, category and id of the current target go, copied from its component in FindOpt; a TZ
    /// trigger resets goName to 0 but leaves GoId as it was.
    /// </summary>
    public int goName;
    /// <summary>
    /// FindOpt sets 1 for Enemy, 2 for Prey, 3 for Res and Fish, and 0 for Npc, Box, Build, BuildD,
    /// Farm, ShopNpc and Dw; FindTool reads it to choose which component supplies ToolId.
    /// </summary>
    public int GoType;
    public int GoId;

    //坐骑
    public bool isRide;

    //弓
    public bool isShe;

    //射线

    private RaycastHit hit_e;
    /// <summary>
    /// Sphere-cast results filled in by FindEB.
    /// </summary>
    private RaycastHit hit_b;
    private RaycastHit hit;

    //射线预警
    public LineRenderer Laser;
    /// <summary>
    /// Second at which the current cast bites; FishNumber draws it from 2 to 8.
    /// </summary>
    public int Number;
    /// <summary>
    /// Seconds since the cast; LateUpdate adds to it only while isFishNumber is false.
    /// </summary>
    public float StrTime = 0;
    /// <summary>
    /// True when the next Fish call casts, false when it reels in.
    /// </summary>
    bool isFish = true;
    /// <summary>
    /// False while a fishing timer is running; set by FishNumber and Fish, and reset to true when
    /// reeling in or after 10 s.
    /// </summary>
    public bool isFishNumber = true;
    /// <summary>
    /// Threshold for the hint with id 517: FishNumber sets it to Number, and LateUpdate raises it
    /// to 100 as soon as StrTime passes it, so the hint shows once per cast.
    /// </summary>
    public int DownCount = 100;
    //剧情主角
    public bool isPlot;
    /// <summary>
    /// Scripted walk: while isPlot is true, FixedUpdate moves toward destination at speedplot units
    /// per second until within 0.1 units.
    /// </summary>
    public float speedplot;
    public Vector3 destination;
    //剧情转向
    public bool RotisPlot;
    /// <summary>
    /// Scripted turn: Rotspeedplot is the largest number of degrees FixedUpdate turns per step
    /// toward the Euler angles in Rotdestination.
    /// </summary>
    public float Rotspeedplot;
    public Vector3 Rotdestination;
    //timeStorage, 间隔时间
    private float timeStorage = 10f;
    //数据储存位置
    public bool isStorageLocation = true;
    /// <summary>
    /// Multiplier on the archive Attack that is written into PlayerAction.Attack; it is 3 after
    /// SkillRelease(true) and 1 otherwise, so an Attack of 5 becomes 15 while crouched.
    /// </summary>
    public int BuffAttack = 1;
    /// <summary>
    /// Caches the rigidbody and the child Laser line renderer, places the laser 0.5 units above the
    /// player and hides it, and starts the periodic save. mmRigidbody is assigned here, and the
    /// joystick handler and FixedUpdate move through it.
    /// </summary>
    private void Start()
    {

        rig = GetComponent<Rigidbody>();
        Laser = transform.Find("Laser").GetComponent<LineRenderer>();
        Laser.transform.parent.SetParent(gameObject.transform);
        Laser.transform.position = gameObject.transform.position + Vector3.up * 0.5f;
        Laser.enabled = false;
        // mmRigidbody refers to the same component as rig; the movement code uses this field and
        // the constraint code mostly uses rig.
        mmRigidbody = GetComponent<Rigidbody>();
        //定时储存数据
        InvokeRepeating("DingshiCd", 30, 30);
        isLine = false;

    }
    /// <summary>
    /// Clears the busy lock so movement and actions work again.
    /// </summary>
    void OutBusy()
    {
        isBusy = false;
    }


    /// <summary>
    /// Resets switcher, rebinds the joystick and reloads Hp from the archive. Removing all
    /// listeners first means that repeated calls, as made by SkillAtt and SkillRelease, still leave
    /// exactly one handler. Init does not touch speed, so a speed set just before the call stays in
    /// effect.
    /// </summary>
    public void Init()
    {
        switcher = Switch.NormalIdle;
        rig = GetComponent<Rigidbody>();
        controller = GetComponent<CapsuleCollider>();

        //初始化玩家控制
        end.OnValueChanged.RemoveAllListeners();
        // Handler for each joystick value. It closes an open read panel through Back before the
        // busy check, so stick input cancels that panel even while the player is busy.
        end.OnValueChanged.AddListener(delegate (Vector2 v)
        {
            if (UiManager._Instance.ReadPanel)
            {
                UiManager._Instance.ReadPanelManager.ReadPanelctrl.Back();
            }
            if (isBusy)
            {
                return;
            }

            // A nonzero vector moves and faces the player; a zero vector stops through Dj.
            if (v.magnitude != 0)
            {
                Yd();
                //设置移动方向
                Vector3 dir = new Vector3(v.x, 0, v.y);
                dir = dir.normalized;
                //改变玩家方向
                float ArcY = Mathf.Atan2(dir.x, dir.z) * Mathf.Rad2Deg + Camera.main.transform.eulerAngles.y + 360;
                if (ArcY >= 360)
                {
                    ArcY = ArcY - 360;
                }
                // Only yaw is applied, so the body stays upright whatever the camera pitch is.
                transform.rotation = Quaternion.Euler(0, ArcY, 0);
                //以摄像机为准，移动角色

                dir = Quaternion.Euler(0, Camera.main.transform.eulerAngles.y, 0) * dir;
                // The step per event is speed times fixedDeltaTime; with speed 4 and a 0.02 s step
                // that is 0.08 units, along the stick direction rotated by the camera yaw.
                mmRigidbody.MovePosition(mmRigidbody.position + dir * speed * Time.fixedDeltaTime); //优化方案
            }
            else
            {
                Dj();
            }


        });

        // Reads the first archive entry, so UiManager._Instance.playerdata must already be loaded
        // when Init runs.
        Hp = UiManager._Instance.playerdata.AcctonArchive[0].Hp;

        // Hp of zero or less starts the death handling straight away.
        if (Hp <= 0)
        {
            Tools.Dieing();
        }


    }

    /// <summary>
    /// Enters the walking state once per drag: the main panel's isMove flag turns repeated calls
    /// into no-ops until Dj clears it. It releases the position freeze, keeping rotation frozen,
    /// then sets Speed on Body when not mounted. When mounted it looks up the car whose Id matches
    /// the archive's Car, copies its Speen into speed and sets Speed on Car; if no car matches,
    /// speed and the animators are left unchanged.
    /// </summary>
    public void Yd()//设置人物移动动画
    {


        if (!UiManager._Instance.MainPanelManager.MainPanelctrl.isMove)
        {
            UiManager._Instance.MainPanelManager.MainPanelctrl.isMove = true;
            rig.constraints = RigidbodyConstraints.FreezeRotation;
            if (UiManager._Instance.isplayerMount == 0)
            {
                gameObject.transform.Find("Body").GetComponent<Animator>().SetFloat("Speed", speed);

            }
            else
            {
                for (int i = 0; i < DataManager._Instance.car.Count; i++)
                {
                    if (DataManager._Instance.car[i].Id == UiManager._Instance.playerdata.AcctonArchive[0].Car)
                    {
                        speed = DataManager._Instance.car[i].Speen;
                        gameObject.transform.Find("Car").GetComponent<Animator>().SetFloat("Speed", speed);
                        break;
                    }
                }

            }


        }

    }

    /// <summary>
    /// Reverse of Yd, guarded by the same isMove flag. It freezes position as well as rotation so
    /// physics cannot move the idle player, and zeros Speed on Body or Car according to
    /// isplayerMount.
    /// </summary>
    public void Dj()//关闭人物移动动画
    {
        if (UiManager._Instance.MainPanelManager.MainPanelctrl.isMove)
        {
            UiManager._Instance.MainPanelManager.MainPanelctrl.isMove = false;
            rig.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePosition;
            if (UiManager._Instance.isplayerMount == 0)
            {
                gameObject.transform.Find("Body").GetComponent<Animator>().SetFloat("Speed", 0);
            }
            else
            {
                gameObject.transform.Find("Car").GetComponent<Animator>().SetFloat("Speed", 0);
            }
        }
    }



    /// <summary>
    /// Runs three independent tasks each physics step: keeping the fishing line's start on the rod,
    /// the scripted walk and the scripted turn.
    /// </summary>
    private void FixedUpdate()
    {
        if (isLine)
        {
            // If the line copy has been destroyed, tracking stops; otherwise point 0 follows the
            // rod while point 1 stays where FishWireOpen put it.
            if (Line == null)
            {
                isLine = false;
            }
            else
            {
                Line.GetComponent<LineRenderer>().SetPosition(0, Line.gameObject.transform.position);
            }
        }
        if (isPlot)
        {
            // Faces and walks straight at destination and drives the Body Speed parameter; with
            // speedplot 2 and a 0.02 s step the player moves 0.04 units per step.
            gameObject.transform.LookAt(destination);
            Vector3 dir = destination - gameObject.transform.position;
            dir = dir.normalized;
            mmRigidbody.constraints = RigidbodyConstraints.FreezeRotation;
            mmRigidbody.MovePosition(mmRigidbody.position + dir * speedplot * Time.fixedDeltaTime);
            gameObject.transform.Find("Body").GetComponent<Animator>().SetFloat("Speed", speedplot);
            // Within 0.1 units the walk ends and the animation speed returns to 0.
            if (Vector3.Distance(gameObject.transform.position, destination) < 0.1f)
            {
                gameObject.transform.Find("Body").GetComponent<Animator>().SetFloat("Speed", 0);
                isPlot = false;
            }


        }
        if (RotisPlot)
        {
            // Frees the Y rotation only, then turns by up to Rotspeedplot degrees per step. The
            // turn ends when the rotation compares equal to the target; Unity's quaternion
            // equality allows a small tolerance.
            mmRigidbody.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
            transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.Euler(Rotdestination.x, Rotdestination.y, Rotdestination.z), Rotspeedplot);
            if (gameObject.transform.rotation == Quaternion.Euler(Rotdestination.x, Rotdestination.y, Rotdestination.z))
            {
                RotisPlot = false;
            }
        }
    }

    /// <summary>
    /// Starts the scripted turn; Rotdestination and Rotspeedplot should be set before this call.
    /// </summary>
    public void Rotplot()
    {
        RotisPlot = true;
    }
    /// <summary>
    /// Starts the scripted walk; destination and speedplot should be set before this call.
    /// </summary>
    public void plot()
    {
        isPlot = true;
    }


    /// <summary>
    /// Advances the fishing timer and keeps trying to lock onto an Enemy target that was out of
    /// range.
    /// </summary>
    private void LateUpdate()
    {
        // Trace with Number 5: just after 5 s the hint with id 517 shows and DownCount becomes
        // 100, so it does not repeat; at 10 s the attempt expires, all counters reset, fishok is
        // cleared and the line is hidden 1 s later. After that the next Fish call casts again.
        if (isFishNumber == false)
        {
            StrTime += Time.deltaTime;
            if (StrTime > DownCount)
            {
                DownCount = 100;
                Tools.HinPanel(Tools.StrHin(517));
            }
            if (StrTime >= 10f)
            {
                isFishNumber = true;
                isFish = true;
                Number = 0;
                StrTime = 0;
                DownCount = 0;
                gameObject.transform.Find("Body").transform.GetComponent<Animator>().SetBool("fishok", false);
                Invoke("FishWireOver", 1f);
            }
        }
        // isEnemyName is set by FindOpt when an Enemy target was beyond MaxAttRange. Each frame
        // the target is checked again and, once it is in range, it is locked with the same
        // assignments FindOpt makes.
        if (isEnemyName) //自动锁定上次的敌人
        {
            if (go != null && go.tag == "Enemy")
            {
                if (Vector3.Distance(UiManager._Instance.player.transform.position, go.transform.position) < UiManager._Instance.playerdata.AcctonArchive[0].MaxAttRange)
                {

                    isAttack = true;
                    isEnemyName = false;
                    UiManager._Instance.MainPanelManager.MainPanelctrl.Opt = 1;
                    goName = go.transform.GetComponent<EnemyMoveAi>().Name;
                    GoId = go.transform.GetComponent<EnemyMoveAi>().Id;

                    Tools.NameDialogue(0, go, goName);
                    GoType = 1;
                }
            }
        }

    }

    /// <summary>
    /// Picks the current target from objects entering the trigger. Some tags are ignored, TZ starts
    /// a map change, and otherwise the nearer of the old and new object wins.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        // While either Hp is exactly 0 the player reacts to nothing.
        if (Hp == 0 || UiManager._Instance.playerdata.AcctonArchive[0].Hp == 0)
        {
            return;
        }



        // These tags never become targets.
        if (other.tag == "Role" || other.tag == "Untagged" || other.tag == "Cover")//地图没有建模不影响
        {
            return;
        }//除此之外的对象判断
        else if (other.tag == "TZ")
        {
            // A TZ trigger blocks input, clears the Opt and the target, and disables its own
            // BoxCollider so it fires once. It then saves the position with isStorageLocation
            // false, so the next timed tick skips its save, and shifts to the map named by the
            // collider.
            UiManager._Instance.isWhetherAttack = false;
            isBusy = true;
            UiManager._Instance.MainPanelManager.MainPanelctrl.Opt = 0;
            other.gameObject.transform.GetComponent<BoxCollider>().enabled = false;
            if (go != null)
            {
                go = null;
                goName = 0;
            }
            isStorageLocation = false;
            StorageLocation();
            Tools.MapShift(other.name);
            return;

        }
        else if (other.tag == "Plot")
        {

        }
        else if (other.tag == "Enemy")//敌对生物
        {
            // A new Enemy replaces the current target only if it is strictly nearer. Before the
            // switch, every child named ND under the old target is destroyed.
            if (go != null)
            {
                if (Vector3.Distance(transform.position, other.gameObject.transform.position) < Vector3.Distance(transform.position, go.transform.position))
                {
                    for (int i = 0; i < go.transform.childCount; i++)
                    {
                        if (go.transform.GetChild(i).name == "ND")
                        {
                            Destroy(go.transform.GetChild(i).gameObject);
                        }
                    }
                    go = null;
                    go = other.gameObject;
                    FindOpt();

                }
            }
            else
            {
                go = other.gameObject;
                FindOpt();

            }
        }
        else if (other.tag == "BuildD" && other.gameObject.transform.GetComponent<ObjectControlManager>().Response == false)//未响应的BuildD
        {
            // A BuildD whose ObjectControlManager.Response is false is ignored; every BuildD
            // reaching this line needs that component.
            return;
        }
        // Every tag not handled above, including Plot and a responding BuildD, ends up here.
        // Unlike Enemy, a tie in distance (<=) lets the new object take over.
        if (other.tag != "Enemy")
        {
            if (go != null)
            {
                if (Vector3.Distance(transform.position, other.gameObject.transform.position) <= Vector3.Distance(transform.position, go.transform.position))
                {

                    go = null;
                    go = other.gameObject;
                    FindOpt();
                }
            }
            else
            {
                go = other.gameObject;
                FindOpt();
            }


        }
    }


    /// <summary>
    /// Only the current target leaving matters; FindEB then searches for a replacement below the
    /// player.
    /// </summary>
    private void OnTriggerExit(Collider other)
    {
        if (go == null)
        {
            return;
        }
        if (other.gameObject == go)
        {
            FindEB();
        }
    }
    /// <summary>
    /// Looks straight down over the player for a new target: a sphere of radius 0.8 is cast from
    /// height 30 for 40 units, so it reaches down to y = -10. The first hit becomes the target.
    /// With no hit in either layer it clears the target, Opt and Tool and calls TcObj.
    /// </summary>
    public void FindEB()//监听OnTriggerExit命令太长 缩写FindEB
    {
        //从天顶设置一个射线碰撞
        Vector3 fromP = new Vector3(gameObject.transform.position.x, 30f, gameObject.transform.position.z);
        // Layer 21 has priority; layer 22 is tried only when this cast misses.
        if (Physics.SphereCast(fromP, 0.8f, Vector3.down, out hit_e, 40f, mask_e))
        {
            go = null;
            go = hit_e.collider.gameObject;
            FindOpt();
            return;

        }
        if (Physics.SphereCast(fromP, 0.8f, Vector3.down, out hit_b, 40f, mask_b))
        {
            go = null;
            go = hit_b.collider.gameObject;
            FindOpt();
            return;
        }
        // Nothing found in either layer.
        go = null;
        UiManager._Instance.MainPanelManager.MainPanelctrl.Opt = 0;
        UiManager._Instance.playerdata.AcctonArchive[0].Tool = 0;
        UiManager._Instance.MainPanelManager.MainPanelctrl.TcObj();
    }
    /// <summary>
    /// Same search as FindEB, but run 0.5 s later.
    /// </summary>
    public void FindEBt()
    {
        Invoke("FindEB", 0.5f);
    }
    /// <summary>
    /// Maps the target's tag, and for some tags a Category, to the main panel's Opt and fills
    /// goName, GoId, GoType and isAttack from the component that tag carries. RefTool runs at the
    /// end whenever go is set. A tag not listed here changes none of these values.
    /// </summary>
    public void FindOpt()
    {
        if (go == null)
        {
            return;
        }

        if (go.tag == "Enemy")//敌对生物
        {
            // An Enemy beyond MaxAttRange is not locked: Opt, name and id keep their earlier
            // values and isEnemyName lets LateUpdate lock it later.
            if (Vector3.Distance(UiManager._Instance.player.transform.position, go.transform.position) < UiManager._Instance.playerdata.AcctonArchive[0].MaxAttRange)
            {
                isAttack = true;
                isEnemyName = false;
                UiManager._Instance.MainPanelManager.MainPanelctrl.Opt = 1;
                goName = go.transform.GetComponent<EnemyMoveAi>().Name;
                GoId = go.transform.GetComponent<EnemyMoveAi>().Id;
                Tools.NameDialogue(0, go, goName);
                GoType = 1;
            }
            else
            {
                isEnemyName = true;
            }

        }
        else if (go.tag == "Res") //采集资源
        {
            // GoType is set to 3 before FindTool, which relies on it to read
            // BotanyInteraction.ToolId.
            isAttack = false;
            UiManager._Instance.MainPanelManager.MainPanelctrl.Opt = 2;
            goName = go.transform.GetComponent<BotanyInteraction>().Name;
            GoId = go.transform.GetComponent<BotanyInteraction>().Id;
            GoType = 3;
            FindTool();
            Tools.NameDialogue(1, go, goName);
        }
        else if (go.tag == "Prey")//中立物种，可以消灭也可以采集
        {
            // Form 0 makes the prey attackable (Opt 1) and keeps the previous Tool; any other Form
            // makes it gatherable (Opt 2) and picks its tool. GoType is 2 in both cases.
            if (go.GetComponent<PreyMoveAi>().Form == 0)//中立
            {
                isAttack = true;
                UiManager._Instance.MainPanelManager.MainPanelctrl.Opt = 1;
                goName = go.transform.GetComponent<PreyMoveAi>().Name;
                GoId = go.transform.GetComponent<PreyMoveAi>().Id;
                GoType = 2;
            }
            else//无敌
            {
                isAttack = false;
                UiManager._Instance.MainPanelManager.MainPanelctrl.Opt = 2;
                goName = go.transform.GetComponent<PreyMoveAi>().Name;
                GoId = go.transform.GetComponent<PreyMoveAi>().Id;
                GoType = 2;
                FindTool();

            }

            Tools.NameDialogue(0, go, goName);
        }
        else if (go.tag == "Npc") //NPC
        {
            // Categories 1 to 9 map to Opt 3, 10, 14, 15, 16, 17, 21, 23 and 24; any other
            // category gives -1. Some values are shared with buildings, for example NPC category 2
            // and building category 6 both give 10.
            if (go.GetComponent<NpcMoveAi>().Category == 1)
            {
                UiManager._Instance.MainPanelManager.MainPanelctrl.Opt = 3;
            }
            else if (go.GetComponent<NpcMoveAi>().Category == 2)
            {
                UiManager._Instance.MainPanelManager.MainPanelctrl.Opt = 10;

            }
            else if (go.GetComponent<NpcMoveAi>().Category == 3)
            {
                UiManager._Instance.MainPanelManager.MainPanelctrl.Opt = 14;

            }
            else if (go.GetComponent<NpcMoveAi>().Category == 4)
            {
                UiManager._Instance.MainPanelManager.MainPanelctrl.Opt = 15;

            }
            else if (go.GetComponent<NpcMoveAi>().Category == 5)
            {
                UiManager._Instance.MainPanelManager.MainPanelctrl.Opt = 16;

            }
            else if (go.GetComponent<NpcMoveAi>().Category == 6)
            {
                UiManager._Instance.MainPanelManager.MainPanelctrl.Opt = 17;

            }
            else if (go.GetComponent<NpcMoveAi>().Category == 7)
            {
                UiManager._Instance.MainPanelManager.MainPanelctrl.Opt = 21;

            }
            else if (go.GetComponent<NpcMoveAi>().Category == 8)
            {
                UiManager._Instance.MainPanelManager.MainPanelctrl.Opt = 23;

            }
            else if (go.GetComponent<NpcMoveAi>().Category == 9)
            {
                UiManager._Instance.MainPanelManager.MainPanelctrl.Opt = 24;

            }
            else
            {
                UiManager._Instance.MainPanelManager.MainPanelctrl.Opt = -1;
            }
            isAttack = false;
            GoType = 0;
            goName = go.transform.GetComponent<NpcMoveAi>().Name;
            GoId = go.transform.GetComponent<NpcMoveAi>().Id;
            Tools.NameDialogue(0, go, goName);
        }
        else if (go.tag == "Box")//箱子
        {
            isAttack = false;
            UiManager._Instance.MainPanelManager.MainPanelctrl.Opt = 4;
            GoType = 0;
            goName = go.transform.GetComponent<ObjectControlManager>().Name;
            GoId = go.transform.GetComponent<ObjectControlManager>().Id;
            Tools.NameDialogue(1, go, goName);
        }
        else if (go.tag == "Build") //建筑物
        {
            isAttack = false;
            // Categories 1 to 6 map to Opt 5 to 10, 12 maps to 12 only when isResponse is true, 13
            // to 17 map to themselves, 18 gives 20 and 19 gives 22. Anything else, including a
            // category 12 building that is not responding, gives -1.
            if (go.GetComponent<BuildAi>().Category == 1)
            {
                UiManager._Instance.MainPanelManager.MainPanelctrl.Opt = 5;
            }
            else if (go.GetComponent<BuildAi>().Category == 2)
            {
                UiManager._Instance.MainPanelManager.MainPanelctrl.Opt = 6;

            }
            else if (go.GetComponent<BuildAi>().Category == 3)
            {
                UiManager._Instance.MainPanelManager.MainPanelctrl.Opt = 7;

            }
            else if (go.GetComponent<BuildAi>().Category == 4)
            {
                UiManager._Instance.MainPanelManager.MainPanelctrl.Opt = 8;

            }
            else if (go.GetComponent<BuildAi>().Category == 5)
            {
                UiManager._Instance.MainPanelManager.MainPanelctrl.Opt = 9;

            }
            else if (go.GetComponent<BuildAi>().Category == 6)
            {
                UiManager._Instance.MainPanelManager.MainPanelctrl.Opt = 10;

            }
            else if (go.GetComponent<BuildAi>().Category == 12 && go.GetComponent<BuildAi>().isResponse == true)
            {
                UiManager._Instance.MainPanelManager.MainPanelctrl.Opt = 12;

            }
            else if (go.GetComponent<BuildAi>().Category == 13)
            {
                UiManager._Instance.MainPanelManager.MainPanelctrl.Opt = 13;

            }
            else if (go.GetComponent<BuildAi>().Category == 14)
            {
                UiManager._Instance.MainPanelManager.MainPanelctrl.Opt = 14;

            }
            else if (go.GetComponent<BuildAi>().Category == 15)
            {
                UiManager._Instance.MainPanelManager.MainPanelctrl.Opt = 15;

            }
            else if (go.GetComponent<BuildAi>().Category == 16)
            {
                UiManager._Instance.MainPanelManager.MainPanelctrl.Opt = 16;

            }
            else if (go.GetComponent<BuildAi>().Category == 17)
            {
                UiManager._Instance.MainPanelManager.MainPanelctrl.Opt = 17;

            }
            else if (go.GetComponent<BuildAi>().Category == 18)
            {
                UiManager._Instance.MainPanelManager.MainPanelctrl.Opt = 20;

            }
            else if (go.GetComponent<BuildAi>().Category == 19)
            {
                UiManager._Instance.MainPanelManager.MainPanelctrl.Opt = 22;

            }
            else
            {
                UiManager._Instance.MainPanelManager.MainPanelctrl.Opt = -1;
            }
            goName = go.transform.GetComponent<BuildAi>().Name;
            GoId = go.transform.GetComponent<BuildAi>().Id;
            Tools.NameDialogue(1, go, goName);
            GoType = 0;
        }
        else if (go.tag == "BuildD") //修复可控的建筑
        {
            isAttack = false;
            // Same mapping as Build for categories 1 to 6, plus 8 giving 4 and 10 giving 8.
            // Category 3 also copies Grod into the panel's Type. Unlike Build, an unlisted
            // category leaves Opt unchanged.
            if (go.GetComponent<ObjectControlManager>().Category == 1)
            {
                UiManager._Instance.MainPanelManager.MainPanelctrl.Opt = 5;
            }
            else if (go.GetComponent<ObjectControlManager>().Category == 2)
            {
                UiManager._Instance.MainPanelManager.MainPanelctrl.Opt = 6;

            }
            else if (go.GetComponent<ObjectControlManager>().Category == 3)//鱼塘
            {
                UiManager._Instance.MainPanelManager.MainPanelctrl.Type = go.GetComponent<ObjectControlManager>().Grod;
                UiManager._Instance.MainPanelManager.MainPanelctrl.Opt = 7;

            }
            else if (go.GetComponent<ObjectControlManager>().Category == 4)
            {
                UiManager._Instance.MainPanelManager.MainPanelctrl.Opt = 8;

            }
            else if (go.GetComponent<ObjectControlManager>().Category == 5)
            {
                UiManager._Instance.MainPanelManager.MainPanelctrl.Opt = 9;

            }
            else if (go.GetComponent<ObjectControlManager>().Category == 6)
            {
                UiManager._Instance.MainPanelManager.MainPanelctrl.Opt = 10;

            }
            else if (go.GetComponent<ObjectControlManager>().Category == 8)
            {
                UiManager._Instance.MainPanelManager.MainPanelctrl.Opt = 4;

            }
            else if (go.GetComponent<ObjectControlManager>().Category == 10)
            {
                UiManager._Instance.MainPanelManager.MainPanelctrl.Opt = 8;
            }
            goName = go.transform.GetComponent<ObjectControlManager>().Name;
            GoId = go.transform.GetComponent<ObjectControlManager>().Id;
            Tools.NameDialogue(1, go, goName);
            GoType = 0;
        }
        else if (go.tag == "Farm")
        {
            isAttack = false;
            // Farm sets no GoId, so the previous target's id stays.
            UiManager._Instance.MainPanelManager.MainPanelctrl.Opt = 8;
            goName = go.transform.GetComponent<ObjectControlManager>().Name;
            Tools.NameDialogue(1, go, goName);
            GoType = 0;
        }
        else if (go.tag == "Fish")//鱼
        {
            // Same handling as Res except that Opt is 11.
            isAttack = false;
            UiManager._Instance.MainPanelManager.MainPanelctrl.Opt = 11;
            goName = go.transform.GetComponent<BotanyInteraction>().Name;
            GoId = go.transform.GetComponent<BotanyInteraction>().Id;
            GoType = 3;
            FindTool();
            Tools.NameDialogue(1, go, goName);

        }
        else if (go.tag == "ShopNpc")
        {
            // ShopNpc sets no name or id and shows no name dialogue.
            isAttack = false;
            GoType = 0;
            UiManager._Instance.MainPanelManager.MainPanelctrl.Opt = 18;
        }

        else if (go.tag == "Dw") //路标
        {
            isAttack = false;
            GoType = 0;
            UiManager._Instance.MainPanelManager.MainPanelctrl.Opt = 19;
            // A Dw target shows the text held in its Raise component.
            Tools.HinSpeakPanel(go, go.GetComponent<Raise>().speak);
        }

        // Runs after every branch, including tags that matched none.
        UiManager._Instance.MainPanelManager.MainPanelctrl.RefTool();
    }
    /// <summary>
    /// Writes the target's ToolId into the archive's Tool, from BotanyInteraction for GoType 3 or
    /// PreyMoveAi for GoType 2; other types leave Tool as it was, so GoType must be set before
    /// calling.
    /// </summary>
    public void FindTool()//选择工具 仅PlyerWork时统一拾取
    {
        if (go == null)
        {
            return;
        }
        if (GoType == 3)
        {
            UiManager._Instance.playerdata.AcctonArchive[0].Tool = go.GetComponent<BotanyInteraction>().ToolId;
        }
        else if (GoType == 2)
        {
            UiManager._Instance.playerdata.AcctonArchive[0].Tool = go.GetComponent<PreyMoveAi>().ToolId;
        }
    }
    /// <summary>
    /// Starts gathering on a Res or Prey target. Checks run in a fixed order, each with its own
    /// hint: target exhausted or not workable (516), power below CostEp (513), farther than 2 units
    /// (514), talent missing (talent name plus 515), props missing (511). Power is only compared
    /// here, never deducted.
    /// </summary>
    public void PlayerWork()
    {
        if (isBusy)
        {
            return;
        }
        if (UiManager._Instance.isplayerMount == 1)
        {
            return;
        }
        if (go == null)
        {
            return;
        }
        //判断物品和对象类型
        if (go.tag.Equals("Res"))//建造的可采集对象
        {
            // A Res is unavailable when TimesNumber is 0, toilstate is ToilFalse or CountFrequency
            // is 1.
            if (go.GetComponent<BotanyInteraction>().TimesNumber == 0 || go.GetComponent<BotanyInteraction>().toilstate == Toilstate.ToilFalse || go.GetComponent<BotanyInteraction>().CountFrequency == 1)
            {
                Tools.HinPanel(Tools.StrHin(516));
                return;
            }

            if (UiManager._Instance.playerdata.AcctonArchive[0].PlayerPower >= go.GetComponent<BotanyInteraction>().CostEp)
            {
                if (Vector3.Distance(transform.position, go.transform.position) < 2f)
                {
                    transform.LookAt(go.transform);

                    if (Tools.PlayerTalentWork(go.GetComponent<BotanyInteraction>().TalentLv) == true)
                    {

                        if (Tools.PlayerPackMackNumber(go.GetComponent<BotanyInteraction>().PropId, go.GetComponent<BotanyInteraction>().PropQTY) == true)
                        {
                            // Finds the toil row by ToilId; if none matches, nothing starts and
                            // isBusy stays false.
                            for (int i = 0; i < DataManager._Instance.toil.Count; i++)
                            {
                                if (DataManager._Instance.toil[i].Id == go.GetComponent<BotanyInteraction>().ToilId)
                                {
                                    isBusy = true;
                                    gameObject.transform.Find("Body").transform.GetComponent<Animator>().SetFloat("Speed", 0);
                                    // A CostTime of 0 or less plays Action as a one-shot trigger.
                                    // Otherwise Action is held as a bool and the read panel counts
                                    // down for this toil and target.
                                    if (DataManager._Instance.toil[i].CostTime <= 0)
                                    {
                                        gameObject.transform.Find("Body").transform.GetComponent<Animator>().SetTrigger(DataManager._Instance.toil[i].Action);
                                    }
                                    else
                                    {
                                        gameObject.transform.Find("Body").transform.GetComponent<Animator>().SetBool(DataManager._Instance.toil[i].Action, true);
                                        //进度条读秒
                                        UiManager._Instance.InitReadPanel();
                                        UiManager._Instance.ReadPanelManager.ReadPanelctrl.ReadCountDown(DataManager._Instance.toil[i], go);
                                    }
                                    UiManager._Instance.MainPanelManager.MainPanelctrl.Refresh();
                                    switcher = Switch.Work_Pick;


                                    break;
                                }
                            }
                        }
                        else
                        {
                            UnityEngine.Debug.Log(Tools.PlayerTalentWork(go.GetComponent<BotanyInteraction>().TalentLv));
                            Tools.HinPanel(Tools.StrHin(511));
                        }
                    }
                    else
                    {
                        //获取学习所需的技能
                        for (int i = 0; i < DataManager._Instance.study.Count; i++)
                        {
                            // Finds the study row whose Id equals the target's TalentLv, then the
                            // talent whose Id is that row's Type, and shows that talent's name
                            // followed by hint 515. If either lookup fails, nothing is shown.
                            if (DataManager._Instance.study[i].Id == go.GetComponent<BotanyInteraction>().TalentLv)
                            {
                                for (int j = 0; j < DataManager._Instance.talent.Count; j++)
                                {
                                    if (DataManager._Instance.talent[j].Id == DataManager._Instance.study[i].Type)
                                    {
                                        Tools.HinPanel(Tools.StrHin(DataManager._Instance.talent[j].NameTX) + Tools.StrHin(515));//语言表支持
                                        break;
                                    }
                                }
                                break;
                            }


                        }
                    }
                }

                else
                {
                    Tools.HinPanel(Tools.StrHin(514));
                }

            }
            else
            {
                Tools.HinPanel(Tools.StrHin(513));
            }

        }

        else if (go.tag.Equals("Prey"))//弹性对象
        {
            UnityEngine.Debug.Log(go.name);
            // Same flow as Res but reads PreyMoveAi and has no CountFrequency check.
            if (go.GetComponent<PreyMoveAi>().TimesNumber == 0 || go.GetComponent<PreyMoveAi>().toilstate == Toilstate.ToilFalse)
            {
                Tools.HinPanel(Tools.StrHin(516));
                return;
            }
            if (UiManager._Instance.playerdata.AcctonArchive[0].PlayerPower >= go.GetComponent<PreyMoveAi>().CostEp)
            {
                if (Vector3.Distance(transform.position, go.transform.position) < 2f)
                {
                    transform.LookAt(go.transform);
                    if (Tools.PlayerTalentWork(go.GetComponent<PreyMoveAi>().TalentLv) == true)
                    {

                        if (Tools.PlayerPackMackNumber(go.GetComponent<PreyMoveAi>().PropId, go.GetComponent<PreyMoveAi>().PropQTY) == true)
                        {
                            for (int i = 0; i < DataManager._Instance.toil.Count; i++)
                            {
                                if (DataManager._Instance.toil[i].Id == go.GetComponent<PreyMoveAi>().ToilId)
                                {
                                    isBusy = true;
                                    gameObject.transform.Find("Body").transform.GetComponent<Animator>().SetFloat("Speed", 0);
                                    if (DataManager._Instance.toil[i].CostTime <= 0)//非调用动作
                                    {

                                        gameObject.transform.Find("Body").transform.GetComponent<Animator>().SetTrigger(DataManager._Instance.toil[i].Action);
                                    }
                                    else//调用动作
                                    {
                                        gameObject.transform.Find("Body").transform.GetComponent<Animator>().SetBool(DataManager._Instance.toil[i].Action, true);
                                        //进度条读秒
                                        UiManager._Instance.InitReadPanel();
                                        UiManager._Instance.ReadPanelManager.ReadPanelctrl.ReadCountDown(DataManager._Instance.toil[i], go);
                                    }
                                    UiManager._Instance.MainPanelManager.MainPanelctrl.Refresh();
                                    switcher = Switch.Work_Pick;
                                    break;
                                }
                            }
                        }

                        else
                        {
                            UnityEngine.Debug.Log(Tools.PlayerTalentWork(go.GetComponent<PreyMoveAi>().TalentLv));
                            Tools.HinPanel(Tools.StrHin(511));
                        }
                    }
                    else
                    {
                        //获取学习所需的技能
                        for (int i = 0; i < DataManager._Instance.study.Count; i++)
                        {
                            if (DataManager._Instance.study[i].Id == go.GetComponent<PreyMoveAi>().TalentLv)
                            {
                                for (int j = 0; j < DataManager._Instance.talent.Count; j++)
                                {
                                    if (DataManager._Instance.talent[j].Id == DataManager._Instance.study[i].Type)
                                    {
                                        Tools.HinPanel(Tools.StrHin(DataManager._Instance.talent[j].NameTX) + Tools.StrHin(515));//语言表支持
                                        break;
                                    }
                                }
                                break;
                            }


                        }
                    }
                }

                else
                {
                    Tools.HinPanel(Tools.StrHin(514));
                }
            }

            else
            {
                Tools.HinPanel(Tools.StrHin(513));
            }

        }



    }
    /// <summary>
    /// Attack with the equipped weapon, or barehanded when Weapon is 1. Another weapon id must
    /// appear both in the player's AcctonWeapon list and in DataManager.weapon, or the call does
    /// nothing and shows no hint. Each swing deducts SubtractPower, sets PlayerAction.Attack to
    /// Attack times BuffAttack and fires the Attack trigger.
    /// </summary>
    public void PlayerAttack()
    {
        if (isBusy)
        {
            return;
        }
        if (UiManager._Instance.isplayerMount == 1)
        {
            return;
        }
        //判断攻击状态
        if (UiManager._Instance.playerdata.AcctonArchive[0].PlayerPower >= SubtractPower)
        {
            //判断角色装备武器状态
            if (UiManager._Instance.playerdata.AcctonArchive[0].Weapon != 1)
            {
                //判断角色装备的武器是否退出游戏数据库
                for (int j = 0; j < UiManager._Instance.playerdata.AcctonWeapon.Count; j++)
                {
                    if (UiManager._Instance.playerdata.AcctonWeapon[j].Id == UiManager._Instance.playerdata.AcctonArchive[0].Weapon)
                    {
                        //判断角色装备的武器属于哪一类别
                        for (int i = 0; i < DataManager._Instance.weapon.Count; i++)
                        {
                            if (DataManager._Instance.weapon[i].Id == UiManager._Instance.playerdata.AcctonArchive[0].Weapon)
                            {
                                // Type 2 weapons cannot be used here and end the call.
                                if (DataManager._Instance.weapon[i].Type == 2)
                                {
                                    if (isYuan == false)
                                    {
                                        Tools.HinPanel(Tools.StrHin(507));
                                        isYuan = false;
                                    }
                                    return;
                                }

                                else if (DataManager._Instance.weapon[i].PropId != 0)//判断武器所需的物品是否足够，弓箭类
                                {

                                    // A weapon with a PropId needs PropNum of that prop, which
                                    // each swing then uses up; otherwise hint 511 names the
                                    // missing prop.
                                    if (Tools.PlayerPackMackNumber(DataManager._Instance.weapon[i].PropId, DataManager._Instance.weapon[i].PropNum) == true)
                                    {
                                        if (go != null)//目标
                                        {
                                            // With a target, only Enemy or Prey can be attacked,
                                            // and any other target costs nothing. The player turns
                                            // to face it only when the distance lies strictly
                                            // between MinRange and MaxRange, but the swing happens
                                            // either way.
                                            if (go.tag == "Enemy" || go.tag == "Prey")
                                            {
                                                if (Vector3.Distance(UiManager._Instance.player.transform.position, go.transform.position) < DataManager._Instance.weapon[i].MaxRange && Vector3.Distance(UiManager._Instance.player.transform.position, go.transform.position) > DataManager._Instance.weapon[i].MinRange)
                                                {
                                                    transform.LookAt(go.transform);
                                                }
                                                isBusy = true;

                                                gameObject.transform.Find("Body").transform.GetComponent<PlayerAction>().Attack = UiManager._Instance.playerdata.AcctonArchive[0].Attack * BuffAttack;
                                                // Only Types 1 and 3 set the animator Type; other
                                                // types keep the value from the previous attack.
                                                if (DataManager._Instance.weapon[i].Type == 1)
                                                {
                                                    gameObject.transform.Find("Body").transform.GetComponent<Animator>().SetInteger("Type", 1);
                                                }
                                                else if (DataManager._Instance.weapon[i].Type == 3)
                                                {
                                                    gameObject.transform.Find("Body").transform.GetComponent<Animator>().SetInteger("Type", 3);
                                                }
                                                gameObject.transform.Find("Body").transform.GetComponent<Animator>().SetTrigger("Attack");
                                                UiManager._Instance.playerdata.AcctonArchive[0].PlayerPower = UiManager._Instance.playerdata.AcctonArchive[0].PlayerPower - SubtractPower;
                                                // CrounchPlayer clears Crouch 1.5 s after the swing.
                                                Invoke("CrounchPlayer", 1.5f);
                                                Tools.PlayerCosProp(DataManager._Instance.weapon[i].PropId, DataManager._Instance.weapon[i].PropNum);
                                                UiManager._Instance.MainPanelManager.MainPanelctrl.Refresh();
                                            }
                                            else
                                            {
                                                Tools.HinPanel(Tools.StrHin(512));
                                            }

                                        }
                                        else//空气墙
                                        {
                                            // With no target the swing still happens and costs
                                            // power and props.
                                            isBusy = true;
                                            gameObject.transform.Find("Body").transform.GetComponent<PlayerAction>().Attack = UiManager._Instance.playerdata.AcctonArchive[0].Attack * BuffAttack;
                                            if (DataManager._Instance.weapon[i].Type == 1)
                                            {
                                                gameObject.transform.Find("Body").transform.GetComponent<Animator>().SetInteger("Type", 1);
                                            }
                                            else if (DataManager._Instance.weapon[i].Type == 3)
                                            {
                                                gameObject.transform.Find("Body").transform.GetComponent<Animator>().SetInteger("Type", 3);
                                            }
                                            gameObject.transform.Find("Body").transform.GetComponent<Animator>().SetTrigger("Attack");
                                            Invoke("CrounchPlayer", 1.5f);
                                            UiManager._Instance.playerdata.AcctonArchive[0].PlayerPower = UiManager._Instance.playerdata.AcctonArchive[0].PlayerPower - SubtractPower;
                                            Tools.PlayerCosProp(DataManager._Instance.weapon[i].PropId, DataManager._Instance.weapon[i].PropNum);
                                            UiManager._Instance.MainPanelManager.MainPanelctrl.Refresh();
                                        }
                                    }
                                    else
                                    {
                                        Tools.HinPanel(Tools.StrHin(511) + " : " + Tools.StrHin(Tools.PropName(DataManager._Instance.weapon[i].PropId)));
                                    }
                                }
                                else//的其他类武器
                                {
                                    // Weapons with no PropId follow the same steps but use up
                                    // nothing; a target other than Enemy or Prey only writes a log
                                    // line.
                                    if (go != null)//目标
                                    {
                                        if (go.tag == "Enemy" || go.tag == "Prey")
                                        {
                                            if (Vector3.Distance(UiManager._Instance.player.transform.position, go.transform.position) < DataManager._Instance.weapon[i].MaxRange && Vector3.Distance(UiManager._Instance.player.transform.position, go.transform.position) > DataManager._Instance.weapon[i].MinRange)
                                            {
                                                transform.LookAt(go.transform);
                                            }

                                            isBusy = true;

                                            gameObject.transform.Find("Body").transform.GetComponent<PlayerAction>().Attack = UiManager._Instance.playerdata.AcctonArchive[0].Attack * BuffAttack;
                                            if (DataManager._Instance.weapon[i].Type == 1)
                                            {
                                                gameObject.transform.Find("Body").transform.GetComponent<Animator>().SetInteger("Type", 1);
                                            }
                                            else if (DataManager._Instance.weapon[i].Type == 3)
                                            {
                                                gameObject.transform.Find("Body").transform.GetComponent<Animator>().SetInteger("Type", 3);
                                            }
                                            gameObject.transform.Find("Body").transform.GetComponent<Animator>().SetTrigger("Attack");
                                            Invoke("CrounchPlayer", 1.5f);
                                            UiManager._Instance.playerdata.AcctonArchive[0].PlayerPower = UiManager._Instance.playerdata.AcctonArchive[0].PlayerPower - SubtractPower;
                                            UiManager._Instance.MainPanelManager.MainPanelctrl.Refresh();
                                        }
                                        else
                                        {

                                            UnityEngine.Debug.Log("目标无敌");
                                        }

                                    }
                                    else//空气墙
                                    {

                                        // Unlike the targeted swing, this path does not schedule
                                        // CrounchPlayer.
                                        isBusy = true;
                                        UnityEngine.Debug.Log("无目标攻击");
                                        gameObject.transform.Find("Body").transform.GetComponent<PlayerAction>().Attack = UiManager._Instance.playerdata.AcctonArchive[0].Attack * BuffAttack;
                                        if (DataManager._Instance.weapon[i].Type == 1)
                                        {
                                            gameObject.transform.Find("Body").transform.GetComponent<Animator>().SetInteger("Type", 1);
                                        }
                                        else if (DataManager._Instance.weapon[i].Type == 3)
                                        {
                                            gameObject.transform.Find("Body").transform.GetComponent<Animator>().SetInteger("Type", 3);
                                        }
                                        gameObject.transform.Find("Body").transform.GetComponent<Animator>().SetTrigger("Attack");
                                        UiManager._Instance.playerdata.AcctonArchive[0].PlayerPower = UiManager._Instance.playerdata.AcctonArchive[0].PlayerPower - SubtractPower;
                                        UiManager._Instance.MainPanelManager.MainPanelctrl.Refresh();
                                    }
                                }

                                // Stops at the first matching weapon row; the outer break below
                                // stops at the first matching owned entry.
                                break;
                            }
                        }
                        break;
                    }
                }
            }
            else//徒手攻击
            {
                if (go != null)//目标
                {
                    if (go.tag == "Enemy" || go.tag == "Prey")
                    {
                        // A barehanded attack turns toward the target only within 2 units and uses
                        // animator Type 9; a target other than Enemy or Prey does nothing and
                        // shows no hint.
                        if (Vector3.Distance(UiManager._Instance.player.transform.position, go.transform.position) < 2)
                        {
                            transform.LookAt(go.transform);
                        }

                        isBusy = true;

                        gameObject.transform.Find("Body").transform.GetComponent<PlayerAction>().Attack = UiManager._Instance.playerdata.AcctonArchive[0].Attack * BuffAttack;
                        gameObject.transform.Find("Body").transform.GetComponent<Animator>().SetInteger("Type", 9);
                        gameObject.transform.Find("Body").transform.GetComponent<Animator>().SetTrigger("Attack");
                        Invoke("CrounchPlayer", 1.5f);
                        UiManager._Instance.playerdata.AcctonArchive[0].PlayerPower = UiManager._Instance.playerdata.AcctonArchive[0].PlayerPower - SubtractPower;
                        UiManager._Instance.MainPanelManager.MainPanelctrl.Refresh();
                    }
                }
                else//空气墙
                {
                    isBusy = true;
                    UnityEngine.Debug.Log("徒手攻击");
                    gameObject.transform.Find("Body").transform.GetComponent<PlayerAction>().Attack = UiManager._Instance.playerdata.AcctonArchive[0].Attack * BuffAttack;
                    gameObject.transform.Find("Body").transform.GetComponent<Animator>().SetInteger("Type", 9);
                    gameObject.transform.Find("Body").transform.GetComponent<Animator>().SetTrigger("Attack");
                    Invoke("CrounchPlayer", 1.5f);
                    UiManager._Instance.playerdata.AcctonArchive[0].PlayerPower = UiManager._Instance.playerdata.AcctonArchive[0].PlayerPower - SubtractPower;
                    UiManager._Instance.MainPanelManager.MainPanelctrl.Refresh();
                }
            }

        }

        else//体力不足
        {
            // Power below SubtractPower.
            Tools.HinPanel(Tools.StrHin(513));
        }
    }
    /// <summary>
    /// Clears the Crouch bool on the Body animator.
    /// </summary>
    public void CrounchPlayer()
    {
        gameObject.transform.Find("Body").transform.GetComponent<Animator>().SetBool("Crouch", false);
    }


    /// <summary>
    /// Timed save tick. A false isStorageLocation, set by a map change that has just saved, uses up
    /// one tick and is reset to true, so the save right after a map change is skipped.
    /// </summary>
    void DingshiCd()
    {
        if (isStorageLocation == false)
        {
            isStorageLocation = true;
            return;
        }
        StorageLocation();
    }
    /// <summary>
    /// Saves only while the archive Hp is above 0. It copies the local position into the first
    /// archive entry of the AcctonData whose Id equals AcctonDataId, then passes all of Curret to
    /// Tools.UpdateAccount. If no entry matches, the account is still written without a new
    /// position. A full garbage collection runs first.
    /// </summary>
    public void StorageLocation()
    {
        GC.Collect();
        //储存坐标改变账户信息
        //如果死亡处理坐标信息
        if(UiManager._Instance.playerdata.AcctonArchive[0].Hp > 0)
        {
            for (int i = 0; i < DataManager._Instance.Curret.AcctonData.Count; i++)
            {
                if (DataManager._Instance.Curret.AcctonData[i].Id == DataManager._Instance.Curret.AcctonDataId)
                {

                    // localPosition matches world position only while the player has no offset
                    // parent.
                    DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].PlaceX = gameObject.transform.localPosition.x;
                    DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].PlaceY = gameObject.transform.localPosition.y;
                    DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].PlaceZ = gameObject.transform.localPosition.z;
                    break;
                }
            }


            Tools.UpdateAccount(DataManager._Instance.Curret);

        }
    }

    /// <summary>
    /// Ends a draw: hides the laser, copies the panel's longPress into PlayerAction.Range, sets
    /// Attack with BuffAttack, clears She and resets longPress to 0 for the next draw.
    /// </summary>
    public void Archery()
    {
        Laser.enabled = false;
        gameObject.transform.Find("Body").transform.GetComponent<PlayerAction>().Range = UiManager._Instance.MainPanelManager.MainPanelctrl.longPress;
        gameObject.transform.Find("Body").transform.GetComponent<PlayerAction>().Attack = UiManager._Instance.playerdata.AcctonArchive[0].Attack * BuffAttack;
        gameObject.transform.Find("Body").transform.GetComponent<Animator>().SetBool("She", false);
        UiManager._Instance.MainPanelManager.MainPanelctrl.longPress = 0;
    }

    /// <summary>
    /// Starts a bow draw with the same weapon lookup and prop checks as PlayerAttack, but refuses
    /// Type 1 weapons (508), uses animator Type 2 and sets She, which Archery clears later.
    /// PlayerAction.Attack is not set here; Archery sets it. Barehanded and low power both do
    /// nothing and show no hint.
    /// </summary>
    public void PlayerArchery()
    {
        if (isBusy)
        {
            return;
        }
        if (UiManager._Instance.isplayerMount == 1)
        {
            return;
        }
        //判断攻击状态
        if (UiManager._Instance.playerdata.AcctonArchive[0].PlayerPower >= SubtractPower)
        {
            //判断角色装备武器状态
            if (UiManager._Instance.playerdata.AcctonArchive[0].Weapon != 1)
            {
                //判断角色装备的武器是否退出游戏数据库
                for (int j = 0; j < UiManager._Instance.playerdata.AcctonWeapon.Count; j++)
                {
                    if (UiManager._Instance.playerdata.AcctonWeapon[j].Id == UiManager._Instance.playerdata.AcctonArchive[0].Weapon)
                    {
                        //判断角色装备的武器属于哪一类别
                        for (int i = 0; i < DataManager._Instance.weapon.Count; i++)
                        {
                            if (DataManager._Instance.weapon[i].Id == UiManager._Instance.playerdata.AcctonArchive[0].Weapon)
                            {
                                if (DataManager._Instance.weapon[i].Type == 1)
                                {
                                    Tools.HinPanel(Tools.StrHin(508));
                                    return;
                                }
                                else if (DataManager._Instance.weapon[i].PropId != 0)//判断武器所需的物品是否足够，弓箭类
                                {
                                    if (Tools.PlayerPackMackNumber(DataManager._Instance.weapon[i].PropId, DataManager._Instance.weapon[i].PropNum) == true)
                                    {
                                        if (go != null)//目标
                                        {
                                            if (go.tag == "Enemy" || go.tag == "Prey")
                                            {

                                                // Facing needs only distance below MaxRange;
                                                // MinRange is not checked here.
                                                if (Vector3.Distance(UiManager._Instance.player.transform.position, go.transform.position) < DataManager._Instance.weapon[i].MaxRange)
                                                {
                                                    transform.LookAt(go.transform);
                                                }


                                                isBusy = true;

                                                gameObject.transform.Find("Body").transform.GetComponent<Animator>().SetInteger("Type", 2);
                                                gameObject.transform.Find("Body").transform.GetComponent<Animator>().SetTrigger("Attack");
                                                gameObject.transform.Find("Body").transform.GetComponent<Animator>().SetBool("She", true);
                                                UiManager._Instance.playerdata.AcctonArchive[0].PlayerPower = UiManager._Instance.playerdata.AcctonArchive[0].PlayerPower - SubtractPower;
                                                Tools.PlayerCosProp(DataManager._Instance.weapon[i].PropId, DataManager._Instance.weapon[i].PropNum);
                                                UiManager._Instance.MainPanelManager.MainPanelctrl.Refresh();
                                            }
                                            else
                                            {
                                                Tools.HinPanel(Tools.StrHin(512));
                                            }
                                        }
                                        else//空气墙
                                        {

                                            isBusy = true;

                                            gameObject.transform.Find("Body").transform.GetComponent<Animator>().SetInteger("Type", 2);
                                            gameObject.transform.Find("Body").transform.GetComponent<Animator>().SetTrigger("Attack");
                                            gameObject.transform.Find("Body").transform.GetComponent<Animator>().SetBool("She", true);
                                            UiManager._Instance.playerdata.AcctonArchive[0].PlayerPower = UiManager._Instance.playerdata.AcctonArchive[0].PlayerPower - SubtractPower;
                                            Tools.PlayerCosProp(DataManager._Instance.weapon[i].PropId, DataManager._Instance.weapon[i].PropNum);
                                            UiManager._Instance.MainPanelManager.MainPanelctrl.Refresh();
                                        }
                                    }
                                    else
                                    {
                                        // Missing prop for a draw, shown with hint 509 plus the
                                        // prop name.
                                        Tools.HinPanel(Tools.StrHin(509) + " : " + Tools.StrHin(Tools.PropName(DataManager._Instance.weapon[i].PropId)));
                                    }
                                }
                                else//弓
                                {
                                    if (go != null)//目标
                                    {
                                        if (go.tag == "Enemy" || go.tag == "Prey")
                                        {
                                            if (Vector3.Distance(UiManager._Instance.player.transform.position, go.transform.position) < DataManager._Instance.weapon[i].MaxRange)
                                            {
                                                transform.LookAt(go.transform);
                                            }


                                            isBusy = true;

                                            gameObject.transform.Find("Body").transform.GetComponent<Animator>().SetInteger("Type", 2);
                                            gameObject.transform.Find("Body").transform.GetComponent<Animator>().SetTrigger("Attack");
                                            gameObject.transform.Find("Body").transform.GetComponent<Animator>().SetBool("She", true);
                                            UiManager._Instance.playerdata.AcctonArchive[0].PlayerPower = UiManager._Instance.playerdata.AcctonArchive[0].PlayerPower - SubtractPower;
                                            UiManager._Instance.MainPanelManager.MainPanelctrl.Refresh();
                                        }
                                        else
                                        {

                                            UnityEngine.Debug.Log("目标无敌");
                                        }
                                    }
                                    else//空气墙
                                    {

                                        isBusy = true;

                                        gameObject.transform.Find("Body").transform.GetComponent<Animator>().SetInteger("Type", 2);
                                        gameObject.transform.Find("Body").transform.GetComponent<Animator>().SetTrigger("Attack");
                                        gameObject.transform.Find("Body").transform.GetComponent<Animator>().SetBool("She", true);
                                        UiManager._Instance.playerdata.AcctonArchive[0].PlayerPower = UiManager._Instance.playerdata.AcctonArchive[0].PlayerPower - SubtractPower;
                                        UiManager._Instance.MainPanelManager.MainPanelctrl.Refresh();
                                    }
                                }

                                break;
                            }
                        }
                        break;
                    }
                }
            }

        }
    }

    /// <summary>
    /// Checks a Fish target the way PlayerWork checks Res (516, 513, 2 units for 514, 515, 511),
    /// but always fires Action as a trigger and deducts CostEp and the props at once. Talent
    /// failure shows only hint 515. The target must carry BotanyInteraction.
    /// </summary>
    public void PlayerFish()
    {
        if (isBusy)
        {
            return;
        }
        if (UiManager._Instance.isplayerMount == 1)
        {
            return;
        }
        if (go == null)
        {
            return;
        }
        if (go.GetComponent<BotanyInteraction>().TimesNumber == 0 || go.GetComponent<BotanyInteraction>().toilstate == Toilstate.ToilFalse || go.GetComponent<BotanyInteraction>().CountFrequency == 1)
        {
            Tools.HinPanel(Tools.StrHin(516));
            return;
        }
        if (UiManager._Instance.playerdata.AcctonArchive[0].PlayerPower >= go.GetComponent<BotanyInteraction>().CostEp)
        {

            if (Vector3.Distance(transform.position, go.transform.position) < 2f)
            {
                // The target height is replaced by the player's own, so the body turns only around
                // Y.
                transform.LookAt(new Vector3(go.transform.position.x, transform.position.y, go.transform.position.z));
                if (Tools.PlayerTalentWork(go.GetComponent<BotanyInteraction>().TalentLv) == true)
                {
                    if (Tools.PlayerPackMackNumber(go.GetComponent<BotanyInteraction>().PropId, go.GetComponent<BotanyInteraction>().PropQTY) == true)
                    {


                        for (int i = 0; i < DataManager._Instance.toil.Count; i++)
                        {
                            if (DataManager._Instance.toil[i].Id == go.GetComponent<BotanyInteraction>().ToilId)
                            {
                                isBusy = true;
                                gameObject.transform.Find("Body").transform.GetComponent<Animator>().SetFloat("Speed", 0);
                                gameObject.transform.Find("Body").transform.GetComponent<Animator>().SetTrigger(DataManager._Instance.toil[i].Action);
                                UiManager._Instance.playerdata.AcctonArchive[0].PlayerPower = UiManager._Instance.playerdata.AcctonArchive[0].PlayerPower - go.GetComponent<BotanyInteraction>().CostEp;
                                Tools.PlayerCosProp(go.GetComponent<BotanyInteraction>().PropId, go.GetComponent<BotanyInteraction>().PropQTY);
                                UiManager._Instance.MainPanelManager.MainPanelctrl.Refresh();
                                break;
                            }
                        }
                    }
                    else
                    {
                        Tools.HinPanel(Tools.StrHin(511) + " " + Tools.StrHin(Tools.PropName(go.GetComponent<BotanyInteraction>().PropId)));
                    }
                }
                else
                {
                    Tools.HinPanel(Tools.StrHin(515));
                }
            }
            else
            {
                Tools.HinPanel(Tools.StrHin(514));
            }
        }
        else
        {
            Tools.HinPanel(Tools.StrHin(513));
        }
    }

    private Rigidbody mmRigidbody;
    /// <summary>
    /// FishingRodv is the FishWire object under the right weapon bone, and Line is a runtime copy
    /// of it.
    /// </summary>
    private GameObject FishingRodv;
    private GameObject Line;
    /// <summary>
    /// True while FixedUpdate should keep Line's start point on the rod.
    /// </summary>
    private bool isLine;
    /// <summary>
    /// Set when an Enemy target was out of range; LateUpdate retries the lock each frame while it
    /// is set.
    /// </summary>
    private bool isEnemyName;



    /// <summary>
    /// Destroys any earlier copy, then instantiates a new copy of the FishWire child, parents it at
    /// the rod and sets its material Size to 1. It stretches the copy from the rod to the target
    /// and sets isLine. go must be set, and the path built from WeaponRig must exist.
    /// </summary>
    void FishWireOpen() //鱼钩控制
    {
        FishingRodv = gameObject.transform.Find("Body/" + UiManager._Instance.WeaponRig + "/WeaponR/FishWire").gameObject;
        if (Line != null)
        {
            Line.transform.SetParent(null);
            Destroy(Line);
        }
        Line = Instantiate(FishingRodv);
        Line.transform.SetParent(gameObject.transform.Find("Body/" + UiManager._Instance.WeaponRig + "/WeaponR/FishWire").gameObject.transform);
        Line.transform.position = gameObject.transform.Find("Body/" + UiManager._Instance.WeaponRig + "/WeaponR/FishWire").gameObject.transform.position;
        Line.transform.GetComponent<LineRenderer>().material.SetFloat("Size", 1);
        Line.gameObject.SetActive(true);
        Line.GetComponent<LineRenderer>().SetPosition(0, Line.gameObject.transform.position);
        Line.GetComponent<LineRenderer>().SetPosition(1, go.transform.position);
        isLine = true;
    }

    /// <summary>
    /// Hides the copy and zeros both points; the object stays until FishWireOpen destroys it on the
    /// next cast.
    /// </summary>
    void FishWireOver()
    {
        if (Line == null)
        {
            return;
        }
        Line.gameObject.SetActive(false);
        isLine = false;
        Line.GetComponent<LineRenderer>().SetPosition(0, Vector3.zero);
        Line.GetComponent<LineRenderer>().SetPosition(1, Vector3.zero);
    }

    /// <summary>
    /// Alternates between casting and reeling in. A cast draws Number, starts LateUpdate's timer,
    /// shows the line and sets switcher to NormalLockout. Reeling resets the state, hides the line
    /// after 1 s and returns switcher to NormalIdle.
    /// </summary>
    public void Fish()
    {
        if (isFish)
        {
            FishNumber();
            isFish = false;
            UnityEngine.Debug.Log("钓鱼中...");
            isFishNumber = false;
            FishWireOpen();
            switcher = Switch.NormalLockout;
        }
        else
        {
            UnityEngine.Debug.Log("起杆");
            gameObject.transform.Find("Body").transform.GetComponent<Animator>().SetBool("fishok", false);
            // A catch needs StrTime within [Number, Number + 2]; with Number 4, reeling from 4.0
            // to 6.0 s catches, and earlier or later gives nothing.
            if (StrTime >= Number && StrTime <= Number + 2)
            {
                Tools.PlayerFishing(go.GetComponent<BotanyInteraction>().Id);
            }
            isFish = true;
            isFishNumber = true;
            Number = 0; StrTime = 0; DownCount = 100;
            Invoke("FishWireOver", 1f);
            switcher = Switch.NormalIdle;
        }
    }
    /// <summary>
    /// Random.Range with int arguments excludes the upper bound, so Number is 2 to 8; DownCount is
    /// set to the same value so LateUpdate's hint fires once StrTime passes it.
    /// </summary>
    public void FishNumber()
    {
        Number = UnityEngine.Random.Range(2, 9);
        DownCount = Number;
        isFishNumber = false;
    }

    /// <summary>
    /// Same exit as a TZ trigger, but the map shift uses this object's own name.
    /// </summary>
    public void Into()
    {
        isBusy = true;
        UiManager._Instance.MainPanelManager.MainPanelctrl.Opt = 0;
        isStorageLocation = false;
        StorageLocation();
        Tools.MapShift(gameObject.name);
    }

    /// <summary>
    /// Leaves crouch: restores Ospeed and BuffAttack 1 and runs Init again. switcher is set after
    /// Init because Init overwrites it with NormalIdle.
    /// </summary>
    public void SkillAtt()
    {
        gameObject.transform.Find("Body").transform.GetComponent<Animator>().SetBool("Crouch", false);
        speed = Ospeed;
        Init();
        BuffAttack = 1;
        switcher = Switch.Fight_Attack;
    }

    /// <summary>
    /// true enters crouch with BuffSpeeed and BuffAttack 3, ending in Crouch; false restores the
    /// same values as SkillAtt but ends in NormalIdle. In both cases Init rebinds the joystick and
    /// reloads Hp.
    /// </summary>
    public void SkillRelease(bool type)
    {
        if (type)
        {
            gameObject.transform.Find("Body").transform.GetComponent<Animator>().SetBool("Crouch", true);
            speed = BuffSpeeed;
            Init();
            BuffAttack = 3;
            switcher = Switch.Crouch;
        }
        else
        {
            gameObject.transform.Find("Body").transform.GetComponent<Animator>().SetBool("Crouch", false);
            speed = Ospeed;
            Init();
            BuffAttack = 1;
            switcher = Switch.NormalIdle;
        }
    }

    public void Buff()
    {
    }
}
