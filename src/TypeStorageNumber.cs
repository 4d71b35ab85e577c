/// <summary>
/// 已建造数量(类型)
/// </summary>
public class TypeStorageNumber
{
    public int Id;
    public int Number;
}
