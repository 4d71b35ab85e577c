/// <summary>
/// 玩家科技树
/// </summary>
public class AcctonTree
{
    public int Id;
    public int state;
}
