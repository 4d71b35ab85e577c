/// <summary>
/// 世界地图表 MapName 场景名
/// </summary>
public class WMap
{
    public string MapName;
    public int NameTX;
    public int RexTX;
}
