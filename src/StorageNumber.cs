/// <summary>
/// 已建造数量(物品)
/// </summary>
public class StorageNumber
{
    public int Id;
    public int Number;
}
