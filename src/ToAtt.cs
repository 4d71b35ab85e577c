/*
 * Flies one airborne attacker across coordinates 0 to 65 on x and z, steered by Type in
 * FixedUpdate through Rigidbody.MovePosition. InitA starts it on an edge at height 4, homes on the
 * player, dives when close, deals one hit in DoAtt and then leaves. InitB starts it at height 20
 * and aims it ahead of the main camera before leaving. Leaving means flying to the exit point p
 * and destroying itself. Type starts at 0, so nothing moves until an Init method runs.
 */
using System;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ToAtt : MonoBehaviour
{
    Vector3 o;
    Vector3 p;
    Vector3 Att;
    Rigidbody rig;

    int Type;//1为前往 2攻击  3离开 4技能2
    float speed;

    GameObject AttP;
    int Attack;
    public void InitA()
    {
        // The start o lies on the x = 0 or z = 0 edge, and the exit p mirrors it through (32.5,
        // 32.5). Range(0, 65) yields 0 to 64; for example, 20 gives o (0,4,20) and p (65,4,45).
        int _num = UnityEngine.Random.Range(0, 2);
        if (_num > 0)
        {
            int _num2 = UnityEngine.Random.Range(0, 65);
            o = new Vector3(0, 4 , _num2);
            p = new Vector3(65, 4 , (65 - _num2));
        }
        else
        {
            int _num2 = UnityEngine.Random.Range(0, 65);
            o = new Vector3(_num2, 4, 0);
            p = new Vector3((65 - _num2), 4, 65);
        }
        AttP = UiManager._Instance.player;
        rig = this.gameObject.GetComponent<Rigidbody>();
        this.gameObject.transform.position = o;
        Att = new Vector3(AttP.transform.position.x, this.transform.position.y, AttP.transform.position.z);
        rig.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
        speed = 10;
        Attack = 2;
        Type = 1;
    }

    /// <summary>
    /// 初始化  技能2
    /// </summary>
    public void InitB()
    {
        // Uses the same edge-and-mirror start with offsets 0 to 14, at height 20 and speed 5. Type
        // 4 routes it through JG and then ToLe, never DoAtt.
        int _num = UnityEngine.Random.Range(0, 2);
        if (_num > 0)
        {
            int _num2 = UnityEngine.Random.Range(0,15);
            o = new Vector3(0, 20, _num2);
            p = new Vector3(65, 20, (65 - _num2));
        }
        else
        {
            int _num2 = UnityEngine.Random.Range(0, 15);
            o = new Vector3(_num2, 20, 0);
            p = new Vector3((65 - _num2), 20, 65);
        }
        AttP = UiManager._Instance.player;
        rig = this.gameObject.GetComponent<Rigidbody>();
        this.gameObject.transform.position = o;
        rig.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
        speed = 5;
        Type = 4;
    }

    public void ShiInit()
    {
    }

    private void FixedUpdate()
    {
        if (Type == 1)
            ToAttp();
        else if (Type == 2)
            GoAttp();
        else if (Type == 3)
            ToLe();
        else if (Type == 4)
            JG();
    }

    private void JG()
    {
        // The target is recomputed every step from the main camera, so it moves with the view.
        // Within 0.5 units of it, the attacker switches to leaving.
        Att = Camera.main.transform.position + Camera.main.transform.forward * 10;
        this.transform.LookAt(Att);
        Vector3 direction = Att - this.transform.position;
        direction = direction.normalized;
        rig.MovePosition(rig.position + direction * speed * Time.fixedDeltaTime);
        if (Vector3.Distance(this.transform.position, Att) < 0.5f)
        {
            Type = 3;
        }
    }

    private void ToAttp()
    {
        this.transform.LookAt(Att);
        Vector3 direction = Att - this.transform.position;
        direction = direction.normalized;
        rig.MovePosition(rig.position + direction * speed * Time.fixedDeltaTime);
        // While farther than 5.5 units, the target tracks the player's x and z at the attacker's
        // own height; speed 10 with a 0.02 s step covers 0.2 units per step. Inside 5.5 units, the
        // target is fixed once at the player plus 0.5 up and speed becomes 20.
        if (Vector3.Distance(this.transform.position, Att) < 5.5f)
        {
            Type = 2;
            speed = 20;
            Att = AttP.transform.position + Vector3.up * 0.5f;
        }
        else
        {
            Att = new Vector3(AttP.transform.position.x, this.transform.position.y, AttP.transform.position.z);
        }
    }

    private void GoAttp()
    {
        // The dive target is not updated after it is set, so a player who moves away can fail
        // DoAtt's 1-unit check. Speed 15 applies to the exit that DoAtt always switches to.
        this.transform.LookAt(new Vector3(Att.x, this.transform.position.y,Att.z));
        Vector3 direction = Att - this.transform.position;
        direction = direction.normalized;
        rig.MovePosition(rig.position + direction * speed * Time.fixedDeltaTime);
        if (Vector3.Distance(this.transform.position, Att) < 0.5f)
        {
            DoAtt();
            speed = 15;
        }
    }
    private void GoLe()
    {
        this.transform.LookAt(Att);
        Vector3 direction = Att - this.transform.position;
        direction = direction.normalized;
        rig.MovePosition(rig.position + direction * speed * Time.fixedDeltaTime);
        if (Vector3.Distance(this.transform.position, Att) < 0.5f)
        {
            Type = 4;
        }
    }

    private void ToLe()
    {
        this.transform.LookAt(p);
        Vector3 direction = p - this.transform.position;
        direction = direction.normalized;
        rig.MovePosition(rig.position + direction * speed * Time.fixedDeltaTime);
        if (Vector3.Distance(this.transform.position, p) < 0.5f)
        {
            Type = 0;
            Destroy(this.gameObject);
        }
    }
    private void Le()
    {
        Type = 3;
        Att += this.transform.forward * 10;
    }
    private void DoAtt()
    {
        // Every outcome ends in Type 3. No damage is dealt when isWhetherAttack is off, when the
        // player is more than 1 unit away, or when the saved Hp is already 0. Otherwise Attack (2
        // from InitA) comes off both the PlayerMoveAi Hp and the saved Hp.
        if (!UiManager._Instance.isWhetherAttack)
        {
            Type = 3;
            return;
        }
        if (Vector3.Distance(this.transform.position, AttP.transform.position) > 1)
        {
            Type = 3;
            return;
        }
        if (UiManager._Instance.playerdata.AcctonArchive[0].Hp > 0)
        {
            AttP.GetComponent<PlayerMoveAi>().Hp-= Attack;
            UiManager._Instance.playerdata.AcctonArchive[0].Hp -= Attack;
            UiManager._Instance.MainPanelManager.MainPanelctrl.NumRefresh();
            Tools.SubtractHp(AttP.transform.position, Attack, 1);
            Tools.Dieing();
        }
        Type = 3;
    }
}
