/// <summary>
/// 制造面板提示文本ID
/// </summary>
public static class HinTX
{
    /// <summary>
    /// Ids 90011 to 90019 follow BTState's 90001 to 90006; neither class uses 90007 to 90010.
    /// </summary>
    public const int 正在生产 = 90011;
    public const int 等待收集 = 90012;
    public const int 归集此处 = 90013;
    public const int 选择 = 90014;
    public const int 正在加工 = 90015;
    public const int 可用物品列表不足 = 90016;
    public const int 行动力不足 = 90017;
    public const int 材料不足 = 90018;
    public const int 引导完成 = 90019;
}
