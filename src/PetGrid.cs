/// <summary>
/// 宠物背包道具 Number 格子(从1开始)
/// </summary>
public class PetGrid
{
    public int Id;
    public int Number;
    public int Quantity;
}
