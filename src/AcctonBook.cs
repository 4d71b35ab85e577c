/// <summary>
/// 玩家图鉴 state 2 已解锁
/// </summary>
public class AcctonBook
{
    public int Id;
    public int state;
}
