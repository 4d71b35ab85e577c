/// <summary>
/// 菜单表
/// </summary>
public class InnMenu
{
    /// <summary>
    /// DataManager loads these rows from Resources/Data/innmenu into innmenu.
    /// </summary>
    public int Id;
    public int PropId;
    public int PropNum;
    public int Gold;
    public int Time;
}
