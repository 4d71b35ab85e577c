/// <summary>
/// 回复 c 操作码 m 消息
/// </summary>
public class ReNetModel
{
    public int c;
    public string m;
}
