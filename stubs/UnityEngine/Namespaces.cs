// Stands in for Unity namespaces that the scripts name in a using but take nothing from (UnityEngine.Assertions, .Playables, .SocialPlatforms): one small type each, so the names exist.
namespace UnityEngine.Assertions
{
    public static class Assert
    {
    }
}

namespace UnityEngine.Playables
{
    public class PlayableDirector : Behaviour
    {
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
    }
}
