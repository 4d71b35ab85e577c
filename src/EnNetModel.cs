/// <summary>
/// 加密后发送的消息
/// </summary>
public class EnNetModel
{
    /// <summary>
    /// t is a long; d, s, v and p are strings.
    /// </summary>
    public long t;
    public string d;
    public string s;
    public string v;
    public string p;
}
