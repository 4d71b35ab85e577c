/// <summary>
/// 世界NPC表 Type 6 NPC 7 敌人 8 猎物 9 资源 10/11 箱子/建筑 12 鱼
/// </summary>
public class WorldNpc
{
    public int Id;
    public int Type;
    public int Category;
    public int NameTX;
    public int StructureId;
    public int HP;
    public int Attack;
    public float WalkSpeed;
    public float RunSpeed;
    public int DropId;
    public int DropNpc;
    public int Exp;
    public string AudioRes;
    public bool Response;
}
