/// <summary>
/// 建造分类表
/// </summary>
public class ItemKind
{
    public int Id;
    public int Name;
}
