/// <summary>
/// 请求 c 操作码 m 消息
/// </summary>
public class NetModle
{
    public int c;
    public string m;
}
