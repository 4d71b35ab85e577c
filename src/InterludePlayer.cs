/// <summary>
/// 过场播放
/// </summary>
public class InterludePlayer
{
}
