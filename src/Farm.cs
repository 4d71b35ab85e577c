/// <summary>
/// 农田作物表
/// </summary>
public class Farm
{
    /// <summary>
    /// DataManager loads these rows from Resources/Data/farm into DataManager.farm.
    /// </summary>
    public int Id;
    public int NpcId;
    public int OutP;
    public int MaxNum;
    public int InAP;
    public int InAPN;
    public int Time;
    public int CostEp;
}
