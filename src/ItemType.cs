/// <summary>
/// 建造类型表 Quota 可建数量
/// </summary>
public class ItemType
{
    public int Id;
    public int Quota;
}
