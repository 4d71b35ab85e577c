/// <summary>
/// 玩家外装 State 2 已拥有
/// </summary>
public class AcctonSuit
{
    public int Id;
    public int Lv;
    public int State;
}
