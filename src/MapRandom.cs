/// <summary>
/// 随机地图表
/// </summary>
public class MapRandom
{
    /// <summary>
    /// Land and Origin are two separate float triples, X to Z.
    /// </summary>
    public int MapId;
    public int NpcId;
    public int NpcNum;
    public float LandX;
    public float LandY;
    public float LandZ;
    public float OriginX;
    public float OriginY;
    public float OriginZ;
}
