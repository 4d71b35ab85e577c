/// <summary>
/// 好感回答表
/// </summary>
public class FriendReply
{
    /// <summary>
    /// DataManager loads these rows from Resources/Data/friendreply into DataManager.friendreply.
    /// </summary>
    public int AskId;
    public int Type;
    public int Exp;
    public int Ep;
    public int Prop;
    public int PropN;
    public int ReplyTX;
    public int AnswerTX;
}
