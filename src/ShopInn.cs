/// <summary>
/// 客栈座位 T 剩余秒数 Index 路线
/// </summary>
public class ShopInn
{
    public int Id;
    public int NpcId;
    public int State;
    public int OrderDishes;
    public int T;
    public int Index;
}
