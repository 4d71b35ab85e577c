/// <summary>
/// 路点表
/// </summary>
public class InnWay
{
    public int Id;
    public float WayX;
    public float WayY;
    public float WayZ;
}
