/// <summary>
/// 背包道具 Num 格子(从1开始)
/// </summary>
public class AcctonProp
{
    public int Id;
    public int Num;
    public int Quantity;
}
