/// <summary>
/// 玩家宠物 State 2 已拥有
/// </summary>
public class AcctonPet
{
    public int Id;
    public int State;
}
