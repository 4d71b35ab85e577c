/// <summary>
/// 玩家任务 State 1 进行中 2 可提交 3 完成
/// </summary>
public class PlayrTask
{
    public int Id;
    public int State;
    public int Number;
}
