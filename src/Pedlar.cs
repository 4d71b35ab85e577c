/// <summary>
/// 商贩表
/// </summary>
public class Pedlar
{
    /// <summary>
    /// Holds one data row with no behaviour: an id, an NpcId, a Type, and four like groups A to D,
    /// each a prop id, prop count and gold.
    /// </summary>
    public int Id;
    public int NpcId;
    public int Type;
    public int APropId;
    public int APropNum;
    public int AGold;
    public int BPropId;
    public int BPropNum;
    public int BGold;
    public int CPropId;
    public int CPropNum;
    public int CGold;
    public int DPropId;
    public int DPropNum;
    public int DGold;
}
