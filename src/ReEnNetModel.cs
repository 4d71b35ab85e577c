/// <summary>
/// 收到的消息
/// </summary>
public class ReEnNetModel
{
    public string d;
}
