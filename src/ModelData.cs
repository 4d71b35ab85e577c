/// <summary>
/// 模型表
/// </summary>
public class ModelData
{
    public int Id;
    public string Model;
    public float Scale;
    public string Motion;
}
