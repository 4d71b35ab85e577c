/*
 * Drives one wild creature or gatherable plant. Each physics step, a living creature either flees
 * to a computed point, chases and strikes the player, or idles. When Hp reaches zero it runs a
 * one-time death routine with drops and starts a 20-second removal timer. The trigger callbacks
 * and ByAtt decide when the player becomes the target Go: Category 1 runs away through End,
 * Category 2 ignores the player's approach, and other categories attack. BotanyOne spends a
 * plant's harvest count, pays out on the qualifying gather and hands off to DieCancel when the
 * count runs out. Init must run first, because the death and harvest paths read the Toil record it
 * loads into ACC.
 */
using System;
using Newtonsoft.Json;
using UnityEngine;

public class PreyMoveAi : MonoBehaviour
{

    /// <summary>
    /// 独立ID
    /// </summary>
    public int Id;
    /// <summary>
    /// 配置ID类型
    /// </summary>
    public int Type;
    /// <summary>
    /// 类别
    /// </summary>
    public int Category;
    /// <summary>
    /// 生命值
    /// </summary>
    public int Hp = 10;
    /// <summary>
    /// 攻击力
    /// </summary>
    public int Attack = 1;
    /// <summary>
    /// 徘徊速度
    /// </summary>
    public float WalkSpeed;
    /// <summary>
    /// 奔跑速度
    /// </summary>
    public float RunSpeed;
    /// <summary>
    /// 死亡掉落ID 
    /// </summary>
    public int DieDropId;
    //死亡掉落怪物
    public int DieDropNpc;
    /// <summary>
    /// 死亡经验
    /// </summary>
    public int DieExp;
    /// <summary>
    /// 名字
    /// </summary>
    public int Name;
    /// <summary>
    /// 形态 0 正常  1 死亡
    /// </summary>
    public int Form;
    /// <summary>
    ///植物？
    /// </summary>
    public bool PlantKind;

    /// <summary>
    /// Guards HpInsufficient so the death routine fires on only one physics step; both FixedUpdate
    /// and HpInsufficient clear it.
    /// </summary>
    private bool isTrue = true;

    /// <summary>
    /// Set when an attack starts or death begins; while true, PreyAtt will not chase a player who
    /// is out of reach, and only OutBusy clears it.
    /// </summary>
    private bool isBusy;

    /// <summary>
    /// Current target, normally the player object. FindEnd, PreyAtt and SubtractHp read its
    /// transform, so wherever the code drops aggro it clears Go and isAtt together.
    /// </summary>
    public GameObject Go;
    /// <summary>
    /// 是否开始攻击 仇恨
    /// </summary>
    public bool isAtt;
    /// <summary>
    /// 采集次数
    /// </summary>
    public int TimesNumber;
    /// <summary>
    /// 消耗道具
    /// </summary>
    public int PropId;
    /// <summary>
    /// 消耗体力
    /// </summary>
    public int CostEp;
    /// <summary>
    /// 技能等级
    /// </summary>
    public int TalentLv;
    ///采集行为
    public int ToilId;
    /// 消耗道具必须持有道具
    public int ToolId;
    /// 消耗道具数量
    public int PropQTY;

    /// <summary>
    /// 反跑真实终点
    /// </summary>
    private Vector3 End;


    private CharacterController Cc;

    /// <summary>
    /// Seconds left before Destroy. It only counts down once HpInsufficient sets Over, so a dead
    /// creature stays in the scene for 20 seconds of physics steps.
    /// </summary>
    private float OverTime = 20;
    private bool Over;

    public int Number;
    /// <summary>
    /// When positive at death, MapResN.ResN is called once and this is reset to 0.
    /// </summary>
    public int ResNum;

    public int getintid;

    /// <summary>
    /// While ToilFalse, BotanyOne refuses every gather; BotanyOne sets it after each rewarded
    /// gather.
    /// </summary>
    public Toilstate toilstate;
    /// <summary>
    /// 动作信息【数据信息】
    /// </summary>
    private Toil ACC;

    /// <summary>
    /// Loads the Toil record for ToilId into ACC and copies its counts and costs into the public
    /// fields. TimesNumber becomes the harvest count that BotanyOne decrements: 0 refuses gathering
    /// and a negative value is never counted down.
    /// </summary>
    public void Init()
    {
        ACC = Tools.PlayerToil(ToilId);
        TimesNumber = ACC.Num;
        PropId = ACC.PropId;
        ToolId = ACC.ToolId;
        CostEp = ACC.CostEp;
        TalentLv = ACC.Study;
        PropQTY = ACC.PropQTY;
    }


    /// <summary>
    /// Per-physics-step state machine. The removal countdown at the end sits outside the Form
    /// check, so it keeps running after death.
    /// </summary>
    private void FixedUpdate()
    {
        if (Form == 0)
        {
            // The first step with Hp at or below zero switches Form to 1, which shuts off every
            // alive branch, both trigger callbacks and ByAtt, and moves the object to layer 22.
            if (Hp <= 0)
            {
                Form = 1;
                this.gameObject.layer = 22;
                if (isTrue)
                {
                    HpInsufficient();
                }
                isTrue = false;
            }
            else
            {
                if (isAtt)
                {
                    // Category 1 runs for End and calms down within 0.1 units of it. PreyFlee
                    // moves in all three axes, so the creature also settles to End's height of 2.
                    // For example, RunSpeed 4 with a 0.02 s step moves 0.08 units, so a 5-unit End
                    // takes about 63 steps.
                    if (Category == 1)
                    {
                        PreyFlee();
                        if (Vector3.Distance(this.transform.position, End) < 0.1f)
                        {
                            Go = null;
                            this.isAtt = false;
                            this.gameObject.GetComponent<Animator>().SetFloat("Speed", 0);
                        }
                    }
                    else
                    {
                        // Any other category pursues Go; a destroyed or cleared target ends the
                        // aggro before PreyAtt would read its transform.
                        if (Go == null)
                        {
                            this.isAtt = false;
                            return;
                        }
                        PreyAtt(Go);
                        // Once the player's saved Hp drops below 1, the creature stops pursuing
                        // and goes idle. This reads the archive, not the Hp on PlayerMoveAi.
                        if (UiManager._Instance.playerdata.AcctonArchive[0].Hp < 1)
                        {
                            this.Go = null;
                            this.isAtt = false;
                            this.gameObject.GetComponent<Animator>().SetFloat("Speed", 0);
                        }
                    }
                }
                else
                {
                    this.gameObject.GetComponent<Animator>().SetFloat("Speed", 0);
                }
            }
        }
        // Over is only set by HpInsufficient; with the default 20 seconds and a 0.02 s step,
        // Destroy happens after about 1000 steps.
        if (Over)
        {
            OverTime -= Time.fixedDeltaTime;
            if (OverTime <= 0)
            {
                Destroy(gameObject);
            }
        }
    }

    /// <summary>
    /// 进入触发函数
    /// </summary>
    /// <param name="other"></param>
    void OnTriggerEnter(Collider other)
    {
        //Go为目标
        if (this.Form == 0)
        {
            // Reacts to the Role tag only while both this creature's Hp and the player's saved Hp
            // are above zero.
            if (other.tag == "Role" && Hp>0 && UiManager._Instance.playerdata.AcctonArchive[0].Hp>0)
            {
                // Category 1 notices the player once per flight (the isAtt guard), picks End away
                // from the player and starts running. A crouching player is noticed only when
                // SectorDetect.UmbrellaAttact with 60 and 3 passes, and that case also calls
                // MainPanelctrl.Skill.
                if (Category == 1)
                {
                    if (other.GetComponent<PlayerMoveAi>().switcher == Switch.Crouch)
                    {
                        if (SectorDetect.UmbrellaAttact(transform, other.transform, 60, 3) && !isAtt)
                        {
                            Go = other.gameObject;
                            UiManager._Instance.MainPanelManager.MainPanelctrl.Skill();
                            FindEnd();
                            isAtt = true;
                        }
                    }
                    else if(!isAtt)
                    {
                        this.Go = other.gameObject;
                        FindEnd();
                        isAtt = true;
                    }     
                }
                else if (Category == 2)
                {

                }
                else
                {
                    // Attacking categories take the player as target the same way, but without the
                    // isAtt guard, so a repeat contact just reassigns Go; no flee point is
                    // computed.
                    if (other.GetComponent<PlayerMoveAi>().switcher == Switch.Crouch)
                    {
                        if (SectorDetect.UmbrellaAttact(transform, other.transform, 60, 3))
                        {
                            Go = other.gameObject;
                            UiManager._Instance.MainPanelManager.MainPanelctrl.Skill();
                            isAtt = true;
                        }
                    }
                    else
                    {
                        this.Go = other.gameObject;
                        isAtt = true;
                    }
                }
            }
            else if (other.tag == "CJZD" && Hp > 0 && UiManager._Instance.playerdata.AcctonArchive[0].Hp > 0)
            {
                // Touching a CJZD-tagged collider only picks a new End 5 units to the creature's
                // right and turns toward it; isAtt is left as it is.
                FindOther(other.gameObject);
            }
        }
    }

    /// <summary>
    /// Repeats the Role branch of OnTriggerEnter on every physics step of overlap, so a crouching
    /// player who stays inside is noticed as soon as the sector check passes. The CJZD branch is
    /// not repeated here.
    /// </summary>
    private void OnTriggerStay(Collider other)
    {
        //Go为目标
        if (this.Form == 0)
        {
            if (other.tag == "Role" && Hp > 0 && UiManager._Instance.playerdata.AcctonArchive[0].Hp > 0)
            {
                if (Category == 1)
                {
                    if (other.GetComponent<PlayerMoveAi>().switcher == Switch.Crouch)
                    {
                        if (SectorDetect.UmbrellaAttact(transform, other.transform, 60, 3) && !isAtt)
                        {
                           
                            Go = other.gameObject;
                            UiManager._Instance.MainPanelManager.MainPanelctrl.Skill();
                            FindEnd();
                            isAtt = true;
                        }
                    }
                    else if (!isAtt)
                    {
                        this.Go = other.gameObject;
                        FindEnd();
                        isAtt = true;
                    }
                }
                else if (Category == 2)
                {

                }
                else
                {
                    // For attacking categories this runs on every step the check passes, so
                    // MainPanelctrl.Skill is called repeatedly while a crouching player stays in
                    // view.
                    if (other.GetComponent<PlayerMoveAi>().switcher == Switch.Crouch)
                    {
                        if (SectorDetect.UmbrellaAttact(transform, other.transform, 60, 3))
                        {
                            Go = other.gameObject;
                            UiManager._Instance.MainPanelManager.MainPanelctrl.Skill();
                            isAtt = true;
                        }
                    }
                    else
                    {
                        this.Go = other.gameObject;
                        isAtt = true;
                    }
                }
            }
        }
    }

    /// <summary>
    /// 自卫
    /// </summary>
    /// <param name="other"></param>
    public void ByAtt(GameObject other)
    {
        // Called with the attacker when this creature is hit. Unlike the trigger paths, it ignores
        // crouching and the sector check and does not test this creature's Hp. Category 1 starts
        // fleeing if it is not already; every other category, including 2, turns on the attacker.
        if (this.Form == 0)
        {
            if (other.tag == "Role" &&  UiManager._Instance.playerdata.AcctonArchive[0].Hp > 0)
            {
                if (Category == 1)
                {
                    if (!isAtt)
                    {
                        this.Go = other.gameObject;
                        FindEnd();
                        isAtt = true;
                    }
                }
                else
                {
                    this.Go = other.gameObject;
                    isAtt = true;
                }
            }
        }
    }

    /// <summary>
    /// 逃跑
    /// </summary>
    public void PreyFlee()
    {
        // Faces End, sets the flee animation parameters and moves at RunSpeed units per second;
        // when called from FixedUpdate, Time.deltaTime equals the fixed step.
        this.gameObject.transform.LookAt(End);
        this.gameObject.GetComponent<Animator>().SetBool("isAtt", true);
        this.gameObject.GetComponent<Animator>().SetFloat("Speed", RunSpeed);
        this.transform.position = Vector3.MoveTowards(this.transform.position, End, RunSpeed * Time.deltaTime);
    }

    /// <summary>
    /// 撤退寻找 前方
    /// </summary>
    public void FindOther(GameObject ZD)
    {
        // Builds End 5 units along the creature's flattened right vector at height 2. For example,
        // a creature at (10,0,10) facing +z has right = +x, so End becomes (15,2,10).
        Vector3 direction = new Vector3(this.transform.right.x,0,this.transform.right.z);
        direction = direction.normalized * 5;
        End = new Vector3(this.transform.position.x + direction.x,2, this.transform.position.z + direction.z);
        this.gameObject.transform.LookAt(End);
    }

    public void FindLeave(GameObject ZD)
    {
        // Picks End diagonally away from ZD, moving 5 units on both x and z (about 7.07 in all).
        // For example, self at (10,0,5) and ZD at (12,0,3) take the x-5, z+5 case, giving End
        // (5,2,10). A tie on an axis falls to the else side.
        Vector3 judge = this.transform.position;
        if (ZD.gameObject.transform.position.x > this.transform.position.x)
        {
            if (ZD.gameObject.transform.position.z > this.transform.position.z)
            {
                judge = new Vector3(judge.x - 5, judge.y, judge.z - 5);
            }
            else
            {
                judge = new Vector3(judge.x - 5, judge.y, judge.z + 5);
            }
        }
        else
        {
            if (ZD.gameObject.transform.position.z > this.transform.position.z)
            {
                judge = new Vector3(judge.x + 5, judge.y, judge.z - 5);
            }
            else
            {
                judge = new Vector3(judge.x + 5, judge.y, judge.z + 5);
            }
        }

        End = new Vector3(judge.x,2,judge.z) ;

        this.gameObject.transform.LookAt(End);
    }

    /// <summary>
    /// 到攻击对象朝向
    /// </summary>
    public void FindOBJ()
    {
        // Turns to face Go at a fixed height of 2 rather than Go's own height, and returns quietly
        // when there is no target.
        if (Go == null)
            return;
        Vector3 direction = new Vector3(Go.transform.position.x, 2, Go.transform.position.z);
        this.gameObject.transform.LookAt(direction);
    }

    public void FindEnd()
    {
        // Sets End 5 units directly away from Go, so Go must be set. The offset is normalized in
        // 3D before y is replaced: self (0,0,0) and Go (3,0,4) give End (-3,2,-4), but a height
        // difference shortens the horizontal distance.
        Vector3 direction = this.transform.position - Go.transform.position;
        direction = direction.normalized * 5;
        End = new Vector3(this.transform.position.x + direction.x, 2, this.transform.position.z + direction.z);
        this.gameObject.transform.LookAt(End);
    }

    /// <summary>
    /// 攻击
    /// </summary>
    public void PreyAtt(GameObject Go)
    {
        // Within 2 units the creature stands still, fires the Attack trigger and marks itself
        // busy. Player Hp is not changed here; SubtractHp does that and rechecks the same 2-unit
        // range. The parameter Go hides the field of the same name.
        if (Vector3.Distance(this.transform.position, Go.transform.position) < 2)
        {
            //攻击
            this.gameObject.transform.LookAt(Go.gameObject.transform);
            isBusy = true;
            this.gameObject.GetComponent<Animator>().SetFloat("Speed", 0);
            this.gameObject.GetComponent<Animator>().SetTrigger("Attack");
            this.gameObject.GetComponent<Animator>().SetBool("Combat", true);
        }
        else
        {
            // Chasing waits for isBusy to clear, so once an attack has started the creature holds
            // position until OutBusy runs.
            if (!isBusy)
            {
                //追着跑
                this.gameObject.transform.LookAt(Go.gameObject.transform);
                this.gameObject.GetComponent<Animator>().SetFloat("Speed", RunSpeed);
                this.gameObject.GetComponent<Animator>().SetBool("Combat", true);
                this.transform.position = Vector3.MoveTowards(this.transform.position, Go.transform.position, RunSpeed * Time.fixedDeltaTime);
            }
        }
    }

    /// <summary>
    /// 状态之进入僵直函数
    /// </summary>
    private void InBusy()
    {
        isBusy = true;
    }
    /// <summary>
    /// 状态之解除僵直函数
    /// </summary>
    private void OutBusy()
    {
        isBusy = false;
    }


    private void OutAtt()
    {

    }

    private void AttNumUp()
    {
    }

    public void GuideR()
    {
        // Invoked by name with a 0.5 s delay after a guide step completes, so renaming it breaks
        // those Invoke calls without a compile error.
        UiManager._Instance.MainPanelManager.MainPanelctrl.DiaryR();
    }

    /// <summary>
    /// 采集逻辑
    /// </summary>
    public void BotanyOne()
    {
        // Only plants are gathered, and each call is one gather. TimesNumber 0 or a ToilFalse
        // state refuses. A negative count rewards every accepted call without counting down. A
        // positive count charges stamina and items on every call but pays out only on the last
        // one. For example, starting at 3, calls one and two only charge; call three rewards, sets
        // ToilFalse, brings the count to 0 and lets DieCancel act.
        if (PlantKind)
        {
            if (TimesNumber==0 || toilstate == Toilstate.ToilFalse)
            {
                //徘徊也没啥用
                Debug.Log("它需要一段时间生长出来");
                return;
            }

            // With a negative count, each rewarded gather sets ToilFalse, so the next call is
            // refused until toilstate is set back.
            if (TimesNumber < 0)
            {
                // Volume follows the player's saved Sound setting, and the object must carry an
                // AudioSource.
                AudioSource audioSource = this.gameObject.transform.GetComponent<AudioSource>();
                audioSource.volume = UiManager._Instance.playerdata.AcctonArchive[0].Sound;
                audioSource.Play();
                toilstate = Toilstate.ToilFalse;
                Tools.PlayerDeductEp(CostEp);
                Tools.PlayerCosProp(PropId, PropQTY);
                if (ACC.BuffId > 0)
                {
                    PlayerBuff playerBuff = new PlayerBuff();
                    playerBuff.Id = ACC.BuffId;
                    UiManager._Instance.playerdata.PlayerBuff.Add(playerBuff);
                }
                if (ACC.Gold>0)
                {
                    UiManager._Instance.playerdata.AcctonArchive[0].Gold += ACC.Gold;
                    Tools.HinGoldPanel(Tools.StrHin(106) + "+" + ACC.Gold);
                }
                // Experience is added only below MaxLV, and PlayerIncreaseExp runs only after such
                // an award.
                if (ACC.Exp >0 && UiManager._Instance.playerdata.AcctonArchive[0].LV < UiManager._Instance.playerdata.AcctonArchive[0].MaxLV)
                {
                    UiManager._Instance.playerdata.AcctonArchive[0].Exp += ACC.Exp;
                    Tools.HinExpPanel(Tools.StrHin(107) + "+" + ACC.Exp);
                    Tools.PlayerIncreaseExp();
                }

                //掉落怪
           
                if (ACC.DropNpc != 0)
                {
                    // Every dropnpc row whose Id matches rolls on its own. Random.Range(0, 10000)
                    // yields 0 to 9999, so Ratio 2500 spawns in 2500 of 10000 cases (25%) and
                    // Ratio 10000 always spawns.
                    for (int i = 0; i < DataManager._Instance.dropnpc.Count; i++)
                    {
                        if (DataManager._Instance.dropnpc[i].Id == ACC.DropNpc)
                        {
                            int num = UnityEngine.Random.Range(0, 10000);
                            if (DataManager._Instance.dropnpc[i].Ratio > num)
                            {
                                //生成一个怪物
                                GameObject gameObject = Tools.GenerateTWO(0, DataManager._Instance.dropnpc[i].NpcId, this.gameObject.transform.position, 0, 0, 0, null, null, null, 0);
                                // The spawned creature is placed on this object, has its
                                // BoxCollider disabled and gets a DropEnemy whose go points back
                                // here.
                                gameObject.transform.position = this.gameObject.transform.position;
                                gameObject.transform.GetComponent<BoxCollider>().enabled = false;
                                gameObject.AddComponent<DropEnemy>();
                                gameObject.GetComponent<DropEnemy>().go = this.gameObject;
                            }
                        }
                    }
                }

                if (ACC.DropId != 0)
                {
                    // DropOutTWO receives the row index i, not the Id, and a null result only
                    // logs.
                    for (int i = 0; i < DataManager._Instance.drop.Count; i++)
                    {
                        if (DataManager._Instance.drop[i].Id == ACC.DropId)
                        {
                            //随机道具ID
                            Product product = Tools.DropOutTWO(i);
                            if (product == null)
                            {
                                Debug.Log("掉落物品不存在！");
                            }
                            else
                            {
                                //生成一个道具 
                                Tools.PlayerGatherTWO(product.PropId, product.Amount);
                            }
                        }
                    }
                }

                // Tutorial progress: only the guide row for the current GuideId is examined, and
                // the loop stops there even when that row targets another object. A Type 1 row
                // whose ObjId equals this Id counts one gather. Reaching Par resets the counter,
                // advances GuideId by one and schedules GuideR; for example, Par 3 needs three
                // matching gathers.
                for (int i = 0; i < DataManager._Instance.guide.Count; i++)
                {
                    if (DataManager._Instance.guide[i].Id == UiManager._Instance.playerdata.AcctonArchive[0].GuideId)
                    {
                        if (DataManager._Instance.guide[i].Type == 1 && Id == DataManager._Instance.guide[i].ObjId)
                        {
                            UiManager._Instance.playerdata.AcctonArchive[0].GuidePar += 1;
                            UiManager._Instance.MainPanelManager.MainPanelctrl.DiaryR();
                            if (UiManager._Instance.playerdata.AcctonArchive[0].GuidePar >= DataManager._Instance.guide[i].Par)
                            {
                                Tools.HinPanel(Tools.StrHin(619));
                                UiManager._Instance.playerdata.AcctonArchive[0].GuidePar = 0;
                                UiManager._Instance.playerdata.AcctonArchive[0].GuideId += 1;
                                Invoke("GuideR", 0.5f);
                            }
                        }
                        break;
                    }
                }
            }
            else
            {
                // At least two gathers remain (TimesNumber 3 gives 2 > 0), so this gather only
                // charges and pays nothing.
                if ((TimesNumber - 1) > 0)
                {
                    AudioSource audioSource = this.gameObject.transform.GetComponent<AudioSource>();
                    audioSource.volume = UiManager._Instance.playerdata.AcctonArchive[0].Sound;
                    audioSource.Play();
                    Tools.PlayerDeductEp(CostEp);
                    Tools.PlayerCosProp(PropId, PropQTY);
                }
                else
                {

                    // TimesNumber is 1 here, so this is the final counted gather and the only one
                    // on this path that pays out.
                    AudioSource audioSource = this.gameObject.transform.GetComponent<AudioSource>();
                    audioSource.volume = UiManager._Instance.playerdata.AcctonArchive[0].Sound;
                    audioSource.Play();
                    //徘徊停止--需要一段时间再生长
                    toilstate = Toilstate.ToilFalse;
                    Tools.PlayerDeductEp(CostEp);
                    Tools.PlayerCosProp(PropId, PropQTY);
                    //buffID加给角色
                    if (ACC.BuffId > 0)
                    {
                        PlayerBuff playerBuff = new PlayerBuff();
                        playerBuff.Id = ACC.BuffId;
                        UiManager._Instance.playerdata.PlayerBuff.Add(playerBuff);
                    }
                    //逻辑与上面相同
                    if (ACC.Gold > 0)
                    {
                        UiManager._Instance.playerdata.AcctonArchive[0].Gold += ACC.Gold;
                        Tools.HinGoldPanel(Tools.StrHin(106) + "+" + ACC.Gold);
                    }
                    if (ACC.Exp > 0 && UiManager._Instance.playerdata.AcctonArchive[0].LV < UiManager._Instance.playerdata.AcctonArchive[0].MaxLV)
                    {
                        UiManager._Instance.playerdata.AcctonArchive[0].Exp += ACC.Exp;
                        Tools.HinExpPanel(Tools.StrHin(107) + "+" + ACC.Exp);
                        Tools.PlayerIncreaseExp();
                    }

                    if (ACC.DropNpc != 0)
                    {
                        for (int i = 0; i < DataManager._Instance.dropnpc.Count; i++)
                        {
                            if (DataManager._Instance.dropnpc[i].Id == ACC.DropNpc)
                            {
                                int num = UnityEngine.Random.Range(0, 10000);
                                if (DataManager._Instance.dropnpc[i].Ratio > num)
                                {
                                    //生成一个怪物
                                    GameObject gameObject = Tools.GenerateTWO(0, DataManager._Instance.dropnpc[i].NpcId, this.gameObject.transform.position, 0, 0, 0, null, null, null, 0);
                                    gameObject.transform.position = this.gameObject.transform.position;
                                    gameObject.transform.GetComponent<BoxCollider>().enabled = false;
                                    gameObject.AddComponent<DropEnemy>();
                                    gameObject.GetComponent<DropEnemy>().go = this.gameObject;
                                }
                            }
                        }
                    }

                    if (ACC.DropId != 0)
                    {
                        for (int i = 0; i < DataManager._Instance.drop.Count; i++)
                        {
                            if (DataManager._Instance.drop[i].Id == ACC.DropId)
                            {
                                //随机道具ID
                                Product product = Tools.DropOutTWO(i);
                                if (product == null)
                                {
                                    Debug.Log("掉落物品不存在！");
                                }
                                else
                                {
                                    //生成一个道具 
                                    Tools.PlayerGatherTWO(product.PropId, product.Amount);
                                }
                            }
                        }
                    }

                    for (int i = 0; i < DataManager._Instance.guide.Count; i++)
                    {
                        if (DataManager._Instance.guide[i].Id == UiManager._Instance.playerdata.AcctonArchive[0].GuideId)
                        {
                            if (DataManager._Instance.guide[i].Type == 1 && Id == DataManager._Instance.guide[i].ObjId)
                            {
                                UiManager._Instance.playerdata.AcctonArchive[0].GuidePar += 1;
                                UiManager._Instance.MainPanelManager.MainPanelctrl.DiaryR();
                                if (UiManager._Instance.playerdata.AcctonArchive[0].GuidePar >= DataManager._Instance.guide[i].Par)
                                {
                                    Tools.HinPanel(Tools.StrHin(619));
                                    UiManager._Instance.playerdata.AcctonArchive[0].GuidePar = 0;
                                    UiManager._Instance.playerdata.AcctonArchive[0].GuideId += 1;
                                    Invoke("GuideR", 0.5f);
                                }
                            }
                            break;
                        }
                    }
                }
                // The decrement follows the payout and precedes DieCancel, which acts only when
                // the count has reached 0.
                TimesNumber--;
                DieCancel();
            }
        }
    }
    public void DieCancel()
    {
        // Acts only on an exhausted plant; any other TimesNumber, or a Del value other than 0 or
        // 1, does nothing. Del 0 destroys the object, while Del 1 keeps it in the scene playing a
        // death animation.
        if (ACC.Del == 0 && TimesNumber == 0)
        {
            // Each active task (State 1) whose config NpcId equals the Id of the PreyMoveAi on the
            // player's go gains one; for example, NpcNum 3 with Number 2 becomes 3 and State 2.
            // The player's go must still point at a PreyMoveAi here, which is why it is cleared
            // only after this loop.
            for (int i = 0; i < UiManager._Instance.playerdata.PlayrTask.Count; i++)
            {
                if (UiManager._Instance.playerdata.PlayrTask[i].State == 1)
                {
                    for (int j = 0; j < DataManager._Instance.task.Count; j++)
                    {
                        if (DataManager._Instance.task[j].Id == UiManager._Instance.playerdata.PlayrTask[i].Id
                            && DataManager._Instance.task[j].NpcId == UiManager._Instance.player.transform.GetComponent<PlayerMoveAi>().go.GetComponent<PreyMoveAi>().Id)
                        {
                            UiManager._Instance.playerdata.PlayrTask[i].Number += 1;
                            if (UiManager._Instance.playerdata.PlayrTask[i].Number >= DataManager._Instance.task[j].NpcNum)
                            {
                                UiManager._Instance.playerdata.PlayrTask[i].State = 2;
                            }
                        }
                    }
                }

            }

            // Releases the player's selection, resets the panel and re-enables the parent's
            // BoxCollider. Destroy takes effect at the end of the frame, after FindEBt has run.
            UiManager._Instance.player.transform.GetComponent<PlayerMoveAi>().go = null;
            this.gameObject.layer = 30;
            UiManager._Instance.MainPanelManager.MainPanelctrl.Opt = 0;
            UiManager._Instance.MainPanelManager.MainPanelctrl.Refresh();
            this.gameObject.transform.parent.transform.GetComponent<BoxCollider>().enabled = true;
            UiManager._Instance.player.transform.GetComponent<PlayerMoveAi>().FindEBt();
            Destroy(this.gameObject);
        }
        else if (TimesNumber == 0 && ACC.Del == 1)
        {
            UiManager._Instance.player.transform.GetComponent<PlayerMoveAi>().go = null;
            UiManager._Instance.MainPanelManager.MainPanelctrl.Opt = 0;
            UiManager._Instance.MainPanelManager.MainPanelctrl.Refresh();
            // The death animation plays on this Animator for Type 9 with Category 4, on the first
            // child's Animator in every other case, and is skipped for Type 8.
            if (Type == 9 && Category == 4)
            {
                this.gameObject.transform.GetComponent<Animator>().SetBool("Die", true);
            }
            else if (Type !=8)
            {
                this.gameObject.transform.GetChild(0).transform.GetComponent<Animator>().SetBool("Die", true);
            }
            this.gameObject.layer = 30;
            UiManager._Instance.player.transform.GetComponent<PlayerMoveAi>().FindEBt();
        }
    }

    /// <summary>
    /// 扣除玩家HP
    /// </summary>
    public void SubtractHp()
    {
        // Applies one hit of Attack to the player. It does nothing without a target, beyond 2
        // units, or when the saved Hp is already below 1. When isSleepNow is set,
        // SleepPanelctrl.Sleep is called before the Hp check.
        if (Go == null)
            return;
        //途中掐死
        if (Vector3.Distance(this.transform.position, Go.transform.position) > 2f)
            return; 
        if (UiManager._Instance.isSleepNow)
        {
            UiManager._Instance.SleepPanelManager.SleepPanelctrl.Sleep();
        }
        if (UiManager._Instance.playerdata.AcctonArchive[0].Hp < 1)
            return;
        // Hp lives in two places, the PlayerMoveAi component and the saved archive; both drop by
        // Attack so they stay in step.
        Go.GetComponent<PlayerMoveAi>().Hp -= Attack;
        UiManager._Instance.playerdata.AcctonArchive[0].Hp -= Attack;
        UiManager._Instance.MainPanelManager.MainPanelctrl.Refresh();
        Tools.SubtractHp(Go.transform.position, Attack, 1);
        Tools.Dieing();
    }

    /// <summary>
    /// 生命不足
    /// </summary>
    public void HpInsufficient()
    {
        // One-time death routine, reached from FixedUpdate on the first step at zero Hp. isBusy
        // stops any chase, and a Toil with Num 0 loses its tag.
        this.isBusy = true;
        if (ACC.Num == 0)
        {
            this.gameObject.tag = "Untagged";
        }
        this.gameObject.GetComponent<Animator>().SetTrigger("Die");
        this.gameObject.GetComponent<Animator>().SetBool("isDel", true);
        this.gameObject.GetComponent<Animator>().SetFloat("Speed", 0);
        // A child named Jsy must exist: Transform.Find returns null otherwise, and .gameObject
        // would throw.
        Destroy(gameObject.transform.Find("Jsy").gameObject);

        DieDrop();
        // Children named ND are destroyed by index. Destroy is deferred to the end of the frame,
        // so childCount and the indexes stay valid during the loop.
        for (int i = 0; i < this.gameObject.transform.childCount; i++)
        {
            if (this.gameObject.transform.GetChild(i).name == "ND")
            {
                Destroy(this.gameObject.transform.GetChild(i).gameObject);
            }
        }
        Go = null;
        Over = true;
        isTrue = false;
        // ResN runs at most once because ResNum is reset, and the object must carry a MapResN.
        if (ResNum > 0)
        {
            this.gameObject.GetComponent<MapResN>().ResN();
            ResNum = 0;
        }
    }

    /// <summary>
    /// 死亡掉落
    /// </summary>
    public void DieDrop()
    {
        //经验
        for (int i = 0; i < DataManager._Instance.Curret.AcctonData.Count; i++)
        {
            // Kill experience goes to the account in Curret.AcctonData whose Id equals
            // AcctonDataId, not through UiManager's playerdata, and only below MaxLV. The search
            // stops at the first match.
            if (DataManager._Instance.Curret.AcctonData[i].Id == DataManager._Instance.Curret.AcctonDataId)
            {
                if (DieExp > 0 && DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].LV < DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].MaxLV)
                {
                    DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].Exp += DieExp;
                    Tools.HinExpPanel(Tools.StrHin(107) + "+" + DieExp);
                }
                break;
            }
        }
        Tools.PlayerIncreaseExp();
        //掉落怪
        if (DieDropNpc > 0)
        {
            // The same 0 to 9999 roll as in BotanyOne, checked against each matching row's Ratio.
            for (int i = 0; i < DataManager._Instance.dropnpc.Count; i++)
            {
                if (DataManager._Instance.dropnpc[i].Id == DieDropNpc)
                {
                    int num = UnityEngine.Random.Range(0, 10000);
                    if (DataManager._Instance.dropnpc[i].Ratio > num)
                    {
                        //生成一个怪物
                        GameObject gameObject = Tools.GenerateTWO(0, DataManager._Instance.dropnpc[i].NpcId, this.gameObject.transform.position, 0, 0, 0, null, null, null, 0);
                        gameObject.transform.position = this.gameObject.transform.position;
                        gameObject.transform.GetComponent<BoxCollider>().enabled = false;
                        gameObject.AddComponent<DropEnemy>();
                        gameObject.GetComponent<DropEnemy>().go = this.gameObject;
                    }
                }
            }
        }

        if (DieDropId > 0)
        {
            // Each matching drop row yields one DropOutTWO result by index; a null product is
            // skipped silently.
            for (int i = 0; i < DataManager._Instance.drop.Count; i++)
            {
                if (DataManager._Instance.drop[i].Id == DieDropId)
                {
                    //随机道具ID
                    Product product = Tools.DropOutTWO(i);
                    if (product != null)
                    {
                        //生成一个道具 
                        Tools.PlayerGatherTWO(product.PropId, product.Amount);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 后退
    /// </summary>
    public void AttRepel()
    {
        //玩家位置->野怪  x 向量 0.2f
        Vector3 direction = this.transform.position - UiManager._Instance.player.gameObject.transform.position;
        // Pushes the creature 0.2 units away from the player. The direction is normalized in 3D
        // and y is then discarded, so a height gap shortens the push: player (0,0,0) and creature
        // (3,5,4) give about 0.085 on x and 0.113 on z, roughly 0.14 units.
        direction = direction.normalized * 0.2f;
        this.transform.position = new Vector3(this.transform.position.x + direction.x, this.transform.position.y, this.transform.position.z + direction.z);
    }

}
