/// <summary>
/// 传送表
/// </summary>
public class Convey
{
    public int MapId;
    public float PosX;
    public float PosY;
    public float PosZ;
}
