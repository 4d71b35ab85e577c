/// <summary>
/// 属性类型表
/// </summary>
public class AbiType
{
    public int Id;
    public int NameTX;
}
