using UnityEngine;

public class NpcMoveAi : MonoBehaviour
{
    public int Id;
    public int Type;
    /// <summary>
    /// 交互类别 1任务 2商贩 3学习 4强化 5祈祷 6好友 8雇佣 9工作
    /// </summary>
    public int Category;
    public int Name;
    public int Hp;
    public int Attack;
    public float Speed;
    public int DropId;

    /// <summary>
    /// The NPC stands idle where it was placed.
    /// </summary>
    public void Init()
    {
        this.gameObject.GetComponent<Animator>().SetFloat("Speed", 0);
    }

    /// <summary>
    /// 雇佣完成: it no longer offers to be hired.
    /// </summary>
    public void OverRec()
    {
        Category = 0;
    }
}
