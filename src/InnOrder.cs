/// <summary>
/// 点餐表
/// </summary>
public class InnOrder
{
    public int NpcId;
}
