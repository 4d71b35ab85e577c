/// <summary>
/// 祈祷表 (等级上限)
/// </summary>
public class PrayGods
{
    /// <summary>
    /// After NowLv, MaxLv, Tips, Renown and Talent comes the Gold, InNum and A-to-D input layout
    /// that ReBuild also uses.
    /// </summary>
    public int NpcId;
    public int NowLv;
    public int MaxLv;
    public int Tips;
    public int Renown;
    public int Talent;
    public int Gold;
    public int InNum;
    public int InAP;
    public int InAPN;
    public int InBP;
    public int InBPN;
    public int InCP;
    public int InCPN;
    public int InDP;
    public int InDPN;
}
