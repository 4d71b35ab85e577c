/// <summary>
/// 玩家背饰 State 2 已拥有
/// </summary>
public class AcctonBack
{
    public int Id;
    public int Lv;
    public int State;
}
