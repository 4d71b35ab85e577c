/// <summary>
/// 关系表
/// </summary>
public class Relation
{
    /// <summary>
    /// CMin and CMax form an int pair beside Type; Nation is the only bool.
    /// </summary>
    public string Name;
    public int Type;
    public int CMin;
    public int CMax;
    public bool Nation;
}
