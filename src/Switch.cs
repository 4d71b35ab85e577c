/// <summary>
/// 玩家状态
/// </summary>
public enum Switch
{
    NormalIdle,
    Work_Pick,
    NormalLockout,
    Fight_Attack,
    Crouch
}
