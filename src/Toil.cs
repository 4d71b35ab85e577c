/// <summary>
/// 采集/狩猎消耗与产出
/// </summary>
public class Toil
{
    public int Id;
    public int NpcId;
    public int Num;
    public int PropId;
    public int PropQTY;
    public int ToolId;
    public int Study;
    public int CostEp;
    public int CostTime;
    /// <summary>
    /// Action is the only string field and starts as null; every int field starts at 0 until it is
    /// set.
    /// </summary>
    public string Action;
    public int DropNpc;
    public int DropId;
    public int Del;
    public int BuffId;
    public int Gold;
    public int Exp;
}
