/// <summary>
/// 强化表 Type 1 武器 2 外装 3 背饰
/// </summary>
public class Improve
{
    /// <summary>
    /// DataManager loads these rows from Resources/Data/improve. Newtonsoft fills them by field
    /// name, so renaming a field stops it from loading.
    /// </summary>
    public int Type;
    public int EqId;
    public int Lv;
    public int Rate;
    public int Ep;
    public int Gold;
    public int AtId;
    public int AtNum;
    public int InNum;
    public int InAP;
    public int InAPN;
    public int InBP;
    public int InBPN;
    public int InCP;
    public int InCPN;
    public int InDP;
    public int InDPN;
}
