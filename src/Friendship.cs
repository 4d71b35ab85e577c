/// <summary>
/// 好感等级表
/// </summary>
public class Friendship
{
    /// <summary>
    /// DataManager loads these rows from Resources/Data/friendship into friendship.
    /// </summary>
    public int Id;
    public int FriendId;
    public int Lv;
    public int LvName;
    public int MaxExp;
    public int OAsk;
    public int PAsk;
}
