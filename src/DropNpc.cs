/// <summary>
/// 掉落生物表
/// </summary>
public class DropNpc
{
    public int Id;
    public int Ratio;
    public int Type;
    public int NpcId;
}
