/// <summary>
/// 对象状态
/// </summary>
public enum Switcher
{
    NormalIdle,
    Dormant_Coma,
    Dormant_Wake,
    Work_Stand,
    Fight_Stand,
    BusyState
}
