/*
 * Controls one placed object in a Unity scene, such as a wandering unit, a resource or a building,
 * mostly by moving, rotating and positioning its parent transform. It covers grid-snapped dragging
 * while building is enabled, click selection shared through UiManager._Instance, random four-way
 * wandering, chasing and working on targets, death with loot, and a timed revival. Wandering runs
 * as Stochastic choosing a Place 3 units away and RanMove_Player stepping toward it until arrival
 * lets Stochastic choose again. Engagement runs as Search matching a target against DataManager
 * tables, BehaviorCut choosing a mode, AddEnemy linking the pair, MotionAttack moving or acting
 * each call, and SubtractHp applying damage and unlinking on death. The switcher state and the
 * isspeed and isoj flags decide which path may run, and Start must run first to cache the camera,
 * parent, footprint and full HP.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Sits on a child object whose parent transform is what moves, is dragged and is positioned; most
/// position maths reads and writes transform.parent. Animator and Rigidbody are fetched from this
/// child with GetComponent on each use. OnPointerClick arrives through the EventSystem, while the
/// OnMouse handlers are Unity's collider mouse callbacks.
/// </summary>
public class ObjectControlManager : MonoBehaviour, IPointerClickHandler
{
    /// <summary>
    /// Start replaces any inspector value with Camera.main; the selection code also expects a
    /// ScaleAndMove component on that camera.
    /// </summary>
    public Camera _currentCamera;//当前摄像机
    /// <summary>
    /// Set in Start to the parent transform, so a drag moves the parent together with every
    /// sibling, such as the BuildingSize footprint.
    /// </summary>
    public Transform _target;
    /// <summary>
    /// OnMouseDrag moves nothing unless this is true; OnPointerClick and Onpointer set it on the
    /// newly selected object and clear it on the one previously held in UiManager.OptForObject.
    /// </summary>
    public bool isTarget;//判断是否变色了

    /// <summary>
    /// Read in SubtractHp only for type 1 or 2 victims, where true clears the victim's isClock.
    /// </summary>
    public bool RebornType;//判断是否销毁
    /// <summary>
    /// This is the object stored in UiManager.OptForObject on selection and recoloured by
    /// Tools.MaterColor; FwPoint and the deselect steps call
    /// GetComponent&lt;ObjectControlManager&gt; on it, so it needs this component.
    /// </summary>
    public GameObject House;//冰块

    /// <summary>
    /// One hit record shared by the four rays in AutomaticPathfinding; each ray's collider is read
    /// right after that ray, before the next cast overwrites it.
    /// </summary>
    RaycastHit hit;

    /// <summary>
    /// Filled by the probe in RanMove_Player; only its distance is read.
    /// </summary>
    RaycastHit hit_walk;
    /// <summary>
    /// Its Image fill shows the remaining share of the revival countdown in Clock, for types other
    /// than 3.
    /// </summary>
    public Button CountDownBtn;//倒计时UI

    /// <summary>
    /// Written by Stochastic (3 units along one axis), by the turn steps in RanMove_Player
    /// (WorkRange ahead) and by AutomaticPathfinding (0.5 ahead); ResurGence, BehaviorCut and
    /// AutomaticPathfinding pass it to RanMove_Player as the destination.
    /// </summary>
    Vector3 Place;//下一步的坐标

    /// <summary>
    /// True while MotionAttack is steering toward an attack point; RanMove_Player then skips its
    /// own walking, and Stochastic sets it false when it picks a new direction.
    /// </summary>
    bool isoj;//安全区内不走动

    public bool isNo;//死亡后不消失

    public int Grid = 0;//横竖格子
    public int Grod = 0;//横竖格子

    /// <summary>
    /// Applied uniformly to this child in Start, so it also scales the local positions and sizes of
    /// objects spawned under it by Rand_Generate.
    /// </summary>
    public float Scale;//模型缩放

    /// <summary>
    /// Counts exact arrivals at a walk destination in RanMove_Player; it is reset to 0 at the
    /// fifth.
    /// </summary>
    int Number;//停止次数

    public GameObject Building;
    /// <summary>
    /// Switched together with iskai: on for walking types 1 and 2 at Start, off while dragged,
    /// asleep or dead, and back on in SleepWake and ResurGence.
    /// </summary>
    bool iswalk;//运动规则

    /// <summary>
    /// Starts true so the first Stochastic call picks a direction; Stochastic clears it after each
    /// pick, and arrival in RanMove_Player sets it again, which keeps one destination per leg of
    /// the walk.
    /// </summary>
    private bool isspeed = true;

    /// <summary>
    /// 物类自制
    /// </summary> 
    public int ItemId;//物品的ID

    public int ItemType;//物品的ID

    /// <summary>
    /// Matched against AttributeId in the Object table (UpBtn), against attribute Id when loot
    /// drops for this object, against the saved architecture ID (FwPoint) and against scenery
    /// ObjectId (Rand_Generate).
    /// </summary>
    public int Id;//物品的ID

    /// <summary>
    /// In this code 1 and 2 wander and get re-snapped after a drag, 3 shows death on Materia's
    /// Animator, 4 with Category 101 spawns scenery, any value of 3 or more stays still at Start,
    /// and 5 also regains walking after revival.
    /// </summary>
    public int type;//对象类型

    /// <summary>
    /// Compared with a relation row's CMin to CMax range in Search; Start also spawns scenery for
    /// type 4 with Category 101.
    /// </summary>
    public int Category;//种族类型

    /// <summary>
    /// When true Start computes the attack spot angles; WorkPlayer marks such type 3 or 4 targets
    /// busy, WorkTalk clears it on type 1 or 2 targets, and MotionAttack sets it back when a chase
    /// is abandoned.
    /// </summary>
    public bool Response;//岗位对象

    /// <summary>
    /// AreaX and AreaY are half-widths of the local x and z scatter square in Rand_Generate, each
    /// reduced by a 0.2 margin.
    /// </summary>
    public float AreaX;//移动范围

    public float AreaY;//移动范围

    /// <summary>
    /// 物类自制
    /// </summary>
    public List<GameObject> Enemy = new List<GameObject>();//敌人


    public int AttributeId;//属性配表数据
    /// <summary>
    /// Compared between two objects in Search to tell a same-side target from an other-side one.
    /// </summary>
    public float Nation;//归属
    public int Name;//归属
    /// <summary>
    /// Alive means 1 or more in MotionAttack and SubtractHp; dead means 0 or less in UpBtn.
    /// </summary>
    public float HP;
    /// <summary>
    /// SubtractHp removes Attack minus the target's Defense from the target's HP in one hit.
    /// </summary>
    public float Attack;
    public float Defense;
    public float AttackSpeed;
    /// <summary>
    /// Distance per second for MoveTowards in PlayerMove and RanMove_Player, and the Speed value
    /// given to the Animator while walking.
    /// </summary>
    public float WalkSpeed;
    public float RunSpeed;

    /// <summary>
    /// An attacker acts from between MinAttRange and MaxAttRange away from its target, both widened
    /// by the target's Suffer.
    /// </summary>
    public float MaxAttRange;
    public float MinAttRange;
    /// <summary>
    /// Radius that a target adds to every attacker's ranges, so larger targets are approached from
    /// farther out.
    /// </summary>
    public float Suffer;

    public float LookRange;

    /// <summary>
    /// Length of the obstacle rays in AutomaticPathfinding and of the step set after a turn in
    /// RanMove_Player.
    /// </summary>
    public float WorkRange;


    /// <summary>
    /// Copied from HP in Start, so it holds the starting value, and restored into HP by ResurGence.
    /// </summary>
    private float MaxHp;//生命上限

    /// <summary>
    /// Above 0 means attackers go to a fixed spot around this object set by angleA; 0 or less means
    /// they walk straight at it.
    /// </summary>
    public int ActionId;//身体模型攻击的位置

    /// <summary>
    /// Read as AbilityId - 1 into the ability table, so it must be at least 1.
    /// </summary>
    public int AbilityId;//判断职业


    public int GetIntId;//获取天赋ID

    private bool isDrag;//拖拽
    /// <summary>
    /// Radians filled by AttackPoint from the action table; only angleA places attackers in
    /// MotionAttack and PlayerMove.
    /// </summary>
    public float angleA;
    public float angleB;
    public float angleC;
    public float angleD;

    /// <summary>
    /// Taken once in Start from the orientation at that moment; AutomaticPathfinding uses its own
    /// local right, left and back vectors instead.
    /// </summary>
    Vector3 fwd;//射线方向
    Vector3 left;//射线方向
    Vector3 right;//射线方向
    Vector3 back;//射线方向
    public int CrashNumber = 0;//碰撞次数

    /// <summary>
    /// Seconds of the revival countdown; RTime runs from this value down to 0 in Clock and is reset
    /// to it in ResurGence.
    /// </summary>
    public float RebornTime;//重生倒计时

    private float RTime;//计时器

    bool iskai;//开那个动画

    /// <summary>
    /// Holds the Animator whose Die bool shows death and revival for type 3 objects.
    /// </summary>
    public GameObject Materia;//物质
    /// <summary>
    /// 开关
    /// </summary>
    public Switcher switcher;//状态

    /// <summary>
    /// Attack point for this object. Arrival checks compare it with the parent position by exact
    /// equality, which can succeed because Vector3.MoveTowards returns the target itself once it is
    /// within one step.
    /// </summary>
    public Vector3 gongji;//攻击的位置

    /// <summary>
    /// World point under the cursor at press time, moved by whole steps during a drag, so each step
    /// is measured from the last snapped cursor position.
    /// </summary>
    public Vector3 dian;//点击的位置

    /// <summary>
    /// Set true when a type 3 object dies and false in ResurGence.
    /// </summary>
    public bool isClock;//循环开关

    bool isAttack;

    /// <summary>
    /// 可工作的对象
    /// </summary>
    public GameObject go;


    GameObject UpAndDown_Player = null;//前方障碍物

    /// <summary>
    /// Reverse links: objects that hold this one in their Enemy list. AddEnemy adds each attacker
    /// at most once, and SubtractHp clears the list when this object dies.
    /// </summary>
    public List<GameObject> AttackTarget = new List<GameObject>();//被攻击的的数量

    /// <summary>
    /// Results of the latest AutomaticPathfinding rays; they carry over from the previous call when
    /// it runs with isDirection false.
    /// </summary>
    bool fwd_yes;//前方障碍物
    bool right_yes;

    bool left_yes;
    bool back_yes;

    /// <summary>
    /// Sibling named BuildingSize under the same parent, found in Start; Onpointer checks whether
    /// its material colour is red.
    /// </summary>
    public GameObject BuildingSize;

    /// <summary>
    /// Set while a drag moves the object and cleared on mouse release.
    /// </summary>
    bool isToolsAccout=false;//接收是否是工具摆放标识

    /// <summary>
    /// Code chosen by BehaviorCut (talk 1, pray 2, watchk 3, pick 4, dig 5, chop 6, week 7, and 1
    /// to 5 for hunting and fights) and read by PlayerAttack to pick an animation trigger.
    /// </summary>
    private int NumberStr;//工作切换
    float NumberData;
    /// <summary>
    /// Raised by RanMove_Player each time its probe turns the unit, and zeroed when the probe hits
    /// farther out, on DormantWake, SleepWake and revival.
    /// </summary>
    private int NumberKong;//时间


    public int BuilInt = 0;

    /// <summary>
    /// 建筑恢复位置
    /// </summary>
    public Vector3 BuilPos;
    /// <summary>
    /// Must run before the other methods: it caches the parent's start position, the sibling
    /// footprint, the main camera and MaxHp. transform.parent.Find("BuildingSize") needs that child
    /// to exist, or reading its gameObject throws. Types 1 and 2 start wandering with a first
    /// Stochastic pick, types 3 and up stay still, and any other type leaves both walk flags false.
    /// </summary>
    public void Start()
    {
        BuilPos = transform.parent.transform.localPosition;
        BuildingSize = transform.parent.Find("BuildingSize").gameObject;
        // Gives the footprint a link back to this object.
        BuildingSize.GetComponent<BuildingSize>().ObjectControl = gameObject;
        _currentCamera = Camera.main;
        _target = gameObject.transform.parent.transform;
        MaxHp = HP;

        RTime = RebornTime;
        transform.localScale = new Vector3(Scale, Scale, Scale);//模型缩放
        // Unity's TransformDirection maps the local axes into world space using the rotation at
        // this moment.
        fwd = transform.TransformDirection(Vector3.forward);
        left = transform.TransformDirection(Vector3.left);
        right = transform.TransformDirection(Vector3.right);
        back = transform.TransformDirection(Vector3.back);

        if (type >= 3)
        {
            iswalk = false;
            iskai = false;
        }
        else if (type == 1 || type == 2)
        {
            iswalk = true;
            iskai = true;
            Stochastic();
        }
        // The angles depend on the parent's yaw right now; turning the object later does not
        // recompute them.
        if (Response)//是工作对象就开放工作设置
        {
            AttackPoint();
        }

        if (type == 4 && Category == 101)
        {
            Rand_Generate();
        }
    }

    /// <summary>
    /// Only active while UiManager.isBuild is true. f is the target's depth along the camera's view
    /// axis, so ScreenToWorldPoint returns the cursor point on the plane through the target facing
    /// the camera, kept in dian as the drag origin.
    /// </summary>
    private void OnMouseDown()
    {

        if (UiManager._Instance.isBuild == false) { return; } //接受摆放命令后才允许操作
        float f = Vector3.Dot(_target.position - _currentCamera.transform.position,
            _currentCamera.transform.forward);
        dian = _currentCamera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, f));
    }

    /// <summary>
    /// Moves the parent in whole steps of b = 1 on x and z: a cursor shift below 1 from dian keeps
    /// that axis, and any larger shift moves the target by a truncated step count and advances dian
    /// by the same amount.
    /// </summary>
    private void OnMouseDrag()
    {
        if (UiManager._Instance.isBuild == false) { return; }
        if (isTarget)
        {
            float f = Vector3.Dot(_target.position - _currentCamera.transform.position,
            _currentCamera.transform.forward);
            int a = 0;
            float b = 1;
            Vector3 v = _currentCamera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, f));
            isToolsAccout = true;
            v.y = transform.parent.localPosition.y;//解决无法往Y轴方向移动的问题
            //x轴
            if (Mathf.Abs(v.x - dian.x) < 1f)
            {
                v.x = _target.position.x;
            }
            else
            {
                a = (int)((v.x - dian.x - 1) / b) + 1;
                v.x = a * b + _target.position.x;
                dian.x = dian.x + a * b;
                a = 0;
            }
            // Same stepping rule for z.
            if (Mathf.Abs(v.z - dian.z) < 1f)
            {
                v.z = _target.position.z;
            }
            else
            {
                a = (int)((v.z - dian.z - 1) / b) + 1;
                v.z = a * b + _target.position.z;
                dian.z = dian.z + a * b;
                a = 0;
            }
            _target.position = v;

            // Marks that a drag happened; OnMouseUp restarts wandering only while this is false
            // and then sets it true.
            isDrag = false;
            // Only living walkers have their wandering halted; Speed 0 stops the walk animation at
            // once.
            if (HP >= 1)
            {
                if (type == 1 || type == 2)
                {
                    iswalk = false;
                    iskai = false;
                    isspeed = false;//拖动时终止随机运动
                    GetComponent<Animator>().SetFloat("Speed", 0);//拖动时终止随机运动
                }
            }
            // Gravity stays off while dragging so the body does not fall between steps; OnMouseUp
            // turns it back on.
            GetComponent<Rigidbody>().useGravity = false;
        }

    }

    private void OnMouseUp()
    {

        if (UiManager._Instance.isBuild == false) { return; }
        // After a drag, a living type 1 or 2 that is not in a Dormant state is snapped and picks a
        // new wander direction.
        if (HP >= 1)
        {
            if (isDrag == false)
            {
                if (type == 1 || type == 2)
                {
                    if (switcher != Switcher.Dormant_Coma && switcher != Switcher.Dormant_Wake)
                    {
                        // Rounds to one decimal through text: world x 3.46 formats as "3.5" and
                        // parses back to 3.5; the world values are then written as the parent's
                        // local position.
                        transform.parent.localPosition = new Vector3(float.Parse(transform.parent.position.x.ToString("f1")),
                            float.Parse(transform.parent.position.y.ToString("f1")), float.Parse(transform.parent.position.z.ToString("f1")));//取整坐标点
                        isspeed = true;
                        Stochastic();
                        iswalk = true;
                        iskai = true;
                        isDrag = true;
                    }
                }
            }
        }

        if (isToolsAccout)
        {
            isToolsAccout = false;
        }
        // Restores gravity whenever building is enabled, whether or not a drag took place.
        GetComponent<Rigidbody>().useGravity = true;
    }

    //搜寻敌人并转移战斗状态（这里判断对象是否适合战斗，面对可说话对象和等等）
    public void MotionAttack(GameObject go)// 对象，是否攻击
    {

        // Called with the current target. A null target sends this object back to idle with its
        // walk flags on; a target without one of the listed tags clears Enemy and restarts
        // wandering. For tagged targets, which must carry this component, it picks an attack
        // point, faces it, and then plays an action through PlayerAttack, steps closer through
        // PlayerMove, or drops the chase.
        if (go == null) { Debug.Log("没有目标"); iswalk = true; iskai = true;
            if (switcher != Switcher.NormalIdle)
            {
                switcher = Switcher.NormalIdle;
            }
            return;
        }
        if (go.tag == "Player"|| go.tag == "Role"|| go.tag == "Source"|| go.tag == "BuildD"|| go.tag == "MoveUnit")//Player
        {

            // With MaxAttRange 3, MinAttRange 1 and target Suffer 0.5 the radius is (3 + 1) / 2 +
            // 0.5 = 2.5; with angleA 0 the point lies 2.5 units along +x from the target, at the
            // height of its parent.
            if (go.GetComponent<ObjectControlManager>().ActionId > 0)//获取对象种坐标位置&&Enemy.Count<1
            {
                //这里需要用到三角函数
                gongji = new Vector3(Mathf.Cos(go.GetComponent<ObjectControlManager>().angleA) * ((MaxAttRange + MinAttRange) / 2 + go.GetComponent<ObjectControlManager>().Suffer) + go.transform.position.x
                    , go.transform.parent.transform.position.y,
                Mathf.Sin(go.GetComponent<ObjectControlManager>().angleA) * ((MaxAttRange + MinAttRange) / 2 + go.GetComponent<ObjectControlManager>().Suffer) + go.transform.position.z);//攻击的位置坐标点
                transform.parent.transform.LookAt(gongji);//玩家看向坐标点
            }
            else
            {
                // Two units on the same spot get points 0.01 apart on x, chosen by instance ID, so
                // they separate in opposite directions instead of aiming at one point.
                if (transform.parent.transform.position == go.transform.parent.transform.position)
                {
                    if (gameObject.GetInstanceID() > go.gameObject.GetInstanceID())
                    {
                        gongji = new Vector3(go.transform.parent.transform.position.x + 0.01f
                            , go.transform.parent.transform.position.y,
                                go.transform.parent.transform.position.z);//攻击的位置坐标点
                    }
                    else
                    {
                        gongji = new Vector3(go.transform.parent.transform.position.x - 0.01f
                            , go.transform.parent.transform.position.y,
                                go.transform.parent.transform.position.z);//攻击的位置坐标点
                    }
                }
                else if (Vector3.Distance(transform.parent.transform.position, go.transform.parent.transform.position) < MinAttRange + go.GetComponent<ObjectControlManager>().Suffer)
                {
                    Vector3 vector3 = transform.parent.transform.position - go.transform.parent.transform.position;
                    vector3 = vector3.normalized * (go.GetComponent<ObjectControlManager>().Suffer + MinAttRange);

                    //动态配置位置
                    gongji = new Vector3(go.transform.parent.transform.position.x + vector3.x
                        , go.transform.parent.transform.position.y + vector3.y,
                            go.transform.parent.transform.position.z + vector3.z);
                }
                else
                {
                    gongji = go.transform.parent.transform.position;
                }
                transform.parent.transform.LookAt(gongji);//玩家看向坐标点  
            }

            // Stops RanMove_Player from walking toward Place while the chase steers the parent.
            isoj = true;//我的怪物前往攻击点
            // Inside the ring from MinAttRange + Suffer to MaxAttRange + Suffer with the target
            // alive: spot targets need exact arrival at gongji, other targets allow the action at
            // once, and in both cases only Work_Stand or Fight_Stand play it; every other case
            // falls through to PlayerMove.
            if (Vector3.Distance(transform.parent.transform.position, go.transform.parent.transform.position) <= MaxAttRange + go.GetComponent<ObjectControlManager>().Suffer && go.GetComponent<ObjectControlManager>().HP >= 1 && Enemy != null && Vector3.Distance(transform.parent.transform.position, go.transform.parent.transform.position) >= MinAttRange + go.GetComponent<ObjectControlManager>().Suffer)//这里需要第二次寻路了，因为坐标和距离会有冲突，造成永久打卡
            {
                if (go.GetComponent<ObjectControlManager>().ActionId > 0 && transform.parent.transform.position == gongji && go.GetComponent<ObjectControlManager>().HP >= 1 && Enemy != null && Vector3.Distance(transform.parent.transform.position, go.transform.parent.transform.position) >= MinAttRange + go.GetComponent<ObjectControlManager>().Suffer)//对象可攻击、自己到达
                {
                    if (switcher == Switcher.Work_Stand)
                    {
                        transform.localRotation = Quaternion.Euler(0, 0, 0);
                        transform.parent.transform.LookAt(go.transform.parent.transform.position);//玩家看向坐标点  
                        PlayerAttack();//动画
                        return;
                    }
                    else if (switcher == Switcher.Fight_Stand)
                    {
                        transform.localRotation = Quaternion.Euler(0, 0, 0);
                        transform.parent.transform.LookAt(go.transform.parent.transform.position);//玩家看向坐标点  
                        PlayerAttack();//动画
                        return;
                    }
                }
                else if (go.GetComponent<ObjectControlManager>().ActionId <= 0 && go.GetComponent<ObjectControlManager>().HP >= 1 && Enemy != null && Vector3.Distance(transform.parent.transform.position, go.transform.parent.transform.position) >= MinAttRange + go.GetComponent<ObjectControlManager>().Suffer)//对象不可攻击  
                {
                    if (switcher == Switcher.Work_Stand)
                    {
                        transform.parent.transform.LookAt(go.transform.parent.transform.position);//玩家看向坐标点  
                        PlayerAttack();//动画
                        return;
                    }
                    else if (switcher == Switcher.Fight_Stand)
                    {
                        transform.parent.transform.LookAt(go.transform.parent.transform.position);//玩家看向坐标点  
                        PlayerAttack();//动画
                        return;
                    }
                }
                PlayerMove(go);

            }
            //人走动动画  防止被钉住
            else if (go != null && Enemy.Count > 0)
            {
                if (Enemy[0] != null && Enemy[0].GetComponent<ObjectControlManager>().HP >= 1)
                {
                    if (Vector3.Distance(transform.parent.transform.position, go.transform.parent.transform.position) - go.GetComponent<ObjectControlManager>().Suffer >= 8 || transform.parent.transform.position.y - go.transform.parent.transform.position.y > 2)
                    {
                        isAttack = false;
                        Enemy.Remove(go);
                        go.GetComponent<ObjectControlManager>().switcher = Switcher.NormalIdle;
                        if (!go.GetComponent<ObjectControlManager>().Response)
                        {
                            go.GetComponent<ObjectControlManager>().Response = true;
                        }
                        switcher = Switcher.NormalIdle;
                    }
                    else
                    {
                        PlayerMove(go);
                        GetComponent<Animator>().SetFloat("Speed", WalkSpeed);
                    }
                }
            }
        }
        else
        {
            // Targets with other tags end the engagement; Stochastic only picks a new direction
            // here if isspeed is already true.
            if (switcher != Switcher.NormalIdle)
            {
                switcher = Switcher.NormalIdle;
            }

            Enemy.Clear();//停止运动后不在寻找敌人
            isoj = false;
            Stochastic();//每次计算完毕都会停止  
            Debug.Log(1);
        }

    }

    /// <summary>
    /// 玩家与怪物的移动
    /// </summary>
    public void PlayerMove(GameObject go)
    {
        //移动与攻击1
        if (go.GetComponent<ObjectControlManager>().ActionId <= 0)
        {
            // Picks the point the same way as MotionAttack, then advances the parent at most
            // WalkSpeed * deltaTime toward gongji; MoveTowards never overshoots, so exact arrival
            // is reachable. Spot targets use the angleA ring point, built from the target's own x
            // and z and its parent's y.
            if (transform.parent.transform.position == go.transform.parent.transform.position)//测试重叠并排
            {
                if (gameObject.GetInstanceID() > go.gameObject.GetInstanceID())
                {
                    gongji = new Vector3(go.transform.parent.transform.position.x + 0.01f
                        , go.transform.parent.transform.position.y,
                            go.transform.parent.transform.position.z);//攻击的位置坐标点
                }
                else
                {
                    gongji = new Vector3(go.transform.parent.transform.position.x - 0.01f
                        , go.transform.parent.transform.position.y,
                            go.transform.parent.transform.position.z);//攻击的位置坐标点
                }
            }
            else if (Vector3.Distance(transform.parent.transform.position, go.transform.parent.transform.position) < MinAttRange + go.GetComponent<ObjectControlManager>().Suffer)
            {
                Vector3 vector3 = transform.parent.transform.position - go.transform.parent.transform.position;
                vector3 = vector3.normalized * (go.GetComponent<ObjectControlManager>().Suffer + MinAttRange);

                //动态配置位置
                gongji = new Vector3(go.transform.parent.transform.position.x + vector3.x
                    , go.transform.parent.transform.position.y + vector3.y,
                        go.transform.parent.transform.position.z + vector3.z);
            }
            else
            {
                gongji = go.transform.parent.transform.position;
            }
            transform.parent.transform.position = Vector3.MoveTowards(transform.parent.transform.position, gongji,
                          WalkSpeed * Time.deltaTime);//我的怪物前往攻击点
        }
        else
        {
            gongji = new Vector3(Mathf.Cos(go.GetComponent<ObjectControlManager>().angleA) * ((MaxAttRange + MinAttRange) / 2 + go.GetComponent<ObjectControlManager>().Suffer) + go.transform.position.x
                    , go.transform.parent.transform.position.y,
                Mathf.Sin(go.GetComponent<ObjectControlManager>().angleA) * ((MaxAttRange + MinAttRange) / 2 + go.GetComponent<ObjectControlManager>().Suffer) + go.transform.position.z);//攻击的位置坐标点


            transform.parent.transform.position = Vector3.MoveTowards(transform.parent.transform.position, gongji,
                          WalkSpeed * Time.deltaTime);//我的怪物前往攻击点
        }
    }

    /// <summary>
    /// UI检测
    /// </summary>
    /// <param name="_raycaster"></param>
    /// <returns></returns>
    bool IsUI(GraphicRaycaster _raycaster)
    {
        // Returns true when the given GraphicRaycaster finds any UI graphic under the current
        // mouse position; EventSystem.current is read, so the scene needs an EventSystem.
        PointerEventData data = new PointerEventData(EventSystem.current);

        data.pressPosition = Input.mousePosition;
        data.position = Input.mousePosition;

        List<RaycastResult> list = new List<RaycastResult>();

        _raycaster.Raycast(data, list);

        return list.Count > 0;

    }


    /// <summary>
    /// 角色移动的轨迹估算重叠角色
    /// </summary>
    void AutomaticPathfinding(GameObject gameObject_fwd, GameObject gameObject_right, GameObject gameObject_left, GameObject gameObject_back, bool isDirection)
    {
        // Four rays start 0.6 from the parent ahead, right, left and behind, turned by the
        // parent's local yaw and lifted 0.45, and point outward for WorkRange. With isDirection
        // true each hit replaces the matching argument; with false, the old flags and the passed
        // objects are used. The first object found, in the order forward, right, left, back, goes
        // into the go field.
        Vector3 fwd1 = new Vector3(0, 0, 0.6f);//大
        Vector3 right = new Vector3(0.6f, 0f, 0f);
        Vector3 left = new Vector3(-0.6f, 0f, 0f);
        Vector3 back = new Vector3(0, 0f, -0.6f);


        fwd1 = Quaternion.Euler(0, transform.parent.localEulerAngles.y, 0) * fwd1;
        right = Quaternion.Euler(0, transform.parent.localEulerAngles.y, 0) * right;
        left = Quaternion.Euler(0, transform.parent.localEulerAngles.y, 0) * left;
        back = Quaternion.Euler(0, transform.parent.localEulerAngles.y, 0) * back;

        Vector3 newfwd = new Vector3(transform.parent.position.x + fwd1.x, transform.parent.position.y + fwd1.y + 0.45f, transform.parent.position.z + fwd1.z);//原坐标
        Vector3 newright = new Vector3(transform.parent.position.x + right.x, transform.parent.position.y + right.y + 0.45f, transform.parent.position.z + right.z);//原坐标
        Vector3 newleft = new Vector3(transform.parent.position.x + left.x, transform.parent.position.y + left.y + 0.45f, transform.parent.position.z + left.z);//原坐标
        Vector3 newback = new Vector3(transform.parent.position.x + back.x, transform.parent.position.y + back.y + 0.45f, transform.parent.position.z + back.z);//原坐标

        if (isDirection)
        {
            LayerMask layerMask = 2060288;

            fwd_yes = Physics.Raycast(newfwd, fwd1, out hit, WorkRange, layerMask);
            // Inside this block isDirection is true, so the test passes only on a hit, when
            // hit.collider is set.
            if (isDirection == fwd_yes)
            {
                gameObject_fwd = hit.collider.gameObject;
            }
            right_yes = Physics.Raycast(newright, right, out hit, WorkRange, layerMask);
            if (isDirection == right_yes)
            {
                gameObject_right = hit.collider.gameObject;
            }
            left_yes = Physics.Raycast(newleft, left, out hit, WorkRange, layerMask);
            if (isDirection == left_yes)
            {
                gameObject_left = hit.collider.gameObject;
            }
            back_yes = Physics.Raycast(newback, back, out hit, WorkRange, layerMask);
            if (isDirection == back_yes)
            {
                gameObject_back = hit.collider.gameObject;
            }
        }
        if (fwd_yes || right_yes || left_yes || back_yes)
        {
            if (fwd_yes)
            {
                go = gameObject_fwd;
            }
            else if (right_yes)
            {
                go = gameObject_right;
            }
            else if (left_yes)
            {
                go = gameObject_left;
            }
            else if (back_yes)
            {
                go = gameObject_back;
            }
            Debug.Log(go.name);

            // A found object with Response false, or in BusyState, makes the unit route around it:
            // walk on toward Place if forward is free, else turn toward the first free side, else
            // sleep through Decrease when all four rays hit.
            if (!go.GetComponent<ObjectControlManager>().Response || go.GetComponent<ObjectControlManager>().switcher == Switcher.BusyState)
            {
                if (!fwd_yes)
                {
                    RanMove_Player(Place);
                }
                else if (!right_yes)
                {
                    // Rotates the parent by 270, 90 or 180 degrees about Y, then sets Place 0.5
                    // ahead along this child's forward, which turns with the parent.
                    transform.parent.transform.Rotate(Vector3.up * 270);
                    Vector3 newfwd1 = transform.parent.transform.position + transform.forward * 0.5f;
                    Place = newfwd1;
                    RanMove_Player(Place);
                }
                else if (!left_yes)
                {
                    transform.parent.transform.Rotate(Vector3.up * 90);
                    Vector3 newfwd2 = transform.parent.transform.position + transform.forward * 0.5f;
                    Place = newfwd2;
                    RanMove_Player(Place);
                }
                else if (!back_yes)
                {
                    transform.parent.transform.Rotate(Vector3.up * 180);
                    Vector3 newfwd3 = transform.parent.transform.position + transform.forward * 0.5f;
                    Place = newfwd3;
                    RanMove_Player(Place);
                }
                else
                {
                    Decrease();
                }
            }
        }

    }



    /// <summary>
    /// 角色移动的轨迹估算
    /// </summary>
    public void RanMove_Player(Vector3 Destination)
    {
        // Walks one frame toward Destination and probes ahead. Units in a Dormant state skip the
        // probe but still move. Any turn only sets Place for the next call; this call still moves
        // toward the Destination it was given.
        isAttack = false;
        if (switcher != Switcher.Dormant_Coma && switcher != Switcher.Dormant_Wake)
        {
            float distance = 2.236f;

            Vector3 newfwd = new Vector3(transform.position.x, transform.position.y + 1.5f, transform.position.z);//原坐标
            Vector3 ufwd = new Vector3(0, 0, distance);
            // The probe is 2.236 long from 1.5 above this child, pitched 63 degrees down and swept
            // from 20 degrees left to 20 right of the parent's heading once per second. Example:
            // at Time.time 0.25 the sweep term is 10, giving yaw 10 degrees left of heading; the
            // pitch leaves about 1.0 of horizontal reach and 2.0 of drop.
            ufwd = Quaternion.Euler(63f, transform.parent.localEulerAngles.y - 20f + Mathf.Repeat(40 * Time.time, 40), 0) * ufwd;

            LayerMask layerMask = 36608;

            Debug.DrawRay(newfwd, ufwd, Color.green);//在不写脚本的情况下看到射线

            // No hit within reach on the mask's layers, or a hit within half the length (1.118),
            // turns the parent 270 degrees and sets Place WorkRange ahead; a farther hit zeroes
            // NumberKong.
            if (!Physics.Raycast(newfwd, ufwd, out hit_walk, distance, layerMask))//射线匹配
            {
                transform.parent.transform.Rotate(Vector3.up * 270);
                Vector3 newfwd1 = transform.parent.transform.position + transform.forward * WorkRange;

                Place = newfwd1;//下一步的坐标
                NumberKong++;
            }
            else
            {
                if (hit_walk.distance <= distance / 2)
                {
                    NumberKong++;
                    transform.parent.transform.Rotate(Vector3.up * 270);
                    Vector3 newfwd1 = transform.parent.transform.position + transform.forward * WorkRange;

                    Place = newfwd1;//下一步的坐标
                }
                else//存在空气墙
                {
                    NumberKong = 0;
                }
            }


            //位移动的位置
        }
        // With isoj false it steps toward Destination. On exact arrival isspeed is set so
        // Stochastic can choose again; the fifth arrival instead zeroes Speed, resets Number and
        // returns, so a next call with the same destination counts 1 and picks a direction.
        if (!isoj)
        {
            transform.parent.transform.position = Vector3.MoveTowards(transform.parent.transform.position, Destination,
                           WalkSpeed * Time.deltaTime);
            GetComponent<Animator>().SetFloat("Speed", WalkSpeed);
            //位移动的位置
            if (transform.parent.transform.position == Destination)
            {
                isspeed = true;
                Number++;
                if (Number >= 5)
                {
                    GetComponent<Animator>().SetFloat("Speed", 0);//移动播放停止
                    Number = 0;
                    return;
                }
                Stochastic();
            }
        }
        else
        {
            // While a chase steers the parent the walk is skipped, and Stochastic picks a fresh
            // direction, which also clears isoj.
            isspeed = true;
            Stochastic();
        }
    }


    /// <summary>
    /// Puts the unit to sleep; the Dormant states then block the probe in RanMove_Player and the
    /// re-snap in OnMouseUp.
    /// </summary>
    public void Decrease()
    {
        GetComponent<Animator>().SetFloat("Speed", 0);//移动播放停止
        GetComponent<Animator>().SetBool("Dormant", true);//休息
        switcher = Switcher.Dormant_Coma;//睡眠
        if (type == 1 || type == 2)
        {
            iswalk = false;
            iskai = false;
        }
    }

    /// <summary>
    /// Clears the sleep animation but leaves the state in Dormant_Wake, so the probe and the drag
    /// re-snap stay blocked until SleepWake moves it to NormalIdle.
    /// </summary>
    public void DormantWake()
    {
        GetComponent<Animator>().SetBool("Dormant", false);//唤醒

        switcher = Switcher.Dormant_Wake;//唤醒

        NumberKong = 0;
    }

    /// <summary>
    /// Ends sleep fully: NormalIdle, walk animation speed, and walk flags back on for types 1 and
    /// 2.
    /// </summary>
    public void SleepWake()
    {
        NumberKong = 0;

        switcher = Switcher.NormalIdle;//唤醒
        GetComponent<Animator>().SetFloat("Speed", WalkSpeed);
        if (type == 1 || type == 2)
        {
            iswalk = true;
            iskai = true;
        }

    }





    /// <summary>
    /// 对象和物体操作
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        // First destroys the parent of any UiManager.AtPresentObj placed at a different position.
        // Selection then runs only if this object is not already selected: with nothing selected
        // it takes the selection, and with another selected it releases that one first. Selecting
        // shows the footprint, recolours House and makes the camera's ScaleAndMove follow this
        // transform at its current offset.
        if (UiManager._Instance.AtPresentObj != null)
        {
            if (UiManager._Instance.AtPresentObj.transform.position != gameObject.transform.position)
            {
                Destroy(UiManager._Instance.AtPresentObj.transform.parent.gameObject);
                UiManager._Instance.AtPresentObj = null;
            }
        }

        if (isTarget == false)
        {

            if (UiManager._Instance.OptForObject == null)//是否锁定
            {
                UiManager._Instance.OptForObject = House.transform.gameObject;//获取对象

                Tools.MaterColor(UiManager._Instance.OptForObject);//改颜色

                isTarget = true;//设置交互为是

                Building.GetComponent<MeshRenderer>().enabled = true;
                Building.GetComponent<BuildingSize>().OpenColor();
                _currentCamera.GetComponent<ScaleAndMove>().istrue = true;
                _currentCamera.GetComponent<ScaleAndMove>().bolltransform = gameObject.transform;
                _currentCamera.GetComponent<ScaleAndMove>().offset = _currentCamera.transform.position - transform.position;//指向摄像机

                // Shows or hides this object's buttons according to its HP.
                UpBtn(1);//添加判断

            }
            else
            if (UiManager._Instance.OptForObject != gameObject.transform)
            {
                // Order matters here: FwPoint reads UiManager.OptForObject, so it must run while
                // that still points at the previous object, before the selection is replaced
                // below.
                UiManager._Instance.OptForObject.GetComponent<ObjectControlManager>().FwPoint();//还原坐标点
                UiManager._Instance.OptForObject.GetComponent<ObjectControlManager>().isTarget = false;//关闭交互
                UiManager._Instance.OptForObject.GetComponent<ObjectControlManager>()._currentCamera.GetComponent<ScaleAndMove>().istrue = false;
                UiManager._Instance.OptForObject.transform.parent.transform.Find("BuildingSize").GetComponent<BuildingSize>().isOK = true;
                UiManager._Instance.OptForObject.transform.parent.transform.Find("BuildingSize").GetComponent<MeshRenderer>().enabled = false;

                UiManager._Instance.MainPanelManager.MainPanelctrl.isLand = true;//开启陆地不可选择

                Tools.MaterColorEntity(UiManager._Instance.OptForObject);//改颜色

                UiManager._Instance.BuildPanelManager.BuildPanelctrl.BtnFalse();
                UiManager._Instance.OptForObject = null;//清空前一个对象

                UiManager._Instance.OptForObject = House.transform.gameObject;//获取对象

                Tools.MaterColor(UiManager._Instance.OptForObject);//改颜色

                isTarget = true;//设置交互为是  
                Building.GetComponent<MeshRenderer>().enabled = true;
                Building.GetComponent<BuildingSize>().OpenColor();
                _currentCamera.GetComponent<ScaleAndMove>().istrue = true;

                _currentCamera.GetComponent<ScaleAndMove>().bolltransform = gameObject.transform;
                _currentCamera.GetComponent<ScaleAndMove>().offset = _currentCamera.transform.position - transform.position;//指向摄像机

                UpBtn(1);//添加判断
            }
        }
    }

    /// <summary>
    /// 对象和物体操作
    /// </summary>
    public void Onpointer()
    {
        // A lighter selection path with no footprint colouring and no position reset. With nothing
        // selected, or the stored selection equal to this transform, it selects this object.
        // Otherwise it releases the previous object's camera follow and colour, and clears the
        // selection only if that object's footprint is not red; this object is not selected in the
        // same call, so a second call is needed.
        Debug.Log("22");

        if (isTarget == false)
        {
            if (UiManager._Instance.OptForObject == null|| UiManager._Instance.OptForObject == gameObject.transform)//是否锁定
            {
                UiManager._Instance.OptForObject = House.transform.gameObject;//获取对象

                Tools.MaterColor(UiManager._Instance.OptForObject);//改颜色

                isTarget = true;//设置交互为是
                Building.GetComponent<MeshRenderer>().enabled = true;
                _currentCamera.GetComponent<ScaleAndMove>().istrue = true;
                _currentCamera.GetComponent<ScaleAndMove>().bolltransform = gameObject.transform;
                _currentCamera.GetComponent<ScaleAndMove>().offset = _currentCamera.transform.position - transform.position;//指向摄像机
                Debug.Log(1);
                UpBtn(1);//添加判断
            }
            else
            {
                UiManager._Instance.OptForObject.GetComponent<ObjectControlManager>().isTarget = false;//关闭交互
                UiManager._Instance.OptForObject.GetComponent<ObjectControlManager>()._currentCamera.GetComponent<ScaleAndMove>().istrue = false;
                UiManager._Instance.MainPanelManager.MainPanelctrl.isLand = true;//开启陆地不可选择
                Tools.MaterColorEntity(UiManager._Instance.OptForObject);//改颜色
                Debug.Log(1);
                if (UiManager._Instance.OptForObject != null)
                {
                    if (!((UiManager._Instance.OptForObject.GetComponent<ObjectControlManager>().BuildingSize.GetComponent<BuildingSize>().GetComponent<Renderer>().material.color == Color.red)))
                    {
                        UiManager._Instance.BuildPanelManager.BuildPanelctrl.BtnFalse();
                        UiManager._Instance.OptForObject = null;//清空前一个对象
                    }
                }
            }
        }
    }

    /// <summary>
    /// 添加显示隐藏
    /// </summary>
    public void UpBtn(int Type)
    {
        // Type 0 toggles button 1; any other value walks the whole Object table and, for every row
        // whose AttributeId equals Id, shows that row's ButtonId when HP is 0 or less and hides it
        // otherwise.
        if (Type == 0)
        {
            if (HP <= 0)
            {

                UiManager._Instance.BuildPanelManager.BuildPanelctrl.ShowBtn(1, true);
            }
            else
            {

                UiManager._Instance.BuildPanelManager.BuildPanelctrl.ShowBtn(1, false);
            }
        }
        else
        {
            for (int i = 0; i < DataManager._Instance.Object.Count; i++)
            {
                if (DataManager._Instance.Object[i].AttributeId == Id)
                {
                    if (HP <= 0)
                    {

                        UiManager._Instance.BuildPanelManager.BuildPanelctrl.ShowBtn(DataManager._Instance.Object[i].ButtonId, true);
                    }
                    else
                    {

                        UiManager._Instance.BuildPanelManager.BuildPanelctrl.ShowBtn(DataManager._Instance.Object[i].ButtonId, false);

                    }

                }
            }
        }
    }

    /// <summary>
    /// Always stops the walk animation first. Only while isspeed is true it picks one of four
    /// directions with equal odds (Random.Range(0, 4) yields 0 to 3), faces the parent that way and
    /// sets Place 3 units off. Example: parent at (2,0,5) with aa = 2 faces 90 degrees and sets
    /// Place to (5,0,5). Clearing isspeed prevents another pick until RanMove_Player reports
    /// arrival.
    /// </summary>
    public void Stochastic()//随机运动
    {
        GetComponent<Animator>().SetFloat("Speed", 0);

        if (isspeed)
        {

            int aa = UnityEngine.Random.Range(0, 4);
            if (aa >= 0 && aa < 1)
            {
                Vector3 target = new Vector3(transform.parent.transform.position.x, transform.parent.transform.position.y, transform.parent.transform.position.z + 3f);
                transform.parent.transform.rotation = Quaternion.Euler(0, 0, 0);
                Place = target;//下一步的坐标
                isoj = false;
                isspeed = false;
                return;
            }
            else if (aa >= 1 && aa < 2)
            {
                Vector3 target = new Vector3(transform.parent.transform.position.x - 3f, transform.parent.transform.position.y, transform.parent.transform.position.z);
                transform.parent.transform.rotation = Quaternion.Euler(0, 270, 0);
                Place = target;
                isoj = false;
                isspeed = false;
                return;
            }
            else if (aa >= 2 && aa < 3)
            {
                Vector3 target = new Vector3(transform.parent.transform.position.x + 3f, transform.parent.transform.position.y, transform.parent.transform.position.z);
                transform.parent.transform.rotation = Quaternion.Euler(0, 90, 0);
                Place = target;
                isoj = false;
                isspeed = false;
                return;
            }
            else
            {
                Vector3 target = new Vector3(transform.parent.transform.position.x, transform.parent.transform.position.y, transform.parent.transform.position.z - 3f);
                transform.parent.transform.rotation = Quaternion.Euler(0, 180, 0);
                Place = target;
                isoj = false;
                isspeed = false;
                return;
            }
        }



    }


    //攻击交互状态
    /// <summary>
    /// 减少生命值
    /// </summary>
    public void SubtractHp()
    {
        // Hits only Enemy[0], and only while it is alive. Example: target HP 10, Attack 4, Defense
        // 1 leaves 7. At 0 or below the victim stops wandering, plays its death (on Materia for
        // type 3, on its own Animator for 1 and 2), drops loot by its Id and loses its links,
        // while this object leaves combat and returns to idle.
        if (Enemy.Count > 0)
        {
            if (Enemy[0] != null && Enemy[0].GetComponent<ObjectControlManager>().HP >= 1)
            {
                Enemy[0].GetComponent<ObjectControlManager>().HP -= Attack - Enemy[0].GetComponent<ObjectControlManager>().Defense;
                if (Enemy[0].GetComponent<ObjectControlManager>().HP <= 0)
                {
                    Enemy[0].GetComponent<ObjectControlManager>().iswalk = false;
                    Enemy[0].GetComponent<ObjectControlManager>().isspeed = false;
                    if (Enemy[0].GetComponent<ObjectControlManager>().type == 3)
                    {
                        //显示晶体动画

                        Enemy[0].GetComponent<ObjectControlManager>().Materia.GetComponent<Animator>().SetBool("Die",true);
                        Enemy[0].GetComponent<ObjectControlManager>().isClock = true;
                    }
                    else if (Enemy[0].GetComponent<ObjectControlManager>().type == 1 || Enemy[0].GetComponent<ObjectControlManager>().type == 2)
                    {
                        Enemy[0].GetComponent<ObjectControlManager>().GetComponent<Animator>().SetTrigger("Die");
                        if (Enemy[0].GetComponent<ObjectControlManager>().RebornType)
                        {
                            Enemy[0].GetComponent<ObjectControlManager>().isClock = false;
                        }
                    }

                    DieDropOut(Enemy[0].GetComponent<ObjectControlManager>().Id);//掉落战利品


                    Enemy[0].GetComponent<ObjectControlManager>().Enemy.Clear();//清理记录怪物的列表
                    Enemy[0].GetComponent<ObjectControlManager>().AttackTarget.Clear();//停止运动后不在寻找敌人

                    for (int i = 0; i < AttackTarget.Count; i++)
                    {
                        if (AttackTarget[i] == Enemy[0])
                        {
                            AttackTarget.Remove(AttackTarget[i]);
                        }
                    }
                    Enemy.Remove(Enemy[0]);//移除对象
                    GetComponent<Animator>().SetBool("Combat", false);//放开动画
                    GetComponent<Animator>().SetBool("Work", false);//放开动画
                    switcher = Switcher.NormalIdle;//变为正常状态
                    // Rounds the parent to whole units: world x 3.6 formats as "4" and becomes 4,
                    // written as the local position.
                    transform.parent.localPosition = new Vector3(float.Parse(transform.parent.position.x.ToString("f0")),
                       float.Parse(transform.parent.position.y.ToString("f0")), float.Parse(transform.parent.position.z.ToString("f0")));
                }
            }
        }

    }
    /// <summary>
    /// 掉落战利品
    /// </summary>
    /// <param name="str"></param>
    public void DieDropOut(float str)
    {
        // Chains four tables: the attribute row with Id equal to str gives DropId, the drop row
        // gives ProductId, the product row gives a resource Id and Amount, and the reward goes
        // into AcctonArchive[0] of each account entry whose Id equals Curret.AcctonDataId. Product
        // Id 1 to 4 add to Food, Ore, Wood and Gold, and any other Id adds to Crystal.
        for (int i = 0; i < DataManager._Instance.attribute.Count; i++)
        {
            if (DataManager._Instance.attribute[i].Id == str)
            {
                for (int j = 0; j < DataManager._Instance.drop.Count; j++)
                {
                    if (DataManager._Instance.drop[j].Id == DataManager._Instance.attribute[i].DropId)
                    {
                        for (int k = 0; k < DataManager._Instance.product.Count; k++)
                        {
                            if (DataManager._Instance.product[k].Id == DataManager._Instance.drop[j].ProductId)
                            {
                                for (int s = 0; s < DataManager._Instance.Curret.AcctonData.Count; s++)
                                {
                                    if (DataManager._Instance.Curret.AcctonData[s].Id == DataManager._Instance.Curret.AcctonDataId)//获取本局ID
                                    {
                                        string str1;
                                        if (DataManager._Instance.product[k].Id == 1)
                                        {
                                            DataManager._Instance.Curret.AcctonData[s].AcctonArchive[0].Food += DataManager._Instance.product[k].Amount;
                                            str1 = "食物" + DataManager._Instance.product[k].Amount;
                                        }
                                        else if (DataManager._Instance.product[k].Id == 2)
                                        {
                                            DataManager._Instance.Curret.AcctonData[s].AcctonArchive[0].Ore += DataManager._Instance.product[k].Amount;
                                            str1 = "氪石" + DataManager._Instance.product[k].Amount;
                                        }
                                        else if (DataManager._Instance.product[k].Id == 3)
                                        {
                                            DataManager._Instance.Curret.AcctonData[s].AcctonArchive[0].Wood += DataManager._Instance.product[k].Amount;
                                            str1 = "橡木" + DataManager._Instance.product[k].Amount;
                                        }
                                        else if (DataManager._Instance.product[k].Id == 4)
                                        {
                                            DataManager._Instance.Curret.AcctonData[s].AcctonArchive[0].Gold += DataManager._Instance.product[k].Amount;
                                            str1 = "海贝" + DataManager._Instance.product[k].Amount;
                                        }
                                        else
                                        {
                                            DataManager._Instance.Curret.AcctonData[s].AcctonArchive[0].Crystal += DataManager._Instance.product[k].Amount;
                                            str1 = "水晶" + DataManager._Instance.product[k].Amount;
                                        }
                                        // Each match shows a hint, saves DataManager acc as JSON
                                        // to Accout.txt through Tools.Save and refreshes the main
                                        // panel, so several matching rows grant and save several
                                        // times.
                                        UiManager._Instance.InitHintPanel();
                                        UiManager._Instance.HintPanelManager.HintPanelctrl.Hin("获得了：" + str1);

                                        string strs = Newtonsoft.Json.JsonConvert.SerializeObject(DataManager._Instance.acc);
                                        Tools.Save("Accout.txt", strs);
                                        UiManager._Instance.MainPanelManager.MainPanelctrl.Refresh();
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
    /// 倒计时
    /// </summary>
    public void Clock()
    {
        // Runs one frame of the revival countdown and only counts while RTime is above 0. When
        // RTime crosses 0 it starts the revival animation and schedules ResurGence by name 1.5
        // seconds later; RTime then stays at or below 0 and the countdown halts until ResurGence
        // resets it.
        if (RTime > 0)
        {
            RTime -= Time.deltaTime;
            if (RTime <= 0)
            {
                if (type == 3)
                {
                    //复苏动画
                    Materia.GetComponent<Animator>().SetBool("Die",false);
                 
                }
                else
                {
                    //复苏动画
                    GetComponent<Animator>().SetTrigger("Resurgence");
                 
                }
                Invoke("ResurGence", 1.5f);
            }
            if (type != 3)
            {
                // Example: RebornTime 10 with RTime 4 gives a fill of 0.4. CountDownBtn must be
                // assigned for these types.
                CountDownBtn.GetComponent<Image>().fillAmount = RTime / RebornTime;//复苏倒计时
            }

        }

    }

    /// <summary>
    /// 复活
    /// </summary>
    public void ResurGence()
    {

        // Invoked by name from Clock, so renaming the method breaks revival. Restores HP to MaxHp
        // and resets the countdown; types 1, 2 and 5 get their walk flags back. Walkers take one
        // RanMove_Player step toward Place and are then rounded to one decimal as after a drag.
        HP = MaxHp;
        RTime = RebornTime;
        isClock = false;
        NumberKong = 0;//睡眠时加一
        if (type == 1 || type == 2 || type == 5)
        {
            iswalk = true;
            iskai = true;
        }
        else
        {
            iswalk = false;
            iskai = false;

        }
        isspeed = true;
        switcher = Switcher.NormalIdle;
        if (type == 1 || type == 2)
        {
            RanMove_Player(Place);
            transform.parent.localPosition = new Vector3(float.Parse(transform.parent.position.x.ToString("f1")),
                      float.Parse(transform.parent.position.y.ToString("f1")), float.Parse(transform.parent.position.z.ToString("f1")));//取整坐标点
        }
    }
    /// <summary>
    /// 切割出攻击位置角度
    /// </summary>
    public void AttackPoint()
    {
        // Uses the action row whose Id equals ActionId and turns each spot of 0 degrees or more
        // into radians relative to the parent's yaw; a negative spot leaves that angle as it was.
        // Example: SpotA 90 with parent yaw 30 gives 90 - 30 + 360 = 420 degrees, about 7.33
        // radians, the same direction as 60 degrees. With ActionId 0 or less nothing changes.
        if (ActionId > 0)
        {
            for (int i = 0; i < DataManager._Instance.action.Count; i++)
            {
                if (ActionId == DataManager._Instance.action[i].Id)
                {
                    if (DataManager._Instance.action[i].SpotA >= 0)
                    {
                        angleA = (DataManager._Instance.action[i].SpotA - gameObject.transform.parent.transform.eulerAngles.y + 360) * Mathf.Deg2Rad;
                    }
                    if (DataManager._Instance.action[i].SpotB >= 0)
                    {
                        angleB = (DataManager._Instance.action[i].SpotB - gameObject.transform.parent.transform.eulerAngles.y + 360) * Mathf.Deg2Rad;
                    }
                    if (DataManager._Instance.action[i].SpotC >= 0)
                    {
                        angleC = (DataManager._Instance.action[i].SpotC - gameObject.transform.parent.transform.eulerAngles.y + 360) * Mathf.Deg2Rad;
                    }
                    if (DataManager._Instance.action[i].SpotD >= 0)
                    {
                        angleD = (DataManager._Instance.action[i].SpotD - gameObject.transform.parent.transform.eulerAngles.y + 360) * Mathf.Deg2Rad;
                    }
                }
            }
        }

    }




    /// <summary>
    /// 玩家的寻找攻击的方式行为
    /// </summary>
    public void Search(GameObject obj)
    {
        // For each relation row in order it tests FightA, FightB, FightC, FightD, Hunt, Chop, Dig,
        // Pick, Watchk, Pray and Talk in that order; the first pair that matches sets
        // UiManager.work, hands obj to BehaviorCut and returns, so an earlier row beats a later
        // ability. A match needs the ability's name equal to the row Name, obj's type equal to
        // Type and its Category within CMin to CMax. With no match nothing happens.
        for (int i = 0; i < DataManager._Instance.relation.Count; i++)
        {
            if (DataManager._Instance.ability[AbilityId - 1].FightA != null && DataManager._Instance.ability[AbilityId - 1].FightA == DataManager._Instance.relation[i].Name && obj.GetComponent<ObjectControlManager>().type == DataManager._Instance.relation[i].Type && obj.GetComponent<ObjectControlManager>().Category >= DataManager._Instance.relation[i].CMin && obj.GetComponent<ObjectControlManager>().Category <= DataManager._Instance.relation[i].CMax &&
                obj.GetComponent<ObjectControlManager>().Nation == Nation == DataManager._Instance.relation[i].Nation)     //工作类型   //确定身份            //敌我界限
            {

                UiManager._Instance.work = work.FightA;
                BehaviorCut(obj);
                return;
            }
            else if (DataManager._Instance.ability[AbilityId - 1].FightB != null && DataManager._Instance.ability[AbilityId - 1].FightB == DataManager._Instance.relation[i].Name && obj.GetComponent<ObjectControlManager>().type == DataManager._Instance.relation[i].Type && obj.GetComponent<ObjectControlManager>().Category >= DataManager._Instance.relation[i].CMin && obj.GetComponent<ObjectControlManager>().Category <= DataManager._Instance.relation[i].CMax &&
                obj.GetComponent<ObjectControlManager>().Nation == Nation == DataManager._Instance.relation[i].Nation)     //工作类型   //确定身份            //敌我界限
            {

                UiManager._Instance.work = work.FightB;
                BehaviorCut(obj);
                return;
            }
            else if (DataManager._Instance.ability[AbilityId - 1].FightC != null && DataManager._Instance.ability[AbilityId - 1].FightC == DataManager._Instance.relation[i].Name && obj.GetComponent<ObjectControlManager>().type == DataManager._Instance.relation[i].Type && obj.GetComponent<ObjectControlManager>().Category >= DataManager._Instance.relation[i].CMin && obj.GetComponent<ObjectControlManager>().Category <= DataManager._Instance.relation[i].CMax &&
                obj.GetComponent<ObjectControlManager>().Nation == Nation == DataManager._Instance.relation[i].Nation)     //工作类型   //确定身份            //敌我界限
            {

                UiManager._Instance.work = work.FightC;
                BehaviorCut(obj);
                return;
            }
            else if (DataManager._Instance.ability[AbilityId - 1].FightD != null && DataManager._Instance.ability[AbilityId - 1].FightD == DataManager._Instance.relation[i].Name && obj.GetComponent<ObjectControlManager>().type == DataManager._Instance.relation[i].Type && obj.GetComponent<ObjectControlManager>().Category >= DataManager._Instance.relation[i].CMin && obj.GetComponent<ObjectControlManager>().Category <= DataManager._Instance.relation[i].CMax &&
                obj.GetComponent<ObjectControlManager>().Nation == Nation == DataManager._Instance.relation[i].Nation)     //工作类型   //确定身份            //敌我界限
            {

                UiManager._Instance.work = work.FightD;
                BehaviorCut(obj);
                return;
            }
            else if (DataManager._Instance.ability[AbilityId - 1].Hunt != null && DataManager._Instance.ability[AbilityId - 1].Hunt == DataManager._Instance.relation[i].Name && obj.GetComponent<ObjectControlManager>().type == DataManager._Instance.relation[i].Type && obj.GetComponent<ObjectControlManager>().Category >= DataManager._Instance.relation[i].CMin && obj.GetComponent<ObjectControlManager>().Category <= DataManager._Instance.relation[i].CMax &&
                obj.GetComponent<ObjectControlManager>().Nation == Nation == DataManager._Instance.relation[i].Nation)     //工作类型   //确定身份            //敌我界限
            {

                UiManager._Instance.work = work.Hunt;
                BehaviorCut(obj);
                return;
            }
            else if (DataManager._Instance.ability[AbilityId - 1].Chop != null && DataManager._Instance.ability[AbilityId - 1].Chop == DataManager._Instance.relation[i].Name && obj.GetComponent<ObjectControlManager>().type == DataManager._Instance.relation[i].Type && obj.GetComponent<ObjectControlManager>().Category >= DataManager._Instance.relation[i].CMin && obj.GetComponent<ObjectControlManager>().Category <= DataManager._Instance.relation[i].CMax &&
                obj.GetComponent<ObjectControlManager>().Nation == Nation == DataManager._Instance.relation[i].Nation)     //工作类型   //确定身份            //敌我界限
            {

                UiManager._Instance.work = work.Chop;
                BehaviorCut(obj);
                return;
            }
            else if (DataManager._Instance.ability[AbilityId - 1].Dig != null && DataManager._Instance.ability[AbilityId - 1].Dig == DataManager._Instance.relation[i].Name && obj.GetComponent<ObjectControlManager>().type == DataManager._Instance.relation[i].Type && obj.GetComponent<ObjectControlManager>().Category >= DataManager._Instance.relation[i].CMin && obj.GetComponent<ObjectControlManager>().Category <= DataManager._Instance.relation[i].CMax &&
                obj.GetComponent<ObjectControlManager>().Nation == Nation == DataManager._Instance.relation[i].Nation)     //工作类型   //确定身份            //敌我界限
            {
                UiManager._Instance.work = work.Dig;
                BehaviorCut(obj);
                return;
            }
            else if (DataManager._Instance.ability[AbilityId - 1].Pick != null && DataManager._Instance.ability[AbilityId - 1].Pick == DataManager._Instance.relation[i].Name && obj.GetComponent<ObjectControlManager>().type == DataManager._Instance.relation[i].Type && obj.GetComponent<ObjectControlManager>().Category >= DataManager._Instance.relation[i].CMin && obj.GetComponent<ObjectControlManager>().Category <= DataManager._Instance.relation[i].CMax &&
                obj.GetComponent<ObjectControlManager>().Nation == Nation == DataManager._Instance.relation[i].Nation)     //工作类型   //确定身份            //敌我界限
            {
                UiManager._Instance.work = work.Pick;
                BehaviorCut(obj);
                return;
            }
            else if (DataManager._Instance.ability[AbilityId - 1].Watchk != null && DataManager._Instance.ability[AbilityId - 1].Watchk == DataManager._Instance.relation[i].Name && obj.GetComponent<ObjectControlManager>().type == DataManager._Instance.relation[i].Type && obj.GetComponent<ObjectControlManager>().Category >= DataManager._Instance.relation[i].CMin && obj.GetComponent<ObjectControlManager>().Category <= DataManager._Instance.relation[i].CMax &&
                obj.GetComponent<ObjectControlManager>().Nation == Nation == DataManager._Instance.relation[i].Nation)     //工作类型   //确定身份            //敌我界限
            {
                UiManager._Instance.work = work.Watchk;
                BehaviorCut(obj);
                return;
            }
            else if (DataManager._Instance.ability[AbilityId - 1].Pray != null && DataManager._Instance.ability[AbilityId - 1].Pray == DataManager._Instance.relation[i].Name && obj.GetComponent<ObjectControlManager>().type == DataManager._Instance.relation[i].Type && obj.GetComponent<ObjectControlManager>().Category >= DataManager._Instance.relation[i].CMin && obj.GetComponent<ObjectControlManager>().Category <= DataManager._Instance.relation[i].CMax &&
                obj.GetComponent<ObjectControlManager>().Nation == Nation == DataManager._Instance.relation[i].Nation)     //工作类型   //确定身份            //敌我界限
            {
                UiManager._Instance.work = work.Pray;
                BehaviorCut(obj);
                Debug.Log("祭拜");
                return;
            }
            else if (DataManager._Instance.ability[AbilityId - 1].Talk != null && DataManager._Instance.ability[AbilityId - 1].Talk == DataManager._Instance.relation[i].Name && obj.GetComponent<ObjectControlManager>().type == DataManager._Instance.relation[i].Type && obj.GetComponent<ObjectControlManager>().Category >= DataManager._Instance.relation[i].CMin && obj.GetComponent<ObjectControlManager>().Category <= DataManager._Instance.relation[i].CMax &&
                obj.GetComponent<ObjectControlManager>().Nation == Nation == DataManager._Instance.relation[i].Nation)     //工作类型   //确定身份            //敌我界限
            {
                UiManager._Instance.work = work.Talk;
                BehaviorCut(obj);
                return;
            }
        }
    }

    public void BehaviorCut(GameObject obj)
    {
        // The busy check reads the go field, which AutomaticPathfinding fills, not obj; when that
        // object is in BusyState this unit keeps wandering instead. Otherwise the work kind picks
        // a handler and the code that PlayerAttack later turns into an animation trigger.
        if (go.GetComponent<ObjectControlManager>().switcher != Switcher.BusyState)
        {
            switch (UiManager._Instance.work)
            {
                case work.Talk:
                    WorkTalk(obj, 1);
                    break;
                case work.Pray:
                    Debug.Log("祭拜开始");
                    WorkPlayer(obj, 2);
                    break;
                case work.Watchk:
                    WorkPlayer(obj, 3);
                    break;
                case work.Pick:
                    WorkPlayer(obj, 4);
                    break;
                case work.Dig:
                    WorkPlayer(obj, 5);
                    break;
                case work.week:
                    WorkPlayer(obj, 7);
                    break;
                case work.Chop:
                    WorkPlayer(obj, 6);
                    break;
                case work.Hunt:
                    AttackEnemy(obj, 1);
                    break;
                case work.FightA:
                    AttackEnemy(obj, 2);
                    break;
                case work.FightB:
                    AttackEnemy(obj, 3);
                    break;
                case work.FightC:
                    AttackEnemy(obj, 4);
                    break;
                case work.FightD:
                    AttackEnemy(obj, 5);
                    break;
            }
        }
        else
        {
            RanMove_Player(Place);
        }
    }

    /// <summary>
    /// Enters fight mode; in Fight_Stand PlayerAttack always plays Attack, so the stored code does
    /// not change the animation.
    /// </summary>
    public void AttackEnemy(GameObject obj, int str)
    {
        GetComponent<Animator>().SetBool("Combat", true);//拔枪
        switcher = Switcher.Fight_Stand;
        AddEnemy(obj);
        NumberStr = str;
        isAttack = true;
    }

    /// <summary>
    /// Work mode; a responsive type 3 or 4 target becomes BusyState, so other units whose go field
    /// points at it wander rather than start work on it.
    /// </summary>
    public void WorkPlayer(GameObject obj, int str)
    {

        GetComponent<Animator>().SetBool("Work", true);//拔枪

        switcher = Switcher.Work_Stand;
        AddEnemy(obj);
        if (obj.GetComponent<ObjectControlManager>().type == 3 || obj.GetComponent<ObjectControlManager>().type == 4)
        {
            if (obj.GetComponent<ObjectControlManager>().Response == true)
            {
                obj.GetComponent<ObjectControlManager>().switcher = Switcher.BusyState;
            }
        }


        NumberStr = str;
        isAttack = true;
    }
    /// <summary>
    /// A responsive type 1 or 2 target loses Response, which MotionAttack gives back when the chase
    /// is abandoned; AutomaticPathfinding routes around targets with Response false.
    /// </summary>
    public void WorkTalk(GameObject obj, int str)
    {
        GetComponent<Animator>().SetBool("Work", true);//拔枪

        switcher = Switcher.Work_Stand;
        AddEnemy(obj);

        if (obj.GetComponent<ObjectControlManager>().type == 2 || obj.GetComponent<ObjectControlManager>().type == 1)
        {
            if (obj.GetComponent<ObjectControlManager>().Response == true)
            {
                obj.GetComponent<ObjectControlManager>().Response = false;
            }
        }

        NumberStr = str;
        isAttack = true;
    }
    /// <summary>
    /// 添加交互对象
    /// </summary>
    /// <param name="obj"></param>
    public void AddEnemy(GameObject obj)
    {
        // Keeps Enemy free of duplicates and at most 5 long: the first target is always added,
        // later ones only if new and while fewer than 5 are held. Each accepted target records
        // this object in its AttackTarget list once. Example: with 5 entries a sixth distinct
        // target is ignored.
        if (Enemy.Count <= 0)
        {
            Enemy.Add(obj.gameObject);
            int Number = 0;
            for (int j = 0; j < obj.GetComponent<ObjectControlManager>().AttackTarget.Count; j++)
            {
                if (obj.GetComponent<ObjectControlManager>().AttackTarget[j] == gameObject)
                {
                    Number += 1;
                    break;
                }
            }
            if (Number == 0)
            {
                obj.GetComponent<ObjectControlManager>().AttackTarget.Add(this.gameObject);
            }
        }
        else
        {
            int NumberStr = 0;
            for (int i = 0; i < Enemy.Count; i++)
            {
                Debug.Log(i);
                if (Enemy[i].gameObject == obj.gameObject)
                {
                    NumberStr += 1;
                }
            }
            if (NumberStr == 0 && Enemy.Count < 5)
            {
                Enemy.Add(obj.gameObject);
                int Number = 0;
                for (int j = 0; j < obj.GetComponent<ObjectControlManager>().AttackTarget.Count; j++)
                {
                    if (obj.GetComponent<ObjectControlManager>().AttackTarget[j] == gameObject)
                    {
                        Number += 1;
                        break;
                    }
                }
                if (Number == 0)
                {
                    obj.GetComponent<ObjectControlManager>().AttackTarget.Add(this.gameObject);
                }
            }
        }
    }

    /// <summary>
    /// 玩家的通用攻击番剧
    /// </summary>
    private void PlayerAttack()
    {
        // Does nothing when Enemy is empty. Fight_Stand always plays Attack; otherwise NumberStr
        // picks the trigger, with code 1 also clearing the Work and Combat bools and any code
        // outside 1 to 6 playing week. Speed is zeroed first each time so the walk animation does
        // not play over the action.
        if (Enemy.Count > 0)
        {
            if (switcher == Switcher.Fight_Stand)
            {
                GetComponent<Animator>().SetFloat("Speed", 0);
                GetComponent<Animator>().SetTrigger("Attack");
                return;
            }
            else if (NumberStr == 1)
            {
                GetComponent<Animator>().SetFloat("Speed", 0);
                GetComponent<Animator>().SetBool("Work", false);
                GetComponent<Animator>().SetBool("Combat", false);
                GetComponent<Animator>().SetTrigger("message");
                return;
            }
            else if (NumberStr == 2)
            {
                GetComponent<Animator>().SetFloat("Speed", 0);
                GetComponent<Animator>().SetTrigger("pray");
                return;
            }
            else if (NumberStr == 3)
            {
                GetComponent<Animator>().SetFloat("Speed", 0);
                GetComponent<Animator>().SetTrigger("watchk");
                return;

            }
            else if (NumberStr == 4)
            {
                GetComponent<Animator>().SetFloat("Speed", 0);
                GetComponent<Animator>().SetTrigger("Pick");
                return;
            }
            else if (NumberStr == 5)
            {
                GetComponent<Animator>().SetFloat("Speed", 0);
                GetComponent<Animator>().SetTrigger("Dig");
                return;
            }
            else if (NumberStr == 6)
            {
                GetComponent<Animator>().SetFloat("Speed", 0);
                GetComponent<Animator>().SetTrigger("Attack");
                return;
            }
            else
            {
                GetComponent<Animator>().SetFloat("Speed", 0);
                GetComponent<Animator>().SetTrigger("week");
                return;
            }
        }

    }



    /// <summary>
    /// 对象复位
    /// </summary>
    public void FwPoint()
    {
        // Acts on UiManager.OptForObject, not necessarily this instance. The first saved
        // architecture row whose ID and x, y, z equal that object's Id and BuilPos snaps its
        // parent back to BuilPos; the comparisons use exact float equality, and with no match the
        // object stays where it is.
        for (int i = 0; i < UiManager._Instance.playerdata.PlayerArchitecture.Count; i++)
        {
            if (UiManager._Instance.playerdata.PlayerArchitecture[i].ID == UiManager._Instance.OptForObject.GetComponent<ObjectControlManager>().Id
                 && UiManager._Instance.playerdata.PlayerArchitecture[i].x == UiManager._Instance.OptForObject.GetComponent<ObjectControlManager>().BuilPos.x
                && UiManager._Instance.playerdata.PlayerArchitecture[i].y == UiManager._Instance.OptForObject.GetComponent<ObjectControlManager>().BuilPos.y
                && UiManager._Instance.playerdata.PlayerArchitecture[i].z == UiManager._Instance.OptForObject.GetComponent<ObjectControlManager>().BuilPos.z)
            {
                UiManager._Instance.OptForObject.transform.parent.transform.localPosition=new Vector3(UiManager._Instance.OptForObject.GetComponent<ObjectControlManager>().BuilPos.x
                    , UiManager._Instance.OptForObject.GetComponent<ObjectControlManager>().BuilPos.y, UiManager._Instance.OptForObject.GetComponent<ObjectControlManager>().BuilPos.z);
                return;
            }
        }
    }


    /// <summary>
    /// For each scenery row tied to this Id, spawns Floor(random value between Min and Max) copies
    /// of the Resources asset at path SceneryId as children of this transform; a count of 0 or less
    /// spawns none.
    /// </summary>
    public void Rand_Generate()
    {
        for (int i = 0; i < DataManager._Instance.scenery.Count; i++)
        {
            if (DataManager._Instance.scenery[i].ObjectId == gameObject.transform.GetComponent<ObjectControlManager>().Id)
            {
                float Count = Mathf.Floor(UnityEngine.Random.Range(DataManager._Instance.scenery[i].Min, DataManager._Instance.scenery[i].Max));

                if (Count > 0)
                {
                    for (int j = 0; j < Count; j++)
                    {
                        GameObject go = Instantiate(UnityEngine.Resources.Load(DataManager._Instance.scenery[i].SceneryId), gameObject.transform) as GameObject;

                        // Each copy gets local x and z inside the area minus a 0.2 margin, local y
                        // of the parent's world y plus 2, a random whole-degree yaw from -180 to
                        // 179 and its scale times 0.5 to 0.8. Example: AreaX 1.2 keeps x between
                        // -1.0 and 1.0, before this object's Scale applies.
                        float randX = UnityEngine.Random.Range(-(AreaX - 0.2f), (AreaX - 0.2f));
                        float randZ = UnityEngine.Random.Range(-(AreaY - 0.2f), (AreaY - 0.2f));
                        float scs = UnityEngine.Random.Range(0.5f, 0.8f);

                        Vector3 pos = new Vector3(randX, gameObject.transform.parent.transform.position.y + 2f, randZ);
                        int num = UnityEngine.Random.Range(-180, 180);
                        go.transform.localRotation = Quaternion.Euler(0, (float)num, 0);
                        go.transform.localPosition = pos;

                        go.transform.localScale = go.transform.localScale * scs;
                    }
                }

            }
        }
    }
}
