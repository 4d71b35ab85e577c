/// <summary>
/// 客栈表
/// </summary>
public class Inn
{
    /// <summary>
    /// DataManager loads these rows from Resources/Data/inn into inn.
    /// </summary>
    public int Id;
    public int Type;
    public int RebMapId;
    public int InWay;
    public int OutWay;
}
