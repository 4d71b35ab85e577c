/// <summary>
/// 采集状态 ToilFalse 已用尽
/// </summary>
public enum Toilstate
{
    ToilTrue,
    ToilFalse
}
