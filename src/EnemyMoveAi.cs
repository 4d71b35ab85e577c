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
    public int ResNum;
}
