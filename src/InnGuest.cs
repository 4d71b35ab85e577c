/// <summary>
/// 客人表
/// </summary>
public class InnGuest
{
    public int NpcId;
    public int InnId;
}
