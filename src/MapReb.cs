/// <summary>
/// 地图重建点表
/// </summary>
public class MapReb
{
    public int Id;
    public int MapId;
    public int NpcId;
    public int State;
    /// <summary>
    /// The metro panel lists positive ConID values as destination map ids.
    /// </summary>
    public int ConID;
    public string ShopA;
    public float PositionX;
    public float PositionY;
    public float PositionZ;
    public float RotationX;
    public float RotationY;
    public float RotationZ;
}
