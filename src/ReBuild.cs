/// <summary>
/// 重建表 Type 1 武器 2 外装 3 背饰 4 坐骑 5 宠物
/// </summary>
public class ReBuild
{
    public int NpcIdA;
    public int NpcIdB;
    public int Type;
    public int Thing;
    public int Mw;
    public int Gold;
    public int InNum;
    public int InAP;
    public int InAPN;
    public int InBP;
    public int InBPN;
    public int InCP;
    public int InCPN;
    public int InDP;
    public int InDPN;
}
