/// <summary>
/// 玩家工具
/// </summary>
public class AcctonTool
{
    public int Id;
}
