using UnityEngine;

public class ShopNpcMove : MonoBehaviour
{
    //等待上菜
    public bool isGoods;
    //点的菜 innmenu id
    public int shopid;
    public bool isMove;
    public bool isTrigger;
    public int innway;
    public int RebMapId;
    public int id;
    //离开路径
    public Vector3[] LeavePositions;
    private bool isLeave;
    private int index;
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
        Invoke("Leave", mode == 1 ? seconds : 0);
    }

    private void Leave()
    {
        isGoods = false;
        isTrigger = false;
        this.gameObject.transform.Find("Tm").gameObject.SetActive(false);
        this.gameObject.transform.SetParent(null);
        index = 0;
        isLeave = true;
    }

    void FixedUpdate()
    {
        if (!isLeave)
            return;
        if (LeavePositions == null || index >= LeavePositions.Length)
        {
            Destroy(this.gameObject);
            return;
        }
        this.gameObject.transform.LookAt(LeavePositions[index]);
        this.gameObject.GetComponent<Animator>().SetFloat("Speed", Speed);
        this.transform.position = Vector3.MoveTowards(this.transform.position, LeavePositions[index], Speed * Time.fixedDeltaTime);
        if (Vector3.Distance(this.transform.position, LeavePositions[index]) < 0.1f)
        {
            index++;
        }
    }
}
