/// <summary>
/// 制造面板按钮文本ID
/// </summary>
public static class BTState
{
    /// <summary>
    /// Consecutive ids 90001 to 90006; HinTX starts at 90011, so the two ranges never overlap.
    /// </summary>
    public const int 生产 = 90001;
    public const int 开始 = 90002;
    public const int 时间 = 90003;
    public const int 秒 = 90004;
    public const int 消耗体力 = 90005;
    public const int 领取 = 90006;
}
