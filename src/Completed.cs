/// <summary>
/// 重建点 Npcid 当前模型
/// </summary>
public class Completed
{
    public int Id;
    public int Npcid;
    public int State;
}
