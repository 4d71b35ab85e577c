/// <summary>
/// 好感问题表
/// </summary>
public class FriendAsk
{
    public int Id;
    public int AskTX;
}
