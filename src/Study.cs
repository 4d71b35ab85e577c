/// <summary>
/// 学习表 Type 天赋编号
/// </summary>
public class Study
{
    public int Id;
    public int Type;
    public int Lv;
    public int Exp;
    public int NameTX;
    public int Tips;
    public int NpcId;
    //学习一次的花费与获得的天赋经验
    public int Gold;
    public int Ep;
    public int AddExp;
}
