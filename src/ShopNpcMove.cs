/*
 * Walks an inn guest along ShopDeal.Positions each physics step. At the last waypoint it sits,
 * picks a random innmenu dish and writes itself into the matching playerdata.shopinn seat. DoThing
 * schedules Leave, which clears that seat, hides the "Tm" marker, detaches the guest and sends it
 * along LeavePositions. The guest is destroyed at the end of that path. isMove and isLeave choose
 * the path FixedUpdate follows; with both false the guest stands still.
 */
using UnityEngine;

public class ShopNpcMove : MonoBehaviour
{
    //等待上菜
    public bool isGoods;
    //点的菜 innmenu id
    public int shopid;
    //沿 ShopDeal.Positions 走进旅馆
    public bool isMove;
    /// <summary>
    /// Set true when the guest sits and false when it leaves.
    /// </summary>
    public bool isTrigger;
    public int innway;
    /// <summary>
    /// Copied from ShopDeal.RebMapId when the guest sits.
    /// </summary>
    public int RebMapId;
    //旅馆 inn id
    public int id;
    //离开路径
    public Vector3[] LeavePositions;
    /// <summary>
    /// Set by Leave. isMove is tested first in FixedUpdate, so the entry path wins if both flags
    /// are true.
    /// </summary>
    private bool isLeave;
    /// <summary>
    /// Waypoint index into whichever path is active; it is reset to 0 on sitting and on leaving, so
    /// each path starts at its first point.
    /// </summary>
    private int index;
    /// <summary>
    /// Units per second, also written to the Animator's "Speed" value while walking.
    /// </summary>
    private float Speed = 2f;

    public void Init()
    {
        this.gameObject.GetComponent<Animator>().SetFloat("Speed", 0);
    }

    /// <summary>
    /// 显示状态: the effect "Tm" over its head
    /// </summary>
    public void displayStatus()
    {
        this.gameObject.transform.Find("Tm").gameObject.SetActive(true);
    }

    /// <summary>
    /// mode 1: it stays seconds more, then leaves; mode 0: it leaves now.
    /// </summary>
    public void DoThing(int seconds, int mode)
    {
        // Invoke finds Leave by its name string, so a rename needs this string changed too. For
        // example, DoThing(5, 1) leaves after 5 seconds and DoThing(5, 0) with no delay.
        Invoke("Leave", mode == 1 ? seconds : 0);
    }

    /// <summary>
    /// 走到最后一个路点: 坐下点菜, 记入旅馆 (shopinn)
    /// </summary>
    private void Sit()
    {
        // ShopDeal.Init gave it no inn (id still 0): it goes
        if (ShopDeal.id == 0)
        {
            Destroy(this.gameObject);
            return;
        }
        isMove = false;
        index = 0;
        this.gameObject.GetComponent<Animator>().SetFloat("Speed", 0);
        // Seat, map id and leave path are read from ShopDeal's static fields at the moment of
        // arrival.
        id = ShopDeal.id;
        RebMapId = ShopDeal.RebMapId;
        LeavePositions = ShopDeal.LeavePositions;
        // Integer Random.Range excludes its upper bound, so any innmenu entry can be chosen;
        // innmenu must not be empty.
        shopid = DataManager._Instance.innmenu[Random.Range(0, DataManager._Instance.innmenu.Count)].Id;
        // Marks the seat whose Id equals this inn id as taken (State 1), with this guest's NpcId
        // and dish. If no seat matches, nothing is recorded, but the guest still waits.
        for (int i = 0; i < UiManager._Instance.playerdata.shopinn.Count; i++)
        {
            if (UiManager._Instance.playerdata.shopinn[i].Id == id)
            {
                UiManager._Instance.playerdata.shopinn[i].NpcId = DataManager._Instance.innguest[ShopDeal.str].NpcId;
                UiManager._Instance.playerdata.shopinn[i].State = 1;
                UiManager._Instance.playerdata.shopinn[i].OrderDishes = shopid;
                UiManager._Instance.playerdata.shopinn[i].Index = id;
                break;
            }
        }
        isGoods = true;
        isTrigger = true;
        displayStatus();
    }

    private void Leave()
    {
        isGoods = false;
        isTrigger = false;
        // Frees the seat: NpcId, State, OrderDishes and T go back to 0, while Index is left as it
        // was.
        for (int i = 0; i < UiManager._Instance.playerdata.shopinn.Count; i++)
        {
            if (UiManager._Instance.playerdata.shopinn[i].Id == id)
            {
                UiManager._Instance.playerdata.shopinn[i].NpcId = 0;
                UiManager._Instance.playerdata.shopinn[i].State = 0;
                UiManager._Instance.playerdata.shopinn[i].OrderDishes = 0;
                UiManager._Instance.playerdata.shopinn[i].T = 0;
                break;
            }
        }
        this.gameObject.transform.Find("Tm").gameObject.SetActive(false);
        // SetParent(null) keeps the current world position, so the guest walks LeavePositions in
        // world space, apart from the inn object.
        this.gameObject.transform.SetParent(null);
        index = 0;
        isLeave = true;
    }

    void FixedUpdate()
    {
        Vector3[] way;
        if (isMove)
        {
            way = ShopDeal.Positions;
            if (index >= way.Length)
            {
                Sit();
                return;
            }
        }
        else if (isLeave)
        {
            way = LeavePositions;
            if (LeavePositions == null || index >= LeavePositions.Length)
            {
                Destroy(this.gameObject);
                return;
            }
        }
        else
        {
            return;
        }
        this.gameObject.transform.LookAt(way[index]);
        this.gameObject.GetComponent<Animator>().SetFloat("Speed", Speed);
        this.transform.position = Vector3.MoveTowards(this.transform.position, way[index], Speed * Time.fixedDeltaTime);
        // A waypoint counts as reached within 0.1 units. For example, at Speed 2 with a 0.02 s
        // fixed step the guest moves 0.04 per step, so MoveTowards lands on the point and index
        // advances that step.
        if (Vector3.Distance(this.transform.position, way[index]) < 0.1f)
        {
            index++;
        }
    }
}
