/// <summary>
/// 玩家武器 State 2 已拥有
/// </summary>
public class AcctonWeapon
{
    public int Id;
    public int Lv;
    public int State;
}
