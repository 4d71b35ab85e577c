/// <summary>
/// 制造配方表
/// </summary>
public class MakeGroup
{
    /// <summary>
    /// InNum sits beside four input pairs, A to D, each a field with an N-suffixed partner.
    /// </summary>
    public int Id;
    public int Group;
    public int BookId;
    public int OutP;
    public int OutPN;
    public int MaxNum;
    public int Time;
    public int CostEp;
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
