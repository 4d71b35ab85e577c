/*
 * Drives one enemy. FixedUpdate first checks for death; otherwise it chases and attacks a target
 * handed to it by the trigger callbacks or by ByAtt, and after death it counts down before
 * removing the object. A crouching player is only noticed inside a 60-degree sector within
 * distance 3, and noticing one calls the main panel's Skill. SubtractHp applies damage to both the
 * player's PlayerMoveAi Hp and the saved Hp in UiManager._Instance.playerdata.AcctonArchive[0],
 * which every check here reads.
 */
using UnityEngine;

public class EnemyMoveAi : MonoBehaviour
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
    /// 名字
    /// </summary>
    public int Name;
    /// <summary>
    /// 生命值
    /// </summary>
    public int Hp = 10;
    /// <summary>
    /// 攻击力
    /// </summary>
    public int Attack = 1;
    /// <summary>
    /// 奔跑速度
    /// </summary>
    public float RunSpeed;
    /// <summary>
    /// 徘徊速度
    /// </summary>
    public float WalkSpeed;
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
    /// When this is positive at death, MapResN.ResN is called once and ResNum is set to 0.
    /// </summary>
    public int ResNum;
    /// <summary>
    /// 形态 0 正常  1 死亡
    /// </summary>
    public int Form;
    //追击的目标
    public GameObject Go;
    /// <summary>
    /// True while chasing Go; FindRole ignores new colliders while this is set.
    /// </summary>
    public bool isAtt;
    /// <summary>
    /// Blocks running while set; it is set when the enemy comes within attack range and again at
    /// death, and is cleared only by OutBusy.
    /// </summary>
    private bool isBusy;
    /// <summary>
    /// Seconds the body remains after death; FixedUpdate counts it down once Over is set.
    /// </summary>
    private float OverTime = 20;
    private bool Over;

    private void FixedUpdate()
    {
        // Only a living enemy (Form 0) acts. The Hp check comes first, so an enemy at Hp 0 dies in
        // that step instead of attacking.
        if (Form == 0)
        {
            if (Hp <= 0)
            {
                Form = 1;
                this.gameObject.layer = 22;
                HpInsufficient();
            }
            else if (isAtt)
            {
                // The chase stops when the target is gone or the player's saved Hp falls below 1,
                // and Speed 0 stops the run animation.
                if (Go == null || UiManager._Instance.playerdata.AcctonArchive[0].Hp < 1)
                {
                    Go = null;
                    isAtt = false;
                    this.gameObject.GetComponent<Animator>().SetFloat("Speed", 0);
                }
                else
                {
                    EnemyAtt();
                }
            }
        }
        // This runs whatever Form is, so the countdown continues after death: with OverTime 20 and
        // fixedDeltaTime 0.02, about 1000 fixed steps pass before Destroy.
        if (Over)
        {
            OverTime -= Time.fixedDeltaTime;
            if (OverTime <= 0)
            {
                Destroy(gameObject);
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        FindRole(other);
    }

    private void OnTriggerStay(Collider other)
    {
        FindRole(other);
    }

    /// <summary>
    /// The player coming near is hunted; a crouching one only inside the 60° cone, 3 away.
    /// </summary>
    private void FindRole(Collider other)
    {
        // Both trigger callbacks land here. The tag check comes before GetComponent<PlayerMoveAi>,
        // so only a Role collider is asked for that component.
        if (Form != 0 || isAtt || other.tag != "Role" || Hp <= 0 || UiManager._Instance.playerdata.AcctonArchive[0].Hp <= 0)
            return;
        if (other.GetComponent<PlayerMoveAi>().switcher == Switch.Crouch)
        {
            if (!SectorDetect.UmbrellaAttact(transform, other.transform, 60, 3))
                return;
            UiManager._Instance.MainPanelManager.MainPanelctrl.Skill();
        }
        ByAtt(other.gameObject);
    }

    /// <summary>
    /// 自卫
    /// </summary>
    public void ByAtt(GameObject other)
    {
        // Unlike FindRole, this ignores isAtt and the enemy's own Hp, so a hit while already
        // chasing switches Go to the new Role object.
        if (Form == 0 && other.tag == "Role" && UiManager._Instance.playerdata.AcctonArchive[0].Hp > 0)
        {
            Go = other;
            isAtt = true;
        }
    }

    /// <summary>
    /// 追击与攻击
    /// </summary>
    private void EnemyAtt()
    {
        this.gameObject.transform.LookAt(Go.transform);
        this.gameObject.GetComponent<Animator>().SetBool("Combat", true);
        // Within 2 units the enemy stops and sets the Attack trigger on every fixed step it stays
        // in range. Farther away it runs only if isBusy has been cleared.
        if (Vector3.Distance(this.transform.position, Go.transform.position) < 2)
        {
            isBusy = true;
            this.gameObject.GetComponent<Animator>().SetFloat("Speed", 0);
            this.gameObject.GetComponent<Animator>().SetTrigger("Attack");
        }
        else if (!isBusy)
        {
            this.gameObject.GetComponent<Animator>().SetFloat("Speed", RunSpeed);
            // MoveTowards limits each step to RunSpeed * fixedDeltaTime, e.g. 5 * 0.02 = 0.1
            // units, and never passes the target.
            this.transform.position = Vector3.MoveTowards(this.transform.position, Go.transform.position, RunSpeed * Time.fixedDeltaTime);
        }
    }

    private void OutBusy()
    {
        isBusy = false;
    }

    /// <summary>
    /// 扣除玩家HP (animation event of the attack clip)
    /// </summary>
    public void SubtractHp()
    {
        // The hit is dropped if the target has moved more than 2 units away since the attack
        // began; this is the same range EnemyAtt uses.
        if (Go == null || Vector3.Distance(this.transform.position, Go.transform.position) > 2f)
            return;
        // A hit while the player is sleeping calls the sleep panel's Sleep, and this happens
        // before the Hp check.
        if (UiManager._Instance.isSleepNow)
        {
            UiManager._Instance.SleepPanelManager.SleepPanelctrl.Sleep();
        }
        if (UiManager._Instance.playerdata.AcctonArchive[0].Hp < 1)
            return;
        // Both Hp copies drop by the same Attack, so they stay equal. The panel refresh, damage
        // number and Tools.Dieing follow.
        Go.GetComponent<PlayerMoveAi>().Hp -= Attack;
        UiManager._Instance.playerdata.AcctonArchive[0].Hp -= Attack;
        UiManager._Instance.MainPanelManager.MainPanelctrl.Refresh();
        Tools.SubtractHp(Go.transform.position, Attack, 1);
        Tools.Dieing();
    }

    /// <summary>
    /// 死亡: exp, drops, and the body goes 20 seconds later
    /// </summary>
    public void HpInsufficient()
    {
        isBusy = true;
        this.gameObject.tag = "Untagged";
        this.gameObject.GetComponent<Animator>().SetTrigger("Die");
        this.gameObject.GetComponent<Animator>().SetFloat("Speed", 0);
        // A child named Jsy must exist, because Find returns null otherwise and this line throws.
        Destroy(gameObject.transform.Find("Jsy").gameObject);
        // Experience is only granted below the level cap; e.g. DieExp 30 adds 30 to Exp, shows the
        // hint, then calls Tools.PlayerIncreaseExp.
        if (DieExp > 0 && UiManager._Instance.playerdata.AcctonArchive[0].LV < UiManager._Instance.playerdata.AcctonArchive[0].MaxLV)
        {
            UiManager._Instance.playerdata.AcctonArchive[0].Exp += DieExp;
            Tools.HinExpPanel(Tools.StrHin(107) + "+" + DieExp);
            Tools.PlayerIncreaseExp();
        }
        for (int i = 0; i < DataManager._Instance.dropnpc.Count; i++)
        {
            // Ratio is out of 10000: Random.Range(0, 10000) returns 0 to 9999, so Ratio 2500
            // spawns in 25% of deaths and Ratio 10000 every time. Each dropnpc row with a matching
            // Id rolls on its own.
            if (DieDropNpc > 0 && DataManager._Instance.dropnpc[i].Id == DieDropNpc && DataManager._Instance.dropnpc[i].Ratio > UnityEngine.Random.Range(0, 10000))
            {
                // This local gameObject hides the component's own property, which is why the lines
                // below use this.gameObject for the dead enemy. The spawned creature gets its
                // BoxCollider disabled and a DropEnemy pointing at the body.
                GameObject gameObject = Tools.GenerateTWO(0, DataManager._Instance.dropnpc[i].NpcId, this.gameObject.transform.position, 0, 0, 0, null, null, null, 0);
                gameObject.transform.GetComponent<BoxCollider>().enabled = false;
                gameObject.AddComponent<DropEnemy>();
                gameObject.GetComponent<DropEnemy>().go = this.gameObject;
            }
        }
        for (int i = 0; i < DataManager._Instance.drop.Count; i++)
        {
            if (DieDropId > 0 && DataManager._Instance.drop[i].Id == DieDropId)
            {
                // Each drop row matching DieDropId is passed by its index; a null product means
                // nothing is gathered for that row.
                Product product = Tools.DropOutTWO(i);
                if (product != null)
                {
                    Tools.PlayerGatherTWO(product.PropId, product.Amount);
                }
            }
        }
        Go = null;
        Over = true;
        if (ResNum > 0)
        {
            this.gameObject.GetComponent<MapResN>().ResN();
            ResNum = 0;
        }
    }

    /// <summary>
    /// 后退
    /// </summary>
    public void AttRepel()
    {
        Vector3 direction = this.transform.position - UiManager._Instance.player.gameObject.transform.position;
        // The push is 0.2 units directly away from the player and then applied only in x and z, so
        // height is kept. E.g. with the enemy offset (3, 0, 4) from the player, it moves by (0.12,
        // 0, 0.16).
        direction = direction.normalized * 0.2f;
        this.transform.position = new Vector3(this.transform.position.x + direction.x, this.transform.position.y, this.transform.position.z + direction.z);
    }
}
