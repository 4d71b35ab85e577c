/// <summary>
/// 工作类型
/// </summary>
public enum work
{
    /// <summary>
    /// Values follow declaration order, from Talk = 0 to FightD = 11.
    /// </summary>
    Talk,
    Pray,
    Watchk,
    Pick,
    Dig,
    week,
    Chop,
    Hunt,
    FightA,
    FightB,
    FightC,
    FightD
}
