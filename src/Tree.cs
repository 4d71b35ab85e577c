/// <summary>
/// 科技树表
/// </summary>
public class Tree
{
    public int Id;
    public int State;
}
