/// <summary>
/// 地图物件 (地图表与存档共用)
/// </summary>
public class MapProp
{
    /// <summary>
    /// Position and rotation are stored as three separate floats each, not as Unity vectors.
    /// </summary>
    public int Id;
    public int GetIntID;
    public int MapId;
    public int NpcId;
    public float PositionX;
    public float PositionY;
    public float PositionZ;
    public float RotationX;
    public float RotationY;
    public float RotationZ;
}
