/// <summary>
/// 玩家坐骑 State 2 已拥有
/// </summary>
public class AcctonCar
{
    public int Id;
    public int State;
}
