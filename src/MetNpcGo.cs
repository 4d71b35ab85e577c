/*
 * Drives a spawned vehicle through a cycle chosen by Type in FixedUpdate: 1 moves it to the stop
 * point T, 2 walks its random passenger out to Nt, 3 flies it on to the exit point P, and 0 waits.
 * Init sets Type 1, while KaiOK and GuanOK start states 2 and 3. On reaching P, it clears the
 * parent MetNpc's fields and destroys itself.
 */
using UnityEngine;

public class MetNpcGo: MonoBehaviour
{
    private float speed;         //移动速度
    private Vector3 T;
    private Vector3 P;
    private Vector3 Nt;
    private Vector3 cx;
    private Rigidbody rig;      //刚体Rigidbody
    private Rigidbody NpcR;      //刚体Rigidbody
    private int Type;           //行为状态类型
    private GameObject Pr;           //上级父类
    private GameObject KeRen;
    private GameObject zuoyi;
    // Start is called before the first frame update
    void Start()
    {
        speed = 1.0f;
        // T and P lie on the spawn forward axis, 7 and 43 units ahead. Start runs before the first
        // FixedUpdate, so both are set before ToSta reads T.
        T = gameObject.transform.position + gameObject.transform.forward * 7;
        P = gameObject.transform.position + gameObject.transform.forward * 43;
        Pr = gameObject.transform.parent.gameObject;
    }

    private void FixedUpdate()
    {
        Debug.Log("MNG1");
        if (Type == 1)
        {
            ToSta();
        }
        else if (Type == 2)
        {
            NpcDown();
        }
        else if (Type == 3)
        {
            ToLev();
        }

    }

    public void Init()
    {
        rig = gameObject.transform.GetComponent<Rigidbody>();
        rig.constraints = RigidbodyConstraints.FreezeRotation;
        zuoyi = gameObject.transform.Find("hang").gameObject;
        // Random.Range with ints excludes the upper bound, so Inat is 1 to 6 and the else branch
        // covers 6.
        int Inat = Random.Range(1, 7);
        if (Inat ==1)
        {
            KeRen = Instantiate(Resources.Load("Obj/World/Ani0001") as GameObject, zuoyi.transform);
        } else if (Inat == 2)
        {
            KeRen = Instantiate(Resources.Load("Obj/World/Ani0002") as GameObject, zuoyi.transform);
        }
        else if (Inat == 3)
        {
            KeRen = Instantiate(Resources.Load("Obj/World/Mon0001") as GameObject, zuoyi.transform);
        }
        else if (Inat == 4)
        {
            KeRen = Instantiate(Resources.Load("Obj/World/Mon0002") as GameObject, zuoyi.transform);
        }
        else if (Inat == 5)
        {
            KeRen = Instantiate(Resources.Load("Obj/World/Npc0001") as GameObject, zuoyi.transform);
        }
        else
        {
            KeRen = Instantiate(Resources.Load("Obj/World/Npc0002") as GameObject, zuoyi.transform);
        }
        // The passenger is parented to the hang child at zero offset until NpcDown detaches it.
        KeRen.AddComponent<MetNpcL>();
        KeRen.transform.localPosition = Vector3.zero;
        KeRen.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
        Type = 1;
    }

    private void GuanOK()
    {
        MetL();
    }

    private void KaiOK()
    {
        InSet();
    }

    //移动到终点
    private void ToLev()
    {
        gameObject.transform.LookAt(P);
        Vector3 dir = P - gameObject.transform.position;
        dir = dir.normalized;
        // Speed starts at 4 from MetL and grows by 5 per second; with a fixed step of 0.02 it
        // gains 0.1 per step, reaching 9 after one second.
        speed += Time.fixedDeltaTime* 5;
        rig.MovePosition(rig.position + dir * speed * Time.fixedDeltaTime);
        //是否到达终点
        if (Vector3.Distance(P, transform.position) < 0.5f)
        {
            Type = 0;
            // Resetting the parent's fields before destroying lets the next MetNpc tick spawn a
            // new vehicle.
            Pr.GetComponent<MetNpc>().Met = null;
            Pr.GetComponent<MetNpc>().isGo = false;
            Destroy(gameObject);
        }
    }

    //移动到起点
    private void ToSta()
    {
        gameObject.transform.LookAt(T);
        Vector3 dir = T - gameObject.transform.position;
        dir = dir.normalized;
        // Speed equals the remaining distance, so the vehicle eases in: 7 units away it moves 7
        // units per second, and under 1 unit it is held at 1.
        speed = Vector3.Distance(T, transform.position);
        if (speed < 0.1f)
        {
            Type = 0;
            transform.position = T;
            // Freezing all axes and setting animator Type 1 keeps the vehicle parked until the
            // next state is triggered.
            rig.constraints = RigidbodyConstraints.FreezeAll;
            transform.GetComponent<Animator>().SetInteger("Type",1);
        }
        else
        {
            if (speed < 1)
            {
                speed = 1.0f;
            }
            rig.MovePosition(rig.position + dir * speed * Time.fixedDeltaTime);
        }
    }

    //NPC下飞机
    private void InSet()
    {
        NpcR = KeRen.transform.GetComponent<Rigidbody>();
        NpcR.constraints = RigidbodyConstraints.FreezeRotation;
        KeRen.transform.GetComponent<Animator>().SetFloat("Speed", 0.5f);
        Nt = gameObject.transform.position + gameObject.transform.right * 2;
        // The drop-off point is 2 units to the vehicle's right at a fixed height of 2.
        Nt = new Vector3(Nt.x, 2, Nt.z);
        speed = 1.0f;
        Type = 2;
    }

    //起飞
    private void MetL()
    {
        KeRen = null;
        transform.GetComponent<Animator>().SetInteger("Type", 0);
        rig.constraints = RigidbodyConstraints.FreezeRotation;
        speed = 4.0f;
        Type = 3;
    }

    private void NpcDown()
    {
        // The look target uses the passenger's own height, so it turns without tilting.
        KeRen.transform.LookAt(new Vector3(Nt.x, KeRen.transform.position.y, Nt.z));
        Vector3 dir = Nt - KeRen.transform.position;
        dir = dir.normalized;
        //是否到达终点
        if (Vector3.Distance(Nt, KeRen.transform.position) < 0.1f)
        {
            Type = 0;
            KeRen.transform.position = Nt;
            NpcR.constraints = RigidbodyConstraints.FreezeAll;
            KeRen.transform.GetComponent<Animator>().SetFloat("Speed", 0);
            KeRen.GetComponent<MetNpcL>().Init();
            // Detaching keeps the passenger in the scene when this vehicle is destroyed after
            // leaving.
            KeRen.transform.SetParent(null);
            transform.GetComponent<Animator>().SetInteger("Type", 2);
        }
        else
        {
            NpcR.MovePosition(NpcR.position + dir * speed * Time.fixedDeltaTime);
        }
    }
}
