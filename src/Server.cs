/// <summary>
/// 服务器表
/// </summary>
public class Server
{
    public int ServerId;
    public string ServerName;
}
